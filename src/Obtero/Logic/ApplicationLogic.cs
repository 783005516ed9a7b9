/*
 * Sends backend API requests and runs the client's startup sequence. Execute builds a
 * BackendRequest through CreateBackendRequest, validates it and sends it through BackendLogic.
 * Failures go to HandleError, which may resend, ask the user in a dialog, or call Retry; Retry
 * reruns Bootstrap and Login and then calls Execute again. PrepareBootstrap starts a worker thread
 * that loads master data and cached client data. Bootstrap checks versions over the network and
 * tells that thread, through the shared _clientDataCacheStatus field, whether the cache may be
 * used. SyncTime and Execute share _isSyncTimeRequired so that a ping asked for during a request
 * is put off until that request succeeds.
 */
using UnityEngine;
using System.Collections.Generic;
using Beltelio;
using Beltelio.Logic.Backend;

namespace Obtero.Logic
{
	/// <summary>
	/// Instance creates a plain ApplicationLogic only while the protected static _instance is still
	/// null, so an object a subclass has stored in _instance is what Instance returns.
	/// </summary>
	public class ApplicationLogic
	{
		/// <summary>
		/// アプリケーションが起動済みかどうか
		/// </summary>
		public bool isLaunched{ get; private set; }

		/// <summary>
		/// 実行中かどうか
		/// </summary>
		public bool isDuringExecution { get; set; }

		/// <summary>
		/// 最新版バージョン
		/// </summary>
		public string latestVersion { get; private set; }

		/// <summary>
		/// クライアントデータの要求バージョン
		/// </summary>
		public int requiredClientDataVersion { get; private set; }

		private bool _isAppleGuard;

		/// <summary>
		/// アップルガードチェック中かどうか
		/// </summary>
		public bool isAppleGuard {
			get{ return _isAppleGuard; }
			private set{ _isAppleGuard = value; }
		}

		/// <summary>
		/// Guards Bootstrap against overlapping runs: while it is true, further Bootstrap calls
		/// only add their callbacks to the pending ones.
		/// </summary>
		private bool _isBootstrapping;

		/// <summary>
		/// イニシャライズ中かどうか
		/// </summary>
		public bool isBootstrapping {
			get{ return _isBootstrapping; }
			set{ _isBootstrapping = value; }
		}

		/// <summary>
		/// Multicast delegates gathered across Bootstrap calls; the finish handler of the running
		/// bootstrap invokes them once and then sets both to null.
		/// </summary>
		private OnSuccessBootstrap onSuccessBootstrap;
		private OnFailureBootstrap onFailureBootstrap;

		/// <summary>
		/// バックエンドAPIにリクエストを送る前に実行される関数
		/// </summary>
		protected System.Action onStartRequest;
		/// <summary>
		/// バックエンドAPIから返答を受け取って処理が終わった後に実行される関数
		/// </summary>
		protected System.Action onFinishRequest;

		/// <summary>
		/// A Thread object can be started only once, so PrepareBootstrap replaces this one whenever
		/// it is no longer Unstarted; the worker sets it to null when it ends.
		/// </summary>
		private System.Threading.Thread _clientDataLoadingThread;
		/// <summary>
		/// Set by the worker once the cached version file has been read or found absent;
		/// Bootstrap's second step waits on it before comparing versions.
		/// </summary>
		private bool _clientDataVersionRead;
		/// <summary>
		/// Handshake between Bootstrap and the worker: PrepareBootstrap sets
		/// WaitingForRequiredVersion, Bootstrap replaces it with Use or NotUse, and the worker may
		/// turn Use into FailedToUse.
		/// </summary>
		private ClientDataCacheStatus _clientDataCacheStatus;

		protected ApplicationLogic ()
		{
			isDuringExecution = false;
			isAppleGuard = false;

			// Created unstarted so that the first PrepareBootstrap call can start it without
			// making a new one.
			_clientDataLoadingThread = new System.Threading.Thread (LoadClientDataOnThread);
		}

		public void AddOnStartRequest (System.Action action)
		{
			onStartRequest += action;
		}

		public void RemoveOnstartRequest (System.Action action)
		{
			onStartRequest -= action;
		}

