/*
 * Runs the client side of the onboarding flows. It keeps one progress object per flow (first
 * tutorial, team selection, extension) in StateManager, creating each object the first time it is
 * asked for, and fills them from backend JSON requests. TutorialJson loads the first tutorial's
 * data: it seeds MyUserData with the player, starter items and an equipment set, and keeps the
 * rest for later steps such as PracticePrepairStart and the gacha item methods. Checkpoints are
 * sent with a challenge string that is cached in state and retried on error id 1017. The second
 * tutorial's game data is downloaded once, its placeholders are filled, and it is saved to a local
 * "tutorialGame" file that each Game* method reads again.
 */
using Beltelio;
using Beltelio.Util;
using Beltelio.Logic.Backend;
using Obtero.Logic;
using Obtero.Common;
using Obtero.Models.State;
using Obtero.Models.Data;
using Obtero.Models.Data.Request;
using Obtero.Models.Data.Response;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using At.Pkgs.Logging;

namespace Obtero.Service
{
	/// <summary>
	/// Overrides the generated service's request methods so that each successful response also
	/// updates local user data or a tutorial state object before onSuccess runs.
	/// </summary>
	public class TutorialService : TutorialServiceGenerated
	{
		/// <summary>
		/// These integer values are sent to the server as check_point and kept in
		/// passedCheckPoints, so changing a value breaks the match with checkpoints already
		/// recorded. Values 1–14 belong to the first tutorial and 15–20 to the second.
		/// </summary>
		public enum CheckPoint
		{
			// チュートリアル1
			RegisterAvatar = 1, 	// 一度でもアバターを登録
			RegisterPosition = 2, // 一度でもポジションを登録
			Dream = 3, 				// 一度でも夢を見た
			AssetBundle = 4, 	// 一度でもアセットバンドル取得
			BeforePractice = 5, 		// 一度でも事前準備を開始
			Practice = 6, 			// 一度でもリハを開始
			PracticeComplete = 7,	// 一度でもリハ完了
			BeforeCollection = 8, 	// 一度でも図鑑イベントを見た
			Collection = 9, 		// 一度でも図鑑を完成させた
			BeforeGacha = 10, 		// 一度でもガチャを見た
			Gacha = 11, 			// 一度でもガチャを引いた
			BeforeLocker = 12, 		// 一度でもロッカールームへ遷移した
			Locker = 13, 			// 一度でもロッカールームへ帰還した
			RegisterName = 14,		// 一度でも名前を登録した

			// チュートリアル2
			GameDecideMember = 15,
			GameSummary = 16,
			GameYell = 17,
			GameSkill = 18,
			GameResult = 19,
			AfterGame = 20
		}
		public TutorialService() : base()
		{
		}

		// チュートリアル進行中ステート取得
		public FirstTutorialState GetFirstTutorialState()
		{
			// GetState returns null when no state of this type is registered. The new object is
			// registered, so every later caller, including the request callbacks below, shares the
			// same instance.
			FirstTutorialState state = StateManager.Instance.GetState<FirstTutorialState>();

			// チュートリアル進行中じゃなかったら、新規
			if( state == null )
			{
				state = new FirstTutorialState();
				StateManager.Instance.SetState( state );
			}

			return state;
		}

		// アバター一覧取得
		public List<AvatarData> GetAvatars()
		{
			List<AvatarData> avatars = new List<AvatarData>();
			// The result has one entry per id in firstAvatarIds, in the same order. Each id is
			// resolved through GetAvatar.
			foreach( int avatarId in MasterDataManager.firstAvatarIds )
				avatars.Add( MasterDataManager.GetAvatar( avatarId ) );
			return avatars;
		}

		// アバター選択
		public void SetAvatar( AvatarData avatar )
		{
			FirstTutorialState state = GetFirstTutorialState();
			// The choice is only kept in state. Nothing is sent to the server here.
			state.avatar = avatar;
		}

		// ポジション選択
		public void SetPosition( Const.FieldingPositionType positionType )
		{
			FirstTutorialState state = GetFirstTutorialState();
			state.positionType = positionType;
		}

		// 名前選択
		public void SetUserName( string name, PlayerServiceGenerated.OnSuccessCheckName onSuccess, OnFailure onFailure )
		{
			// The name is written to state only inside CheckName's success callback. On failure
			// the state is left unchanged and onFailure is passed straight through.
			PlayerService.New().CheckName( name, delegate()
			{
				FirstTutorialState state = GetFirstTutorialState();
				state.userName = name;
				onSuccess();
			}, onFailure );
		}

