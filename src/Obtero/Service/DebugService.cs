/*
 * Sends debug commands to the game backend. Each method builds a BackendRequest from
 * Config.API_URL plus a debug/ path, adds form parameters (often the current user's id and
 * session, read from the MyUserData singleton), and sends it through the BackendLogic singleton.
 * Replies are turned into Metadata with Metadata.CreateFromBackendResult and passed to the
 * caller's callback. Several grant methods first run a UserService Userinfo refresh and call back
 * only once it ends, so the caller sees the new balances. DebugLoginBonus chains two requests, and
 * the dictionary overload of DebugReceiverItem queues one grant per item in a Task before a final
 * refresh.
 */
using Obtero.Common;
using Obtero.Models.Data;
using System;
using System.Collections.Generic;

namespace Obtero.Service
{
    /// <summary>
    /// Overrides the four game-flow calls of DebugServiceGenerated and adds more debug helpers.
    /// Each call reads the user id and session from MyUserData when the request is built, before it
    /// is sent, not when the reply arrives.
    /// </summary>
    public class DebugService : DebugServiceGenerated
    {
        /// <summary>
        /// Callback shape for GiftGrant, LoginDaysCount, LastLoginAt, DebugLoginBonus and
        /// SetTutorialPhaseId. It takes the Metadata built from the reply plus the raw response
        /// object, so callers can read fields beyond success or failure.
        /// </summary>
        public delegate void OnContentLoadComplete(Metadata metadata, Beltelio.Logic.Backend.JsonNetBackendResponse content);

        #region GameDrawLots
        public override void GameDrawLots(DebugServiceGenerated.OnSuccessGameDrawLots onSuccess, AbstractService.OnFailure onFailure)
        {
            // Draw-lots sends no parameters and no session. The success callback takes no
            // arguments, so any data in the reply body is not passed on.
            var backendRequest = new Beltelio.Logic.Backend.BackendRequest(Config.API_URL + "debug/game/draw_lots");
            Beltelio.Logic.Backend.BackendLogic.Instance.Send(backendRequest,
                (Beltelio.Logic.Backend.BackendResult result) =>
                {
                    // Converts the raw backend result into a Metadata with the isSuccess flag;
                    // this conversion is used throughout the class.
                    var metadata = Metadata.CreateFromBackendResult(result);
                    if (metadata.isSuccess)
                    {
                        onSuccess();
                    }
                    else
                    {
                        // onSuccess and onFailure are both invoked without null checks, so callers
                        // of these overrides must pass both.
                        onFailure(metadata);
                    }
                });
        }
        #endregion

        #region GameAnnounceStarter
        public override void GameAnnounceStarter(long gameId, DebugServiceGenerated.OnSuccessGameAnnounceStarter onSuccess, AbstractService.OnFailure onFailure)
        {
            // Announce-starter, start-inning and post-process share one shape: a single game_id
            // parameter, the same success/failure split, and a success callback with no arguments.
            var backendRequest = new Beltelio.Logic.Backend.BackendRequest(Config.API_URL + "debug/game/announce_starter");
            // gameId goes out under the key game_id; GameStartInning, GamePostProcess and UseSkil
            // use the same key.
            backendRequest.parameters.Add("game_id", gameId);
            Beltelio.Logic.Backend.BackendLogic.Instance.Send(backendRequest,
                (Beltelio.Logic.Backend.BackendResult result) =>
                {
                    var metadata = Metadata.CreateFromBackendResult(result);
                    if (metadata.isSuccess)
                    {
                        onSuccess();
                    }
                    else
                    {
                        onFailure(metadata);
                    }
                });
        }
        #endregion

