/*
 * Builds a developer debug dialog for the WolfKill game. Two button lists are generated from
 * in-memory BtnInfo tables each time the dialog is shown, and a click is routed by its control id
 * to a handler that looks up the clicked index and runs the stored action. Most actions are static
 * helpers that either open another dialog with canned test data or send an HTTP GET to a debug or
 * test endpoint through a coroutine on UIManager, then close this dialog through the shared _ins
 * singleton. Because those helpers are static, the UI references they need are copied into static
 * fields during OnInit, so OnInit must run before any of them. Side panels for the board picker,
 * the tournament-rank tests and the role list are hidden at init and shown by their actions; the
 * role list is filled when the identity request returns, with curClickKey marking that response.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Selrevio;
using DG.Tweening;
using Newtonsoft.Json;
using IxsaRa;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using WolfKill.Config;

namespace WolfKill
{
    /// <summary>
    /// Dialog whose single instance is _ins. The constructor fills the per-instance button tables
    /// and OnInit binds the prefab objects.
    /// </summary>
    public class DlgWkDebugView : DlgBase
    {
        /// <summary>
        /// Prefab name that Open passes to LoadPrefab.
        /// </summary>
        private const string UIName = "DlgWkDebugView";
        
        /// <summary>
        /// Created when the type is first used. Static handlers close the dialog through this
        /// instance via CloseView.
        /// </summary>
        public static readonly DlgWkDebugView _ins = new DlgWkDebugView();

        /// <summary>
        /// Templates and containers are static so the static action methods can reach them. They
        /// stay null until InitUIObjs runs and are reassigned on each OnInit.
        /// </summary>
        private static GameObject btnItemFunc = null;
        /// <summary>
        /// Instance field used only by SetDebugList_Func; the view container below works the same
        /// way for SetDebugList_View.
        /// </summary>
        private Transform contentTransFunc = null;
        private static GameObject btnItemView = null;
        private Transform contentTransView = null;
        private static GameObject btnItemBoard = null;
        private static Transform contentTransBoard = null;
        private static GameObject boardPanelObj = null;
        private static Transform contentJbsdw = null;
        private static GameObject panelJbsdw = null;
        private static GameObject panelIndentity = null;
        private static GameObject indentityCell = null;
        private static Transform contentRoleTrans = null;
        private static UIText txtIndentity = null;

        // 功能性按钮
        private const int kFuncContId = 100;
        // 展示类按钮
        private const int kViewContId = 200;
        // 设置板子类型
        private const int kBoardContId = 300;
        // 锦标赛测试界面
        private const int kJBSDWContId = 400;
        
        private List<BtnInfo> funcBtnsList = null;
        private List<BtnInfo> viewBtnsList = null;
        /// <summary>
        /// Only names are set. These buttons carry kJBSDWContId, so a click goes to
        /// OnClickTestJBSDW, which switches on the index 0-8 instead of calling an action. The list
        /// order must match that switch.
        /// </summary>
        private static List<BtnInfo> jbsdwBtnList = new List<BtnInfo>() {
            new BtnInfo(){name = "升1星"},
            new BtnInfo(){name = "升2星"},
            new BtnInfo(){name = "升3星"},
            new BtnInfo(){name = "降1星"},
            new BtnInfo(){name = "段位保护"},
            new BtnInfo(){name = "升段"},
            new BtnInfo(){name = "赛季结算【蓝段】"},
            new BtnInfo(){name = "赛季结算【紫段】"},
            new BtnInfo(){name = "段位提升"},
        };
        
        /// <summary>
        /// Holds the funcKey of the latest function-button click, which only the identity entry
        /// sets here. SpecialFuncDeal reads it later, when a coroutine response arrives.
        /// </summary>
        private static string curClickKey = String.Empty;
        
        /// <summary>
        /// Pool of 35 user ids that GetRobotsIds samples without repetition. Any request for more
        /// than 35 is rejected.
        /// </summary>
        private static List<int> robotIdList = new List<int>()
        {
            153569, 153586, 153644, 153691, 153726, 
            153730, 153737, 153741, 153755, 153765,
            153770, 153799, 153800, 153812, 153818, 
            153827, 153833, 153840, 153847, 153878,
            153886, 153919, 153925, 153972, 154008,
            154009, 154103, 154159, 154165, 154174,
            154180, 154211, 154223, 154258, 154288, 
        };

        public DlgWkDebugView()
        {
            // An entry's index becomes its button value and its displayed number (index + 1), so
            // reordering entries changes which action a number runs. All actions are static
            // methods.
            funcBtnsList = new List<BtnInfo>()
            {
                new BtnInfo(){name = "显示当前房间号", action = ShowCurRoomId},
                new BtnInfo(){name = "展示当前桌内角色身份", action = ShowPlayerIdentity, funcKey = "INDENTITY"},
                new BtnInfo(){name = "直接好人胜利", action = DirectWin_GoodPeople},
                new BtnInfo(){name = "直接狼人胜利", action = DirectWin_Wolf},
                new BtnInfo(){name = "本局无效局结算", action = DirectInvalid},
                new BtnInfo(){name = "清除当前房间", action = ClearCurRoom},
                new BtnInfo(){name = "修改房间板子类型", action = ResetBoardId},
                new BtnInfo(){name = "锦标赛加机器人【阶段1】", action = AddJinBiaoSaiRobots1},
                new BtnInfo(){name = "锦标赛加机器人【阶段2】", action = AddJinBiaoSaiRobots2},
                new BtnInfo(){name = "豪华盛宴加机器人", action = AddHaohuashengYanRobots},
                new BtnInfo(){name = "退出豪华房", action = QuitLuxuryRoom},
                new BtnInfo(){name = "退出狼人杀", action = QuitWolfKill},
                new BtnInfo(){name = "厅内豪华盛宴开桌", action = OpenHanHuaShengYan},
                new BtnInfo(){name = "狼王赛加机器人", action = AddLangWangSaiRobots},
                new BtnInfo(){name = "播放技能", action = OpenDlgWkDebugPlaySkill},
            };
            // Same scheme as the function list, but routed through kViewContId to OnClickViewBtn.
            viewBtnsList = new List<BtnInfo>()
            {
                new BtnInfo(){name = "打开战绩界面", action = OpenRecord},
                new BtnInfo(){name = "打开福袋界面", action = OpenLuckyBox},
                new BtnInfo(){name = "打开跟房玩", action = OpenFollowRoom},
                new BtnInfo(){name = "打开选板子", action = OpenChooseBoard},
                new BtnInfo(){name = "打开锦标赛段位界面", action = OpenJinBiaoSaiDW},
                new BtnInfo(){name = "打开锦标赛通行证奖励", action = OpenJBSTXZReward},
                new BtnInfo(){name = "打开豪华房赛季主界面", action = OpenLuxurySJMain},
                new BtnInfo(){name = "打开豪华房主界面", action = OpenLuxuryRoomMain},
                new BtnInfo(){name = "打开星级权益界面", action = OpenStarGradeView},
                new BtnInfo(){name = "打开赛事界面", action = OpenSaiShiView},
                new BtnInfo(){name = "打开结算成就界面", action = OpenResultCJ},
                new BtnInfo(){name = "打开成就界面", action = OpenAchievementView},
                new BtnInfo(){name = "打开奖励展示界面", action = OpenCommonRewardView},
                new BtnInfo(){name = "打开赛季通行证界面", action = OpenSeasonPassView},
                new BtnInfo(){name = "打开成就分享界面", action = OpenCJShareView},
                new BtnInfo(){name = "打开商城界面", action = OpenShopView},
                new BtnInfo(){name = "打开测试循环列表", action = OpenLoopList},
                new BtnInfo(){name = "打开加时卡确认弹窗", action = OpenUseCoinConfirm},
                new BtnInfo(){name = "打开游戏内文本弹窗", action = OpenGameNotifyMsg},
            };
        }

        public override void Open(Action closeF, Transform trs, object param)
        {
            // The open parameter is ignored; only the prefab is loaded.
            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            // Runs once the prefab is loaded. InitUIObjs must complete before OnShow, which builds
            // buttons into the containers it assigns.
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }

        private void InitUIObjs()
        {
            // The indices follow the order of relatedGameObject on the prefab's UIMod, so changing
            // that order in the prefab breaks every lookup below. Index 12 must carry a UIText.
            var relatedObjs = ((UIMod)m_Dlg).relatedGameObject;
            btnItemFunc = relatedObjs[0];
            btnItemView = relatedObjs[1];
            btnItemBoard = relatedObjs[2];
            contentTransFunc = relatedObjs[3].GetComponent<Transform>();
            contentTransView = relatedObjs[4].GetComponent<Transform>();
            contentTransBoard = relatedObjs[5].GetComponent<Transform>();
            boardPanelObj = relatedObjs[6];
            panelJbsdw = relatedObjs[7];
            contentJbsdw = relatedObjs[8].GetComponent<Transform>();
            panelIndentity = relatedObjs[9];
            indentityCell = relatedObjs[10];
            contentRoleTrans = relatedObjs[11].GetComponent<Transform>();
            txtIndentity = relatedObjs[12].GetComponent<UIText>();
            
            // All side panels and the identity row template start hidden. The template is only
            // cloned, and each clone is activated on its own.
            boardPanelObj.SetActive(false);
            panelJbsdw.SetActive(false);
            panelIndentity.SetActive(false);
            indentityCell.SetActive(false);
        }

        private void InitUIEvent()
        {
            // Negative control ids belong to the four close buttons. The positive ids are the
            // container ids that CreateOneBtn gives generated buttons, so one handler serves a
            // whole list.
            SetEvent(10, -1, OnClickBtnClose);
            SetEvent(10, -2, OnClickBoardClose);
            SetEvent(10, -3, OnClickJBSDWClose);
            SetEvent(10, -4, OnClickCloseIndentity);
            
            SetEvent(10, kFuncContId, OnClickFuncBtn);
            SetEvent(10, kViewContId, OnClickViewBtn);
            SetEvent(10, kBoardContId, OnClickSetBoardId);
            SetEvent(10, kJBSDWContId, OnClickTestJBSDW);
        }
        
        public override void OnShow()
        {
            // Both lists are rebuilt on every show; each builder clears old children first so
            // buttons are not duplicated.
            base.OnShow();
            SetDebugList_Func();
            SetDebugList_View();
        }
        
        public override void OnHide(int Code)
        {
            base.OnHide(Code);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Clear()
        {
            base.Clear();
        }

        /// <summary>
        /// Clones the template under parent and tags it with conId, which selects the handler, and
        /// id, which is the value the handler reads. The label shows id + 1, so index 0 shows 【1】;
        /// for board buttons id is boardID, so the label is boardID + 1. The template needs a
        /// UIButton and a UIItem whose first related object holds a UIText.
        /// </summary>
        private static void CreateOneBtn(int conId, int id, string btnName, GameObject btnItem, Transform parent)
        {
            var btnObj = GameObject.Instantiate(btnItem, parent);
            btnObj.SetActive(true);
            
            UIButton itemButton = btnObj.GetComponent<UIButton>();
            itemButton.controlID = conId;
            itemButton.value = id;
            btnObj.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIText>().SetText(string.Format("【{0}】{1}", id + 1, btnName));
        }
        
        public void SetDebugList_Func()
        {
            Utils.ClearChild(contentTransFunc);
            for (int i = 0; i < funcBtnsList.Count; i++)
            {
                var funcBbtn = funcBtnsList[i];
                CreateOneBtn(kFuncContId, i, funcBbtn.name, btnItemFunc, contentTransFunc);
            }
        }
        
        public void SetDebugList_View()
        {
            Utils.ClearChild(contentTransView);
            for (int i = 0; i < viewBtnsList.Count; i++)
            {
                var viewBtn = viewBtnsList[i];
                CreateOneBtn(kViewContId, i, viewBtn.name, btnItemView, contentTransView);
            }
        }
        
        void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }
        
        /// <summary>
        /// Hides only this side panel; the main dialog stays open. The two handlers below do the
        /// same for their panels.
        /// </summary>
        void OnClickBoardClose(int conId, object obj)
        {
            boardPanelObj.SetActive(false);
        }
        
        void OnClickJBSDWClose(int conId, object obj)
        {
            panelJbsdw.SetActive(false);
        }
        
        void OnClickCloseIndentity(int conId, object obj)
        {
            panelIndentity.SetActive(false);
        }
        
        /// <summary>
        /// Static route to closing the dialog, for the static action methods that have no instance.
        /// </summary>
        private static void CloseView()
        {
            _ins.Close();
        }
        
        void OnClickFuncBtn(int conId, object obj)
        {
            // obj is converted to the index that CreateOneBtn stored as the button value. An index
            // past the end of the list is ignored.
            int id = Convert.ToInt32(obj);
            if (id >= funcBtnsList.Count)
            {
                return;
            }

            // The key is stored before the action runs, so a request the action starts can later
            // be recognised by SpecialFuncDeal.
            curClickKey = funcBtnsList[id].funcKey;
            funcBtnsList[id].action.Invoke();
        }
        
        void OnClickViewBtn(int conId, object obj)
        {
            int id = Convert.ToInt32(obj);
            if (id >= viewBtnsList.Count)
            {
                return;
            }
            viewBtnsList[id].action.Invoke();
        }
        
        void OnClickSetBoardId(int conId, object obj)
        {
            // Board changes are refused in the GAME state, and the dialog closes. When there is no
            // room the dialog stays open.
            if (GameState.CurrentState.State == EWKStates.GAME)
            {
                CommonUIUtils.ShowToast("当前正在游戏中，暂时无法修改房间信息");
                CloseView();
                return;
            }
            if (Singleton<RoomMod>.Inst.RoomID <= 0)
            {
                CommonUIUtils.ShowToast("当前没有房间");
                Debugger.LogError("==========当前没有房间==========");
                return;
            }
            
            // For board buttons obj is the boardID, not a list index. The request runs
            // asynchronously, so this dialog closes before the result toast appears.
            int boardId = Convert.ToInt32(obj);
            GetRoomSetInfoDebug(boardId);
            CloseView();
        }

        /// <summary>
        /// Fetches the room's current settings first, so ChangeRoomInfo can resend every field with
        /// only gameType changed. An empty response ends silently, a non-zero code shows the server
        /// message, and a zero code with null data does nothing.
        /// </summary>
        public async void GetRoomSetInfoDebug(int boardId)
        {
            string response = await HttpRequestUtil.POSTAsync(
                string.Format(LE_API_WolfKill.GetRoomSetInfo, Singleton<RoomMod>.Inst.RoomID),
                string.Empty
            );

            if (string.IsNullOrEmpty(response))
            {
                return;
            }

            var responseData = JsonConvert.DeserializeObject<GetRoomSetInfoResponse>(response);
            if (responseData.code == 0)
            {
                if (responseData.data != null)
                {
                    ChangeRoomInfo(boardId, responseData.data);
                }
            }
            else
            {
                CommonUIUtils.ShowToast(responseData.message);
            }
        }
        
        private static void ChangeRoomInfo(int boardId, RoomSetInfo setInfo)
        {
            // Only gameType is altered. Every other field of setInfo is echoed back so the save
            // request keeps the room's other settings.
            setInfo.gameType = boardId;

            List<int> list = setInfo.currDisableRoleIds;
            // Disabled role ids travel as a comma-separated string: [3, 7] becomes "3,7", and an
            // empty list becomes an empty string.
            string idStr = list.Count > 0 ? string.Join(",", list) : "";
            // Arguments are positional for the RoomSetInfo format string, so their order must
            // match its placeholders. Only the name and notice are URL-escaped, and a null name or
            // notice is sent as empty.
            string url = string.Format(
                LE_API_WolfKill.RoomSetInfo,
                setInfo.cid,
                setInfo.roomId,
                Uri.EscapeDataString(setInfo.roomName ?? string.Empty),
                Uri.EscapeDataString(setInfo.roomNotice ?? string.Empty),
                setInfo.gameType,
                setInfo.roomTag,
                setInfo.naming,
                setInfo.daySpeakDuration,
                setInfo.grabIdentity,
                setInfo.imgCover,
                setInfo.showNaming,
                setInfo.roomBgImg,
                setInfo.audioModeId,
                setInfo.killWolf,
                setInfo.buildTypeId,
                setInfo.limitRating,
                setInfo.homePageMatch,
                setInfo.freeWheat,
                setInfo.ownerWheat,
                setInfo.coinsRoom,
                setInfo.needCoins,
                setInfo.wolfChannelState,
                idStr,
                setInfo.bgPriority,
                setInfo.mode,
                setInfo.bgmOption);
            HttpRequestUtil.AsyncGet(url, string.Empty, (data) =>
            {
                // On success the toast looks up the chosen board's comment by boardId. A null
                // parse result shows nothing.
                var responseData = JsonConvert.DeserializeObject<GetRoomSetInfoResponse>(data);
                if (responseData != null && responseData.code == 0)
                {
                    CommonUIUtils.ShowToast("房间已修改为：【" + ConfTableBoardBase.Get(boardId).comment + "】");
                }
                else if (responseData != null)
                {
                    CommonUIUtils.ShowToast(responseData.message);
                }
            });
        }

        void OnClickTestJBSDW(int conId, object obj)
        {
            int id = Convert.ToInt32(obj);
            // The rank dialog is only tested while the tournament main dialog is open. Otherwise
            // the test stops with a log and a toast.
            if (!DlgWkJinBiaoSai_Main._ins.m_OnOpen)
            {
                Debugger.LogError("请先打开锦标赛主界面再执行");
                CommonUIUtils.ShowToast("请先打开锦标赛主界面再执行");
                return;
            }
            // Fixed placeholder match data. Each case appends its own star effects before the rank
            // dialog opens.
            var effectData = new SCWWFightStarUpdate()
            {
                MatchType = 0,
                MatchId = 0,
                RoomNum = "176716",
                GameId = "123"
            };
            // Cases match jbsdwBtnList indices 0-8. Any other index falls through and nothing
            // opens.
            switch (id)
            {
                case 0:
                    //1星
                    JBSDW_StarUP1(effectData);
                    break;
                case 1:
                    //2星
                    JBSDW_StarUP2(effectData);
                    break;
                case 2:
                    //3星
                    JBSDW_StarUP3(effectData);
                    break;
                case 3:
                    //降1星
                    JBSDW_StarDown(effectData);
                    break;
                case 4:
                    //段位保护
                    JBSDW_DWBH(effectData);
                    break;
                case 5:
                    //升段
                    JBSDW_DWUP(effectData);
                    break;
                case 6:
                    //赛季结算1
                    JBSDW_SJJS1(effectData);
                    break;
                case 7:
                    //赛季结算2
                    JBSDW_SJJS2(effectData);
                    break;
                case 8:
                    //段位提升
                    JBSDW_DWTS(effectData);
                    break;
            }
        }

        /// <summary>
        /// Each test adds effects to FightStarEffect. Here the stars move from 1 to 2 with EffectId
        /// 1, and RatingUpdateStar is -1 as in every test except JBSDW_DWTS.
        /// </summary>
        private void JBSDW_StarUP1(SCWWFightStarUpdate data)
        {
            ContestFightStarEffect c = new ContestFightStarEffect()
            {
                BeforeStar = 1,
                AfterStar = 2,
                EffectId = 1,
                RatingMessage = "",
                RatingUpdateStar = -1
            };
            
            data.FightStarEffect.Add(c);
            JBSDW_TestOpen(data);
        }
        
        /// <summary>
        /// Same as the one-star test but from 2 to 4, a gain of two.
        /// </summary>
        private void JBSDW_StarUP2(SCWWFightStarUpdate data)
        {
            ContestFightStarEffect c = new ContestFightStarEffect()
            {
                BeforeStar = 2,
                AfterStar = 4,
                EffectId = 1,
                RatingMessage = "",
                RatingUpdateStar = -1
            };
            
            data.FightStarEffect.Add(c);
            JBSDW_TestOpen(data);
        }
        
        /// <summary>
        /// From 4 to 7, a gain of three stars.
        /// </summary>
        private void JBSDW_StarUP3(SCWWFightStarUpdate data)
        {
            ContestFightStarEffect c = new ContestFightStarEffect()
            {
                BeforeStar = 4,
                AfterStar = 7,
                EffectId = 1,
                RatingMessage = "",
                RatingUpdateStar = -1
            };
            
            data.FightStarEffect.Add(c);
            JBSDW_TestOpen(data);
        }

        /// <summary>
        /// From 45 to 44 with EffectId 2; this is the only test that lowers the star count.
        /// </summary>
        private void JBSDW_StarDown(SCWWFightStarUpdate data)
        {
            ContestFightStarEffect c = new ContestFightStarEffect()
            {
                BeforeStar = 45,
                AfterStar = 44,
                EffectId = 2,
                RatingMessage = "",
                RatingUpdateStar = -1
            };
            
            data.FightStarEffect.Add(c);
            JBSDW_TestOpen(data);
        }
        
        /// <summary>
        /// The star count stays at 6 with EffectId 3.
        /// </summary>
        private void JBSDW_DWBH(SCWWFightStarUpdate data)
        {
            ContestFightStarEffect c = new ContestFightStarEffect()
            {
                BeforeStar = 6,
                AfterStar = 6,
                EffectId = 3,
                RatingMessage = "",
                RatingUpdateStar = -1
            };
            
            data.FightStarEffect.Add(c);

            JBSDW_TestOpen(data);
        }
        
        /// <summary>
        /// Two effects in order: a three-star gain from 28 to 31 with EffectId 1, then an EffectId
        /// 4 entry at 31. Both reach the rank dialog in one update.
        /// </summary>
        private void JBSDW_DWUP(SCWWFightStarUpdate data)
        {
            ContestFightStarEffect c = new ContestFightStarEffect()
            {
                BeforeStar = 28,
                AfterStar = 31,
                EffectId = 1,
                RatingMessage = "",
                RatingUpdateStar = -1
            };
            
            data.FightStarEffect.Add(c);

            ContestFightStarEffect d = new ContestFightStarEffect()
            {
                BeforeStar = 31,
                AfterStar = 31,
                EffectId = 4,
                RatingMessage = "",
                RatingUpdateStar = -1
            };
            
            data.FightStarEffect.Add(d);

            JBSDW_TestOpen(data);
        }
        
        /// <summary>
        /// EffectId 5 with an unchanged count of 25. The next test uses the same id at 45.
        /// </summary>
        private void JBSDW_SJJS1(SCWWFightStarUpdate data)
        {
            ContestFightStarEffect c = new ContestFightStarEffect()
            {
                BeforeStar = 25,
                AfterStar = 25,
                EffectId = 5,
                RatingMessage = "",
                RatingUpdateStar = -1
            };
            
            data.FightStarEffect.Add(c);

            JBSDW_TestOpen(data);
        }
        
        private void JBSDW_SJJS2(SCWWFightStarUpdate data)
        {
            ContestFightStarEffect c = new ContestFightStarEffect()
            {
                BeforeStar = 45,
                AfterStar = 45,
                EffectId = 5,
                RatingMessage = "",
                RatingUpdateStar = -1
            };
            
            data.FightStarEffect.Add(c);

            JBSDW_TestOpen(data);
        }
        
        /// <summary>
        /// The only test with RatingUpdateStar set, to 2, paired with EffectId 4 and a move from 38
        /// to 40.
        /// </summary>
        private void JBSDW_DWTS(SCWWFightStarUpdate data)
        {
            ContestFightStarEffect c = new ContestFightStarEffect()
            {
                BeforeStar = 38,
                AfterStar = 40,
                EffectId = 4,
                RatingMessage = "",
                RatingUpdateStar = 2
            };
            
            data.FightStarEffect.Add(c);

            JBSDW_TestOpen(data);
        }
        
        /// <summary>
        /// Passes the assembled update as the rank dialog's open parameter, then closes this
        /// dialog.
        /// </summary>
        private void JBSDW_TestOpen(SCWWFightStarUpdate data)
        {
            DlgWkJinBiaoSai_DW._ins.Open(null, null, data);
            CloseView();
        }

        /// <summary>
        /// The coroutine runs on UIManager.instance because static code has no MonoBehaviour of its
        /// own. The request keeps running after this dialog closes.
        /// </summary>
        private static void SendRequest(string url)
        {
            UIManager.instance.StartCoroutine(Coroutine(url));
        }
        
        private static IEnumerator Coroutine(string url) 
        {
            // Plain GET with no body. The response is only logged, except in the identity case.
            UnityWebRequest request = UnityWebRequest.Get(url);
            
            yield return request.SendWebRequest();
            
            // On success the special handling runs before the text is logged. On failure only
            // request.error is logged.
            if (request.result == UnityWebRequest.Result.Success) {
                SpecialFuncDeal(request);
                Debugger.LogError("====请求成功【" + request.downloadHandler.text + "】=====");
            }
            else 
            {
                Debugger.LogError("====请求失败【" + request.error + "】=====");
            }
        }

        private static void SpecialFuncDeal(UnityWebRequest request)
        {
            // curClickKey is read when the response arrives, so it reflects the latest
            // function-button click. If another function button is clicked in between, the
            // identity response is not shown.
            if (curClickKey == "INDENTITY")
            {
                ShowRoleIndentity(request.downloadHandler.text);
            }
        }

        /// <summary>
        /// Rebuilds the role list from the response. It clears old rows, parses ids in order and
        /// adds one row per id; if nothing parses, the raw response text is shown instead. The
        /// panel appears in both cases, and the layout is rebuilt at once so the new rows are
        /// sized.
        /// </summary>
        private static void ShowRoleIndentity(string txt)
        {
            Utils.ClearChild(contentRoleTrans);
            
            var idIdx = FormatAndSortRoleIdList(txt);

            if (idIdx != null && idIdx.Count > 0)
            {
                for (int i = 0; i < idIdx.Count; i++)
                {
                    int id = idIdx[i];
                    CreateOneIndentityInfo(i, id);
                }
                
                txtIndentity.gameObject.SetActive(false);
            }
            else
            {
                txtIndentity.SetText(txt);
                txtIndentity.gameObject.SetActive(true);
            }
            
            panelIndentity.SetActive(true);
            CommonUIUtils.ForceRebuildLayoutImmediate(contentRoleTrans);
        }
        
        private static void CreateOneIndentityInfo(int i, int id)
        {
            // Each id must exist in ConfTableRoleBase, since the row uses its name, headshot and
            // icon. A campTypeDesc of 2 or 5 wraps the name in a red rich-text color tag.
            var roleData = ConfTableRoleBase.Get(id);
            var roleName = roleData.name;
            if (roleData.campTypeDesc == 2 || roleData.campTypeDesc == 5)
            {
                roleName = "<color=red>" + roleName + "</color>";
            }
            
            var btnObj = GameObject.Instantiate(indentityCell, contentRoleTrans);
            btnObj.gameObject.SetActive(true);

            var objs = btnObj.GetComponent<UIItem>().relatedGameObject;
            objs[0].GetComponent<UIImage>().SetSprite(roleData.roleHeadshot);
            // Row text is the 1-based position, the name and the id. Position 0 with id 1005 and
            // name N gives "1 ：N【1005】".
            objs[1].GetComponent<UIText>().SetText(string.Format("{0} ：{1}【{2}】", i + 1, roleName, id));
            
            var iconImg = objs[2].GetComponent<UIImage>();
            iconImg.SetSprite(roleData.roleIcon);
            // The icon is resized to its sprite after the sprite is set.
            iconImg.SetNativeSize();
        }
        
        /// <summary>
        /// Splits the input on &lt;br&gt; and matches each piece against a number, a colon, a
        /// number and then a non-space token, mapping the first number to the second. It returns
        /// the second numbers ordered by the first: "2:1005 a&lt;br&gt;1:1003 b" gives [1003,
        /// 1005]. Pieces that don't match are skipped, and a repeated first number makes
        /// Dictionary.Add throw.
        /// </summary>
        private static List<int> FormatAndSortRoleIdList(string input)
        {
            List<string> roleNameIdList = input.Split(new[] { "<br>" }, StringSplitOptions.RemoveEmptyEntries).ToList();
            Dictionary<int, int> dict = new Dictionary<int, int>();
            foreach (var roleStr in roleNameIdList)
            {
                var match = Regex.Match(roleStr, @"(\d+)\s*:\s*(\d+)\s+(\S+)");
                if (match.Success)
                {
                    dict.Add(int.Parse(match.Groups[1].Value), int.Parse(match.Groups[2].Value));
                }
            }

            var result = dict.OrderBy(pair => pair.Key).Select(pair => pair.Value).ToList();
            return result;
        }

        /// <summary>
        /// Builds the same per-id text as CreateOneIndentityInfo, one line per id via AppendLine,
        /// as a single string.
        /// </summary>
        private static string GetColorIndentityStr(List<int> idList)
        {
            StringBuilder sbr = new StringBuilder();
            for (int i = 0; i < idList.Count; i++)
            {
                var id = idList[i];
                var roleData = ConfTableRoleBase.Get(id);
                var roleName = roleData.name;
                if (roleData.campTypeDesc == 2 || roleData.campTypeDesc == 5)
                {
                    roleName = "<color=red>" + roleName + "</color>";
                }

                sbr.AppendLine(String.Format("{0} ：{1}【{2}】", i + 1, roleName, id));
            }

            return sbr.ToString();
        }
        
        /// <summary>
        /// Closes the dialog before the toast shows the current RoomID. A RoomID of zero or below
        /// counts as no room.
        /// </summary>
        private static void ShowCurRoomId()
        {
            Debugger.LogError("==========显示当前房间号==========");
            CloseView();
            int roomId = Singleton<RoomMod>.Inst.RoomID;
            if (roomId > 0)
            {
                CommonUIUtils.ShowToast(String.Format("当前房间号为：【{0}】", roomId));
            }
            else
            {
                CommonUIUtils.ShowToast("当前没有房间");
            }
        }
        
        /// <summary>
        /// Does not close the dialog, because the result is shown later in the identity panel
        /// inside it once the request returns.
        /// </summary>
        private static void ShowPlayerIdentity()
        {
            Debugger.LogError("==========显示当前房间内玩家身份信息==========");
            int roomId = Singleton<RoomMod>.Inst.RoomID;
            if (roomId > 0)
            {
                SendRequest(String.Format(AppConst.wolfKillDebugHost + @"/login/getRoles?roomId={0}", roomId));
            }
            else
            {
                CommonUIUtils.ShowToast("当前没有房间");
            }
        }
        
        private static void DirectWin_GoodPeople()
        {
            Debugger.LogError("==========本桌直接好人胜利==========");
            DirectWinByType(1);
        }
        
        private static void DirectWin_Wolf()
        {
            Debugger.LogError("==========本桌直接狼人胜利==========");
            DirectWinByType(2);
        }

        private static void DirectWin_Third()
        {
            DirectWinByType(4);
        }
        
        private static void DirectInvalid()
        {
            Debugger.LogError("==========本桌无效局结算==========");
            DirectWinByType(3);
        }
        
        /// <summary>
        /// Each wrapper passes its own type code (1, 2, 3 or 4) to the close endpoint on
        /// wolfKillDebugHost. The dialog closes whether or not a room exists.
        /// </summary>
        private static void DirectWinByType(int type)
        {
            int roomId = Singleton<RoomMod>.Inst.RoomID;
            if (roomId > 0)
            {
                SendRequest(String.Format(AppConst.wolfKillDebugHost + @"/login/close?roomId={0}&type={1}", roomId, type));
            }
            else
            {
                CommonUIUtils.ShowToast("当前没有房间");
            }
            CloseView();
        }
        
        private static void ClearCurRoom()
        {
            Debugger.LogError("==========清除当前房间==========");
            
            int roomId = Singleton<RoomMod>.Inst.RoomID;
            
            if (roomId > 0)
            {
                // Uses a fixed test host rather than wolfKillDebugHost.
                SendRequest(String.Format(@"http://wk-api-test.example/room/remRoomsCache?roomIds={0}", roomId));
            }
            else
            {
                CommonUIUtils.ShowToast("当前没有房间");
            }
            CloseView();
        }
        
        /// <summary>
        /// Shows the board panel with one button per configured board. Each button's value is its
        /// boardID, which OnClickSetBoardId receives.
        /// </summary>
        private static void ResetBoardId()
        {
            boardPanelObj.SetActive(true);
            Utils.ClearChild(contentTransBoard);
            int count = ConfTableBoardBase.array.Count;
            for (int i = 0; i < count; i++)
            {
                ConfTableBoardBase item = ConfTableBoardBase.array[i];
                CreateOneBtn(kBoardContId, item.boardID, item.comment, btnItemBoard, contentTransBoard);
            }
        }

        private static void AddJinBiaoSaiRobots1()
        {
            Debugger.LogError("==========锦标赛加机器人1==========");
            AddJinBiaoSaiRobot(10, 1);
        }
        
        private static void AddJinBiaoSaiRobots2()
        {
            Debugger.LogError("==========锦标赛加机器人2==========");
            AddJinBiaoSaiRobot(10, 2);
        }
        
        /// <summary>
        /// Samples eight distinct robot ids and sends them with the match type and step. If
        /// sampling returns null or empty, no request is sent, but the dialog still closes.
        /// </summary>
        private static void AddJinBiaoSaiRobot(int matchType, int step)
        {
            if (Singleton<RoomMod>.Inst.RoomID > 0)
            {
                var randIdxs = GetRobotsIds(8);

                if (!string.IsNullOrEmpty(randIdxs))
                {
                    SendRequest(string.Format(@"http://game-api-test.example/contestMatch/initMateList?mateUserIds={0}&matchType={1}&matchStep={2}", randIdxs, matchType, step));
                }
            }
            else
            {
                CommonUIUtils.ShowToast("当前没有房间");
            }
            CloseView();
        }
        
        private static void AddHaohuashengYanRobots()
        {
            Debugger.LogError("==========豪华盛宴加机器人==========");
            if (Singleton<RoomMod>.Inst.RoomID > 0)
            {
                // Eleven robots with matchType 6 and step 1, with the URL built by concatenation.
                var randIdxs = GetRobotsIds(11);

                if (!string.IsNullOrEmpty(randIdxs))
                {
                    SendRequest(@"http://game-api-test.example/contestMatch/initMateList?mateUserIds=" + randIdxs +
                                "&matchType=6&matchStep=1");
                }
            }
            else
            {
                CommonUIUtils.ShowToast("当前没有房间");
            }
            CloseView();
        }

        /// <summary>
        /// Runs a partial Fisher-Yates shuffle on a copy. Each pass picks k in 0..n (Range's int
        /// max is exclusive), takes tempList[k], swaps it to position n and shrinks n, so no id is
        /// taken twice and robotIdList is left untouched. For 8 of 35, the picks come from 35, 34
        /// and so on down to 28 candidates. It returns a comma-joined string, an empty string for a
        /// count of 0, or null when count exceeds the pool.
        /// </summary>
        public static string GetRobotsIds(int count)
        {
            if (count > robotIdList.Count)
            {
                Debug.LogError("取数数量超过列表长度！");
                return null;
            }

            List<int> tempList = new List<int>(robotIdList);
            List<int> resultList = new List<int>();
            int n = tempList.Count - 1;
            for (int i = 0; i < count; i++)
            {
                int k = UnityEngine.Random.Range(0, n + 1); 
                resultList.Add(tempList[k]);
                int tmp = tempList[k];
                tempList[k] = tempList[n];
                tempList[n] = tmp;
                n--;
            }
            Debugger.LogError(String.Format("==========添加{0}个机器人==========", resultList.Count));
            return string.Join(",", resultList);
        }
        
        private static void QuitLuxuryRoom()
        {
            // Only clears the luxury flag; no other dialog is closed.
            WolfKillGame.Instance.IsLuxury = false;
            CloseView();
        }
        
        private static void QuitWolfKill()
        {
            // Teardown order: clear the cid, reset the camera and background, close the room,
            // gaming and top-info dialogs, stop the game, then close this dialog.
            WolfKillGame.msCid = 0;
            IxsaRa.SingletonMono<CameraAdjust>.Instance.ResetSize();
            UIRoot.instance.ShowBg();
            DlgWkRoom._ins.Close();
            DlgWkGaming._ins.Close();
            DlgWkRoomTopInfo._ins.Close();
            WolfKillGame.Instance.StopGame();
            CloseView();
        }
        
        private static void OpenHanHuaShengYan()
        {
            int roomId = Singleton<RoomMod>.Inst.RoomID;
            if (roomId > 0)
            {
                 // Asks the test host for 11 robots, passing RoomID as roomNum.
                 SendRequest(String.Format(@"http://wk-api-test.example/room/setRobot?roomNum={0}&count={1}", roomId, 11));
            }
            else
            {
                CommonUIUtils.ShowToast("当前没有房间");
            }
            CloseView();
        }
        
        private static void AddLangWangSaiRobots()
        {
            Debugger.LogError("==========添加狼王赛机器人==========");
            if (Singleton<RoomMod>.Inst.RoomID > 0)
            {
                var randIdxs = GetRobotsIds(11);

                if (!string.IsNullOrEmpty(randIdxs))
                {
                    // matchType 13 and step 3, with 11 sampled robots.
                    SendRequest(@"https://game-api-test.example/contestMatch/initMateList?matchStep=3&matchType=13&mateUserIds=" + randIdxs);
                }
            }
            else
            {
                CommonUIUtils.ShowToast("当前没有房间");
            }
            CloseView();
        }
        
        private static void OpenDlgWkDebugPlaySkill()
        {
            // When AppConst.IS_DEV is false this does nothing, and the debug dialog stays open.
            if (!AppConst.IS_DEV)
            {
                return;
            }
            DlgWkDebugPlaySkill._ins.Open();
            CloseView();
        }

        private static void OpenRecord()
        {
            Debugger.LogError("==========打开战绩界面==========");
            // Each view action calls the owning module or dialog and closes this dialog at once,
            // without waiting for any response.
            Singleton<WkRecordMod>.Inst.SendCsBattleRecordInfoRequest(true);
            CloseView();
        }
        
        private static void OpenLuckyBox()
        {
            Debugger.LogError("==========打开福袋界面==========");
            LuckyBagMod.GetLuckyBagList();
            CloseView();
        }
        
        private static void OpenFollowRoom()
        {
            Debugger.LogError("==========打开跟房玩==========");
            FollowRoomMod.GetFollowRoomBanner();
            CloseView();
        }
        
        private static void OpenChooseBoard()
        {
            Debugger.LogError("==========打开选板子==========");
            Singleton<WkChooseTableMod>.Inst.OnRequestChooseTableData();
            CloseView();
        }
        
        private static void OpenJinBiaoSaiDW()
        {
            // Shows the tournament test panel and rebuilds its nine buttons. Index 3 uses the view
            // template and the rest use the function template; all carry kJBSDWContId.
            panelJbsdw.SetActive(true);
            Utils.ClearChild(contentJbsdw);
            Debugger.LogError("==========打开锦标赛段位界面==========");
            for (int i = 0; i < jbsdwBtnList.Count; i++)
            {
                var viewBtn = jbsdwBtnList[i];
                if (i == 3)
                {
                    CreateOneBtn(kJBSDWContId, i, viewBtn.name, btnItemView, contentJbsdw);
                }
                else
                {
                    CreateOneBtn(kJBSDWContId, i, viewBtn.name, btnItemFunc, contentJbsdw);
                }
            }
        }
        
        private static void OpenJBSTXZReward()
        {
            // Creates 1 to 8 identical rewards (Range's int max is exclusive), then scales num by
            // position: three rewards become 5, 10 and 15.
            int rN = UnityEngine.Random.Range(1, 9);
            List<WKCommonRewardData> dataArray = new List<WKCommonRewardData>();
            for (int i = 0; i < rN; i++)
            {
                dataArray.Add(new WKCommonRewardData()
                    {icon = "https://cdn.example/wolf-kill/statics/zs120.png", num = 5});
            }

            for (var index = 0; index < dataArray.Count; index++)
            {
                dataArray[index].num *= (index + 1);
            }
            var data = new WKCommonRewardParam()
            {
                title = WkStrHelper.GetSafeStr(10190268),
                rewardList = dataArray
            };
            
            DlgWkCommonReward._ins.Open(null, null, data);
            CloseView();
        }

        private static void OpenLuxurySJMain()
        {
            DlgWkLuxurySaiji_Main._ins.Open();
            CloseView();
        }

        private static void OpenLuxuryRoomMain()
        {
            // Sets the luxury flag before asking the module to open its rank view.
            WolfKillGame.Instance.IsLuxury = true;
            Singleton<LuxuryGameMod>.Inst.OpenLuxuryRank();
            CloseView();
        }
        
        private static void OpenStarGradeView()
        {
            DlgWKDeluxeStarGradeDesc._ins.Open();
            CloseView();
        }

        private static void OpenSaiShiView()
        {
            // Proceeds only while DlgWkMidPage is open, and passes kFuncContId (100) with 0 to
            // EnterSaiShi.
            if (DlgWkMidPage._ins.m_OnOpen)
            {
                Singleton<SaishiMod>.Inst.EnterSaiShi(kFuncContId, 0);
            }
            else
            {
                CommonUIUtils.ShowToast("当前没有赛事数据");
            }
            CloseView();
        }
        
        private static void OpenResultCJ()
        {
            // Picks one of six achievement ids through RandomHelper.Get with the list count and
            // opens the settlement achievement dialog with it.
            List<int> getIdList = new List<int>();
            getIdList.Add(1);
            getIdList.Add(2);
            getIdList.Add(20);
            getIdList.Add(21);
            getIdList.Add(22);
            getIdList.Add(23);
            int cjId = getIdList[RandomHelper.Get(getIdList.Count)];
            DlgWkGamingSettlement_CJ._ins.Open(null, null, cjId);
            CloseView();
        }

        private static void OpenAchievementView()
        {
            Singleton<AchievementMod>.Inst.OpenAchievement();
            CloseView();
        }
        
        private static void OpenCommonRewardView()
        {
            // Creates 1 to 9 rewards. Even positions get one icon and odd positions the other, and
            // num equals the position, so the first reward has 0.
            int rN = UnityEngine.Random.Range(1, 10);
            List<WKCommonRewardData> dataArray = new List<WKCommonRewardData>();
            for (int i = 0; i < rN; i++)
            {
                var icon = "";
                if (i % 2 == 0) {
                    icon = "https://activity-static.example/static/svga/202401/31/25f6e3b0cc7cbe11c3e7e30e251428fd.svga";
                } else {
                    icon = "https://cdn.example/wolf-kill/statics/xq120.png";
                }
                var wkData = new WKCommonRewardData(){icon = icon, num = i };
                dataArray.Add(wkData);
            }
            
            var data = new WKCommonRewardParam()
            {
                title = WkStrHelper.GetSafeStr(10190268),
                rewardList = dataArray
            };
            
            DlgWkCommonReward._ins.Open(null, null, data);
            CloseView();
        }

        private static void OpenSeasonPassView()
        {
            Singleton<WKPassportMod>.Inst.GetPassportBanner();
            CloseView();
        }

        private static void OpenCJShareView()
        {
            // Reuses the settlement achievement test, which already closes this dialog.
            OpenResultCJ();
            CloseView();
        }

        private static void OpenShopView()
        {
            Singleton<WKShopMod>.Inst.OpenShopView();
            CloseView();
        }

        private static void OpenLoopList()
        {
            DlgWkLoopList._ins.Open();
            CloseView();
        }

        private static void OpenUseCoinConfirm()
        {
            // The confirm dialog's right-button callback only logs the selected flag.
            var openParam = new DlgWkUseCoinConfirm.UIOpenParam()
            {
                rightBtnAction = new Action<bool>(isSelected =>
                {
                    Debugger.Log(string.Format("#OpenUseCoinConfirm# select:{0}", isSelected));
                })
            };

            DlgWkUseCoinConfirm._ins.Open(null, null, openParam);
            CloseView();
        }
        
        private static void OpenGameNotifyMsg()
        {
            // Toggles the notice: closes it if it is open, otherwise opens it with fixed text and
            // a time of 3.
            if (DlgWkGameNotifyMsg._ins.m_OnOpen)
            {
                DlgWkGameNotifyMsg._ins.Close();
            }
            else
            {
                var openParam = new DlgWkGameNotifyMsg.UIOpenParam
                {
                    text = "本局因2/3人被静音\r\n 5s后将按无效局结算",
                    time = 3,
                };
                DlgWkGameNotifyMsg._ins.Open(null, null, openParam);
            }
            CloseView();
        }
    }
}