		public void AddOnFinishRequest (System.Action action)
		{
			onFinishRequest += action;
		}

		public void RemoveOnFinishRequest (System.Action action)
		{
			onFinishRequest -= action;
		}

		/// <summary>
		/// シングルトンのためのプロパティ
		/// </summary>
		protected static ApplicationLogic _instance;

		/// <summary>
		/// インスタンスを取得する（なければ生成する）
		/// </summary>
		public static ApplicationLogic Instance {
			get {
				if (_instance == null) {
					_instance = new ApplicationLogic ();
				}
				return _instance;
			}
		}

		// Backend Service を取得
		public IBackendSender sender { get{ return BackendLogic.Instance.sender; } }

		/// <summary>
		/// バックエンドAPIにリクエストを送信します。
		/// </summary>
		/// <param name="request">リクエストパラメータ。</param>
		/// <param name="callback">リクエスト処理が完了した時に実行される関数。</param>
		public void Execute (Obtero.Models.Data.Request.AbstractRequest request, OnLoadComplete callback, params BackendOption[] options)
		{
			// During maintenance no request is built or sent; HandleError hands the
			// UnderMaintenance metadata straight to the callback, and neither request hook runs.
			if (IsMaintenanceNow ()) {
				Obtero.Models.Data.Metadata metadata = Obtero.Models.Data.Metadata.CreateError (Obtero.Models.Data.ErrorData.ErrorId.UnderMaintenance);
				metadata.errorReportRequired = false;
				this.HandleError (metadata, request, callback, options);
				return;
			}

			// リクエスト確定
			BackendRequest backendRequest = ApplicationLogic.CreateBackendRequest (request);

			// Validate returns the names of parameters that fail the request's checks; invalid
			// session and connection_id are not counted. For example, ["session","level"] counts 1
			// and fails at once. ["session"] alone counts 0 and goes to Retry, which runs
			// Bootstrap and Login and then Execute, rebuilding the parameters.
			List<string> invalidParameterNames = request.Validate (backendRequest.parameters);
			if (0 < invalidParameterNames.Count) {
				int invalidParameterNameCount = invalidParameterNames.Count;
				if (invalidParameterNames.Contains ("session")) {
					invalidParameterNameCount--;
				}
				if (invalidParameterNames.Contains ("connection_id")) {
					invalidParameterNameCount--;
				}

				if (0 < invalidParameterNameCount) {
					// session, connection_ idだけがエラーだったら 次の axAuth or Request に担保してもらう
					// が、それ以外の parameters なら axAuth or Request があっても失敗するので
					// クライアントで具体詳細を送信して、それで失敗とする
					BackendResult result = BackendResult.CreateError (BackendResult.Error.ApplicationError, 0);
					// The error is built locally without contacting the server, and the callback
					// is called directly, so HandleError, retries and both request hooks are
					// skipped.
					result.responseObject = new JsonNetBackendResponse ();
					result.responseObject.error = 1003; // invalid parameter name
					Obtero.Models.Data.Metadata metadata = Obtero.Models.Data.Metadata.CreateError (result);
					metadata.errorReportRequired = true; // クライアントのミスなのでreportして良い
					callback (metadata);
				} else {
					this.Retry (request, callback, options);
				}
			} else {
				// DontCallOnRequest suppresses both this hook and the finish hook, keeping them
				// paired. Only a request that is sent starts them.
				if (System.Array.IndexOf (options, BackendOption.DontCallOnRequest) < 0 && onStartRequest != null) {
					onStartRequest ();
				}
				// Cleared again in the response handler; SyncTime reads it to decide whether to
				// ping now or wait.
				this.isDuringExecution = true;

				// リクエスト発行
				BackendLogic.Instance.Send (backendRequest, delegate(BackendResult result) {
					Obtero.Models.Data.Metadata metadata = Obtero.Models.Data.Metadata.CreateFromBackendResult (result);

					if (result.hasError) {
						// On failure a pending time sync is dropped rather than done; a later
						// SyncTime call is needed to sync.
						this._isSyncTimeRequired = false;

						/// エラーならリトライ処理にいくが、リトライ処理も抜けられるようにcallbackを渡しておく
						this.HandleError (metadata, request, callback, options);

						/// invalidだったのでエラー報告をエラーサーバに報告する
						if (result.errorCode == BackendResult.Error.InvalidJson || result.errorCode == BackendResult.Error.RequiredIsNull) {
							// Only malformed responses (InvalidJson, RequiredIsNull) are reported,
							// after HandleError has run. The report carries the URI, the status,
							// the serialized parameters and the main player's id when there is
							// one. Both report callbacks ignore the outcome.
							long? userId = null;
							if (Obtero.Models.Data.MyUserData.Instance.mainPlayer != null) {
								userId = Obtero.Models.Data.MyUserData.Instance.mainPlayer.userId;
							}

							Obtero.Service.ErrorServiceGenerated.New ().Report (backendRequest.uri.ToString (), result.statusCode, 
								result.errorCode.ToString (), 
								Newtonsoft.Json.JsonConvert.SerializeObject (backendRequest.parameters), 
								result.errorMessage, userId, 
								() => {}, 
								(Obtero.Models.Data.Metadata errorReportMetadata) => {}
							);
						}
					} else if (this._isSyncTimeRequired) {
						// A time sync asked for during this request is done now by a ping; the
						// caller's callback waits for it and gets the original metadata whether
						// the ping succeeds or fails.
						this._isSyncTimeRequired = false;
						// API リクエスト中に同期が必要になれば同期します。
						Obtero.Service.RootServiceGenerated.New ().Ping (() => {
							callback (metadata);
						}, (Obtero.Models.Data.Metadata pingMetadata) => {
							callback (metadata);
						});
					} else {
						callback (metadata);
					}

					// Reached as soon as the branch above returns, which in the ping case may be
					// before the ping, and so the callback, has completed; isDuringExecution is
					// cleared last.
					if (System.Array.IndexOf (options, BackendOption.DontCallOnRequest) < 0 && onFinishRequest != null) {
						onFinishRequest ();
					}
					this.isDuringExecution = false;
				}, options);
			}
		}