        #region GameStartInning
        public override void GameStartInning(long gameId, DebugServiceGenerated.OnSuccessGameStartInning onSuccess, AbstractService.OnFailure onFailure)
        {
            // Same flow as GameAnnounceStarter; only the endpoint path differs.
            var backendRequest = new Beltelio.Logic.Backend.BackendRequest(Config.API_URL + "debug/game/start_inning");
            backendRequest.parameters.Add("game_id", gameId);
            Beltelio.Logic.Backend.BackendLogic.Instance.Send(backendRequest,
                (Beltelio.Logic.Backend.BackendResult result) =>
                {
                    var metadata = Metadata.CreateFromBackendResult(result);
                    if (metadata.isSuccess)
                    {
                        onSuccess();
                    }
                    else
                    {
                        onFailure(metadata);
                    }
                });
        }
        #endregion

        #region GamePostProcess
        public override void GamePostProcess(long gameId, DebugServiceGenerated.OnSuccessGamePostProcess onSuccess, AbstractService.OnFailure onFailure)
        {
            // Same flow again, for the post-process endpoint.
            var backendRequest = new Beltelio.Logic.Backend.BackendRequest(Config.API_URL + "debug/game/post_process");
            backendRequest.parameters.Add("game_id", gameId);
            Beltelio.Logic.Backend.BackendLogic.Instance.Send(backendRequest,
                (Beltelio.Logic.Backend.BackendResult result) =>
                {
                    var metadata = Metadata.CreateFromBackendResult(result);
                    if (metadata.isSuccess)
                    {
                        onSuccess();
                    }
                    else
                    {
                        onFailure(metadata);
                    }
                });
        }
        #endregion

        #region RecieveGold
        /// <summary>
        /// The grant's metadata and response body are captured before the refresh. The caller gets
        /// those, not the refresh's. The refresh runs whether or not the grant succeeded, so check
        /// metadata.isSuccess in the callback. The callback gets the grant's result whether or not
        /// the refresh succeeds.
        /// </summary>
        public void RecieveGold(int add, Action<Metadata, Beltelio.Logic.Backend.JsonNetBackendResponse> callback = null)
        {
            // add is sent as-is under gold. There is no range check here, so zero or negative
            // amounts go straight to the server.
            var backendRequest = new Beltelio.Logic.Backend.BackendRequest(Config.API_URL + "debug/gold/receive");
            backendRequest.parameters.Add("gold", add);
            backendRequest.parameters.Add("user_id", MyUserData.Instance.id);
            Beltelio.Logic.Backend.BackendLogic.Instance.Send(backendRequest,
                (Beltelio.Logic.Backend.BackendResult result) =>
            {
                var metadata = Metadata.CreateFromBackendResult(result);
                var json = result.responseObject;
                // UserService.New() builds a new service instance for the refresh. Both Userinfo
                // handlers run the same callback, so the refresh's own meta is ignored either way.
                UserService.New().Userinfo(
                    (Metadata meta) => {
                        if (callback != null)
                        {
                            callback(metadata, json);
                        }
                    },
                    (Metadata meta) => { if (callback != null) { callback(metadata, json); } });
            });
        }

        #endregion RecieveGold

        #region RecieveCoin
        /// <summary>
        /// Same grant-then-refresh flow as RecieveGold, but for coin. This request also carries the
        /// session.
        /// </summary>
        public void RecieveCoin(int add, Action<Metadata, Beltelio.Logic.Backend.JsonNetBackendResponse> callback = null)
        {
            var backendRequest = new Beltelio.Logic.Backend.BackendRequest(Config.API_URL + "debug/coin/receive");
            // Attaches MyUserData's current session under the key session. The coin, user-item,
            // gift and login-bonus requests set it; the game-flow, stamina and skill requests do
            // not.
            backendRequest.SetSession("session", MyUserData.Instance.session);
            backendRequest.parameters.Add("coin", add);
            backendRequest.parameters.Add("user_id", MyUserData.Instance.id);
            Beltelio.Logic.Backend.BackendLogic.Instance.Send(backendRequest,
                (Beltelio.Logic.Backend.BackendResult result) =>
                {
                    // The coin grant's metadata and body are captured here, before the refresh.
                    // The callback below therefore reports the grant's outcome whether Userinfo
                    // succeeds or fails, so check metadata.isSuccess to learn whether coins were
                    // added.
                    var metadata = Metadata.CreateFromBackendResult(result);
                    var json = result.responseObject;
                    UserService.New().Userinfo(
                        (Metadata meta) =>
                        {
                            if (callback != null)
                            {
                                callback(metadata, json);
                            }
                        },
                        (Metadata meta) => { if (callback != null) { callback(metadata, json); } });
                });
        }

