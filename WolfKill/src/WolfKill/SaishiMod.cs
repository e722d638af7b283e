/*
 * Tracks the player's tournament session: which match type and id are chosen, which room is used,
 * where the player entered from, and which route page is shown. Init subscribes to server pushes
 * (route, mate info, mate start, cancel result, room chat info), and their handlers update these
 * shared fields. The handlers also switch scene and state or forward payloads as events for the
 * UI. Send methods build protobuf requests from the same fields, and the HTTP helpers fetch honor
 * data and dispatch it as events. Clear resets the session and writes the saved room's parameters
 * back into the global game parameters.
 */
using Google.Protobuf;
using Newtonsoft.Json;
using IxsaRa;
using Selrevio;
using Selrevio.Const;
using UnityEngine;

namespace WolfKill
{
    /// <summary>
    /// 参赛模块
    /// </summary>
    public class SaishiMod : ModuleBase<SaishiMod>
    {
        #region 基本逻辑

        /// <summary>
        /// 游戏类型
        /// </summary>
        private readonly int kSaiShi_GameType = 1;

        /// <summary>
        /// 目前默认的头像图片路径
        /// </summary>
        public readonly string defaultHeadUrl = "https://avatar.example/images/noavatar_1.jpg";
        
        /// <summary>
        /// 比赛房间号
        /// </summary>
        public int kSaiShi_RoomId;

        /// <summary>
        /// 当前比赛类型
        /// </summary>
        public MatchRouteEnum kCurModeId = MatchRouteEnum.JoinRoom;

        /// <summary>
        /// 路由信息
        /// </summary>
        public MatchRouteInfo kMatchRouteInfo = new MatchRouteInfo();

        /// <summary>
        /// 当前比赛模式类型
        /// </summary>
        public int kMatchType = 0;

        /// <summary>
        /// Set together with kMatchType from the same route field in OnReceiveEnterSaiShi, and
        /// reset to 0 in Clear.
        /// </summary>
        public int kMatchTypeId = 0;

        /// <summary>
        /// 当前比赛id
        /// </summary>
        public int kMatchId = 0;

        /// <summary>
        /// 当前比赛进入类型(0:默认，1：从比赛大厅点击，2：从比赛任务中点击）
        /// </summary>
        public int kEnterType = 0;

        /// <summary>Where a tournament was entered from: 0 from the match hall itself; other values from the hall or a task.</summary>
        public static class SaishiEnterType
        {
            /// <summary>
            /// Equals the default of kEnterType, and ExitSaiShiMain does nothing while kEnterType
            /// still holds this value.
            /// </summary>
            public const int Match = 0;
        }
        /// <summary>
        /// 当前场景名称
        /// </summary>
        public string kNormal_SceneName = "Map_WolfKill_jiangbei03";

        /// <summary>
        /// 是否已开始比赛
        /// </summary>
        public bool enterSaishi = false;

        #endregion

        #region common

        /// <summary>
        /// 金标赛主页事件定义
        /// </summary>
        public enum MatchRouteEnum
        {
            /// <summary>
            /// OnReceiveEnterSaiShi casts the server's integer RouteId straight to this enum, so
            /// each member's position (0 to 7) must match the server's route ids; reordering or
            /// inserting members would shift every mapping.
            /// </summary>
            JoinRoom,                   //进房间
            SaiShiSelect,               //赛事选择
            JinBiaoSaiMain,             //金标赛首页
            JinBiaoPiPei,               //金标赛匹配
            HaoHuaSYMain,               //好花声颜
            HaoHuaSYPiPei,              //好花声颜匹配
            LangWSMain,                 //狼王赛主页面
            LangWSPiPei,                //狼王赛匹配
        }

        /// <summary>
        /// 赛事类型Id定义
        /// </summary>
        public enum SaishiType
        {
            /// <summary>
            /// 金标赛
            /// </summary>
            JINBIAOSAI,
            /// <summary>
            /// 狼王赛
            /// </summary>
            LANGWANGSAI,
            /// <summary>
            /// 好花声颜
            /// </summary>
            HAOHUASHENGYAN
        }

        /// <summary>
        /// 金标赛类型id(10)
        /// </summary>
        public int kMatchType_JBS = 10;

        /// <summary>
        /// 狼王赛id
        /// </summary>
        public int kMatchType_LWS = 13;