		// 選手名選択
		public void SetPlayerName( string name, PlayerServiceGenerated.OnSuccessCheckName onSuccess, OnFailure onFailure )
		{
			// Same flow as SetUserName, but the checked name goes to playerName.
			PlayerService.New().CheckName( name, delegate()
			{
				FirstTutorialState state = GetFirstTutorialState();
				state.playerName = name;
				onSuccess();
			}, onFailure );
		}

		// 一発目のJson取得
		// avatarId, userName, positionType をステートから取得
		public override void TutorialJson( int avatarId, OnSuccessTutorialJson onSuccess, OnFailure onFailure )
		{
			TutorialJsonRequest request = new TutorialJsonRequest();
			// Only the avatar id goes into the URL. For example, avatar 3 becomes "avatar_id"="3".
			request.urlParameters.Add( "avatar_id", avatarId.ToString() ); 
			ApplicationLogic.Instance.Execute( request, delegate( Metadata metadata )
			{
				if( metadata.isSuccess )
				{
					TutorialJsonResponse response = metadata.backendResult.responseObject.GetContent<TutorialJsonResponse>();

					FirstTutorialState state = GetFirstTutorialState();

					// プレイヤーデータ
					MyUserData.Instance.players = new List<PlayerLargeData>(){response.player};
					// The local player list is replaced by the single player from the response.
					// The next assignment copies the position chosen earlier through SetPosition,
					// so SetPosition is expected to run before this request.
					MyUserData.Instance.playerId = response.player.id;

					// ポジション
					MyUserData.Instance.mainPlayer.positionType = (int)state.positionType;

					// おさがり装備
					int mainEquipItemPriority = UserGameItemLargeData.mainEquipItemPriority;
					// The three starter items use fixed ids in code rather than ids from the
					// response. All are equipped at mainEquipItemPriority, while the gacha item
					// added after them is unequipped with priority 0.
					List<UserGameItemLargeData> userItems = new List<UserGameItemLargeData>()
					{
						new UserGameItemLargeData(){isEquipped=true, priority=mainEquipItemPriority, gameItemId=20001},
						new UserGameItemLargeData(){isEquipped=true, priority=mainEquipItemPriority, gameItemId=30001},
						new UserGameItemLargeData(){isEquipped=true, priority=mainEquipItemPriority, gameItemId=40001}
					};

					// ガチャのカスタムアイテム
					userItems.Add( new UserGameItemLargeData(){isEquipped=false, priority=0, gameItemId=response.gachaGameItemId} );

					// 装備アイテムにAbilityをマージする
					foreach( UserGameItemLargeData userItem in userItems )
					{
						// Each of the four items merges abilities from its own gameItem before the
						// whole list is handed to UpdateUserGameItemData.
						userItem.MergeAbility(userItem.gameItem); // 新しいアイテムが追加されたので最新の状態にしてあげる
					}
					MyUserData.Instance.UpdateUserGameItemData( userItems );

					// 装備セット
					UserGameItemEquipmentSetData gameItemEquipmentSetData = new UserGameItemEquipmentSetData()
					{
						name = response.gameItemEquipmentSetName,
						isEquipped = true,
						userItems = new List<UserEquipmentSetGameItemData>()
					};
					// The set list is replaced by this one equipped set, which has an empty item
					// list.
					MyUserData.Instance.UpdateGameItemEquipmentSetList( new List<UserGameItemEquipmentSetData>(){gameItemEquipmentSetData} );

					// 以降の特定のJsonで使用するやつはステートに保存
					state.practiceInfo = response.practiceInfo;
					// These fields are kept only in state. Later methods (PracticePrepairStart,
					// GetGachaUserGameItem, EquipGachaItem) read them, so those methods need this
					// request to have succeeded first.
					state.storyInfo = response.storyInfo;
					state.collection = response.collection;
					state.collectionItem = response.collectionItem;
					state.collectionTask = response.collectionTask;
					state.collectionTaskIncentive = response.collectionTaskIncentive;
					state.gachaGameItemId = response.gachaGameItemId;
					state.gachaSkillId = response.gachaSkillId;
					state.afterPlayer = response.playerAfterPractice;
					// The post-practice player is given the same position as mainPlayer, so both
					// reflect the earlier SetPosition choice.
					state.afterPlayer.positionType = (int) state.positionType;

					// onSuccess runs only after all local data and state are set. On failure none
					// of them are changed.
					onSuccess();
				}
				else
				{
					onFailure( metadata );
				}
			});
		}