        #endregion RecieveCoin

        #region SubtractCoin
        /// <summary>
        /// The value in coin is sent as "coin" to the subtract endpoint. There is no callback, so
        /// the only visible effect is the profile refresh that follows.
        /// </summary>
        public void SubtractCoin(long coin)
        {
            // coin is a long here, while RecieveCoin takes an int.
            var backendRequest = new Beltelio.Logic.Backend.BackendRequest(Config.API_URL + "debug/coin/subtract");
            backendRequest.SetSession("session", MyUserData.Instance.session);
            backendRequest.parameters.Add("coin", coin);
            backendRequest.parameters.Add("user_id", MyUserData.Instance.id);
            Beltelio.Logic.Backend.BackendLogic.Instance.Send(backendRequest,
                (Beltelio.Logic.Backend.BackendResult result) =>
            {
                // The subtract reply is not examined. Userinfo runs whether the subtraction
                // succeeded or failed, and both of its handlers are empty.
                UserService.New().Userinfo(
                    (Metadata meta) => { },
                    (Metadata meta) => { });
            });
        }

        #endregion SubtractCoin

        #region DebugReceiverItem
        /// <summary>
        /// The caller gets the grant's metadata and body after the profile refresh, whether or not
        /// the refresh succeeds.
        /// </summary>
        public void DebugReceiverItem(int itemId, int amount, Action<Metadata, Beltelio.Logic.Backend.JsonNetBackendResponse> callback)
        {
            // Grants amount of one item id to the current user, with the session. The dictionary
            // overload calls this once per entry.
            var backendRequest = new Beltelio.Logic.Backend.BackendRequest(Config.API_URL + "debug/user_item/receive");
            backendRequest.SetSession("session", MyUserData.Instance.session);
            backendRequest.parameters.Add("user_id", MyUserData.Instance.id);
            backendRequest.parameters.Add("item_id", itemId);
            backendRequest.parameters.Add("amount", amount);
            Beltelio.Logic.Backend.BackendLogic.Instance.Send(backendRequest,
                (Beltelio.Logic.Backend.BackendResult result) =>
                {
                    var metadata = Metadata.CreateFromBackendResult(result);
                    var json = result.responseObject;
                    // Because this refresh runs after every single grant, each entry of a batch
                    // triggers its own Userinfo call before the batch's final one.
                    UserService.New().Userinfo(
                        (Metadata meta) => {
                            if (callback != null)
                            {
                                callback(metadata, json);
                            }
                        },
                        (Metadata meta) => { if (callback != null) { callback(metadata, json); } });
                });
        }
        /// <summary>
        /// Batch form where itemAmounts maps item id to amount. For {10: 2, 11: 5} it queues two
        /// steps, item 10 × 2 and item 11 × 5, each going through the single-item overload. Once
        /// the Task finishes, the profile is refreshed one more time.
        /// </summary>
        public void DebugReceiverItem(Dictionary<int, int> itemAmounts, Action<Metadata> callback)
        {
            // Steps are added in the loop, and Start is called only after the OnFinish and OnError
            // handlers are registered.
            var task = new Task<object>();
            // The keys are copied into a list so the loop can index them. Step order follows the
            // dictionary's enumeration order.
            var itemIds = new List<int>(itemAmounts.Keys);
            for (int i = 0, size = itemIds.Count; i < size; ++i)
            {
                // itemId and amount are declared inside the loop body, so each queued lambda
                // captures its own pair rather than the last iteration's values.
                var itemId = itemIds[i];
                var amount = itemAmounts[itemId];
                task.Add((Task<object>.Callbacks callbacks, object lastResult) =>
                {
                    // DebugService.New() creates a separate instance for each step, and lastResult
                    // from the previous step is not used.
                    DebugService.New().DebugReceiverItem(itemId, amount, (metadata, response) =>
                    {
                        // onFinish receives the grant's metadata whether the grant succeeded or
                        // failed. The response body is dropped.
                        callbacks.onFinish(metadata);
                    });
                });
            }
            // Runs one more profile refresh after the queued steps.
            task.OnFinish(() =>
            {
                UserService.New().Userinfo(
                        (Metadata meta) => {
                            if (callback != null)
                            {
                                // On refresh success the caller gets Metadata.CreateSuccess(), not
                                // any per-item grant result. On refresh failure it gets the
                                // refresh's own meta.
                                callback(Metadata.CreateSuccess());
                            }
                        },
                        (Metadata meta) => { if (callback != null) { callback(meta); } });
            });
            task.OnError(() =>
            {
                // The error metadata is built with no input from the individual grant replies.
                callback(Metadata.CreateError());
            });
            // Start comes last, after both handlers are registered.
            task.Start();
        }
        #endregion DebugReceiverItem

