/*
 * Hosts the wolf-kill game inside a hall application. The hall passes callbacks through
 * RegisterEvent, and StartGame then turns the game parameters into mode flags, registers and
 * starts the module set, opens the WolfKill SQLite database and enters the INIT state. Update
 * forwards each frame to the module manager. StopGame closes dialogs, tears down networking,
 * modules and their singletons, closes the database, restores the camera, and returns to the hall
 * with a JSON route built from the game parameters before they are cleared. ClearMod and
 * ClearFightMod rebuild part of the module set without leaving the game, and the Config classes
 * read rows from the same database.
 */
using System;
using System.Collections.Generic;
using ILCode.Common;
using LitJson;
using Newtonsoft.Json;
using SelveVia;
using IxsaRa;
using SqliteDriver;
using StackTrace = System.Diagnostics.StackTrace;
using UnityEngine;
using UnityEngine.Rendering.Universal;



namespace WolfKill
{
    /// <summary>
    /// Adapter the hall drives through RegisterEvent, StartGame, Update and StopGame. Its fields
    /// hold the hall callbacks and the per-session mode flags, and StartGame publishes it through
    /// the static Instance.
    /// </summary>
    public class WolfKillGame : IGameAdapter
    {
        /// <summary>
        /// Receives the hall callbacks by position. Index 0 is the return-to-hall action that takes
        /// the JSON route; indexes 1 to 7 are getters for user id, gold as a string, diamond,
        /// amethyst, currency, coin and captain. A null or empty array returns early and leaves
        /// every callback unset. Each slot is cast with as, so an entry of another delegate type
        /// becomes null instead of throwing.
        /// </summary>
        public void RegisterEvent(params object[] param)
        {
            if (param == null || param.Length < 1)
            {
                return;
            }

            BackToHall = param[0] as Action<string>;
            GetUserID = param[1] as Func<int>;
            GetGoldNum = param[2] as Func<string>;
            GetDiamond = param[3] as Func<long>;
            GetAmethyst = param[4] as Func<int>;
            GetCurrency = param[5] as Func<double>;
            GetCoin = param[6] as Func<int>;
            GetUserCaptain = param[7] as Func<int>;
        }

        /// <summary>
        /// Invoked without a null check at the end of StopGame, so RegisterEvent must have set it
        /// before the game is stopped.
        /// </summary>
        public Action<string> BackToHall;
        public Func<int> GetUserID;
        public Func<string> GetGoldNum;
        public Func<long> GetDiamond;
        public Func<int> GetAmethyst;
        public Func<double> GetCurrency;
        public Func<int> GetCoin;
        public Func<int> GetUserCaptain;


        /// <summary>
        /// Read-only access to the manager created in StartGame; it is null until StartGame has
        /// run.
        /// </summary>
        public ModuleManager ModuleManager
        {
            get { return _moduleManager; }
        }

        /// <summary>
        /// Points at the adapter on which StartGame last ran; StopGame does not reset it.
        /// </summary>
        public static WolfKillGame Instance
        {
            get { return _Instance; }
        }

        private ModuleManager _moduleManager;
        /// <summary>
        /// Handle returned when the WolfKill database opens, and set to null in StopGame after
        /// CloseSql. The Config classes reach the database through EDataTableType.WolfKill, not
        /// through this field.
        /// </summary>
        private SQLiteHelper _sqLiteHelper;
        private static WolfKillGame _Instance;
        