		// ガチャで入手したアイテム
		public UserGameItemLargeData GetGachaUserGameItem()
		{
			// TutorialJson must have added the gacha item to userGameItems first, because the
			// result of Find is used without a check.
			UserGameItemLargeData gachaGameItem = MyUserData.Instance.userGameItems.Find( userItem => userItem.gameItemId == GetFirstTutorialState().gachaGameItemId );

			// スキルはステートに保存しとかないとそのアイテムで覚えたスキルがステートのアイテムにマージできない
			gachaGameItem.activeSkillId = GetFirstTutorialState().gachaSkillId;

			// This is the live item inside MyUserData, so setting activeSkillId here also changes
			// the user's item list.
			return gachaGameItem;
		}

		// ガチャで手に入れたアイテムを着用する
		public void EquipGachaItem()
		{
			// The gacha item's type comes from master data and decides which user items are
			// touched.
			GameItemData gameItem = MasterDataManager.GetGameItem( GetFirstTutorialState().gachaGameItemId );
			foreach( UserGameItemLargeData userItem in MyUserData.Instance.userGameItems )
			{
				// Only items of the gacha item's type change, and each of them gets main priority.
				// For example, with two items of that type, ids A and G where G is the gacha item,
				// A becomes unequipped and G becomes equipped.
				if( userItem.gameItem.type == gameItem.type )
				{
					userItem.isEquipped = userItem.gameItemId == gameItem.id;
					userItem.priority = UserGameItemLargeData.mainEquipItemPriority;
				}
			}
			// mainPlayer's bat slot is set to the gacha item's id.
			MyUserData.Instance.mainPlayer.equippedItem.bat = gameItem.id;
		}

		// 事前準備開始イベントが発生する前に呼び出す
		public void PracticePrepairStart()
		{
			// Copies the practice data saved by TutorialJson into PracticeState, so TutorialJson
			// must have succeeded before this is called.
			FirstTutorialState state = GetFirstTutorialState();

			PracticeState practiceState = PracticeService.New().GetState();
			practiceState.player = MyUserData.Instance.mainPlayer;
			practiceState.practice = state.practiceInfo.practice;
			practiceState.squareDataList = state.practiceInfo.squares;
			practiceState.nextDotsList = state.practiceInfo.dices;
			// The dice count starts at the practice's full diceCount, and the stopped square index
			// 0 starts play at the first square.
			practiceState.remainDiceCount = state.practiceInfo.practice.diceCount;
			practiceState.lastStoppedSquareIndex = 0;
			practiceState.afterPlayer = state.afterPlayer;
			// A new empty list, so no pair-training partners carry over from any earlier practice
			// state.
			practiceState.pairTrainingPlayers = new List<PairTrainingPlayerData>();
		}

		// 最初のゲーム終了パケット
		// 戻りでContinue() が成功すると画面遷移する
		public override void CompleteFirstTimeGame( OnSuccessCompleteFirstTimeGame onSuccess, OnFailure onFailure )
		{
			TutorialCompleteFirstTimeGameRequest request = new TutorialCompleteFirstTimeGameRequest();
			ApplicationLogic.Instance.Execute( request, delegate( Metadata metadata )
			                                  {
				if( metadata.isSuccess )
				{
					TutorialCompleteFirstTimeGameResponse response = metadata.backendResult.responseObject.GetContent<TutorialCompleteFirstTimeGameResponse>();
					// The stored phase is overwritten only when the response includes one.
					if( response.userTutorialPhase != null )
						MyUserData.Instance.userTutorialPhase = response.userTutorialPhase;
					// Removes the file written by TutorialGameJson. After this, the Game* methods
					// that read it have no data until TutorialGameJson runs again.
					JsonExporter.DeleteJsonFile ("tutorialGame");
					onSuccess();
					// The FoxManager call runs after onSuccess has returned.
					FoxManager.Instance.SendFoxInformation (FoxLtvPoint.tutorial, MyUserData.Instance.id.ToString());

				} else {
					onFailure(metadata);
				}
			});
		}	