        #region DebugReceiverGameItem
        public void DebugReceiverGameItem(int gameItemId, int amount, Action<Metadata, Beltelio.Logic.Backend.JsonNetBackendResponse> callback)
        {
            // Grants a game item (game_item_id) rather than a user item (item_id), with the
            // session and the current user's id.
            var backendRequest = new Beltelio.Logic.Backend.BackendRequest(Config.API_URL + "debug/item/receive_game_item");
            backendRequest.SetSession("session", MyUserData.Instance.session);
            backendRequest.parameters.Add("user_id", MyUserData.Instance.id);
            backendRequest.parameters.Add("game_item_id", gameItemId);
            backendRequest.parameters.Add("amount", amount);
            Beltelio.Logic.Backend.BackendLogic.Instance.Send(backendRequest,
                (Beltelio.Logic.Backend.BackendResult result) =>
                {
                    var json = result.responseObject;
                    // Only the body comes from the grant reply. The meta passed to callback is
                    // Userinfo's, so isSuccess reflects the refresh. A failed grant followed by a
                    // successful refresh therefore reports success together with the grant's reply
                    // body.
                    UserService.New().Userinfo(
                        (Metadata meta) => {
                            if (callback != null)
                            {
                                callback(meta, json);
                            }
                        },
                        (Metadata meta) => { if (callback != null) { callback(meta, json); } });
                });
        }
        #endregion DebugReceiverGameItem


        #region SubtractItem
        public void DebugSubtractItem(int itemId, Action<Metadata, Beltelio.Logic.Backend.JsonNetBackendResponse> callback)
        {
            // Sends only item_id and the session, with no user_id or amount. It calls back
            // straight from the reply, and no profile refresh follows.
            var backendRequest = new Beltelio.Logic.Backend.BackendRequest(Config.API_URL + "debug/user_item/subtract");
            backendRequest.SetSession("session", MyUserData.Instance.session);
            backendRequest.parameters.Add("item_id", itemId);
            Beltelio.Logic.Backend.BackendLogic.Instance.Send(backendRequest,
                (Beltelio.Logic.Backend.BackendResult result) =>
                {
                    if (callback != null)
                    {
                        callback(Metadata.CreateFromBackendResult(result), result.responseObject);
                    }
                });
        }
        #endregion SubtractItem

        #region GiftGrant
        public void GiftGrant(int productType, int productNumber, int giftId, int amount, OnContentLoadComplete callback)
        {
            // The four integers are passed through unchanged. No user_id is sent, only the
            // session, and no profile refresh follows.
            var backendRequest = new Beltelio.Logic.Backend.BackendRequest(Config.API_URL + "debug/gift/grant");
            backendRequest.SetSession("session", MyUserData.Instance.session);
            backendRequest.parameters.Add("product_type", productType);
            backendRequest.parameters.Add("product_number", productNumber);
            backendRequest.parameters.Add("gift_id", giftId);
            backendRequest.parameters.Add("amount", amount);
            Beltelio.Logic.Backend.BackendLogic.Instance.Send(backendRequest,
                (Beltelio.Logic.Backend.BackendResult result) =>
                {
                    if (callback != null)
                    {
                        callback(Metadata.CreateFromBackendResult(result), result.responseObject);
                    }
                });
        }
        #endregion