        /// <summary>
        /// The order is fixed: the manager is created and given to GameState, modules are added and
        /// initialized, the database opens, modules start, and only then are states added and INIT
        /// entered. INIT is therefore entered with modules started and config tables open. An
        /// exception inside the try block is sent as the OnILCodeMainException event and does not
        /// reach the hall.
        /// </summary>
        public void StartGame()
        {
            Debugger.LogError("StartGame~~~~~");
            // Instance is assigned before any module or state work, so code run during init and
            // state entry can already reach this adapter.
            _Instance = this;

            // This read sits outside the try block, so a failure here reaches the caller instead
            // of the exception event. gameid sets at most one mode: 90001 sets IsLuxury, 90002
            // IsSaiji and 90003 IsAchievement. Any other id leaves all three false.
            int gamId = (int) AppConst._gameParamInfo["gameid"];
            if (gamId == 90001)
            {
                IsLuxury = true; //华丽局标记
                // Only checked in luxury mode: roomId above zero sets the enter-room flag, and
                // zero or below clears it. Example: gameid 90001 with roomId 0 gives IsLuxury true
                // and IsLuxuryEnterRoom false; with roomId 12 both are true.
                if ((int) AppConst._gameParamInfo["roomId"] > 0)
                {
                    IsLuxuryEnterRoom = true; //进入华丽局房间标记
                }
                else
                {
                    IsLuxuryEnterRoom = false; //进入华丽局房间标记
                }
            }
            else
            {
                IsLuxury = false;
                IsLuxuryEnterRoom = false;
            }
            
            if (gamId == 90002) //进入赛季版狼人杀
            {
                IsSaiji = true;
            }
            else
            {
                IsSaiji = false;
            }

            if (gamId == 90003) // 进入勋章狼人杀
            {
                IsAchievement = true;
            }
            else
            {
                IsAchievement = false;
            }
            

            // Every start builds a new manager, and GameState.Init receives it before any module
            // or state is registered.
            _moduleManager = new ModuleManager();
            GameState.Init(_moduleManager);
            string basepath = Application.dataPath + "/../Config/";
            basepath = AppConst.resourcesPath;
            try
            {
                InitMod();
                EDataTableType dataBaseName = EDataTableType.WolfKill;
                // The file name is appended directly to resourcesPath, so that path has to end
                // with a separator.
                string dbPath = basepath + "WolfKillData.bytes";
                // The callback reports the exception text under the "selrevio_error" category.
                // Config lookups against EDataTableType.WolfKill only have a database between this
                // call and CloseSql in StopGame.
                _sqLiteHelper = SqliteManager.Initialize(dataBaseName, dbPath, Debugger.Log, (ex) =>
                {
                    DaDianSystem.DaDian( new{ key="数据库打开异常", value=ex.ToString()}, "selrevio_error");
                });

                // Start runs after the database is open, so module start code can already query
                // config tables.
                StartMod();
                // Every state is registered before the first EnterState call, which selects INIT.
                GameState.AddStates(new WK_NoneState());
                GameState.AddStates(new WK_InitState());
                GameState.AddStates(new WK_ReadyState());
                GameState.AddStates(new WK_RoomState());
                GameState.AddStates(new WK_GameState());
                GameState.AddStates(new WK_SaishiState());
                GameState.AddStates(new WK_LuxuryState());
                
                GameState.EnterState(EWKStates.INIT);
                // Asks URP to produce color and depth textures for the game camera. StopGame turns
                // both off again if the camera still exists.
                var data = CameraExtensions.GetUniversalAdditionalCameraData(SkRoot.Scene.Camera.Camera);
                data.requiresColorTexture = true;
                data.requiresDepthTexture = true;
                UrpCamChangeRenderType.SetCamRenderIndex(UrpCamChangeRenderType.CameraRenderIndex.IndexGame);
                // Drops skeleton animations cached by an earlier session. ClearDlg and
                // ClearFightMod clear the same cache.
                DownloadSpine.ClearSkeletonAniDic();
            }
            catch (Exception ex)
            {
                // Only the exception text is forwarded. The game stays partly initialized, with
                // whatever modules and states were added before the failure.
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnILCodeMainException", ex.ToString());
            }
        }