        /// <summary>
        /// 好花声颜id
        /// </summary>
        public int kMatchType_HHSY = 6;

        /// <summary>
        /// 金标赛、狼王赛各自的matchId
        /// </summary>
        public int kMatchId_JBS = 0;
        public int kMatchId_LWS = 0;
        
        /// <summary>
        /// 赛事背景音乐开关tag
        /// </summary>
        public readonly string saishiBgToggleTag = "SaiShiBgMusicToggleTag";

        /// <summary>
        /// 从哪个房间进入的独享房间
        /// </summary>
        public RoomChatInfo kRoomChatInfo;
        
        /// <summary>
        /// 打开赛事选择界面
        /// </summary>
        public bool openSaishiSelect = false;
        
        /// <summary>
        /// Registration is skipped in luxury mode, and Dispose checks the same flag, so listeners
        /// are only removed when they were added, provided IsLuxury does not change in between.
        /// </summary>
        public override void Init()
        {
            base.Init();

            //富豪玩法没有该模式
            if (WolfKillGame.Instance.IsLuxury)
            {
                return;
            }
            
            // Each listener registered here has a matching UnRegisterListener in Dispose; adding a
            // handler means adding it in both places.
            MsgHandler.RegisterListener(MsgId.ScwwreturnChatroom, OnReceiveReturnRoom);
            MsgHandler.RegisterListener(MsgId.ScwwrouteTo, OnReceiveEnterSaiShi);
            MsgHandler.RegisterListener(MsgId.ScwwcontestMateInfo, OnReceiveMateInfo);
            MsgHandler.RegisterListener(MsgId.ScwwcontestMateStart, OnReceiveMateStartInfo);
            MsgHandler.RegisterListener(MsgId.ScwwcancelMateRet, OnReceiveCancelMate);
            MsgHandler.RegisterListener(MsgId.ScwwmatchRoomChatInfo, OnReceiveMatchRoomInfo);
        }

        public override void Dispose()
        {
            base.Dispose();

            if (WolfKillGame.Instance.IsLuxury)
            {
                return;
            }
            MsgHandler.UnRegisterListener(MsgId.ScwwreturnChatroom, OnReceiveReturnRoom);
            MsgHandler.UnRegisterListener(MsgId.ScwwrouteTo, OnReceiveEnterSaiShi);
            MsgHandler.UnRegisterListener(MsgId.ScwwcontestMateInfo, OnReceiveMateInfo);
            MsgHandler.UnRegisterListener(MsgId.ScwwcontestMateStart, OnReceiveMateStartInfo);
            MsgHandler.UnRegisterListener(MsgId.ScwwcancelMateRet, OnReceiveCancelMate);
            MsgHandler.UnRegisterListener(MsgId.ScwwmatchRoomChatInfo, OnReceiveMatchRoomInfo);
        }
        
        //  释放资源 主要是释放静态资源的引用
        public override void Clear()
        {
            base.Clear();
            
            // Resets the per-session fields so that the next route push passes the enterSaishi
            // guard and switches scene again.
            kEnterType = 0;
            kMatchId = 0;
            kMatchType = 0;
            kMatchTypeId = 0;
            enterSaishi = false;
            openSaishiSelect = false;

            // kRoomChatInfo holds the room the player came from; its type id, channel name and cid
            // are written back into the global parameters, and the field is nulled so the restore
            // runs only once per stored room.
            if (kRoomChatInfo != null)
            {
                AppConst._gameParamInfo["typeId"] = kRoomChatInfo.TypeId;
                AppConst._gameParamInfo["chanelName"] = kRoomChatInfo.ChannelName;
                WolfKillGame.msCid = kRoomChatInfo.Cid;
                
                kRoomChatInfo = null;
            }
        }

        /// <summary>
        /// Stores the room id and entry source first, because SendCancelMate, SendContinueGame and
        /// ExitSaiShiMain read them later.
        /// </summary>
        public void EnterSaiShi(int roomId, int enterType = 0)//进入对局
        {
            kEnterType = enterType;
            kSaiShi_RoomId = roomId;
            //这个时候会重新发促cs，之前的赛事选择弹窗无法收到事件通知
            RoomMod.Inst.GetWKCanJoin("", roomId,0,0,(() =>
            {
                DlgWkLuxurySaiji_Main._ins.Close();
                DlgWkMidPage._ins.Close();
            }), false, 1);
        }