		// チェックポイントを記録する
		// すでに記録済みならリクエストを送らない
		public void PassCheckPoint( TutorialService.CheckPoint checkPoint, OnSuccessPassCheckPoint onSuccess, OnFailure onFailure )
		{
			// A fresh instance is fine here, because the state lives in StateManager and not in
			// the service object.
			FirstTutorialState firstTutorialState = TutorialService.New().GetFirstTutorialState();
			// Checkpoints already passed skip the request and report success at once. For example,
			// a second call with Dream does nothing but call onSuccess.
			if( !firstTutorialState.passedCheckPoints.Contains((int)checkPoint) )
				PassCheckPoint( RegisterService.New().GetUuid(), (int)checkPoint, onSuccess, onFailure );
			else
				onSuccess();
		}

		public override void PassCheckPoint( string uuid, int checkPoint, OnSuccessPassCheckPoint onSuccess, OnFailure onFailure )
		{
			var state = GetFirstTutorialState();
			// A challenge cached from an earlier request is reused. An empty one means a new
			// challenge must be fetched first.
			if (string.IsNullOrEmpty(state.challenge))
			{
				RootService.New().RequestChallenge( delegate(Metadata metadata, string challenge)
				{
					// The challenge is cached before the request is sent, so a checkpoint sent
					// later can reuse it.
					state.challenge = challenge;

					PassCheckPoint( uuid, checkPoint, challenge, onSuccess, onFailure );
				},
					delegate(Metadata metadata)
				{
					onFailure( metadata );
				});
			}
			else
			{
				PassCheckPoint( uuid, checkPoint, state.challenge, onSuccess, onFailure );
			}
		}

		/// <summary>
		/// Builds the request from uuid, checkpoint, the challenge and a response that
		/// RootService.GenerateResponse derives from that challenge.
		/// </summary>
		private void PassCheckPoint( string uuid, int checkPoint, string challenge, OnSuccessPassCheckPoint onSuccess, OnFailure onFailure )
		{
			TutorialPassCheckPointRequest request = new TutorialPassCheckPointRequest();
			request.parameters.Add( "uuid", uuid );
			request.parameters.Add( "check_point", checkPoint );
			request.parameters.Add( "challenge", challenge );
			request.parameters.Add( "response", RootService.New().GenerateResponse( challenge ) );

			// GoogleAnalytics
			GoogleAnalyticsManager.Instance.analytics.TrackEvent("Tutorial", System.Convert.ToString(checkPoint), "Pass", 1);


			ApplicationLogic.Instance.Execute( request, delegate( Metadata metadata )				                                       
			{
				if( metadata.isSuccess )
				{
					// チェックポイントを追加
					GetFirstTutorialState().passedCheckPoints.Add(checkPoint);
					// Success resets the retry counter, so the next checkpoint starts counting
					// from zero.
					GetFirstTutorialState().challengeFailureCount = 0;
					onSuccess();
				}
				else
				{
					var state = GetFirstTutorialState();
					// Every failure clears the cached challenge, so a retry or a later call
					// fetches a new one.
					state.challenge = null;
					// Only error id 1017 is retried. All other errors go straight to onFailure.
					if (metadata.error.id == 1017)
					{
						state.challengeFailureCount++;

						// A retry goes through the public overload, which fetches a new challenge.
						// For example, failures one and two bring the counter to 1 and 2 and
						// retry, and failure three brings it to 3 and gives up, so three attempts
						// are made in all.
						if (state.challengeFailureCount < 3)
						{
							PassCheckPoint(uuid, checkPoint, onSuccess, onFailure);
						}
						else
						{
							// The counter is reset before reporting, so a later call gets its own
							// three attempts.
							state.challengeFailureCount = 0;
							onFailure(metadata);
						}
					}
					else
					{
						onFailure(metadata);
					}
				}
			});
		}

		// ユーザベースのチェックポイント記録
		public void PassCheckPointUser( TutorialService.CheckPoint checkPoint, OnSuccessPassCheckPointUser onSuccess, OnFailure onFailure  )
		{
			// Unlike PassCheckPoint, this makes no check against passed checkpoints and sends no
			// uuid or challenge. The request is sent on every call.
			PassCheckPointUser( (int) checkPoint, onSuccess, onFailure );
		}

		public override void PassCheckPointUser( int checkPoint, OnSuccessPassCheckPointUser onSuccess, OnFailure onFailure  )
		{
			TutorialPassCheckPointUserRequest request = new TutorialPassCheckPointUserRequest();
			request.parameters.Add( "check_point", checkPoint );

			ApplicationLogic.Instance.Execute( request, delegate( Metadata metadata )				                                       
			{
				if( metadata.isSuccess )
				{
					onSuccess();
				}
				else
				{
					onFailure(metadata);
				}
			});
		}

		/*-----------------------------
				TUTORIAL 2
		------------------------------*/