        /// <summary>
        /// Registers the module singletons in this order, then calls Init on the manager once. A
        /// module added here also needs an entry in ClearInst, which StopGame uses to release the
        /// singletons. ClearFightMod keeps its own list of battle modules.
        /// </summary>
        private void InitMod()
        {
            _moduleManager.AddModule(Singleton<WK_GameUpdateMod>.Inst);
            _moduleManager.AddModule(Singleton<WebSocketManager>.Inst);
            _moduleManager.AddModule(Singleton<SceneMod>.Inst);
            _moduleManager.AddModule(Singleton<NetMod>.Inst);
            _moduleManager.AddModule(Singleton<WolfKillAgoraMod>.Inst);
            _moduleManager.AddModule(Singleton<WkAudioMod>.Inst);
            _moduleManager.AddModule(Singleton<ReConnectMod>.Inst);
            _moduleManager.AddModule(Singleton<LuxuryRoomMod>.Inst);
            _moduleManager.AddModule(Singleton<LuxuryGameMod>.Inst);
            _moduleManager.AddModule(Singleton<WkRecordMod>.Inst);
            _moduleManager.AddModule(Singleton<RoomMod>.Inst);
            _moduleManager.AddModule(Singleton<ReadyMod>.Inst);

            _moduleManager.AddModule(Singleton<BuffMod>.Inst);
            _moduleManager.AddModule(Singleton<BattleReplayMod>.Inst);
            _moduleManager.AddModule(Singleton<SkillMod>.Inst);
            _moduleManager.AddModule(Singleton<TableBoardMod>.Inst);
            _moduleManager.AddModule(Singleton<TablePlayerMod>.Inst);
            _moduleManager.AddModule(Singleton<TimeLineMod>.Inst);
            _moduleManager.AddModule(Singleton<SkillEventMod>.Inst);
            _moduleManager.AddModule(Singleton<PlayerStatusMod>.Inst);
            _moduleManager.AddModule(Singleton<WkPoliceMod>.Inst);
            _moduleManager.AddModule(Singleton<WkBarrageMod>.Inst);
            _moduleManager.AddModule(Singleton<DeluxeRoomMod>.Inst); // 豪华房
            _moduleManager.AddModule(Singleton<CreditScoreMode>.Inst); // 狼人杀信誉分 
            _moduleManager.AddModule(Singleton<WkCurrencyMod>.Inst); // 种子轮宝箱
            _moduleManager.AddModule(Singleton<DrawerAndGiftPackMod>.Inst); // 竞标宝箱
            _moduleManager.AddModule(Singleton<WKPayMod>.Inst); //充值
            _moduleManager.AddModule(Singleton<SaiJiMod>.Inst); //赛季
            _moduleManager.AddModule(Singleton<WkTutorialMod>.Inst); //新手教程
            _moduleManager.AddModule(Singleton<MonthCardMod>.Inst); //月卡
            _moduleManager.AddModule(Singleton<FollowRoomMod>.Inst); //相遇
            _moduleManager.AddModule(Singleton<LuckyBagMod>.Inst); //大锦囊
            _moduleManager.AddModule(Singleton<WkAnswerMod>.Inst); //答题
            _moduleManager.AddModule(Singleton<WKNimMod>.Inst); //Nim
            _moduleManager.AddModule(Singleton<AvatarNetMod>.Inst); //Avatar
            _moduleManager.AddModule(Singleton<WkRoomAudioTeamMod>.Inst); //房间语音队伍
            _moduleManager.AddModule(Singleton<SeasonPassMod>.Inst); //战令赛季
            _moduleManager.AddModule(Singleton<WkTrialVotableMod>.Inst); //审判投票
            _moduleManager.AddModule(Singleton<LibaoMod>.Inst); //礼包
            _moduleManager.AddModule(Singleton<WkTableGuideMod>.Inst); //表格引导
            _moduleManager.AddModule(Singleton<JinBiaoSaiMod>.Inst); //金表赛
            _moduleManager.AddModule(Singleton<SaishiMod>.Inst); //标准赛
            _moduleManager.AddModule(Singleton<LangWangSaiMod>.Inst); //狼王赛
            _moduleManager.AddModule(Singleton<BctGameMod>.Inst); //单张底牌
            _moduleManager.AddModule(Singleton<HaoHuaShengYanMod>.Inst); //耗画针眼
            _moduleManager.AddModule(Singleton<GamingChatMod>.Inst); //游戏中聊天
            _moduleManager.AddModule(Singleton<XunfeiMod>.Inst); //讯飞语音
            _moduleManager.AddModule(Singleton<ServerVersionUpdateCheckMod>.Inst); //服务器版本更新检测
            _moduleManager.AddModule(Singleton<RestartGameMod>.Inst); //再来一局
            _moduleManager.AddModule(Singleton<SurrenderMod>.Inst); //投降
            _moduleManager.AddModule(Singleton<LuxuryChatRoomMod>.Inst); //豪华局聊天
            _moduleManager.AddModule(Singleton<WKJumpMod>.Inst); //跳转
            _moduleManager.AddModule(Singleton<WK_ErrorLogMod>.Inst); //异常日志上报
            _moduleManager.AddModule(Singleton<WkCommonMod>.Inst); //公共模块
            _moduleManager.AddModule(Singleton<AchievementMod>.Inst); //勋章
            _moduleManager.AddModule(Singleton<WkDuanweiMod>.Inst); //段位
            _moduleManager.AddModule(Singleton<WKPassportMod>.Inst); // 通行证
            _moduleManager.AddModule(Singleton<WkDuanweiMod>.Inst); // 段位 幻彩
            _moduleManager.AddModule(Singleton<WKShareMod>.Inst); // 分享
            _moduleManager.AddModule(Singleton<WkMissionMod>.Inst);//任务
            _moduleManager.AddModule(Singleton<WKActivityMod>.Inst); // 通用活动
            // Init is called only after the whole set is registered. Start waits for StartMod,
            // which runs after the database opens.
            _moduleManager.Init();
        }