		/// <summary>
		/// メンテナンス中かどうか
		/// </summary>
		private bool IsMaintenanceNow ()
		{
			// maintenanceData comes from master data; until it is loaded, no maintenance is
			// reported.
			if (Obtero.Common.MasterDataManager.maintenanceData != null) {
				return Obtero.Common.MasterDataManager.maintenanceData.IsOpen ();
			}
			return false;
		}

		/// <summary>
		/// リトライ
		/// </summary>
		protected virtual void Retry (Obtero.Models.Data.Request.AbstractRequest request, OnLoadComplete callback, params BackendOption[] options)
		{
			// Two chained steps, Bootstrap and then Login, each passing its metadata to the task.
			// OnFinish checks LastMetadata: on success the same request is sent again through
			// Execute with the same options; otherwise the caller gets that metadata.
			Obtero.Common.Task<object> task = new Obtero.Common.Task<object> ();

			task.Add ((Obtero.Common.Task<object>.Callbacks callbacks, object lastResult) => {
				Bootstrap (() => {
					callbacks.onFinish (Obtero.Models.Data.Metadata.CreateSuccess ());
				}, (Obtero.Models.Data.Metadata metadata) => {
					callbacks.onFinish (metadata);
				});
			});

			task.Add ((Obtero.Common.Task<object>.Callbacks callbacks, object lastResult) => {
				Obtero.Service.UserServiceGenerated.New ().Login (() => {
					callbacks.onFinish (Obtero.Models.Data.Metadata.CreateSuccess ());
				}, (Obtero.Models.Data.Metadata metadata) => {
					callbacks.onFinish (metadata);
				});
			});

			task.OnFinish (() => {
				if (task.LastMetadata.isSuccess) {
					this.Execute (request, callback, options);
				} else {
					callback (task.LastMetadata);
				}
			});

			task.Start ();
		}

