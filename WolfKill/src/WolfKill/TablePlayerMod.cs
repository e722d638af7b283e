/*
 * Tracks the players at a game table, keyed by player uid, and controls which player's actor is
 * shown. Speak and last-word notices mark one player as the speaker, show that player's actor and
 * hide the rest; voice activity plays a talk animation only for that marked player. In luxury
 * mode, Init and Dispose skip the player dictionary and the be-liked listener. RegistGameEvent and
 * UnRegistGameEvent must be called in pairs. Leaving the GAME state disposes all players and
 * resets the self uid, owner id and end-of-game like data. The module also fetches money and user
 * info over HTTP and posts end-of-game likes.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using IxsaRa;
using Selrevio;
using UnityEngine;

namespace WolfKill
{
    public class TablePlayerMod : ModuleBase<TablePlayerMod>
    {
        public WKMoneyResponse m_MoneyInfo = new WKMoneyResponse();
        public WKPlayerInfoResponse m_IndexInfo = new WKPlayerInfoResponse();
        /// <summary>
        /// Keyed by each TablePlayer's PlayerUID, as CreateTablePlayer adds them. Lookups by seat
        /// scan the values.
        /// </summary>
        public Dictionary<int, TablePlayer> _tablePlayers;

        /// <summary>
        /// Counts only non-audience players. Each read builds a new dictionary through
        /// GetPlayersInGamIng.
        /// </summary>
        public int TablePlayersCount => GetPlayersInGamIng().Count;

        public int SelfUID;
        /// <summary>
        /// ShowPlayer sets this to the last requested seat, even when no player sits there.
        /// DirectlyShowPlayer and ShowSelf leave it unchanged.
        /// </summary>
        public int CurShowPlayerSeatId;
        /// <summary>房主id</summary>
        public int GameOwnerID;

        #region 保存座位号

        public Dictionary<int, int> PossessSeatID = new Dictionary<int, int>();

        /// <summary>
        /// Disposes any existing players, then assigns a new dictionary instead of clearing the old
        /// one. This also works when the field is still null, as it is in luxury mode where Init
        /// never creates it.
        /// </summary>
        public void ClearAllTablePlayers()
        {
            if (_tablePlayers != null)
            {
                foreach (var v in _tablePlayers)
                {
                    v.Value.Dispose();
                }
            }

            _tablePlayers = new Dictionary<int, TablePlayer>();
        }

        #endregion

        public override void Init()
        {
            base.Init();
            // Luxury mode skips both the dictionary and the listener. Dispose returns early in the
            // same case, so it never unregisters a listener that was not registered.
            if (WolfKillGame.Instance.IsLuxury) return;
            _tablePlayers = new Dictionary<int, TablePlayer>();
            WolfKill.MsgHandler.RegisterListener(MsgId.ScwwbeLikedResult, OnScwwbeLikedResult);
        }

        public override void Dispose()
        {
            if (WolfKillGame.Instance.IsLuxury) return;
            WolfKill.MsgHandler.UnRegisterListener(MsgId.ScwwbeLikedResult, OnScwwbeLikedResult);
            base.Dispose();
        }


        public override void Clear()
        {
            if (_tablePlayers != null)
            {
                foreach (KeyValuePair<int, TablePlayer> pair in _tablePlayers)
                {
                    pair.Value.Dispose();
                }

                // Keeps the same dictionary instance, whereas ClearAllTablePlayers replaces it.
                _tablePlayers.Clear();
            }

            SelfUID = -1;
            //清除房主id
            GameOwnerID = 0;
            // End-of-game like data is reset together with the players, so likes from one game do
            // not carry into the next.
            ClearGameOverLikeData();
            base.Clear();
            Debugger.Log("tbplayer clear!!!!!!!!!!!!!!!");
        }

        public override void OnStateChange()
        {
            base.OnStateChange();
            // Any state other than GAME resets the whole module through Clear.
            if (GameState.CurrentState.State != EWKStates.GAME)
            {
                Clear();
            }
        }

        public void RegistGameEvent()
        {
            // Handlers are attached with +=, so calling this twice attaches them twice. Each call
            // needs a matching UnRegistGameEvent.
            Events.TableBoard.OnSpeakNotice += OnSpeakNotice;
            Events.TableBoard.OnLastWordNotice += OnLastWordNotice;
            Events.Scene.OnLeaveScene += OnLeaveScene;
            Events.WkAgora.OnPlayerSpeak += OnPlayerSpeak;
        }

        public void UnRegistGameEvent()
        {
            Events.TableBoard.OnSpeakNotice -= OnSpeakNotice;
            Events.TableBoard.OnLastWordNotice -= OnLastWordNotice;
            Events.Scene.OnLeaveScene -= OnLeaveScene;
            Events.WkAgora.OnPlayerSpeak -= OnPlayerSpeak;
        }


        /// <summary>
        /// Disposes and removes every player, but unlike Clear it keeps SelfUID, GameOwnerID and
        /// the like data.
        /// </summary>
        private void OnLeaveScene()
        {
            foreach (KeyValuePair<int, TablePlayer> pair in _tablePlayers)
            {
                pair.Value.Dispose();
            }

            _tablePlayers.Clear();
        }


        /// <summary>
        /// Thin wrapper over ShowPlayer, used when picking a target.
        /// </summary>
        public void SelectTarget(int seatID, bool isPlayTween = true, System.Action callback = null)
        {
            ShowPlayer(seatID, isPlayTween, callback);
        }

        void OnSpeakNotice(int seatID, long endTime)
        {
            // Clearing every flag first leaves at most one player marked as speaker, because
            // GetPlayerBySeatID returns a single match.
            foreach (var v in _tablePlayers)
            {
                v.Value.IsSpeak = false;
            }

            var player = GetPlayerBySeatID(seatID);
            if (player != null)
            {
                player.IsSpeak = true;
            }

            // While the rider skill is in use, the speaker flag is still updated but the view does
            // not switch to the speaker.
            if (Singleton<SkillMod>.Inst.InUseRiderSkill)
            {
                return;
            }

            ShowPlayer(seatID, false, null);
        }

        /// <summary>
        /// The uid comes from the voice event. The talk animation plays only when it matches the
        /// marked speaker, so voice from anyone else is ignored.
        /// </summary>
        void OnPlayerSpeak(int uid)
        {
            TablePlayer player = null;
            foreach (var v in _tablePlayers)
            {
                if (v.Value.IsSpeak)
                {
                    player = v.Value;
                    break;
                }
            }

            if (player == null) return;

            if (player.PlayerUID == uid)
            {
                player.PlayTalkAnim();
            }
        }

        /// <summary>
        /// Unlike OnSpeakNotice, this shows the seat before marking the speaker and ignores the
        /// rider skill.
        /// </summary>
        void OnLastWordNotice(int seatID, int playerUid, long endTime)
        {
            foreach (var v in _tablePlayers)
            {
                v.Value.IsSpeak = false;
            }

            ShowPlayer(seatID, false, null);
            var player = GetPlayerBySeatID(seatID);
            if (player != null)
            {
                player.IsSpeak = true;
            }
        }

        /// <summary>
        /// Shows the actor at seatID, passing the tween flag and callback, then hides every other
        /// seat's actor with the same tween flag. If no player sits at seatID, all actors are
        /// hidden and the callback is never invoked, because only ShowActor receives it.
        /// </summary>
        public void ShowPlayer(int seatID, bool isPlayTween, System.Action callback = null)
        {
            Debugger.Log($"================== ShowPlayer seatID = {seatID}");

            CurShowPlayerSeatId = seatID;
            var player = GetPlayerBySeatID(seatID);
            if (player != null)
            {
                player.ShowActor(isPlayTween, callback);
            }
            else
            {
                Debugger.Log($"Player is null");
            }

            foreach (var v in _tablePlayers)
            {
                if (v.Value.SeatID != seatID)
                {
                    v.Value.HideActor(isPlayTween);
                }
            }
        }

        /// <summary>
        /// Switches instantly with no tween. It neither logs a missing player nor updates
        /// CurShowPlayerSeatId.
        /// </summary>
        public void DirectlyShowPlayer(int seatID)
        {
            Debugger.Log($"================== DirectlyShowPlayer seatID = {seatID}");
            foreach (var v in _tablePlayers)
            {
                if (v.Value.SeatID != seatID)
                {
                    v.Value.DirectlyHideActor();
                }
                else
                {
                    v.Value.DirectlyShowActor();
                }
            }
        }

        public void HideAll(bool playTween = true)
        {
            Debugger.Log("================== HideAll Player");
            foreach (var v in _tablePlayers)
            {
                v.Value.HideActor(playTween);
            }
        }

        /// <summary>
        /// Matches by PlayerUID rather than seat and always tweens. Nothing changes when there is
        /// no self player.
        /// </summary>
        public void ShowSelf()
        {
            var player = GetSelf();
            if (player == null) return;

            player.ShowActor(true, null);

            foreach (var v in _tablePlayers)
            {
                if (v.Value.PlayerUID != player.PlayerUID)
                {
                    v.Value.HideActor(true);
                }
            }
        }

        public void ResetAllMotion()
        {
            foreach (var v in _tablePlayers)
            {
                v.Value.Reset2Motion();
            }
        }

        public void OnPhaseEnd()
        {
        }

        /// <summary>
        /// Updates are dropped silently when no player sits at the given seat.
        /// </summary>
        public void UpdateRoleInfo(SCRoleInfo scRoleInfo, bool isForce)
        {
            var player = GetPlayerBySeatID(scRoleInfo.SeatID);
            if (player != null)
            {
                player.UpdateRoleInfo(scRoleInfo, isForce);
            }
        }

        // 创建临时的玩家
        public void CreateTablePlayer(PBPlayerInfo playerInfo)
        {
            if (playerInfo == null)
            {
                Debugger.LogError("Player Info is null");
                return;
            }

            // The uid is read from the constructed TablePlayer. A second info with the same uid is
            // logged and dropped, so the first entry is kept.
            TablePlayer tablePlayer = new TablePlayer(playerInfo);
            int uid = tablePlayer.PlayerUID;
            if (_tablePlayers.ContainsKey(uid))
            {
                Debugger.LogError($"Repeated Uid {uid}");
                return;
            }

            _tablePlayers.Add(uid, tablePlayer);

            //同步自己代币
            if (playerInfo.PlayerUID == Selrevio.Const.Store.userData.uid)
            {
                // Only for the logged-in user, the coin and diamond values in the packet overwrite
                // the currency module's counts.
                Singleton<WkCurrencyMod>.Inst.CoinCount = playerInfo.Coin;
                Singleton<WkCurrencyMod>.Inst.DiamondCount = playerInfo.Diamond;
            }
        }

        /// <summary>
        /// Returns null when the uid is not present.
        /// </summary>
        public TablePlayer GetPlayer(int uid)
        {
            if (_tablePlayers.ContainsKey(uid))
            {
                return _tablePlayers[uid];
            }

            return null;
        }

        /// <summary>
        /// Linear scan that returns the first player at the seat. Returns null when the dictionary
        /// is null or the seat is empty.
        /// </summary>
        public TablePlayer GetPlayerBySeatID(int seatID)
        {
            if (_tablePlayers == null) return null;
            foreach (var v in _tablePlayers)
            {
                if (v.Value.SeatID == seatID)
                {
                    return v.Value;
                }
            }

            return null;
        }

        public TablePlayer GetSelf()
        {
            if (_tablePlayers == null) return null;
            foreach (var v in _tablePlayers)
            {
                if (v.Value.IsSelf)
                {
                    return v.Value;
                }
            }

            return null;
        }
        
        /// <summary>
        /// 是否自己假死
        /// </summary>
        /// <returns></returns>
        public bool GetSelfIsFakeDeath()
        {
            // Returns false when there is no self player, so a missing self never counts as fake
            // death.
            var selfPlayer = GetSelf();
            
            if (selfPlayer == null)
            {
                return false;
            }

            if (selfPlayer.isFakeDeath)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 获取在座位上的玩家(去掉观察员)
        /// </summary>
        public Dictionary<int, TablePlayer> GetPlayersInGamIng()
        {
            // Returns a new dictionary with the same uid keys. Adding to or removing from it does
            // not change _tablePlayers.
            var dic = new Dictionary<int, TablePlayer>();
            foreach (var v in _tablePlayers)
            {
                if (!v.Value.IsAudience())
                {
                    dic.Add(v.Key, v.Value);
                }
            }

            return dic;
        }

        /// <summary>
        /// 获取在房间里的所有玩家
        /// </summary>
        public Dictionary<int, TablePlayer> GetPlayersAll()
        {
            // Returns the live dictionary, audience included. Changes to it change this module's
            // state.
            return _tablePlayers;
        }

        /// <summary>
        /// 判断座次号是否在左侧
        /// </summary>
        /// <param name="seatId"></param>
        /// <returns></returns>
        public bool CheckSeatIDIsLeft(int seatId)
        {
            // The split depends on the seated-player count. With 9 seated, seat 6 is left and seat
            // 7 is not. With 6 seated, seats below 4 are left. Any count not listed, such as 8,
            // makes every seat count as left.
            switch (TablePlayersCount)
            {
                case 4:
                    return seatId < 3;
                case 6:
                    return seatId < 4;
                case 9:
                    return seatId < 7;
                case 12:
                    return seatId < 7;
                case 10:
                    return seatId < 7;
            }

            return true;
        }

        /// <summary>
        /// 获取玩家金钱
        /// </summary>
        /// <param name="callback"></param>
        public void GetMoney(System.Action callback = null)
        {
            var url = LE_API_WolfKill.GET_MONEY;
            string content = "";
            // The request body is empty. The callback replaces m_MoneyInfo with the parsed
            // response, copies both diamond fields into m_IndexInfo, and dispatches "MoneyUpdate"
            // before invoking the caller's callback.
            Selrevio.HttpRequestUtil.AsyncGet(url, content, (string json) =>
            {
                var result = JsonConvert.DeserializeObject<WKMoneyResponse>(json);
                m_MoneyInfo = result; /*钻石相关*/
                m_IndexInfo.diamond = m_MoneyInfo.diamond; /*顶部栏钻石*/
                m_IndexInfo.diamond_str = m_MoneyInfo.diamond_str;
                LE_Event_Mgr.Get().DispatchEvent("MoneyUpdate");
                callback?.Invoke();
            });
        }

        /// <summary>
        /// 设置模型透明度
        /// </summary>
        /// <param name="gameObject"></param>
        /// <param name="alaph"></param>
        public void OnlySetAlaph(GameObject gameObject, float alaph)
        {
            // Reuses an existing blend component. m_bTest is set only on a component added here,
            // and the translucency is set in both cases.
            var effComponent = gameObject.GetComponent<CharacterBlendEffect>();
            if (effComponent == null)
            {
                effComponent = gameObject.AddComponent<CharacterBlendEffect>();
                effComponent.m_bTest = true;
            }

            effComponent.m_fTranslucency = alaph;
        }

        public void GetUserInfoByUid(int uid, System.Action<SeatInfo> callback)
        {
            // Query string that asks for a single uid.
            string content = $"&uids={uid}&requestfrom=showUserFloatInfo";
            Selrevio.HttpRequestUtil.AsyncGet(LE_API_WolfKill.GET_USER_INFO, content, (string json) =>
            {
                var result = JsonConvert.DeserializeObject<WKUserInfoResponse>(json);
                // On a nonzero error nothing happens. On an empty data list an error is logged. In
                // both cases the callback is not invoked, and only the first entry is used.
                if (result.error == 0)
                {
                    var data = result.data;
                    if (data.Count > 0)
                    {
                        SeatInfo si = new SeatInfo();
                        si.UserID = data[0].uid;
                        si.NickName = data[0].nickname;
                        callback.Invoke(si);
                    }
                    else
                    {
                        Debugger.LogError("用户信息错误");
                    }
                }
            });
        }



        #region 游戏结束后的喜欢和点赞

        /// <summary>收到被喜欢结果</summary>
        public HashSet<int> SeatBeLikedResults = new HashSet<int>();

        /// <summary>自己喜欢的结果</summary>
        public Dictionary<int, bool> SelfLikedResults = new Dictionary<int, bool>();

        /// <summary>
        /// Records the liked user's id, not a seat id, so repeats collapse in the set. It then
        /// raises the be-liked event and opens the like dialog.
        /// </summary>
        public void OnScwwbeLikedResult(object obj)
        {
            // Payloads of any other type are ignored.
            SCWWBeLikedResult msg = obj as SCWWBeLikedResult;
            if (msg == null)
                return;

            //被喜欢玩家  
            var userId = msg.BaseSeatInfo.UserId;
            SeatBeLikedResults.Add(userId);
            //点赞了
            Events.TableBoard.OnBeLikedResult.SafeInvoke(msg.BaseSeatInfo.UserId);
            DlgWkClickLikeMessage._ins.Open(msg);
        }

        /// <summary>喜欢</summary>
        public async void GameOverLikeOther(int userId, int seatId)
        {
            TablePlayer self = GetSelf();
            if (self == null)
                return;

            //获取wp_game_over的id
            string id = UnityEngine.PlayerPrefs.GetString(Singleton<RoomMod>.Inst.player_cur_game_id);

            // The game id is read from PlayerPrefs under the key held in player_cur_game_id. The
            // format arguments are, in order: own seat, target uid, target seat, that game id,
            // room id and own role id.
            string res = await HttpRequestUtil.POSTAsync(
                string.Format(LE_API_WolfKill.GameOverLikeOther, self.SeatID, userId, seatId, id,
                    Singleton<RoomMod>.Inst.RoomID , self.RoleID));

            // An empty response changes no state and raises no event.
            if (string.IsNullOrEmpty(res)) return;

            var json = JsonConvert.DeserializeObject<GameOverLikeOtherResult>(res);

            // Only code 0 records the follow flag, overwriting any earlier entry for this user,
            // and passes the uid and flag to OnClickLikeSuccess.
            if (json.code == 0)
            {
                SelfLikedResults[userId] = json.data.follow;
                Events.TableBoard.OnClickLikeSuccess.SafeInvoke(userId, json.data.follow);
            }
        }

        /// <summary>点击关注</summary>
        public void ClickFollow(int userId)
        {
            // The user is marked as followed locally before RoomMod is asked to add the follow.
            SelfLikedResults[userId] = true;
            Singleton<RoomMod>.Inst.AddFollowPlayer(userId);
        }

        /// <summary>清除游戏结束的喜欢和点赞数据</summary>
        public void ClearGameOverLikeData()
        {
            SeatBeLikedResults.Clear();
            SelfLikedResults.Clear();
        }
        #endregion

        /// <summary>
        /// Shape of the like POST response. code 0 means success, and data.follow carries the
        /// resulting follow state.
        /// </summary>
        public class GameOverLikeOtherResult
        {
            [JsonProperty("code")]
            public int code { get; set; }
            [JsonProperty("message")]
            public string message { get; set; }
            [JsonProperty("data")]
            public GameOverLikeOtherResultData data { get; set; }
        }

        public class GameOverLikeOtherResultData
        {
            [JsonProperty("follow")]
            public bool follow { get; set; } 
        }
    }
}