        /// <summary>
        /// Called from StopGame after the manager has been cleared and disposed, so modules are
        /// already shut down when their singleton slots are reset.
        /// </summary>
        private void ClearInst()
        {
            Singleton<WK_GameUpdateMod>.Clear();
            Singleton<WebSocketManager>.Clear();
            Singleton<SceneMod>.Clear();
            Singleton<NetMod>.Clear();
            Singleton<LuxuryRoomMod>.Clear();
            Singleton<LuxuryGameMod>.Clear();
            Singleton<WolfKillAgoraMod>.Clear();
            Singleton<WkAudioMod>.Clear();
            Singleton<WkRecordMod>.Clear();
            Singleton<ReConnectMod>.Clear();

            Singleton<RoomMod>.Clear();
            Singleton<BuffMod>.Clear();
            Singleton<BattleReplayMod>.Clear();

            Singleton<SkillMod>.Clear();
            Singleton<TableBoardMod>.Clear();
            Singleton<TablePlayerMod>.Clear();
            Singleton<TimeLineMod>.Clear();
            Singleton<SkillEventMod>.Clear();
            Singleton<PlayerStatusMod>.Clear();


            Singleton<ReadyMod>.Clear();
            Singleton<WkPoliceMod>.Clear();
            Singleton<WkBarrageMod>.Clear();
            Singleton<DeluxeRoomMod>.Clear();
            Singleton<CreditScoreMode>.Clear();
            Singleton<WkCurrencyMod>.Clear();
            Singleton<DrawerAndGiftPackMod>.Clear();
            Singleton<WKPayMod>.Clear(); //充值
            Singleton<SaiJiMod>.Clear();
            Singleton<WkTutorialMod>.Clear();
            Singleton<MonthCardMod>.Clear(); //月卡
            Singleton<LuckyBagMod>.Clear(); //大锦囊
            Singleton<FollowRoomMod>.Clear(); //相遇
            Singleton<WkAnswerMod>.Clear();//答题
            Singleton<WKNimMod>.Clear();//Nim
            Singleton<AvatarNetMod>.Clear();//Avatar
            Singleton<WkRoomAudioTeamMod>.Clear();//房间语音队伍
            Singleton<SeasonPassMod>.Clear(); //战令赛季
            Singleton<WkTrialVotableMod>.Clear(); //审判投票
            Singleton<LibaoMod>.Clear(); //礼包
            Singleton<WkTableGuideMod>.Clear(); //表格引导
            Singleton<JinBiaoSaiMod>.Clear(); //金表赛
            Singleton<SaishiMod>.Clear(); //标准赛
            Singleton<BctGameMod>.Clear(); //单张底牌
            Singleton<LangWangSaiMod>.Clear(); //狼王赛
            Singleton<HaoHuaShengYanMod>.Clear(); //耗画针眼
            Singleton<GamingChatMod>.Clear(); //游戏中聊天
            Singleton<XunfeiMod>.Clear(); //讯飞语音
            Singleton<ServerVersionUpdateCheckMod>.Clear(); //服务器版本更新检测
            Singleton<RestartGameMod>.Clear(); //再来一局
            Singleton<SurrenderMod>.Clear(); //投降
            Singleton<LuxuryChatRoomMod>.Clear(); //豪华局聊天
            Singleton<WKJumpMod>.Clear();
            Singleton<WK_ErrorLogMod>.Clear(); //异常日志上报
            Singleton<WkCommonMod>.Clear();
            Singleton<AchievementMod>.Clear(); //勋章
            Singleton<WkDuanweiMod>.Clear(); //段位
            Singleton<WKPassportMod>.Clear(); // 通行证
            Singleton<WKShareMod>.Clear(); // 分享
            Singleton<WkMissionMod>.Clear();//完成游戏次数任务相关数据
            Singleton<WKActivityMod>.Clear(); // 通用活动
        }
        /// <summary>
        /// Kept apart from InitMod so that StartGame can open the database between init and start.
        /// </summary>
        private void StartMod()
        {
            _moduleManager.Start();
        }

        /// <summary>
        /// The null-conditional call makes frames before the first StartGame do nothing.
        /// </summary>
        public void Update()
        {
            _moduleManager?.Update();
        }