		/// <summary>
		/// エラー対応
		/// </summary>
		private void HandleError (Obtero.Models.Data.Metadata metadata, Obtero.Models.Data.Request.AbstractRequest request, OnLoadComplete callback, params BackendOption[] options)
		{
			// Only error metadata may come here; a null error throws.
			if (metadata.error == null) {
				throw new System.Exception ("error が null です");
			}

			if (metadata.error.errorId == Obtero.Models.Data.ErrorData.ErrorId.UnderMaintenance) {
				callback (metadata);
				return;
			}
			// Timeouts are resent silently up to Config.AUTO_RETRY_COUNT times. With a count of 2,
			// the first timeout moves autoRetriedCount from 0 to 1 and resends, and the second
			// moves it to 2 and resends. The third resets it and falls through to the switch
			// below.
			if (metadata.error.errorId == Obtero.Models.Data.ErrorData.ErrorId.ClientTimeOut) {
				if (request.autoRetriedCount < Config.AUTO_RETRY_COUNT) {
					request.IncrementAutoRetriedCount ();
					this.Execute (request, callback, options);
					return;
				} else {
					request.ResetAutoRetriedCount ();
				}
			}

			// The error's actionType decides the outcome: Retry bootstraps and logs in again,
			// DialogConfirm asks the user, and ReturnTop or any other value returns the metadata
			// to the caller.
			switch (metadata.error.actionType) {
			case Obtero.Models.Data.ErrorData.ActionType.Retry:
				this.Retry (request, callback, options);
				break;
			case Obtero.Models.Data.ErrorData.ActionType.DialogConfirm:
				if (metadata.error.errorId == Obtero.Models.Data.ErrorData.ErrorId.ClientTimeOut 
					&& System.Array.IndexOf (options, BackendOption.DontShowTimeoutDialog) >= 0) {
					// タイムアウトエラーだけど、ダイアログを表示しないオプション
					callback (metadata);
				} else {
					// With CanCancelRetrying the dialog also has a Close button that ends the
					// request with the error. Without it, the only button is Retry, which calls
					// Execute again with the same request and callback.
					if (System.Array.IndexOf (options, BackendOption.CanCancelRetrying) >= 0) {
						SystemMessageManager.Instance.OpenDialog (
							Localization.instance.Get ("connection_error_title"), 
							metadata.error.message, 
							SystemMessageManager.DialogButtonType.Retry, () => {
								this.Execute (request, callback, options);
							}, SeId.Button, 
							SystemMessageManager.DialogButtonType.Close, () => {
								// エラーのままだとネットワークアイコンが出っぱなしになってしまうので、終了処理へ
								callback (metadata);
							}, SeId.Cancel);
					} else {
						SystemMessageManager.Instance.OpenDialog (
							Localization.instance.Get ("connection_error_title"), 
							metadata.error.message, 
							SystemMessageManager.DialogButtonType.Retry, () => {
								this.Execute (request, callback, options);
							}, SeId.Button, 
							SystemMessageManager.DialogButtonType.None, null, SeId.Button);
					}
				}

				break;
			case Obtero.Models.Data.ErrorData.ActionType.ReturnTop:
			default:
				callback (metadata);
				break;
			}
		}
	
		/// <summary>
		/// リクエストを元にバックエンドAPIにリクエストするパラメータを作成
		/// </summary>
		private static BackendRequest CreateBackendRequest (Obtero.Models.Data.Request.AbstractRequest request)
		{
			// The timeout is the master data value when positive, otherwise
			// Config.TIME_OUT_SECONDS; a value of 0, as before master data sets it, gives the
			// default.
			BackendRequest backendRequest = new BackendRequest (request.requestMethod, request.url, 
				request.GetType (), request.cachePath);
			backendRequest.timeout = Obtero.Common.MasterDataManager.httpTimeoutSecs > 0 
				? Obtero.Common.MasterDataManager.httpTimeoutSecs 
				: Config.TIME_OUT_SECONDS;
			backendRequest.parameters = request.parameters;

			// APIに送信するパラメータ
			if (request.isSessionRequired && !string.IsNullOrEmpty(Obtero.Models.Data.MyUserData.Instance.session)) {
				backendRequest.SetSession ("session", Obtero.Models.Data.MyUserData.Instance.session);
			}
			// Keys already present are kept; only a missing connection_id or client_data_version
			// is filled in.
			if (request.isConnectionIdRequired && !backendRequest.parameters.ContainsKey ("connection_id")) {
				backendRequest.parameters.Add ("connection_id", GenerateConnectionId ());
			}
			if (!backendRequest.parameters.ContainsKey ("client_data_version")) {
				backendRequest.parameters.Add ("client_data_version", Obtero.Common.MasterDataManager.clientDataVersion);
			}

			// http ヘッダに暗号化したバージョン文字列をつける
			Dictionary<string,string> requestHeaders = backendRequest.GetHeaders ();
			// The version header is added only if the request's headers lack it.
			if (!requestHeaders.ContainsKey (Config.API_REQUEST_HEADER_KEY_VERSION)) {
				requestHeaders.Add (Config.API_REQUEST_HEADER_KEY_VERSION, Const.GetEncryptedVersionString ());
			}

			// http ヘッダに署名を付ける
			if (request.isSignatureRequired == true) {
				// A signature header built from Config's signature settings is set only when the
				// request requires it.
				backendRequest.SetSignature (Config.API_SIGNATURE_HEADER_KEY, Config.API_SIGNATURE_SECRET, Config.API_SIGNATURE_SALT, Config.API_SIGNATURE_MASK);
			}

			return backendRequest;
		}