        /// <summary>
        /// 赛事类型选择
        /// </summary>
        /// <param name="type"></param>
        /// <param name="matchId"></param>
        public void SaiShi_SelectType(int type, int matchId)
        {
            // kMatchType is assigned before the check, so an unknown type still overwrites it;
            // kMatchId only changes for the three known ids. For example, type 13 with matchId 5
            // sets kMatchId to 5 and opens the LangWangSai main page, while type 7 shows a toast
            // and leaves kMatchId as it was.
            kMatchType = type;
            if (type == kMatchType_JBS)
            {
                kMatchId = matchId;
                Singleton<JinBiaoSaiMod>.Inst.OpenJinbiaosaiMain();
            }
            else if (type == kMatchType_LWS)
            {
                kMatchId = matchId;
                Singleton<LangWangSaiMod>.Inst.OpenLangwangsaiMain();
            }
            else if (type == kMatchType_HHSY)
            {
                kMatchId = matchId;
                Singleton<HaoHuaShengYanMod>.Inst.OpenHaoHuaShengYanMain();
            }
            else
            {
                CommonUIUtils.ShowToast(10190027);
            }
        }

        /// <summary>
        /// 获取比赛荣誉信息
        /// </summary>
        public void GetSaiShiHonorInfo()
        {
            // There are three outcomes: an empty response shows a toast, code 0 with non-null data
            // dispatches the refresh event, and any other code shows the server's message.
            HttpRequestUtil.AsyncGet(LE_API_WolfKill.SaiShi_GetHonorInfo, @"", json =>
            {
                if(string.IsNullOrEmpty(json))
                {
                    CommonUIUtils.ShowToast(10191037);
                    return;
                }
                var root = JsonConvert.DeserializeObject<SaiShiHonorResponse>(json);
                if (root.code == 0)
                {
                    if(root.data != null)
                    {
                        LE_Event_Mgr.Get().DispatchEvent("SaiShiHonor_RefreshHonorInfo", root.data);
                    }
                }
                else
                {
                    CommonUIUtils.ShowToast(root.message);
                }
            }, null, false);
        }

        /// <summary>
        /// 各个比赛个税荣誉排行数据
        /// </summary>
        /// <param name="matchType"></param>
        public void GetSaiShiHonorRankData(int matchType, int matchId)
        {
            // The parameter starts with '&' so it can be appended to an existing query; matchType
            // 10 and matchId 5 give "&matchType=10&matchId=5".
            string param = string.Format("&matchType={0}&matchId={1}", matchType, matchId);
            HttpRequestUtil.AsyncGet(LE_API_WolfKill.SaiShi_GetHonorRankData, param, json =>
            {
                if (string.IsNullOrEmpty(json))
                {
                    CommonUIUtils.ShowToast(10191037);
                    return;
                }
                var root = JsonConvert.DeserializeObject<SaiShiHonorRankRoot>(json);
                if (root.code == 0)
                {
                    if (root.data != null)
                    {
                        LE_Event_Mgr.Get().DispatchEvent("SaiShiHonor_RefreshHonorRank", root.data);
                    }
                }
                else
                {
                    CommonUIUtils.ShowToast(root.message);
                }
            });
        }
        
        /// <summary>
        /// 取消匹配
        /// </summary>
        public void SendCancelMate()
        {
            // The request is built from the session fields set by EnterSaiShi and
            // SaiShi_SelectType, so those must run first.
            CSWWCancelMate cSWWCancelMate = new CSWWCancelMate();
            cSWWCancelMate.RoomId = kSaiShi_RoomId;
            cSWWCancelMate.UserId = Store.userData.uid;
            cSWWCancelMate.GameType = kSaiShi_GameType;
            cSWWCancelMate.MatchType = kMatchType;
            Singleton<WebSocketManager>.Inst.Send(40010, cSWWCancelMate.ToByteArray(), -100); //不要显示菊花

            // Local state is rolled back right after sending, without waiting for the server's
            // reply; the reply is handled in OnReceiveCancelMate. The route goes back to the main
            // page of the current match type, and an unknown type leaves kCurModeId unchanged.
            if (kMatchType == kMatchType_JBS)
            {
                Singleton<JinBiaoSaiMod>.Inst.isPipei = false;
                kCurModeId = MatchRouteEnum.JinBiaoSaiMain;
            }
            else if (kMatchType == kMatchType_LWS)
            {
                kCurModeId = MatchRouteEnum.LangWSMain;
            }
            else if (kMatchType == kMatchType_HHSY)
            {
                kCurModeId = MatchRouteEnum.HaoHuaSYMain;
            }
        }