        /// <summary>
        /// Closes every wolf-kill dialog through its shared instance and clears the skeleton
        /// animation cache. The message dialog's m_CloseFunc is set to null before its Close call,
        /// so the callback it held is dropped instead of kept for the next session.
        /// </summary>
        public void ClearDlg()
        {
            DlgWkGaming._ins.Close();
            DlgWkChooseRole._ins.Close();
            DlgWkChooseShowRole._ins.Close();
            DlgWkMessage._ins.m_CloseFunc = null;
            DlgWkMessage._ins.Close();

            DlgWkRoomTopInfo._ins.Close();
            DlgWkGamingSettlementResultTip._ins.Close();
            DlgWkGamingSettlement._ins.Close();

            DlgWkRoom._ins.Close();
            DlgWkLuxuryRoom_Rank._ins.Close();
            DlgWkMidPage._ins.Close();
            DownloadSpine.ClearSkeletonAniDic();
            DlgWkPay._ins.Close();
            DlgWKShowGiftBarrage._ins.Close();
            DlgWKVoteResult.Ins.Close();
            DlgWkRecord._ins.Close();
            DlgWKCreditScoreLow.Ins.Close();
            DlgWkSkillFeedback._ins.Close();
            DlgWkRecordAnimation._ins.Close();
            DlgWkAudioTeamFloat._ins.Close();
            DlgWkTutorialRoom._ins.Close();
            DlgWkTutorialRoomGaming._ins.Close();
            DlgWkSpineFeedback._ins.Close();
            DlgDeluxeOfferRewardLeave._ins.Close();
            DlgDeluxeOfferRewardReceive._ins.Close();
            DlgWkLuxuryRoom_Rank._ins.Close();
            DlgWkLuxuryRoom_Main._ins.Close();
            DlgWkLuxurySaiji_Main._ins.Close();
            DlgWKDeluxeRoomSetting._ins.Close();
            DlgWkShowSkillBox._ins.Close();
            DlgWkGameNotifyMsg._ins.Close();
            DlgWkUseCoinConfirm._ins.Close();
        }

        /// <summary>
        /// Teardown order: luxury events and the rematch flag are reset, and a stop report with the
        /// current call stack is sent. Dialogs close, the socket returns to Ready and the heartbeat
        /// stops, then MsgHandler is cleared and the socket disposed. Modules are then cleared,
        /// disposed and their singletons released. Finally the database closes, the camera flags
        /// are reset and the hall is called. Game parameters are read into the payload before
        /// ClearGameParam wipes them.
        /// </summary>
        public void StopGame()
        {
            LuxuryGameMod.Inst.ClearEvent();
            RoomMod.Inst.IsReMatchGame = false;
            // The stack trace is captured so the stop report shows which caller ended the game.
            StackTrace stackTrace = new StackTrace();
            var info = "<StopGame> 退出游戏打点！！++StopGame==" + stackTrace.ToString();
            DaDianSystem.DaDian(new{key="WolfStopGame", value=info}, "wolf_game");
            
            // 退出游戏：放出所有面板
            ClearDlg();
            IsLuxury = false;
            IsLuxuryEnterRoom = false;

            WebSocketManager.Inst.mState = WebGameSate.Ready;
            NetMod.Inst.StopHeartBeat();
            RoomMod.Inst.ClearPlayerMarkTag();
            MsgHandler.Clear();
            WebSocketManager.Inst.Dispose();
            _moduleManager?.Clear();
            _moduleManager?.Dispose();
            ClearInst();
            // A close failure is reported under wolf_error and swallowed, so the return to the
            // hall still happens.
            try
            {
                SqliteManager.CloseSql(EDataTableType.WolfKill);
            }
            catch (Exception e)
            {
                DaDianSystem.DaDian(new { key = "wolf_error", value = e.ToString() }, "wolf_error");
            }

            _sqLiteHelper = null;
            // Each link is checked because the scene or camera may already be gone on exit. If any
            // link is null, the texture flags are left as they are.
            if (SkRoot.Scene != null && SkRoot.Scene.Camera != null && SkRoot.Scene.Camera.Camera != null)
            {
                var data = CameraExtensions.GetUniversalAdditionalCameraData(SkRoot.Scene.Camera.Camera);
                data.requiresColorTexture = false;
                data.requiresDepthTexture = false;
            }
            // Starts from the backToMidPage parameter; a roomId of -999 overrides it with -999.
            // Example: backToMidPage 1 with roomId -999 sends -999, and with roomId 5 it sends 1.
            var backToMidPage = (int) AppConst._gameParamInfo["backToMidPage"];

            if ((int) AppConst._gameParamInfo["roomId"] == -999)
            {
                backToMidPage = -999; //undercover
            }

            // The route fields are turned into strings by concatenating an empty string, so a null
            // value becomes an empty string. cId comes from the static msCid, and backToMidPage
            // stays an int.
            string jsonStr = JsonConvert.SerializeObject(new
            {
                typeId = AppConst._gameParamInfo["typeId"] + "",
                chanelName = AppConst._gameParamInfo["chanelName"] + "",
                routeType = AppConst._gameParamInfo["routeType"] + "",
                routeParams = AppConst._gameParamInfo["routeParams"] + "",
                cId = msCid + "",
                backToMidPage = backToMidPage
            });
            AppConst.ClearGameParam(); //大厅中一次性订阅事件会被清空, 故这里先存一份副本
            // Runs after every teardown step, so the hall regains control after the modules and
            // database have already been released.
            BackToHall.Invoke(jsonStr);
            // Switches back to Index1, the counterpart of the IndexGame index set in StartGame.
            UrpCamChangeRenderType.SetCamRenderIndex(UrpCamChangeRenderType.CameraRenderIndex.Index1);
        }