		/// <summary>
		/// GUID形式のidを生成して返す
		/// </summary>
		public static string GenerateConnectionId ()
		{
			// A new random GUID on each call, in the default hyphenated string form.
			return System.Guid.NewGuid ().ToString ();
		}
		
		/// <summary>
		/// Bootstrap 事前準備処理
		/// </summary>
		/// <param name="masterDataJson">Master data json.</param>
		/// <param name="onFinishLoadingMasterData">On finish loading master data.</param>
		/// <param name="onFinishPrepareBootstrap">On finish prepare bootstrap.</param>
		public void PrepareBootstrap (string masterDataJson, OnFinishLoadingMasterData onFinishLoadingMasterData, OnFinishPrepareBootstrap onFinishPrepareBootstrap)
		{
			// Builds the worker's input, including the two cache file paths under BackendLogic's
			// cache directory.
			LoadClientDataOnThreadParam param = new LoadClientDataOnThreadParam {
				masterDataJson = masterDataJson, 
				clientDataVersionCachePath = BackendLogic.CacheFilePath ("client_data_version.dat"),
				clientDataCachePath = BackendLogic.CacheFilePath ("client_data.dat"),
				onFinishLoadingMasterData = onFinishLoadingMasterData, 
				onFinishPrepareBootstrap = onFinishPrepareBootstrap
			};

			// A thread that has been started, or set to null by the worker, is replaced with a new
			// one before the handshake fields are reset.
			if (_clientDataLoadingThread == null || _clientDataLoadingThread.ThreadState != System.Threading.ThreadState.Unstarted) {
				_clientDataLoadingThread = new System.Threading.Thread (LoadClientDataOnThread);
			}
			_clientDataVersionRead = false;
			_clientDataCacheStatus = ClientDataCacheStatus.WaitingForRequiredVersion;
			_clientDataLoadingThread.Start (param);
		}
		
		/// <summary>
		/// Carries everything the worker needs, since a parameterized thread start takes one
		/// object.
		/// </summary>
		private class LoadClientDataOnThreadParam
		{
			public string masterDataJson;
			public string clientDataVersionCachePath;
			public string clientDataCachePath;
			public OnFinishLoadingMasterData onFinishLoadingMasterData;
			public OnFinishPrepareBootstrap onFinishPrepareBootstrap;
		}