        /// <summary>
        /// 继续游戏
        /// </summary>
        public void SendContinueGame()
        {
            CSWWCSContiune cSWWCSContiune = new CSWWCSContiune();
            cSWWCSContiune.RoomId = kSaiShi_RoomId;
            cSWWCSContiune.UserId = Store.userData.uid;
            cSWWCSContiune.GameType = kSaiShi_GameType;
            cSWWCSContiune.MatchType = kMatchType;
            // Sends the same four fields as the cancel request, under message id 40012.
            Singleton<WebSocketManager>.Inst.Send(40012, cSWWCSContiune.ToByteArray(), -100);
        }
        
        #endregion

        #region receive

        private void OnReceiveReturnRoom(object obj)
        {
        }

        /// <summary>
        /// 进入赛场
        /// </summary>
        private void OnReceiveEnterSaiShi(object obj)
        {
            SCWWRouteTo sCWWRouteTo = obj as SCWWRouteTo;
            if (sCWWRouteTo == null) return;
            // The route info and match type are updated on every push, even after the match has
            // started, so later pushes can change the current page.
            kMatchRouteInfo = sCWWRouteTo.RouteInfo;
            kCurModeId = (MatchRouteEnum)kMatchRouteInfo.RouteId;
            kMatchType = kMatchRouteInfo.MatchType;
            kMatchTypeId = kMatchRouteInfo.MatchType;

            // The scene switch and state entry run only on the first push after Clear, because
            // enterSaishi stays true until then.
            if (enterSaishi) return;

            // When the background image id has no config row, kNormal_SceneName keeps its previous
            // value, which is the field default on first use.
            var conf = Config.ConfTableScene.Get(sCWWRouteTo.RouteInfo.BackgroundImgId);
            if (conf != null)
            {
                kNormal_SceneName = conf.sceneResource;
            }
            LE_Event_Mgr.Get().DispatchEvent("ChangeScene", kNormal_SceneName);

            GameState.EnterState(EWKStates.SAISHI);
            enterSaishi = true;
        }

        private void OnReceiveMateInfo(object obj)
        {
            SCWWContestMateInfo MateInfo = obj as SCWWContestMateInfo;
            if (MateInfo == null) return;
            // Forwards the payload unchanged for UI listeners to refresh the mate display.
            LE_Event_Mgr.Get().DispatchEvent("SaiShi_RefreshMateInfo", MateInfo);
        }

        private void OnReceiveMateStartInfo(object obj)
        {
            // The matching flag is cleared before the null check, so even a null payload ends the
            // JinBiaoSai matching state.
            if (kMatchType == kMatchType_JBS)
            {
                Singleton<JinBiaoSaiMod>.Inst.isPipei = false;
            }

            if (obj == null)
            {
                return;
            }
            
            SCWWContestMateStart StartMate = obj as SCWWContestMateStart;
            LE_Event_Mgr.Get().DispatchEvent("SaiShi_MatedEnterGame", StartMate);
        }

        private void OnReceiveMatchRoomInfo(object obj)
        {
            SCWWMatchRoomChatInfo sCWW = obj as SCWWMatchRoomChatInfo;
            if (sCWW == null) return;
            // The stored value is later read by Clear, which restores the origin room, and by
            // IsHHSYFromHall.
            kRoomChatInfo = sCWW.RoomChatInfo;
        }