		public override void TutorialTeamSelectJson ( int avatarId , OnSuccessTutorialTeamSelectJson onSuccess , OnFailure onFailure )
		{	
			TutorialTeamSelectJsonRequest request = new TutorialTeamSelectJsonRequest();
			request.urlParameters.Add( "avatar_id", avatarId.ToString() ); 
			ApplicationLogic.Instance.Execute( request, delegate( Metadata metadata )
			                                  { 
				if( metadata.isSuccess )
				{
					// Only storyInfo is kept, in the team selection state. The caller's onSuccess
					// takes no arguments.
					TutorialTeamSelectJsonResponse response = metadata.backendResult.responseObject.GetContent<TutorialTeamSelectJsonResponse>();		
					SelectTeamTutorialState state = GetSelectTeamTutorialState();
					state.storyInfo = response.storyInfo;

					onSuccess();
				}
				else
				{
					onFailure( metadata );
				}
				
			});
			
		}

		// チーム作成時 チーム選択のチュートリアル ステートの操作

		// チーム作成時進行中ステート取得
		public SelectTeamTutorialState GetSelectTeamTutorialState()
		{
			// Uses the same lazy create-and-register pattern as GetFirstTutorialState.
			SelectTeamTutorialState state = StateManager.Instance.GetState<SelectTeamTutorialState>();

			// チュートリアル進行中じゃなかったら、新規
			if( state == null )
			{
				state = new SelectTeamTutorialState();
				StateManager.Instance.SetState( state );
			}

			return state;
		}

		// 2発目のチュートリアルはTutorialGameConstJson できめうちのものを持ってる
		public override void TutorialGameConstJson ( OnSuccessTutorialGameConstJson onSuccess , OnFailure onFailure )
		{
			TutorialGameConstJsonRequest request = new TutorialGameConstJsonRequest();
			ApplicationLogic.Instance.Execute( request, delegate( Metadata metadata )
			{
				if( metadata.isSuccess )
				{
					TutorialGameConstJsonResponse response = metadata.backendResult.responseObject.GetContent<TutorialGameConstJsonResponse>();
					GameState state = GameService.New().GetState();
					// TutorialGameJson reads this value, so this request must succeed before that
					// one.
					state.tutorialFirstGameInfoData = response.constTutorialInfo;

					onSuccess();
				}
				else
				{
					onFailure( metadata );
				}
			});
		}

