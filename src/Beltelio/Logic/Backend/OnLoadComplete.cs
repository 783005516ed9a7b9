namespace Beltelio.Logic.Backend
{
	/// <summary>
	/// リクエスト処理が完了した時に実行される関数
	/// </summary>
	public delegate void OnLoadComplete(Obtero.Models.Data.Metadata metadata);
}