        /// <summary>
        /// Resets the modules while staying in the game. SceneMod is removed before the manager's
        /// Clear, Dispose and Init run, then added back. The websocket is initialized again with
        /// wolfservertmpUrl and the update module is initialized directly. Game parameters are
        /// cleared at the end.
        /// </summary>
        public void ClearMod()
        {
            _moduleManager.RemoveMod(Singleton<SceneMod>.Inst);
            _moduleManager?.Clear();
            _moduleManager?.Dispose();
            _moduleManager?.Init();
            _moduleManager.AddModule(Singleton<SceneMod>.Inst);
            WebSocketManager.Inst.Init(AppConst.wolfservertmpUrl);
            Singleton<WK_GameUpdateMod>.Inst.Init();
            Debugger.LogError("ClearMod()..................");
            AppConst.ClearGameParam();
        }

        /// <summary>
        /// 清理战斗相关模块
        /// 用于断线重连判断牌局结束的时候重新加载场景
        /// </summary>
        public void ClearFightMod()
        {
            Debug.LogError("~~~~~~~~~~~~~~~~~~~~~~~~~ClearFightMod()~~~~~~~~~~~~~~~~~~~~~~~~~");
            DlgWkGaming._ins.Close();
            DlgWkChooseRole._ins.Close();
            DlgWkChooseShowRole._ins.Close();
            DlgWkGamingSettlementResultTip._ins.Close();
            DlgWkGamingSettlement._ins.Close();
            DlgWkMidPage._ins.Close();
            DownloadSpine.ClearSkeletonAniDic();
            DlgWkPay._ins.Close();
            DlgWKShowGiftBarrage._ins.Close();
            DlgWKVoteResult.Ins.Close();
            DlgWkRecord._ins.Close();
            DlgWKCreditScoreLow.Ins.Close();
            DlgWkSkillFeedback._ins.Close();
            DlgWkRecordAnimation._ins.Close();
            DlgWkAudioTeamFloat._ins.Close();
            DlgWkTutorialRoom._ins.Close();
            DlgWkTutorialRoomGaming._ins.Close();
            DlgWkSpineFeedback._ins.Close();
            DlgDeluxeOfferRewardLeave._ins.Close();
            DlgDeluxeOfferRewardReceive._ins.Close();
            DlgWkLuxuryRoom_Rank._ins.Close();
            DlgWkGameNotifyMsg._ins.Close();
            DlgWkUseCoinConfirm._ins.Close();

            WebSocketManager.Inst.mState = WebGameSate.Ready;
            // Collects the current instances so Clear and Dispose run on them before
            // Singleton.Clear releases the slots.
            var modList = new System.Collections.Generic.List<IxsaRa.IModule>();
            modList.Add(Singleton<BuffMod>.Inst);
            modList.Add(Singleton<BattleReplayMod>.Inst);
            modList.Add(Singleton<SkillMod>.Inst);
            modList.Add(Singleton<TableBoardMod>.Inst);
            modList.Add(Singleton<TablePlayerMod>.Inst);
            modList.Add(Singleton<WkAudioMod>.Inst);
            modList.Add(Singleton<TimeLineMod>.Inst);
            modList.Add(Singleton<SkillEventMod>.Inst);
            modList.Add(Singleton<PlayerStatusMod>.Inst);
            modList.Add(Singleton<WkPoliceMod>.Inst);
            modList.Add(Singleton<WkBarrageMod>.Inst);
            modList.Add(Singleton<BctGameMod>.Inst);
            modList.Add(Singleton<WkTrialVotableMod>.Inst);
            modList.Add(Singleton<GamingChatMod>.Inst);
            modList.Add(Singleton<RestartGameMod>.Inst);
            modList.Add(Singleton<SurrenderMod>.Inst);
            for (var i = 0; i < modList.Count; i++)
            {
                modList[i].Clear();
                modList[i].Dispose();
            }

            Singleton<BuffMod>.Clear();
            Singleton<BattleReplayMod>.Clear();
            Singleton<SkillMod>.Clear();
            Singleton<TableBoardMod>.Clear();
            Singleton<TablePlayerMod>.Clear();
            Singleton<WkAudioMod>.Clear();
            Singleton<TimeLineMod>.Clear();
            Singleton<SkillEventMod>.Clear();
            Singleton<PlayerStatusMod>.Clear();
            Singleton<WkPoliceMod>.Clear();
            Singleton<WkBarrageMod>.Clear();
            Singleton<BctGameMod>.Clear(); //单张底牌
            Singleton<WkTrialVotableMod>.Clear(); //审判投票
            Singleton<GamingChatMod>.Clear(); //游戏中聊天
            Singleton<RestartGameMod>.Clear(); //再来一局
            Singleton<SurrenderMod>.Clear(); //投降
            Singleton<BctGameMod>.Clear();
            
            // Refilled after the singleton clears, so the list holds what Inst returns now instead
            // of the references taken before.
            modList.Clear();
            modList.Add(Singleton<BuffMod>.Inst);
            modList.Add(Singleton<BattleReplayMod>.Inst);
            modList.Add(Singleton<SkillMod>.Inst);
            modList.Add(Singleton<TableBoardMod>.Inst);
            modList.Add(Singleton<TablePlayerMod>.Inst);
            modList.Add(Singleton<WkAudioMod>.Inst);
            modList.Add(Singleton<TimeLineMod>.Inst);
            modList.Add(Singleton<SkillEventMod>.Inst);
            modList.Add(Singleton<PlayerStatusMod>.Inst);
            modList.Add(Singleton<WkPoliceMod>.Inst);
            modList.Add(Singleton<WkBarrageMod>.Inst);
            modList.Add(Singleton<BctGameMod>.Inst);
            modList.Add(Singleton<WkTrialVotableMod>.Inst);
            modList.Add(Singleton<GamingChatMod>.Inst);
            //再来一局
            modList.Add(Singleton<RestartGameMod>.Inst);
            modList.Add(Singleton<SurrenderMod>.Inst);
            for (var i = 0; i < modList.Count; i++)
            {
                // Each module is initialized here before AddModule, because no manager-wide Init
                // follows in this method.
                modList[i].Init();
                _moduleManager.AddModule(modList[i]);
            }

            // Runs after the rebuild, so assets held only by the disposed battle modules and the
            // closed dialogs can be freed.
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }


    