        #region LoginDaysCount
        public void LoginDaysCount(int daysCount, int campaignId, OnContentLoadComplete callback)
        {
            // Sets the login-day count for one campaign for the current user. DebugLoginBonus
            // calls this as its first step.
            var backendRequest = new Beltelio.Logic.Backend.BackendRequest(Config.API_URL + "debug/login_bonus/change_login_days_count");
            backendRequest.SetSession("session", MyUserData.Instance.session);
            backendRequest.parameters.Add("user_id", MyUserData.Instance.id);
            backendRequest.parameters.Add("login_days_count", daysCount);
            backendRequest.parameters.Add("login_campaign_id", campaignId);
            Beltelio.Logic.Backend.BackendLogic.Instance.Send(backendRequest,
                (Beltelio.Logic.Backend.BackendResult result) =>
                {
                    if (callback != null)
                    {
                        callback(Metadata.CreateFromBackendResult(result), result.responseObject);
                    }
                });
        }
        #endregion

        #region LastLoginAt
        public void LastLoginAt(DateTime lastLoginAt, int campaignId, OnContentLoadComplete callback)
        {
            var backendRequest = new Beltelio.Logic.Backend.BackendRequest(Config.API_URL + "debug/login_bonus/change_last_login_at");
            backendRequest.SetSession("session", MyUserData.Instance.session);
            backendRequest.parameters.Add("user_id", MyUserData.Instance.id);
            // ToString("s") gives the culture-invariant sortable form yyyy-MM-ddTHH:mm:ss with no
            // time zone offset. The server gets the clock time held in lastLoginAt, whatever its
            // Kind.
            backendRequest.parameters.Add("last_login_at", lastLoginAt.ToString("s"));
            backendRequest.parameters.Add("login_campaign_id", campaignId);
            Beltelio.Logic.Backend.BackendLogic.Instance.Send(backendRequest,
                (Beltelio.Logic.Backend.BackendResult result) =>
                {
                    if (callback != null)
                    {
                        callback(Metadata.CreateFromBackendResult(result), result.responseObject);
                    }
                });
        }
        #endregion

        #region DebugLoginBonus
        /// <summary>
        /// Runs LoginDaysCount and then LastLoginAt with the same campaignId, one after the other.
        /// Unlike those two helpers, this method calls callback without a null check, so the caller
        /// must pass one.
        /// </summary>
        public void DebugLoginBonus(int dayCount, int campaignId, DateTime lastLoginAt, OnContentLoadComplete callback)
        {
            LoginDaysCount(dayCount, campaignId, (Metadata daysCountMetadata, Beltelio.Logic.Backend.JsonNetBackendResponse daysCountContent) =>
            {
                if (daysCountMetadata.isSuccess)
                {
                    LastLoginAt(lastLoginAt, campaignId, (Metadata lastLoginMetadata, Beltelio.Logic.Backend.JsonNetBackendResponse lastLoginContent) =>
                    {
                        // The caller sees only the second request's reply, success or failure.
                        callback(lastLoginMetadata, lastLoginContent);
                    });
                }
                else
                {
                    // A failed first step goes to the caller, and the second is not sent.
                    callback(daysCountMetadata, daysCountContent);
                }
            });
        }
        #endregion