		/// <summary>
		/// スレッドでクライアントデータをローディングする
		/// </summary>
		/// <param name="param">Param.</param>
		private void LoadClientDataOnThread (object param)
		{
			// Runs on the worker thread, so both callbacks are invoked on it. It loads master
			// data, signals that, reads the cached version file if there is one, and then waits
			// for Bootstrap's decision.
			LoadClientDataOnThreadParam loadParam = (LoadClientDataOnThreadParam)param;

			Obtero.Common.MasterDataManager.LoadResources (loadParam.masterDataJson);
			loadParam.onFinishLoadingMasterData ();

			if (System.IO.File.Exists (loadParam.clientDataVersionCachePath)) {
				Obtero.Service.RootServiceGenerated.New ().ClientDataJsonFromCache<Obtero.Models.Data.ClientDataVersionData> (loadParam.clientDataVersionCachePath);
			}
			// Set even when no version cache exists, so Bootstrap's wait loop can end.
			_clientDataVersionRead = true;

			// Polls every 10 ms until Bootstrap's second step sets Use or NotUse, or its finish
			// handler sets NotUse when that step never ran.
			while (_clientDataCacheStatus == ClientDataCacheStatus.WaitingForRequiredVersion) {
				// 最新化必要かどうかがキャッシュから読み取れていないといけない
				System.Threading.Thread.Sleep (10);
			}

			if (_clientDataCacheStatus == ClientDataCacheStatus.Use) {
				bool loaded = false;
				if (System.IO.File.Exists (loadParam.clientDataCachePath)) {
					loaded = Obtero.Service.RootServiceGenerated.New ().ClientDataJsonFromCache<Obtero.Models.Data.Response.ClientDataJsonResponse> (loadParam.clientDataCachePath);
				}
				// The cache is rejected when the file is missing, fails to load, or holds an older
				// version than the server requires. For example, cached 5 against required 6
				// deletes both cache files and reports FailedToUse.
				if (!loaded || Obtero.Common.MasterDataManager.clientDataVersion < requiredClientDataVersion) {
					// キャッシュを使う判定にしていたが読み込んだステータスが古かったら
					// クライアントデータ読み込みに失敗したという扱いにする
					System.IO.File.Delete (loadParam.clientDataVersionCachePath);
					System.IO.File.Delete (loadParam.clientDataCachePath);
					_clientDataCacheStatus = ClientDataCacheStatus.FailedToUse;
				}
			}

			loadParam.onFinishPrepareBootstrap (_clientDataCacheStatus);

			// Cleared so that the next PrepareBootstrap makes a fresh thread and Bootstrap's wait
			// loop sees no worker.
			_clientDataLoadingThread = null;
		}

		public delegate void OnFinishLoadingMasterData ();

		// Bootstrap 事前準備完而(起動画面を出して良い状態かどうか)
		public delegate void OnFinishPrepareBootstrap (ClientDataCacheStatus status);

		public delegate void OnSuccessBootstrap ();

		public delegate void OnFailureBootstrap (Obtero.Models.Data.Metadata metadata);