        /// <summary>
        /// Mode flags are set from gameid in StartGame. StopGame resets only IsLuxury and
        /// IsLuxuryEnterRoom; IsAchievement and IsSaiji keep their values until the next StartGame.
        /// </summary>
        public bool IsAchievement;//勋章流程
        public bool IsLuxury; //华丽局
        public bool IsLuxuryEnterRoom; //进入华丽局房间标记

        public bool IsSaiji; //赛季版机制

        /// <summary>
        /// Static, so it outlives StopGame and is sent as cId in the hall payload. This class never
        /// assigns it beyond its initializer.
        /// </summary>
        public static int msCid = 0; //当次狼人杀的类切入id对应的任务
    }
    
    #region wolfKillConfig

    namespace Config
    {
        /// <summary>
        /// Row of conf_AvatarAction: column 0 is sn, 1 is textId and 2 is action_name. Every static
        /// accessor passes EDataTableType.WolfKill, confName and Create to ConfigHelper, so lookups
        /// depend on the WolfKill database being open.
        /// </summary>
        public class ConfAvatarAction
        {
            public readonly int sn;
            public readonly int textId;
            public readonly string action_name;
            /// <summary>
            /// Table name used by every accessor. It is a mutable static, so assigning it redirects
            /// all of them.
            /// </summary>
            public static string confName = "conf_AvatarAction";

            /// <summary>
            /// Leaves every field at its default, 0 for the ints and null for action_name.
            /// </summary>
            public ConfAvatarAction()
            {
            }