        #region StaminaSubtract
        public void StaminaSubtract(int stamina)
        {
            // Keyed by playerId rather than user id, and sent without a session. The reply handler
            // is empty, so the caller gets no result and no profile refresh follows.
            var backendRequest = new Beltelio.Logic.Backend.BackendRequest(Config.API_URL + "debug/stamina/subtract");
            backendRequest.parameters.Add("player_id", MyUserData.Instance.playerId);
            backendRequest.parameters.Add("stamina", stamina);
            Beltelio.Logic.Backend.BackendLogic.Instance.Send(backendRequest,
                (Beltelio.Logic.Backend.BackendResult result) =>
                {
                });
        }
        #endregion

        #region ReceiveGameItemExperiencePoint
        public void ReceiveGameItemExperiencePoint(long userGameItemId, int experiencePoint, Action<Metadata, Beltelio.Logic.Backend.JsonNetBackendResponse> callback = null)
        {
            // Adds experience to one owned item, identified by userGameItemId. It then refreshes
            // the profile before calling back with the grant's result.
            var backendRequest = new Beltelio.Logic.Backend.BackendRequest(Config.API_URL + "debug/item/receive_experience_point");
            backendRequest.parameters.Add("user_game_item_id", userGameItemId);
            backendRequest.parameters.Add("experience_point", experiencePoint);
            Beltelio.Logic.Backend.BackendLogic.Instance.Send(backendRequest,
                (Beltelio.Logic.Backend.BackendResult result) =>
                {
                    UserService.New().Userinfo(
                        (Metadata meta) => {
                            if (callback != null)
                            {
                                // Metadata is built from result inside each handler, after the
                                // refresh, instead of once up front. Since result does not change,
                                // both handlers report the same grant outcome.
                                callback(Metadata.CreateFromBackendResult(result), result.responseObject);
                            }
                        },
                        (Metadata meta) => { if (callback != null) { callback(Metadata.CreateFromBackendResult(result), result.responseObject); } });
                });
            
        }
        #endregion

        #region ReceiveExtension
        /// <summary>
        /// The callback runs after the profile refresh, whether or not it succeeds. It carries the
        /// grant's result.
        /// </summary>
        public void ReceiveExtension(int gameItemId, Action<Metadata, Beltelio.Logic.Backend.JsonNetBackendResponse> callback = null)
        {
            // Sends user_id and game_item_id, with no session.
            var backendRequest = new Beltelio.Logic.Backend.BackendRequest(Config.API_URL + "debug/item/receive_extension");
            backendRequest.parameters.Add("user_id", MyUserData.Instance.id);
            backendRequest.parameters.Add("game_item_id", gameItemId);
            Beltelio.Logic.Backend.BackendLogic.Instance.Send(backendRequest,
                (Beltelio.Logic.Backend.BackendResult result) =>
                {
                    UserService.New().Userinfo(
                        (Metadata meta) => {
                            if (callback != null)
                            {
                                callback(Metadata.CreateFromBackendResult(result), result.responseObject);
                            }
                        },
                        (Metadata meta) => { if (callback != null) { callback(Metadata.CreateFromBackendResult(result), result.responseObject); } });
                });

        }
        #endregion

        #region ReceiveGachaPoint
        /// <summary>
        /// Same flow as ReceiveExtension: refresh first, then the grant's result.
        /// </summary>
        public void ReceiveGachaPoint(int gachaPoint, Action<Metadata, Beltelio.Logic.Backend.JsonNetBackendResponse> callback = null)
        {
            // gachaPoint is sent unchecked as gacha_point for the current user, with no session.
            var backendRequest = new Beltelio.Logic.Backend.BackendRequest(Config.API_URL + "debug/gacha_point/receive");
            backendRequest.parameters.Add("user_id", MyUserData.Instance.id);
            backendRequest.parameters.Add("gacha_point", gachaPoint);
            Beltelio.Logic.Backend.BackendLogic.Instance.Send(backendRequest,
                (Beltelio.Logic.Backend.BackendResult result) =>
                {
                    UserService.New().Userinfo(
                        (Metadata meta) => {
                            if (callback != null)
                            {
                                callback(Metadata.CreateFromBackendResult(result), result.responseObject);
                            }
                        },
                        (Metadata meta) => { if (callback != null) { callback(Metadata.CreateFromBackendResult(result), result.responseObject); } });
                });

        }
        #endregion