		/// <summary>
		/// NotParse returns the raw response text, which has its placeholders replaced before it is
		/// parsed.
		/// </summary>
		public override void TutorialGameJson(Const.FieldingPositionType positionType, OnSuccessTutorialGameJson onSuccess, OnFailure onFailure)
		{
			TutorialGameJsonRequest request = new TutorialGameJsonRequest();

			request.urlParameters.Add( "position_type", positionType.GetId().ToString() );
			ApplicationLogic.Instance.Execute( request, delegate( Metadata metadata ){
				if( metadata.isSuccess )
				{
					// 次スイング結果
					GameState gameState = GameService.New().GetState();
					TutorialFirstGameInfoData tutorialFirstGameInfo = gameState.tutorialFirstGameInfoData;

					// The skill comes from the fixed data stored by TutorialGameConstJson. If it
					// is missing, the call fails with InvalidData and no file is written.
					SkillData skillData = MasterDataManager.GetSkillData( tutorialFirstGameInfo.skillId );
					if( skillData == null )
					{
						onFailure( Metadata.CreateError( ErrorData.ErrorId.InvalidData ) );
						return;
					}

					// Each key is replaced as plain text anywhere in the raw response, and
					// matching is case-sensitive, so both spellings of the team id key are listed.
					// Keys with escaped quotes include the quotes themselves, so a quoted
					// placeholder becomes a bare JSON value. For example, bat 42 gives 42 and no
					// bat gives null. The stamina value is 200 minus the cost at 3; a cost of 50
					// gives "150".
					Dictionary<string, string> _tutorialJsonConstDic = new Dictionary<string, string>()
					{
						{ "obtero-game-id", "-1" },
						{ "obtero-team-id", MyUserData.Instance.team.id.ToString() },
						{ "obtero-team-Id", MyUserData.Instance.team.id.ToString() },
						{ "obtero-team-short-name", MyUserData.Instance.team.shortName },
						{ "obtero-team-name", MyUserData.Instance.team.name },
						{ "obtero-team-prefecture", MyUserData.Instance.team.prefecture.ToString() },
						{ "obtero-team-blockId", MyUserData.Instance.team.blockId.ToString() },
						{ "obtero-my-player-id", MyUserData.Instance.mainPlayer.id.ToString() },
						{ "obtero-my-user-id", MyUserData.Instance.id.ToString() },
						{ "obtero-my-position-type", MyUserData.Instance.mainPlayer.positionType.ToString() },
						{ "obtero-my-avatar-id", MyUserData.Instance.mainPlayer.avatarId.ToString() },
						{ "obtero-my-player-name", MyUserData.Instance.mainPlayer.name },
						{ "obtero-my-player-rank", MyUserData.Instance.mainPlayer.rank.ToString() },
						{ "\"obtero-my-equip-bat\"", ( MyUserData.Instance.mainPlayer.equippedItem.bat == null )? "null" : MyUserData.Instance.mainPlayer.equippedItem.bat.ToString()	},
						{ "\"obtero-my-equip-cap\"", ( MyUserData.Instance.mainPlayer.equippedItem.cap == null )? "null" : MyUserData.Instance.mainPlayer.equippedItem.cap.ToString()	},
						{ "\"obtero-my-equip-glove\"", ( MyUserData.Instance.mainPlayer.equippedItem.glove == null )? "null" : MyUserData.Instance.mainPlayer.equippedItem.glove.ToString() },
						{ "\"obtero-my-equip-face\"", ( MyUserData.Instance.mainPlayer.equippedItem.face == null )? "null" : MyUserData.Instance.mainPlayer.equippedItem.face.ToString() },
						{ "\"obtero-my-equip-uniform\"", ( MyUserData.Instance.mainPlayer.equippedItem.uniform == null ) ? "null" : MyUserData.Instance.mainPlayer.equippedItem.uniform.ToString() },
						{ "\"obtero-my-equip-spike\"", ( MyUserData.Instance.mainPlayer.equippedItem.spike == null )? "null" : MyUserData.Instance.mainPlayer.equippedItem.spike.ToString() },
						{ "\"obtero-my-equip-emblem\"", ( MyUserData.Instance.mainPlayer.equippedItem.emblem == null )? "null" : MyUserData.Instance.mainPlayer.equippedItem.emblem.ToString() },
						{ "\"obtero-my-equip-belt\"", ( MyUserData.Instance.mainPlayer.equippedItem.belt == null )? "null" : MyUserData.Instance.mainPlayer.equippedItem.belt.ToString() },
						{ "obtero-use-skill-id", skillData.id.ToString() },
						{ "obtero-use-skill-after-stamina", (200 - skillData.GetRequiredStamina( 3 )).ToString() },
						{ "obtero-vs-team-id", "-1" },
					};

					// 以下があればとりあえず追加
					if( !string.IsNullOrEmpty( tutorialFirstGameInfo.vsTeamShortName ) )
						_tutorialJsonConstDic.Add( "obtero-vs-team-short-name", tutorialFirstGameInfo.vsTeamShortName );

					// Optional opponent fields are added only when present. If a field is missing,
					// its placeholder stays in the text unchanged.
					if( !string.IsNullOrEmpty( tutorialFirstGameInfo.vsTeamName ) )
						_tutorialJsonConstDic.Add( "obtero-vs-team-name", tutorialFirstGameInfo.vsTeamName );

					if( tutorialFirstGameInfo.vsTeamBlockId != null )
						_tutorialJsonConstDic.Add( "obtero-vs-team-blockId", tutorialFirstGameInfo.vsTeamBlockId.Value.ToString() );

					if( tutorialFirstGameInfo.vsTeamPrefecture != null )
						_tutorialJsonConstDic.Add( "obtero-vs-team-prefecture", tutorialFirstGameInfo.vsTeamPrefecture.Value.ToString() );

					// StringBuilder.Replace changes every occurrence of each key, not only the
					// first.
					StringBuilder responseText = new StringBuilder( metadata.backendResult.responseText );

					foreach( KeyValuePair<string, string> placeholder in _tutorialJsonConstDic )
					{
						responseText.Replace( placeholder.Key, placeholder.Value );
					}

					// The filled text is parsed only after all replacements, because unreplaced
					// quoted placeholders would otherwise change the JSON values.
					JsonNetBackendResponse filledResponse = JsonConvert.DeserializeObject<JsonNetBackendResponse>( responseText.ToString() );
					// The typed response is then saved to the "tutorialGame" file, which every
					// later Game* method reads.
					TutorialGameJsonResponse tutorialGameResponse = filledResponse.GetContent<TutorialGameJsonResponse>();

					// ------------------------- 草ム -------------------------
					JsonExporter.ExportJsonFile( "tutorialGame", tutorialGameResponse );
					// -------------------------------------------------------

					onSuccess();
				}
				else
				{
					onFailure( metadata );
				}
			}, BackendOption.NotParse );
		}