            public ConfAvatarAction(int sn, int textId, string action_name)
            {
                this.sn = sn;
                this.textId = textId;
                this.action_name = action_name;
            }

            /// <summary>
            /// Lookup by id that reports success as a bool and returns the row through config; Get
            /// returns the row directly.
            /// </summary>
            public static bool GetConfig(int id, out ConfAvatarAction config)
            {
                return ConfigHelper<ConfAvatarAction>.GetConfig(EDataTableType.WolfKill, id, confName, Create,
                    out config);
            }

            public static ConfAvatarAction Get(int id)
            {
                return ConfigHelper<ConfAvatarAction>.Get(EDataTableType.WolfKill, id, confName, Create);
            }

            public static void ForEach(Action<ConfAvatarAction> action)
            {
                ConfigHelper<ConfAvatarAction>.ForEach(EDataTableType.WolfKill, action, confName, Create);
            }

            /// <summary>
            /// A property getter that calls GetArrayList on every read.
            /// </summary>
            public static List<ConfAvatarAction> array
            {
                get
                {
                    return ConfigHelper<ConfAvatarAction>.GetArrayList(EDataTableType.WolfKill, confName, Create);
                }
            }

            /// <summary>
            /// The condition string goes to ConfigHelper unchanged. The two overloads differ only
            /// in the out type, either a list or a single row.
            /// </summary>
            public static bool GetConfigByCondition(string condition, out List<ConfAvatarAction> res)
            {
                return ConfigHelper<ConfAvatarAction>.GetConfigByCondition(EDataTableType.WolfKill, confName,
                    condition, Create,
                    out res);
            }

            public static bool GetConfigByCondition(string condition, out ConfAvatarAction res)
            {
                return ConfigHelper<ConfAvatarAction>.GetConfigByCondition(EDataTableType.WolfKill, confName,
                    condition, Create,
                    out res);
            }

            /// <summary>
            /// Reads columns by position, so the table must keep the order sn, textId, action_name.
            /// </summary>
            public static ConfAvatarAction Create(DataTable reader)
            {
                var i0 = reader.GetInt32(0);
                var i1 = reader.GetInt32(1);
                var i2 = reader.GetString(2);

                return new ConfAvatarAction(i0, i1, i2);
            }
        }
    }

    #endregion

    #region WolfKillConfig

    namespace Config
    {
        /// <summary>
        /// Row of conf_Param: an int sn and a text value. It has the same accessor shape as
        /// ConfAvatarAction and works against the conf_Param table of the WolfKill database.
        /// </summary>
        public class ConfParam
        {
            public readonly int sn;
            public readonly string value;
            public static string confName = "conf_Param";

            /// <summary>
            /// Leaves sn at 0 and value null.
            /// </summary>
            public ConfParam()
            {
            }

            public ConfParam(int sn, string value)
            {
                this.sn = sn;
                this.value = value;
            }

            public static bool GetConfig(int id, out ConfParam config)
            {
                return ConfigHelper<ConfParam>.GetConfig(EDataTableType.WolfKill, id, confName, Create,
                    out config);
            }

            public static ConfParam Get(int id)
            {
                return ConfigHelper<ConfParam>.Get(EDataTableType.WolfKill, id, confName, Create);
            }

            public static void ForEach(Action<ConfParam> action)
            {
                ConfigHelper<ConfParam>.ForEach(EDataTableType.WolfKill, action, confName, Create);
            }

            public static List<ConfParam> array
            {
                get
                {
                    return ConfigHelper<ConfParam>.GetArrayList(EDataTableType.WolfKill, confName, Create);
                }
            }

            public static bool GetConfigByCondition(string condition, out List<ConfParam> res)
            {
                return ConfigHelper<ConfParam>.GetConfigByCondition(EDataTableType.WolfKill, confName, condition,
                    Create,
                    out res);
            }

            public static bool GetConfigByCondition(string condition, out ConfParam res)
            {
                return ConfigHelper<ConfParam>.GetConfigByCondition(EDataTableType.WolfKill, confName, condition,
                    Create,
                    out res);
            }

            /// <summary>
            /// Column 0 is read as the int sn and column 1 as the string value, so the table must
            /// keep that column order.
            /// </summary>
            public static ConfParam Create(DataTable reader)
            {
                var i0 = reader.GetInt32(0);
                var i1 = reader.GetString(1);

                return new ConfParam(i0, i1);
            }
        }
    }
    #endregion
}