        #region SetTutorialPhaseId
        public void SetTutorialPhaseId(int tutorialPhaseId, OnContentLoadComplete callback)
        {
            // Sets the tutorial phase for the current user directly. No refresh follows, so
            // profile data is not reloaded by this call.
            var backendRequest = new Beltelio.Logic.Backend.BackendRequest(Config.API_URL + "debug/tutorial/set_tutorial_phase_id");
            backendRequest.parameters.Add("user_id", MyUserData.Instance.id);
            backendRequest.parameters.Add("tutorial_phase_id", tutorialPhaseId);
            Beltelio.Logic.Backend.BackendLogic.Instance.Send(backendRequest,
                (Beltelio.Logic.Backend.BackendResult result) =>
                {
                    if (callback != null)
                    {
                        callback(Metadata.CreateFromBackendResult(result), result.responseObject);
                    }
                });
        }
        #endregion
        #region EquipItemSkill
        /// <summary>
        /// Here the user id comes from the caller, not from MyUserData, so the request can target
        /// any user id the caller passes.
        /// </summary>
        public void EquipItemSkill(long userId, int activeSkillId, int normalSkillId, int gameItemId, Action<Metadata, Beltelio.Logic.Backend.JsonNetBackendResponse> callback = null)
        {
            var backendRequest = new Beltelio.Logic.Backend.BackendRequest(Config.API_URL + "debug/item/equip_item_skill");
            backendRequest.parameters.Add("user_id", userId);
            backendRequest.parameters.Add("active_skill_id", activeSkillId);
            backendRequest.parameters.Add("normal_skill_id", normalSkillId);
            backendRequest.parameters.Add("game_item_id", gameItemId);
            Beltelio.Logic.Backend.BackendLogic.Instance.Send(backendRequest,
                (Beltelio.Logic.Backend.BackendResult result) =>
                {
                    if (callback != null)
                    {
                        callback(Metadata.CreateFromBackendResult(result), result.responseObject);
                    }
                });
        }
        #endregion

        #region StaminaCure
        /// <summary>
        /// The stamina amount is fixed at 200, and only playerId comes from the caller. The reply
        /// goes back unchanged, with no refresh.
        /// </summary>
        public void StaminaReceive(long playerId, Action<Metadata, Beltelio.Logic.Backend.JsonNetBackendResponse> callback = null)
        {
            var backendRequest = new Beltelio.Logic.Backend.BackendRequest(Config.API_URL + "debug/stamina/receive");
            backendRequest.parameters.Add("player_id", playerId);
            backendRequest.parameters.Add("stamina", 200);
            Beltelio.Logic.Backend.BackendLogic.Instance.Send(backendRequest,
                (Beltelio.Logic.Backend.BackendResult result) =>
                {
                    if (callback != null)
                    {
                        callback(Metadata.CreateFromBackendResult(result), result.responseObject);
                    }
                });
        }
        #endregion
        #region UseSkil
        /// <summary>
        /// Posts game_id, user_id and skill_id to the set_active_skill endpoint, all taken from the
        /// caller. The reply is passed back without a refresh.
        /// </summary>
        public void UseSkil(long gameId, long userId, int skillId, Action<Metadata, Beltelio.Logic.Backend.JsonNetBackendResponse> callback = null)
        {
            var backendRequest = new Beltelio.Logic.Backend.BackendRequest(Config.API_URL + "debug/game/set_active_skill");
            backendRequest.parameters.Add("game_id", gameId);
            backendRequest.parameters.Add("user_id", userId);
            backendRequest.parameters.Add("skill_id", skillId);
            Beltelio.Logic.Backend.BackendLogic.Instance.Send(backendRequest,
                (Beltelio.Logic.Backend.BackendResult result) =>
                {
                    if (callback != null)
                    {
                        callback(Metadata.CreateFromBackendResult(result), result.responseObject);
                    }
                });
        }
        #endregion
    }
}