        //取消匹配
        private void OnReceiveCancelMate(object obj)
        {
            // Branches on the match type set earlier; each branch refreshes its own home data only
            // when the payload really is a SCWWCancelMateRet. For JinBiaoSai, isPipei is cleared
            // whatever the payload type.
            if (kMatchType == kMatchType_JBS)
            {
                Singleton<JinBiaoSaiMod>.Inst.isPipei = false;
                if (obj is SCWWCancelMateRet)
                {
                    //金标赛
                    Singleton<JinBiaoSaiMod>.Inst.GetJinBiaoSaiHomeData();
                }
            }
            else if (kMatchType == kMatchType_LWS)
            {
                if (obj is SCWWCancelMateRet)
                {
                    //狼王赛
                    Singleton<LangWangSaiMod>.Inst.GetLangWangSaiHomeData(false);
                }
            }
            else if (kMatchType == kMatchType_HHSY)
            {
                if (obj is SCWWCancelMateRet)
                {
                    //好花声颜
                    Singleton<HaoHuaShengYanMod>.Inst.GetHaoHuaShengYanHomeData(0, false);
                }
            }
        }
        
        #endregion
        
        /// <summary>
        /// Indices 0, 1 and 2 map to three localized string ids; any other index returns an empty
        /// string.
        /// </summary>
        public string GetTopRankStr(int idx)
        {
            string str = string.Empty;
            switch (idx)
            {
                case 0:
                    str = WkStrHelper.GetSafeStr(10191035);
                    break;
                case 1:
                    str = WkStrHelper.GetSafeStr(10191036);
                    break;
                case 2:
                    str = WkStrHelper.GetSafeStr(10191044);
                    break;
            }
            return str;
        }

        /// <summary>
        /// 获取玩家音乐开关值
        /// </summary>
        /// <returns></returns>
        public bool GetCurBGMucisValue()
        {
            // The default of 1 means music counts as on when no value has been stored; any stored
            // value above 0 also means on.
            return PlayerPrefs.GetInt(Singleton<SaishiMod>.Inst.saishiBgToggleTag, 1) > 0;
        }

        #region 退出赛事对局

        /// <summary>
        /// 退出赛事主页相关逻辑
        /// </summary>
        public void ExitSaiShiMain()
        {
            // Resetting kEnterType before exiting makes a second call a no-op until EnterSaiShi
            // sets a non-zero source again.
            if (SaishiMod.Inst.kEnterType != 0)
            {
                SaishiMod.Inst.kEnterType = 0;
                ExitOneSaiShi();
            }
        }

        /// <summary>
        /// 具体退出某场赛事对局的逻辑
        /// </summary>
        public void ExitOneSaiShi()
        {
            // A flagged selection entry stops the game. Otherwise the selection dialog reopens
            // when the last route listed at least one match, with a null MatchList counted as
            // zero, and the game stops when it did not.
            if (openSaishiSelect)
            {
                WolfKillGame.Instance.StopGame();
            }
            else
            {
                if ((kMatchRouteInfo.MatchList?.Count ?? 0) > 0)
                {
                    DlgWkSaiShi_SelectType._ins.Open(null, null, true);
                }
                else
                {
                    WolfKillGame.Instance.StopGame();
                }
            }
        }

        #endregion

        #region 点击赛事宣传或者奖励进对局

        /// <summary>
        /// 是否是从好花声颜进入的独享房间
        /// </summary>
        /// <returns></returns>
        public bool IsHHSYFromHall()
        {
            // True only when a room was stored by OnReceiveMatchRoomInfo and its match type equals
            // kMatchType_HHSY (6).
            if (kRoomChatInfo != null && kRoomChatInfo.MatchType == kMatchType_HHSY)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 是否是从比赛大厅进入的进房间
        /// </summary>
        /// <returns></returns>
        public bool IsSaishiFromHall()
        {
            // Compares the string form of the global "deskType" parameter with "hour_match".
            return AppConst._gameParamInfo["deskType"].ToString() == "hour_match";
        }
        #endregion
        #region 信用等级

        /// <summary>
        /// 信用分不够，弹窗提示
        /// </summary>
        /// <param name="info"></param>
        public void ShowCreditScoreLow(Jbs_InsufficientCreditScore info)
        {
            // Copies the four fields of the HTTP-side object into the SCInsufficientCreditScore
            // type that OpenCreditScoreLow accepts.
            var data = new SCInsufficientCreditScore()
            {
                NowCreditScore = info.nowCreditScore,
                MinimumCreditScore = info.minimumCreditScore,
                CostType = info.costType,
                Price = info.price
            };
            
            CreditScoreMode.Inst.OpenCreditScoreLow(data);
        }

        #endregion
        
    }
}