		/// <summary>
		/// Instantiate
		/// </summary>
		/// <param name="onSuccess">On success.</param>
		/// <param name="onFailure">On failure.</param>
		public void Bootstrap (OnSuccessBootstrap onSuccess, OnFailureBootstrap onFailure, params BackendOption[] options)
		{
			// Start timing is recorded only until the first bootstrap finishes, since the finish
			// handler sets isLaunched.
			if (!this.isLaunched) {
				GoogleAnalyticsManager.Instance.analytics.TrackTiming ("Launch", "loadTime", "bootstrapStart");
			}

			// Callbacks are added before the isBootstrapping check, so a call made while a
			// bootstrap is running is still answered when that run finishes.
			this.onSuccessBootstrap += onSuccess;
			this.onFailureBootstrap += onFailure;

			if (this.isBootstrapping) {
				return;
			}

			this.isBootstrapping = true;

			string startupJsonFileName = null;

			Obtero.Common.Task<int> task = new Obtero.Common.Task<int> ();

			// Step 1 fetches the required versions. A redirect URL, or an app version below
			// requiredVersion, ends the step with an error before the versions are stored. For
			// example, 1.2.0 against 1.10.0 fails, because System.Version compares each part as a
			// number. On success the server's clientDataVersion becomes the task's last result.
			task.Add ((Obtero.Common.Task<int>.Callbacks callbacks, int lastResult) => {
				Obtero.Service.RootServiceGenerated.New ().RequiredVersionJson ((string requiredVersion, 
					string latestVersion, 
					string appleGuardVersion, 
					int clientDataVersion, 
					string redirectUrl, 
					string sJsonFileName) => {
					// リダイレクト情報があった場合はリダイレクト処理をする
					if (!string.IsNullOrEmpty (redirectUrl)) {
						Obtero.Common.MasterDataManager.redirectUrl = redirectUrl;
						Obtero.Models.Data.Metadata metadata = Obtero.Models.Data.Metadata.CreateError (Obtero.Models.Data.ErrorData.ErrorId.ClientCantStart);
						metadata.errorReportRequired = false;
						callbacks.onFinish (metadata);
						return;
					}

					string versionString = Const.GetVersionString ();

					// バージョンチェック
					if (new System.Version (versionString) < new System.Version (requiredVersion)) {
						Obtero.Models.Data.Metadata metadata = Obtero.Models.Data.Metadata.CreateError (Obtero.Models.Data.ErrorData.ErrorId.ClientAppVersionError);
						metadata.errorReportRequired = false;
						callbacks.onFinish (metadata);
						return;
					}

					this.latestVersion = latestVersion;
					this.requiredClientDataVersion = clientDataVersion;
					startupJsonFileName = sJsonFileName;

					callbacks.onFinishWithLastResult (Obtero.Models.Data.Metadata.CreateSuccess (), clientDataVersion);
				}, (Obtero.Models.Data.Metadata metadata) => {
					callbacks.onFinish (metadata);
				}, options);
			});

			task.Add ((Obtero.Common.Task<int>.Callbacks callbacks, int lastResult) => {
				// キャッシュとの比較ができる状態になっているまで待つ
				while (this._clientDataLoadingThread != null && this._clientDataLoadingThread.ThreadState == System.Threading.ThreadState.Running && !this._clientDataVersionRead) {
					System.Threading.Thread.Sleep (10);
				}

				// DB を最新の状態にする
				bool isUpToDate = Obtero.Common.MasterDataManager.clientDataVersion >= task.LastResult;
				if (!isUpToDate) {
					// 最新化が必要ならキャッシュを使わずリクエスト
					_clientDataCacheStatus = ClientDataCacheStatus.NotUse;
					Obtero.Service.RootServiceGenerated.New ().ClientDataJson (task.LastResult, () => {
						callbacks.onFinish (Obtero.Models.Data.Metadata.CreateSuccess ());
					}, (Obtero.Models.Data.Metadata metadata) => {
						callbacks.onFinish (metadata);
					}, options);
				} else {
					// 最新化不要ならキャッシュを使う
					_clientDataCacheStatus = ClientDataCacheStatus.Use;
					callbacks.onFinish (Obtero.Models.Data.Metadata.CreateSuccess ());
				}
			});

			// Added only when push notifications are not yet registered; this step ends only when
			// the register listener fires with a token.
			if (!PushNotification.isRegisted) {
				task.Add ((Obtero.Common.Task<int>.Callbacks callbacks, int lastResult) => {
					PushNotification.AddOnRegisterListener ((string token) => {
						callbacks.onFinish (Obtero.Models.Data.Metadata.CreateSuccess ());
					});
					PushNotification.Register (Config.PUSH_NOTIFICATION_APIKEY);
				});
			}

			task.Add ((Obtero.Common.Task<int>.Callbacks callbacks, int lastResult) => {
				// startupJsonFileName is the value step 1 stored from the server's response.
				Obtero.Service.RootServiceGenerated.New ().StartupJson (startupJsonFileName, () => {
					callbacks.onFinish (Obtero.Models.Data.Metadata.CreateSuccess ());
				}, (Obtero.Models.Data.Metadata metadata) => {
					callbacks.onFinish (metadata);
				}, options);
			});

			task.OnFinish (() => {
				bool alreadyLaunched = this.isLaunched;
				if (!this.isLaunched) {
					this.isLaunched = true;
				}

				// If step 2 never set a status, the worker would keep polling; NotUse releases it.
				if (_clientDataCacheStatus == ClientDataCacheStatus.WaitingForRequiredVersion) {
					// クライアントデータに関する最終処理が来ないまま、前段までの処理が終わった場合（ここにくるのはAPI errorの前提条件のケース）
					_clientDataCacheStatus = ClientDataCacheStatus.NotUse;
				}

				this.isBootstrapping = false;

				// Maintenance comes first: if a failure callback is pending, it gets
				// UnderMaintenance even when every step succeeded. Otherwise the task's last
				// metadata picks success or failure.
				if (this.onFailureBootstrap != null && this.IsMaintenanceNow ()) {
					Obtero.Models.Data.Metadata metadata = Obtero.Models.Data.Metadata.CreateError (Obtero.Models.Data.ErrorData.ErrorId.UnderMaintenance);
					metadata.errorReportRequired = false;
					this.onFailureBootstrap (metadata);
				} else if (this.onSuccessBootstrap != null && task.LastMetadata.isSuccess) {
					if (!alreadyLaunched) {
						GoogleAnalyticsManager.Instance.analytics.TrackTiming ("Launch", "loadTime", "bootstrapFinish");
					}
					this.onSuccessBootstrap ();
				} else if (this.onFailureBootstrap != null && !task.LastMetadata.isSuccess) {
					this.onFailureBootstrap (task.LastMetadata);
				}

				// Cleared so the next Bootstrap starts with only its own callbacks.
				this.onSuccessBootstrap = null;
				this.onFailureBootstrap = null;
			});
         
			task.Start ();
		}

