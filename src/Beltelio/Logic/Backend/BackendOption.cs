namespace Beltelio.Logic.Backend
{
	/// <summary>
	/// リクエスト毎のオプション
	/// </summary>
	public enum BackendOption
	{
		/// <summary>onStartRequest / onFinishRequest を呼ばない</summary>
		DontCallOnRequest,
		/// <summary>タイムアウトのダイアログを出さない</summary>
		DontShowTimeoutDialog,
		/// <summary>リトライのダイアログに閉じるボタンを付ける</summary>
		CanCancelRetrying,
		/// <summary>レスポンスを JSON として解釈しない (responseText だけを返す)</summary>
		NotParse,
	}
}