		/// <summary>
		/// Each Game* method reads the saved file again. They depend on TutorialGameJson having
		/// succeeded, and on CompleteFirstTimeGame not having deleted the file yet.
		/// </summary>
		public void GamePlayingInfo()
		{
			// ------------------------- 草ム -------------------------
			TutorialGameJsonResponse tutorialGameResponse = JsonExporter.ImportJsonFile<TutorialGameJsonResponse>( "tutorialGame" );
			// -------------------------------------------------------

			GameService.New().SetPlayingInfo( tutorialGameResponse.gamePlayingInfo );
			tutorialGameResponse = null;
		}

		/// <summary>
		/// Hands the saved game list to GameService.
		/// </summary>
		public void GameList()
		{
			// ------------------------- 草ム -------------------------
			TutorialGameJsonResponse tutorialGameResponse = JsonExporter.ImportJsonFile<TutorialGameJsonResponse>( "tutorialGame" );
			// -------------------------------------------------------

			GameService.New().SetList( tutorialGameResponse.gameList );
			tutorialGameResponse = null;

		}

		/// <summary>
		/// Hands the saved team data to GameService.
		/// </summary>
		public void GameTeams()
		{
			// ------------------------- 草ム -------------------------
			TutorialGameJsonResponse tutorialGameResponse = JsonExporter.ImportJsonFile<TutorialGameJsonResponse>( "tutorialGame" );
			// -------------------------------------------------------

			GameService.New().SetTeams( tutorialGameResponse.gameTeams );
			tutorialGameResponse = null;
		}

		/// <summary>
		/// Passes 0 as SetInnings' first argument, along with the saved innings.
		/// </summary>
		public void GameInnings()
		{
			// ------------------------- 草ム -------------------------
			TutorialGameJsonResponse tutorialGameResponse = JsonExporter.ImportJsonFile<TutorialGameJsonResponse>( "tutorialGame" );
			// -------------------------------------------------------

			GameService.New().SetInnings( 0, tutorialGameResponse.gameInnings );
			tutorialGameResponse = null;
		}

		/// <summary>
		/// The same yell object passed to GameService is returned to the caller, with
		/// DateTimeUtil.Null passed as the time argument.
		/// </summary>
		public GameYellResponse GameYell()
		{
			// ------------------------- 草ム -------------------------
			TutorialGameJsonResponse tutorialGameResponse = JsonExporter.ImportJsonFile<TutorialGameJsonResponse>( "tutorialGame" );
			// -------------------------------------------------------
			
			GameYellResponse yellDTUpdateData = tutorialGameResponse.gameDtYell;
			GameService.New().SetYell( yellDTUpdateData, (Beltelio.Util.DateTimeUtil.Null) );

			tutorialGameResponse = null;

			return yellDTUpdateData;
		}

		/// <summary>
		/// The saved skill response is passed to GameService and then returned to the caller.
		/// </summary>
		public GameSetSkillResponse GameSetSkill()
		{
			// ------------------------- 草ム -------------------------
			TutorialGameJsonResponse tutorialGameResponse = JsonExporter.ImportJsonFile<TutorialGameJsonResponse>( "tutorialGame" );
			// -------------------------------------------------------

			GameSetSkillResponse setSkillResponse = tutorialGameResponse.gameSetSkill;
			GameService.New().SetSetSkill( setSkillResponse );

			tutorialGameResponse = null;

			return setSkillResponse;
		}

		/// <summary>
		/// The timeline is refreshed only inside DTUpdateData's success callback. The failure
		/// callback is empty, so the caller gets no report of a failure.
		/// </summary>
		public void GameDTUpdateYell()
		{
			// ------------------------- 草ム -------------------------
			TutorialGameJsonResponse tutorialGameResponse = JsonExporter.ImportJsonFile<TutorialGameJsonResponse>( "tutorialGame" );
			// -------------------------------------------------------

			GameService.New().DTUpdateData(tutorialGameResponse.gameDtYell, null,delegate
			                               {
				GameTutorialDateTimeUpdate();
			}, delegate(Metadata meta) 
			{
			});
			tutorialGameResponse = null;
		}