		/// <summary>
		/// これ実行中にリクエストが発生すると、実行完了時に同期を取る
		/// </summary>
		private bool _isSyncTimeRequired;

		/// <summary>
		/// サーバーの時間を同期する
		/// </summary>
		public void SyncTime ()
		{
			// While a request is in flight the ping is put off until Execute's success path;
			// otherwise it pings now, and errors go to SystemMessageManager.HandleError.
			if (this.isDuringExecution) {
				// 実行中だったらpingの代わりになる別のリクエストが発行された時に呼び出して
				// 二重にpingしないようにする
				this._isSyncTimeRequired = true;
			} else {
				// 実行中出なかったら今 ping
				this._isSyncTimeRequired = false;
				Obtero.Service.RootServiceGenerated.New ().Ping (() => {
				}, SystemMessageManager.Instance.HandleError);
			}
		}
		
		/// <summary>
		/// Clears the cache.
		/// </summary>
		public static void ClearCache ()
		{
			Obtero.Service.RootServiceGenerated.New ().DeleteClientDataCache ();
		}

		/// <summary>
		/// Written by both Bootstrap and the worker thread; see _clientDataCacheStatus for which
		/// side sets which value.
		/// </summary>
		public enum ClientDataCacheStatus
		{
			WaitingForRequiredVersion, //最新化必要かどうかがちゃんと読み込まれるまで
			Use, //キャッシュを使用して良い
			NotUse, //キャッシュを使用しない
			FailedToUse, //キャッシュを使用しようとして失敗した
		}

		public enum GameFunction
		{
			Enable_Invitation_Campaign, //招待キャンペーン
			Enable_CAR, //退出防止機能（Cancel And Retire）
			Enable_Appdriver,//Appdriver
			Enable_Serial_Campaign, // 引き継ぎキャンペーン
			Enable_Common_Serial_Campaign, //引き継ぎコードキャンペーン
			Enable_Game_Infirmary_And_Yell_Count_Display, // 中入院？＋応援数表示
			Enable_Avatar_Item_Empty_Belt, // アバターアイテム空ベルト
			Enable_Game_Ally_Infirmary_And_Yell_Count_Display, // 中入院？＋応援数表示(味方用)
			Enable_Event_Meteor_Async_Collect, //イベント限定回収モード
		}

		/// <summary>
		/// 指定した機能が有効かどうかを判定
		/// アプリバージョンの判定じゃないので注意
		/// GameFunction.ToString().ToLower() でリクエストキーとする
		/// </summary>
		public static bool IsEnableGameFunction (GameFunction function)
		{
			// A function counts as enabled when no switch table is loaded or it has no entry; a
			// listed one is enabled only by a value of exactly 1. For example, Enable_CAR looks up
			// "enable_car", and a stored 0 disables it.
			if (Obtero.Common.MasterDataManager.featureSwitches != null) {
				string functionName = function.ToString ().ToLower ();
				if (Obtero.Common.MasterDataManager.featureSwitches.ContainsKey (functionName)) {
					return (Obtero.Common.MasterDataManager.featureSwitches [functionName] == 1);
				}
			}
			return true;
		}
	}
}