		/// <summary>
		/// Same flow as GameDTUpdateYell, using the saved gameSetSkill data.
		/// </summary>
		public void GameDTUpdateSkill()
		{
			// ------------------------- 草ム -------------------------
			TutorialGameJsonResponse tutorialGameResponse = JsonExporter.ImportJsonFile<TutorialGameJsonResponse>( "tutorialGame" );
			// -------------------------------------------------------

			GameService.New().DTUpdateData(tutorialGameResponse.gameSetSkill, null,delegate
			                               {
				GameTutorialDateTimeUpdate();
			}, delegate(Metadata meta) 
			{
			});
			tutorialGameResponse = null;
		}

		/// <summary>
		/// Same flow, using the saved gameDtUpdate data.
		/// </summary>
		public void GameDTUpdateChange()
		{
			// ------------------------- 草ム -------------------------
			TutorialGameJsonResponse tutorialGameResponse = JsonExporter.ImportJsonFile<TutorialGameJsonResponse>( "tutorialGame" );
			// -------------------------------------------------------

			GameService.New().DTUpdateData(tutorialGameResponse.gameDtUpdate, null,delegate
			                               {
				GameTutorialDateTimeUpdate();
			}, delegate(Metadata meta) 
			{
			});	
			tutorialGameResponse = null;
		}

		/// <summary>
		/// Acts on whichever game detail GameService currently has selected.
		/// </summary>
		public void GameTutorialDateTimeUpdate()
		{
			GameState.GameDetailData gameDetail = GameService.New().GetSelectedGameDetail();
			gameDetail.GameTutorialTimelineDateTimeUpdate();
		}

		/// <summary>
		/// Passes the saved footer data with null as the second argument.
		/// </summary>
		public void GameFooterInfo()
		{
			// ------------------------- 草ム -------------------------
			TutorialGameJsonResponse tutorialGameResponse = JsonExporter.ImportJsonFile<TutorialGameJsonResponse>( "tutorialGame" );
			// -------------------------------------------------------

			FooterService.New().SetFooterInfo (tutorialGameResponse.gameFooterInfo,null);
			tutorialGameResponse = null;
		}

		/// <summary>
		/// Returns the story data without passing anything to GameService.
		/// </summary>
		public TutorialFirstGameStoryInfoData GameStoryData()
		{
			// ------------------------- 草ム -------------------------
			TutorialGameJsonResponse tutorialGameResponse = JsonExporter.ImportJsonFile<TutorialGameJsonResponse>( "tutorialGame" );
			// -------------------------------------------------------
			return tutorialGameResponse.storyInfo;
		}

		/// <summary>
		/// Returns the first item that is at maximum experience and still has a free extension
		/// slot, or null if there is none. For example, slot 1 of 2 qualifies and slot 2 of 2 does
		/// not.
		/// </summary>
		public UserGameItemLargeData GetUserGameItemForExtension()
		{
			return MyUserData.Instance.userGameItems.Find( m => m.isMaxExperiencePoint ==  true && m.extensionSlot < m.gameItem.maxExtensionSlot );
		}

		public override void TutorialExtensionJson( OnSuccessTutorialExtensionJson onSuccess, OnFailure onFailure )
		{	
			TutorialExtensionJsonRequest request = new TutorialExtensionJsonRequest();
			ApplicationLogic.Instance.Execute( request, delegate( Metadata metadata )
			{				
				if( metadata.isSuccess )
				{
					// ここの戻りは無いので、ステートに保持しとく

					TutorialExtensionJsonResponse response = metadata.backendResult.responseObject.GetContent<TutorialExtensionJsonResponse>();
					ExtensionTutorialState state = GetExtensionTutorialState();
					// The request returns no other data, so storyInfo is kept in the extension
					// state for later screens.
					state.storyInfo = response.storyInfo;
					onSuccess();
				}
				else
				{
					onFailure( metadata );
				}
			});
		}

		// 拡張チュートリアル ステートの操作

		// 拡張チュートリアル 進行中ステート取得
		public ExtensionTutorialState GetExtensionTutorialState()
		{
			// Uses the same lazy create-and-register pattern as the other state getters.
			ExtensionTutorialState state = StateManager.Instance.GetState<ExtensionTutorialState>();

			// チュートリアル進行中じゃなかったら、新規
			if( state == null )
			{
				state = new ExtensionTutorialState();
				StateManager.Instance.SetState( state );
			}

			return state;
		}
	}
}
