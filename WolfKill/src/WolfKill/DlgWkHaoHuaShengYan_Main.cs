/*
 * Drives a full-screen match dialog through a single shared instance, `_ins`. On show it
 * subscribes to event-bus messages. Each data message re-reads `kHomeData` from
 * `HaoHuaShengYanMod` into `homeData`/`matchData` and redraws part of the screen: the title, the
 * bottom action button, or the rank lists. Tab clicks record the chosen tab indices and ask the
 * mod for fresh data. Wrap-content item callbacks then fill visible cells from `GetRankList`, the
 * member list, or the ChuZhan selection set. Listeners are added in `OnShow` and removed in
 * `OnHide`, and the countdown timer is removed in `Clear` and whenever the timer restarts.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using GameCode.Scripts.Manager;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    /// <summary>
    /// Lifecycle as wired here: `Open` loads the prefab, then `OnInit` binds events and objects.
    /// `OnShow` subscribes listeners and may switch straight to the matching panel. `OnHide`
    /// unsubscribes, and `Clear` drops the countdown timer.
    /// </summary>
    public class DlgWkHaoHuaShengYan_Main : DlgBase
    {
        #region UI
        /// <summary>
        /// Prefab name handed to `LoadPrefab` in `Open`.
        /// </summary>
        private const string UIName = "DlgWkHaoHuaShengYan_Main";

        private UIImage imgTitle;
        private UIText textTime;
        private GameObject groupRankObj;
        /// <summary>
        /// Component on `groupRankObj` that owns the tab menus, list panels and the countdown text
        /// this class writes into.
        /// </summary>
        private DlgWkHaoHuaShengYan_Main_Rank hhsyRank;

        private GameObject groupTitle;
        private GameObject panelMain;
        private GameObject panelBottom;
        private GameObject btnBackObj;

        private Animation rootAnim;
        private GameObject rootObj;

        private GameObject imgTopDi;
        private GameObject rightBtnRoot;

        private UIButton btnGame;
        private UIText txtBtnGame;

        //通用排行的列表项
        private const int kNameCellNum_Team = 2; //战队每行的数量
        /// <summary>
        /// Rank entries packed into one row cell of the team and member name lists;
        /// `OnItemUpdateName_*` use these counts to turn a row index into list indices.
        /// </summary>
        private const int kNameCellNum_Member = 3; //选手每行的数量

        //排行tab的枚举类型
        private SaishiMod.MatchRouteEnum curModeId;
        /// <summary>
        /// A value of -1 means no tab chosen yet; `SetPanelMain` resets them all to -1. The toggle
        /// handlers compare a new index against these to skip repeated clicks.
        /// </summary>
        private int curRankMidTabIdx; //第几个Tab 海选赛、预选赛等
        private int curRankJiFenTabIdx; //第几个Tab 总排行NN周排行
        private int curRankBaoMingTabIdx; //第几个Tab 战队报名、选手报名
        private int curRankHaiXuanTabIdx; //第几个Tab 赛事海选

        /// <summary>
        /// Local references to the mod's `kHomeData` and its `matchData`, refreshed by the
        /// `RefreshPanelMain`, `RefreshBottom` and `RefreshRankInfo` handlers before anything reads
        /// them.
        /// </summary>
        public HaoHuaShengYanMainData homeData;
        public HaoHuaShengYanMainMatchData matchData;

        /// <summary>
        /// Uids picked in the ChuZhan list. `OnClickSwitchToggle` caps the visual selection at 3
        /// and `OnClickBtnCommit` requires exactly 3.
        /// </summary>
        public HashSet<int> chuZhanDic = new HashSet<int>();
        /// <summary>
        /// Filled by `OnItemUpdateChuZhan` for each cell it binds, so
        /// `SetAllCellsGray`/`SetAllCellsNormal` can restyle cells that are not selected.
        /// </summary>
        private Dictionary<int, Transform> chuzhanCellDic = new Dictionary<int, Transform>(); //皓华报名的Cell字典,key=playerId value=TransForm

        /// <summary>
        /// Rewards from the last reward event; `OpenNextRewardView` reads entry 1 from it after the
        /// first reward dialog closes.
        /// </summary>
        private List<HaoHuaShengYanRewardsData> rewardList = new List<HaoHuaShengYanRewardsData>();

        /// <summary>
        /// Seconds left on the sign-up countdown, shown and then decremented once per timer tick.
        /// </summary>
        private int remainBaoMingTime;
        private GmTimer timerBaoming;

        //文本
        private readonly string bmOverStr = WkStrHelper.GetSafeStr(10191088);
        /// <summary>
        /// These strings are resolved once, when `_ins` is constructed. `remainBMStr` is used as a
        /// `string.Format` pattern that receives the formatted remaining time.
        /// </summary>
        private readonly string remainBMStr = WkStrHelper.GetSafeStr(10191075);
        private readonly string kStrGetReward = WkStrHelper.GetSafeStr(10191051);
        private readonly string kStrStartGame = WkStrHelper.GetSafeStr(10191016);
        private readonly string kStrSignUp = WkStrHelper.GetSafeStr(10191080);
        private readonly string kStrWaitBM = WkStrHelper.GetSafeStr(10191081);

        #endregion
        public DlgWkHaoHuaShengYan_Main()
        {
        }

        /// <summary>
        /// The one instance other dialogs and this class use; all state in the fields above belongs
        /// to it.
        /// </summary>
        public static readonly DlgWkHaoHuaShengYan_Main _ins = new DlgWkHaoHuaShengYan_Main();

        #region UIInit
        /// <summary>
        /// Only loads the prefab; `param` is ignored.
        /// </summary>
        public override void Open(Action closeF, Transform trs, object param)
        {
            base.LoadPrefab(UIName, closeF, trs);
        }

        /// <summary>
        /// Events are registered before the objects are bound. `InitUIObjs` ends by hiding
        /// everything, so panels stay hidden until the first refresh event or `ShowPanelPipei`.
        /// </summary>
        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }
        private void InitUIObjs()
        {
            // Indices 0–11 must match the order of `relatedGameObject` in the prefab; reordering
            // the prefab list breaks every binding below.
            var related = ((UIMod)m_Dlg).relatedGameObject;
            imgTitle = related[0].GetComponent<UIImage>();
            textTime = related[1].GetComponent<UIText>();
            groupRankObj = related[2];
            groupTitle = related[3];
            panelMain = related[4];
            panelBottom = related[5];
            btnBackObj = related[6];
            rootObj = related[7];
            rightBtnRoot = related[8];
            imgTopDi = related[9];
            btnGame = related[10].GetComponent<UIButton>();
            txtBtnGame = related[11].GetComponent<UIText>();
            rootAnim = rootObj.GetComponent<Animation>();
            hhsyRank = groupRankObj.GetComponent<DlgWkHaoHuaShengYan_Main_Rank>();

            // Starts from a blank state so nothing shows stale data before the first refresh.
            HideAllObj();
        }
        /// <summary>
        /// Leaves only the back button visible and closes the Pipei dialog in case it is still
        /// open.
        /// </summary>
        private void HideAllObj()
        {
            btnBackObj.SetActive(true);
            imgTopDi.SetActive(false);
            rightBtnRoot.SetActive(false);
            groupTitle.SetActive(false);
            panelMain.SetActive(false);
            panelBottom.SetActive(false);
            DlgWkSaishi_Pipei._ins.Close();
        }

        /// <summary>
        /// Each pair maps a control kind and id to a handler. The WITEM handlers are wrap-content
        /// callbacks whose `object` argument is read as `object[]{index, Transform}`.
        /// </summary>
        private void InitUIEvent()
        {
            SetEvent((int)UIWKEventIDs.BTN, (int)UIBtnEvtIDs.CLOSE, OnClickBtnClose);
            SetEvent((int)UIWKEventIDs.BTN, (int)UIBtnEvtIDs.PIPEIQUIT, OnClickBtnCloseChuZhan);
            SetEvent((int)UIWKEventIDs.BTN, (int)UIBtnEvtIDs.STARTSAISHI, OnClickBtnGame);
            SetEvent((int)UIWKEventIDs.BTN, (int)UIBtnEvtIDs.MIDERAN, OnClickMidBtnTips);
            SetEvent((int)UIWKEventIDs.BTN, (int)UIBtnEvtIDs.TEAMREWARD, OnClickBtnReward);
            SetEvent((int)UIWKEventIDs.BTN, (int)UIBtnEvtIDs.QUEDING, OnClickBtnCommit);
            SetEvent((int)UIWKEventIDs.BTN, (int)UIBtnEvtIDs.MEMBERDETAIL, OnClickBtnMembers);
            SetEvent((int)UIWKEventIDs.BTN, (int)UIBtnEvtIDs.SAISHISCORE, OnClickBtnScore);
            SetEvent((int)UIWKEventIDs.BTN, (int)UIBtnEvtIDs.RULE, OnClickBtnRule);
            SetEvent((int)UIWKEventIDs.TOGGLE, (int)UIToggleEvtIDs.CUZHANLIST, OnClickSwitchToggle);
            SetEvent((int)UIWKEventIDs.TOGGLE, (int)UIToggleEvtIDs.MIDERAN, OnClickToggleRankMid);
            SetEvent((int)UIWKEventIDs.TOGGLE, (int)UIToggleEvtIDs.JIFENSAI, OnClickToggleRankJiFen);
            SetEvent((int)UIWKEventIDs.TOGGLE, (int)UIToggleEvtIDs.BAOMINGSAI, OnClickToggleRankBaoMing);
            SetEvent((int)UIWKEventIDs.TOGGLE, (int)UIToggleEvtIDs.HAIXUANSAI, OnClickToggleRankHaiXuan);
            SetEvent((int)UIWKEventIDs.BTN, (int)UIBtnEvtIDs.NO_CUZHAN, OnClickBtnNoChuZhan);
            SetEvent((int)UIWKEventIDs.WITEM, (int)UIItemraUpdateIDSs.TYPE_HHSYRANK, OnItemUpdateRank);
            SetEvent((int)UIWKEventIDs.WITEM, (int)UIItemraUpdateIDSs.TYPE_HHSYNAME_TEAM, OnItemUpdateName_Team);
            SetEvent((int)UIWKEventIDs.WITEM, (int)UIItemraUpdateIDSs.TYPE_HHSYNAME_MEMBER, OnItemUpdateName_Member);
            SetEvent((int)UIWKEventIDs.WITEM, (int)UIItemraUpdateIDSs.TYPE_HHSYCHUZHAN, OnItemUpdateChuZhan);
        }
        /// <summary>
        /// Runs on every show. Listeners are re-added here because `OnHide` removes them. When the
        /// current mode is `JinBiaoPiPei` the matching panel is shown at once; otherwise the main
        /// panel waits for the `RefreshMainView` event.
        /// </summary>
        public override void OnShow()
        {
            base.OnShow();
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_SHOWWOLF_SPLASH", 0);
            InitEventListener();
            hhsyRank.InitInfo();

            PlayBgMusic();
            DaDianSystem.DaDian("luxuriods_match", "luxuriods_match", "luxuriods_match");

            curModeId = IxsaRa.Singleton<SaishiMod>.Inst.kCurModeId;
            if (curModeId == SaishiMod.MatchRouteEnum.JinBiaoPiPei)
            {
                ShowPanelPipei();
            }
        }

        /// <summary>
        /// Background music plays only when SaishiMod's flag is true; `OnHide` stops all background
        /// music either way.
        /// </summary>
        private void PlayBgMusic()
        {
            bool flag = IxsaRa.Singleton<SaishiMod>.Inst.GetCurBGMucisValue();
            if (flag)
            {
                IxsaRa.Singleton<WkAudioMod>.Inst.CheckAndPlayBgm("champion_match_bgm");
            }
        }

        //消息监听
        private void InitEventListener()
        {
            // Every `AddEvent` here has a matching `DelEvent` in `DelEventListener`; a new
            // listener needs both, or it keeps firing after the dialog hides.
            LE_Single<LE_Event_Mgr>.Get().AddEvent("HaoHuaShengYan_RefreshMainView", RefreshPanelMain);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("HaoHuaShengYan_RefreshRankInfo", RefreshRankInfo);

            LE_Single<LE_Event_Mgr>.Get().AddEvent("HaoHuaShengYan_GetRewardInfo", OpenRewardView);

            LE_Single<LE_Event_Mgr>.Get().AddEvent("HaoHuaShengYan_RefreshBottom", RefreshBottom);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("HaoHuaShengYan_SignUpSuccess", RefreshSignUp);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("HaoHuaShengYan_RefreshChuZhan", RefreshChuZhan);

            LE_Single<LE_Event_Mgr>.Get().AddEvent("HaoHuaShengYan_StartGameSuccess", RefreshAfterStartGame);

            LE_Single<LE_Event_Mgr>.Get().AddEvent("HaoHuaShengYan_GetMembersInfoSucc", GetMembersInfoSucc);

            LE_Single<LE_Event_Mgr>.Get().AddEvent("HaoHuaShengYan_ShowJumpTips", ShowJumpTips);

            LE_Single<LE_Event_Mgr>.Get().AddEvent("SaiShi_CancelMate", CencelMateFunc);
        }
        #endregion

        #region 刷新主界面 及其 状态变化逻辑
        //刷新主界面
        private void RefreshPanelMain(object param)
        {
            // Pulls the latest data from the mod before `SetPanelMain` uses it; every later view
            // step reads these two fields.
            homeData = IxsaRa.Singleton<HaoHuaShengYanMod>.Inst.kHomeData;
            matchData = homeData.matchData;
            SetPanelMain();
        }
        /// <summary>
        /// Resets tab indices to -1 and clears per-view collections. This makes
        /// `RefreshViewInfo_Rank` choose its default tab from `currStep`, and stops
        /// `OnClickToggleRankMid` from skipping the request as a repeat.
        /// </summary>
        private void SetPanelMain()
        {
            //重置临时变量
            curRankMidTabIdx = -1; //第几个Tab 魅力赛、积分赛
            curRankJiFenTabIdx = -1; //第几个Tab 总排行NN周排行
            curRankBaoMingTabIdx = -1; //第几个Tab 战队报名、选手报名
            curRankHaiXuanTabIdx = -1; //第几个Tab 赛事海选

            chuZhanDic.Clear();
            chuzhanCellDic.Clear();
            rewardList.Clear();

            ShowPanelMain(); //显示
        }

        //显示主界面
        private void ShowPanelMain()
        {
            Debugger.LogError("=================显示主界面===============");
            //主界面显示背景、标题等
            imgTopDi.SetActive(true);
            rightBtnRoot.SetActive(true);
            groupTitle.SetActive(true);
            panelMain.SetActive(true);
            panelBottom.SetActive(true);
            btnBackObj.SetActive(true);
            // Shows every main-view group again, since `ShowPanelPipei` and `HideAllObj` hide
            // them, then plays the enter animation.
            rootAnim.Play("saishi_enter_anim");

            SetTitleInfo();  //title信息
            SetBottomInfo(); //按钮信息
            // Passes a boxed `true`; `RefreshRootStatus` returns early on null and casts anything
            // else to bool.
            RefreshRootStatus(true); //显示主界面
            RefreshViewInfo(); //刷新信息
        }
        /// <summary>
        /// The title image loads asynchronously; `SetNativeSize` runs in the completion callback so
        /// the image takes its loaded size.
        /// </summary>
        private void SetTitleInfo()
        {
            //标题时间
            textTime.SetText(matchData.titleTime);

            //标题图
            HttpLoad.inst.LoadGif(matchData.titleImg, imgTitle, () =>
            {
                imgTitle.GetComponent<UIImage>().SetNativeSize();
            });
        }
        private void SetBottomInfo()
        {
            // Step 2 uses the sign-up layout; every other step uses the normal layout.
            if (matchData.currStep == 2)
            { //战队、选手报名赛阶段，特殊样式
                SetBottomInfo_SignUp(matchData.showSignUpBtn, matchData.owner);
            }
            else
            {
                SetBottomInfo_Normal(matchData.inMatching, matchData.showTakeRewards);
            }
        }
        //战队、选手报名赛阶段
        private void SetBottomInfo_SignUp(bool showBtn, int owner)
        {
            //显示隐藏
            panelBottom.SetActive(showBtn);
            if (showBtn)
            {
                // An `owner` above 0 gives value 1 with the sign-up text; otherwise value 2 with
                // the waiting text. For example, owner 0 sets value 2, which leads to a toast in
                // `OnClickBtnGame`.
                bool havePermission = owner > 0;
                string str = havePermission ? kStrSignUp : kStrWaitBM;
                int idx = havePermission ? 1 : 2;

                // The values 1–5 set in this method and in `SetBottomInfo_Normal` are the cases
                // `OnClickBtnGame` switches on.
                btnGame.value = idx;
                txtBtnGame.SetText(str);
            }
        }
        //正常阶段的BBottom
        private void SetBottomInfo_Normal(bool inMatching, bool showRewards)
        {
            // Unlike the sign-up layout, the bar is always shown here.
            panelBottom.SetActive(true); //显示按钮栏
            //直接组逻辑
            if (showRewards)
            { //领取奖励
                // Reward collection takes priority: when `showRewards` is true, `inMatching` is
                // ignored.
                btnGame.value = 3;
                txtBtnGame.SetText(kStrGetReward);
            }
            else
            { //准备匹配
                // In matching gives 4, which starts a game; otherwise 5, which shows
                // `notInMatchingMsg`.
                btnGame.value = inMatching ? 4 : 5;
                txtBtnGame.SetText(kStrStartGame);
            }
        }

        #endregion

        #region 退出
        //关闭主界面
        private void RefreshRootStatus(object obj)
        {
            // `obj` must be a boxed bool; any other non-null type makes the cast throw.
            if (obj == null) return;
            var isShow = (bool)obj;
            rootObj.SetActive(isShow);
        }

        /// <summary>
        /// Listeners are removed and music stopped before the base hide runs.
        /// </summary>
        public override void OnHide(int Code)
        {
            DelEventListener();
            IxsaRa.Singleton<WkAudioMod>.Inst.StopAllBgm();

            base.OnHide(Code);
        }
        private void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("HaoHuaShengYan_RefreshMainView", RefreshPanelMain);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("HaoHuaShengYan_RefreshRankInfo", RefreshRankInfo);

            LE_Single<LE_Event_Mgr>.Get().DelEvent("HaoHuaShengYan_GetRewardInfo", OpenRewardView);

            LE_Single<LE_Event_Mgr>.Get().DelEvent("HaoHuaShengYan_RefreshBottom", RefreshBottom);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("HaoHuaShengYan_SignUpSuccess", RefreshSignUp);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("HaoHuaShengYan_RefreshChuZhan", RefreshChuZhan);

            LE_Single<LE_Event_Mgr>.Get().DelEvent("HaoHuaShengYan_StartGameSuccess", RefreshAfterStartGame);

            LE_Single<LE_Event_Mgr>.Get().DelEvent("HaoHuaShengYan_GetMembersInfoSucc", GetMembersInfoSucc);

            LE_Single<LE_Event_Mgr>.Get().DelEvent("HaoHuaShengYan_ShowJumpTips", ShowJumpTips);

            LE_Single<LE_Event_Mgr>.Get().DelEvent("SaiShi_CancelMate", CencelMateFunc);
        }
        public override void OnDestroy()
        {
            base.OnDestroy();
        }
        /// <summary>
        /// Removes the countdown timer so it stops writing to the rank text once the dialog is
        /// cleared.
        /// </summary>
        public override void Clear()
        {
            RemoveBaoMingTimer();
            base.Clear();
        }

        //关闭按钮
        private void OnClickBtnClose(int conId, object obj)
        {
            // Both branches close the dialog. If the flow came from the hall, or the selection
            // screen is not open, it exits the single match. Otherwise it returns to the match
            // main screen only when `kEnterType` is non-zero.
            if (IxsaRa.Singleton<SaishiMod>.Inst.IsHHSYFromHall() || !IxsaRa.Singleton<SaishiMod>.Inst.openSaishiSelect)
            {
                Close();
                IxsaRa.Singleton<SaishiMod>.Inst.ExitOneSaiShi();
            }
            else
            {
                Close();
                bool needReturn = (IxsaRa.Singleton<SaishiMod>.Inst.kEnterType != 0);
                if (needReturn)
                {
                    IxsaRa.Singleton<SaishiMod>.Inst.ExitSaiShiMain();
                }
            }
        }

        //匹配界面-关闭按钮
        private void OnClickBtnCloseChuZhan(int conId, object obj)
        {
            // Swaps the ChuZhan panel back for the BaoMing panel without clearing the current
            // selection.
            hhsyRank.PanelListBaoMing.SetActive(true);
            hhsyRank.PanelListChuZhan.SetActive(false);
        }

        //底部按钮
        private void OnClickBtnGame(int conId, object obj)
        {
            // The click payload is the button's value, converted to int; values come from
            // `SetBottomInfo_SignUp` (1, 2) and `SetBottomInfo_Normal` (3, 4, 5).
            int idx = Convert.ToInt32(obj);
            if (idx == 1)
            {
                //海选报名赛
                if (hhsyRank.PanelListChuZhan.activeSelf)
                { //主动关闭了出战名单面板，点击报名赛报名按钮直接提示6个人组队
                    CommonUIUtils.ShowToast(10191095);
                    return;
                }
                IxsaRa.Singleton<HaoHuaShengYanMod>.Inst.GetSignUpMembers();
            }
            else if (idx == 2)
            {
                //海选报名赛
                CommonUIUtils.ShowToast(10191094);
            }
            else if (idx == 3)
            { //领取奖励
                IxsaRa.Singleton<HaoHuaShengYanMod>.Inst.GetReward();
            }
            else if (idx == 4)
            {
                //开始匹配
                if (matchData.currStep != 3)
                {//海选赛、预选赛，跳转到赛事开始
                    IxsaRa.Singleton<SaishiMod>.Inst.SendContinueGame();
                    UIManager.instance.StartCoroutine(DelayRequestSignUp());
                    return;
                }
                IxsaRa.Singleton<HaoHuaShengYanMod>.Inst.SignUpGame_HHSY();
            }
            else if (idx == 5)
            {
                //尚未开放匹配
                CommonUIUtils.ShowToast(matchData.notInMatchingMsg);
            }
        }
        /// <summary>
        /// `WaitForSeconds` counts scaled time, so the one-second delay stretches if the time scale
        /// is lowered.
        /// </summary>
        private IEnumerator DelayRequestSignUp()
        {
            yield return new WaitForSeconds(1);
            IxsaRa.Singleton<HaoHuaShengYanMod>.Inst.SignUpGame_HHSY();
        }
        //中间列表按钮
        private void OnClickMidBtnTips(int conId, object obj)
        {
            int index = System.Convert.ToInt32(obj);
            // Shows the same fixed toast whichever mid-list index was clicked.
            CommonUIUtils.ShowToast(10191060);
        }

        //总奖励按钮
        private void OnClickBtnReward(int conId, object obj)
        {
            // Builds the reward dialog's input directly from `homeData`'s three reward lists;
            // `homeData` must already be loaded.
            SaiShiCommonRewardParam param = new SaiShiCommonRewardParam
            {
                title = WkStrHelper.GetSafeStr(10191020),
                rewardType = DlgWkSaiShi_Reward_New.eSaishiRewardType.HHSY,
                hhsyRewardList_hxs = homeData.trialWeekTeamRankRewards, //海选赛周奖励
                hhsyRewardList_zjs_team = homeData.teamRankRewards,//总奖励-战队
                hhsyRewardList_zjs_player = homeData.playerRankRewards,//总奖励-选手
            };
            DlgWkSaiShi_Reward_New._ins.Open(null, null, param);
        }

        //皓华奇谈的积分规则
        private void OnClickBtnScore(int conId, object obj)
        {
            // Passes the match schedule from `matchData` as the score list for the shared score
            // dialog.
            SaiShiCommonScoreParam param = new SaiShiCommonScoreParam
            {
                scoreType = DlgWkSaiShi_Score_Common.eSaiShiScoreType.HHSY,
                matchGameTypeScoreList = matchData.matchScheduleList,
            };
            DlgWkSaiShi_Score_Common._ins.Open(null, null, param);
        }

        //皓华奇谈的赛事规则
        private void OnClickBtnRule(int conId, object obj)
        {
            // Rule text and image URL come from `matchData`; the title comes from a fixed string
            // id.
            SaiShiCommonRuleParam param = new SaiShiCommonRuleParam
            {
                title = WkStrHelper.GetSafeStr(10191029),
                ruleDesc = matchData.matchDesc,
                imgRuleUrl = matchData.scoreUrl,
            };
            DlgWkSaiShi_Rule_New._ins.Open(null, null, param);
        }

        // 无战队界面-关闭按钮
        private void OnClickBtnNoChuZhan(int conId, object obj)
        {
            CommonUIUtils.ShowToast(10191096);
        }

        /// <summary>
        /// Toggles a uid in the selection. Adding the third uid greys out every unselected cell.
        /// Removing a uid while 3 are chosen first restores the others. Example: 2 selected, click
        /// a new one, count becomes 3, `SetAllCellsGray`; click a selected one, count is still 3,
        /// `SetAllCellsNormal`, then remove.
        /// </summary>
        private void OnClickSwitchToggle(int conId, object obj)
        {
            int idx = Convert.ToInt32(obj);
            if (chuZhanDic.Contains(idx))
            { //取消出战
                if (chuZhanDic.Count >= 3)
                {//代表改变开始
                    SetAllCellsNormal();
                }
                chuZhanDic.Remove(idx);
            }
            else
            {//新增出战
                chuZhanDic.Add(idx);
                if (chuZhanDic.Count >= 3)
                {//代表改变开始
                    SetAllCellsGray();
                }
            }
        }
        //设置cell的样式为可选择
        private void SetAllCellsNormal()
        {
            // Only cells recorded in `chuzhanCellDic` are touched. `FindItemTrs` returning null
            // means the cell was never registered in the ChuZhan wrap list, so it is skipped.
            foreach (var kvp in chuzhanCellDic)
            {
                if (!chuZhanDic.Contains(kvp.Key)) //为禁用的Cell的样式修改
                {
                    var tsItem = kvp.Value;
                    var pDict = MakeWrapContent.FindItemTrs(m_Cmp["ChuZhanCellList"], tsItem);
                    if (pDict != null)
                    {
                        SaiShiChuZhanCell.SetCellNormal(pDict);
                    }
                }
            }
        }
        //设置cell的样式为不可选择
        private void SetAllCellsGray()
        {
            // Same walk as `SetAllCellsNormal`, but greys the unselected cells so no fourth member
            // looks selectable.
            foreach (var kvp in chuzhanCellDic)
            {
                if (!chuZhanDic.Contains(kvp.Key)) //为禁用的Cell的样式修改
                {
                    var tsItem = kvp.Value;
                    var pDict = MakeWrapContent.FindItemTrs(m_Cmp["ChuZhanCellList"], tsItem);
                    if (pDict != null)
                    {
                        SaiShiChuZhanCell.SetCellGray(pDict);
                    }
                }
            }
        }

        //出战名单报名按钮
        private void OnClickBtnCommit(int conId, object obj)
        {
            // Exactly 3 uids are required. More only logs an error, fewer shows a toast, and 3 are
            // sent as a comma-joined string such as "101,205,330" in the set's enumeration order.
            if (chuZhanDic.Count > 3)
            {
                Debugger.LogError("选择人数不符合需求，请检查逻辑");
                return;
            }
            if (chuZhanDic.Count < 3)
            {
                CommonUIUtils.ShowToast(10191095);
                return;
            }
            IxsaRa.Singleton<HaoHuaShengYanMod>.Inst.RequestSignUp(string.Join(",", chuZhanDic));
        }

        //成员详情按钮
        private void OnClickBtnMembers(int conId, object obj)
        {
            // Only sends the request; the members dialog opens later in `GetMembersInfoSucc` when
            // the result event arrives.
            IxsaRa.Singleton<HaoHuaShengYanMod>.Inst.GetMembersDetailInfo();
        }

        #endregion

        #region SubPanels
        //刷新主界面各个区块
        private void RefreshViewInfo()
        {
            //重置临时变量
            chuZhanDic.Clear();
            // Clears selection state before a redraw, because cell transforms recorded under the
            // previous tab no longer apply.
            chuzhanCellDic.Clear();
            rewardList.Clear();

            // The menu states depend on `currStep` and must be set before the tabs are selected in
            // `RefreshViewInfo_Rank`.
            hhsyRank.SetMenuDataStates(matchData.currStep);
            RefreshViewInfo_Rank();//排行信息
        }
        //刷新底部
        void RefreshBottom(object obj)
        {
            // Re-reads mod data so the bottom button reflects the latest step and flags.
            homeData = IxsaRa.Singleton<HaoHuaShengYanMod>.Inst.kHomeData;
            matchData = homeData.matchData;
            SetBottomInfo();
        }
        //刷新战队报名赛报名成功界面
        void RefreshSignUp(object obj)
        {
            //默认选中海选赛，获取海选赛的数据
            curRankMidTabIdx = 1;
            // Sets the mid tab to 1 directly rather than through `OnClickToggleRankMid`, so the
            // request is sent even if tab 1 was already active. The bottom bar is hidden.
            panelBottom.SetActive(false);

            hhsyRank.ResetRankViewInfo(curRankMidTabIdx);
            //reqIdx 第几个页签，从1开始
            IxsaRa.Singleton<HaoHuaShengYanMod>.Inst.GetHaoHuaShengYanHomeData(curRankMidTabIdx + 1, true);


        }

        void RefreshChuZhan(object obj)
        {
            // Selects mid tab 1, routes the switch through the normal handler, then shows and
            // fills the ChuZhan list. The 2000 argument is not read by the handler, and the call
            // does nothing if tab 1 is already current.
            if (obj == null)
            {
                return;
            }
            hhsyRank.MidMenu.SelectToggle(1);
            OnClickToggleRankMid(2000, 1);
            hhsyRank.ShowChuZhanList();

            // `as` yields null when the payload is not a member list, and that null is what
            // `SetData_ChuZhanList` receives.
            var data = obj as List<HaoHuaShengYanMemberInfo>;
            hhsyRank.SetData_ChuZhanList(data);
        }

        void RefreshAfterStartGame(object obj)
        {
            // After a successful start, the main view gives way to the matching panel.
            ShowPanelPipei();
        }
        #endregion

        #region 匹配界面

        //显示匹配界面
        private void ShowPanelPipei()
        {
            // Hides the whole main view, including the back button. `CencelMateFunc` brings back
            // only the back button when matching is cancelled.
            Debugger.LogError("=================显示匹配信息===============");
            //隐藏主界面背景、标题等
            imgTopDi.SetActive(false);
            rightBtnRoot.SetActive(false);
            groupTitle.SetActive(false);
            panelMain.SetActive(false);
            panelBottom.SetActive(false);
            btnBackObj.SetActive(false);

            DlgWkSaishi_Pipei._ins.Open(null, null, null);
        }
        #endregion

        #region 赛事 面板
        //获取到成员详情回调
        void GetMembersInfoSucc(object obj)
        {
            // A null payload leaves the members dialog closed.
            if (obj == null)
            {
                return;
            }
            //主界面的2级界面 需要在主界面刷新前打开
            DlgWkHaoHuaShengYan_Members._ins.Open(null, null, obj);
        }
        void ShowJumpTips(object obj)
        {
            // Opens the tips dialog with no parameters whatever the event carries.
            DlgWkHaoHuaShengYan_Tips._ins.Open(null, null, null);
        }

        void CencelMateFunc(object obj)
        {
            btnBackObj.SetActive(true);
        }
        #endregion

        #region ListRank，排行Item
        //显示排名信息界面
        private void RefreshViewInfo_Rank()
        {
            // With no mid tab chosen, it defaults to `currStep` − 1, clamped at 0 (step 3 gives
            // tab 2; step 0 or 1 gives tab 0). The JiFen and BaoMing indices are clamped up from
            // -1 to 0 before their menus are selected.
            Debugger.LogError("============刷新排名信息============");
            //主界面的selection信息
            int idx = curRankMidTabIdx; //海选赛、预选赛、总决赛
            if (idx < 0)
            { //默认为当前阶段
                idx = Math.Max(0, matchData.currStep - 1);
            }
            curRankJiFenTabIdx = Math.Max(curRankJiFenTabIdx, 0);
            curRankBaoMingTabIdx = Math.Max(curRankBaoMingTabIdx, 0);

            // This call sets `curRankMidTabIdx` and requests data, so the branches below read the
            // new tab.
            OnClickToggleRankMid(2000, idx);
            hhsyRank.MidMenu.SelectToggle(idx);

            //海选赛，报名赛都显示
            if (curRankMidTabIdx == 0)
            {//海选赛打开
                // The HaiXuan sub-tab is chosen by `GetHaiXuanSaiMenuIdx`, then applied to both
                // the state and the menu.
                int iPaihangIdx = GetHaiXuanSaiMenuIdx();
                OnClickToggleRankHaiXuan(2003, iPaihangIdx);
                hhsyRank.HaiXuanMenu.SelectToggle(iPaihangIdx);
            }
            else if (curRankMidTabIdx == 1)
            {//报名赛
                hhsyRank.BaoMingMenu.SelectToggle(curRankBaoMingTabIdx);
            }
            else if (curRankMidTabIdx == 2)
            {//预选赛
                hhsyRank.JiFenMenu.SelectToggle(curRankJiFenTabIdx);
            }
        }
        //海选赛页签，是否有总排行、周榜，没有周榜就显示周积分
        private int GetHaiXuanSaiMenuIdx()
        {
            // Step 1 opens HaiXuan sub-tab 1; any other step opens sub-tab 0.
            if (matchData.currStep == 1)
            { //战队、选手报名赛中
                return 1;
            }
            return 0;
        }

        #region 按钮点击
        //中间页签切换[海选赛、报名赛、预选赛]  第几组大Tab的点击交切
        private void OnClickToggleRankMid(int conId, object obj)
        {
            // A repeated click on the current tab does nothing. Otherwise it clears the ChuZhan
            // selection, resets the rank view, and requests data with a 1-based page number (tab 0
            // requests page 1, tab 2 requests page 3).
            int idx = System.Convert.ToInt32(obj);
            if (curRankMidTabIdx == idx)
                return;

            //重置临时变量
            chuZhanDic.Clear();
            chuzhanCellDic.Clear();

            curRankMidTabIdx = idx;
            hhsyRank.ResetRankViewInfo(idx);
            //reqIdx 第几个页签，从1开始
            IxsaRa.Singleton<HaoHuaShengYanMod>.Inst.GetHaoHuaShengYanHomeData(curRankMidTabIdx + 1, true);
        }

        //积分赛切换(总排行 第Index周)
        private void OnClickToggleRankJiFen(int conId, object obj)
        {
            // The JiFen sub-tab is only acted on when the mid tab is 2 or higher; otherwise the
            // click is ignored.
            if (curRankMidTabIdx < 2)
            {
                return;
            }
            int idx = System.Convert.ToInt32(obj);
            if (curRankJiFenTabIdx == idx)
            {
                return;
            }
            curRankJiFenTabIdx = idx;
            RefreshRankListInfo(false);
        }

        //报名赛切换(战队、选手)
        private void OnClickToggleRankBaoMing(int conId, object obj)
        {
            // BaoMing sub-tabs only apply under mid tab 1; switching restarts the countdown
            // through `RefreshRankListInfo(true)`.
            if (curRankMidTabIdx != 1)
            {
                return;
            }
            int idx = System.Convert.ToInt32(obj);
            if (curRankBaoMingTabIdx == idx)
                return;

            curRankBaoMingTabIdx = idx;
            RefreshRankListInfo(true);
        }

        //海选赛切换(周积分、总排行)
        private void OnClickToggleRankHaiXuan(int conId, object obj)
        {
            // HaiXuan sub-tabs only apply under mid tab 0; repeated clicks on the current sub-tab
            // are skipped.
            if (curRankMidTabIdx != 0)
            {
                return;
            }
            int idx = Convert.ToInt32(obj);
            if (curRankHaiXuanTabIdx == idx)
            {
                return;
            }
            curRankHaiXuanTabIdx = idx;
            RefreshRankListInfo(false);
        }
        #endregion

        //一般时候的排行数据刷新
        private void RefreshRankInfo(object obj)
        {
            // Event handler for new rank data. It re-reads the mod data, then redraws as the
            // BaoMing view when mid tab 1 is active, otherwise as the normal rank view.
            homeData = IxsaRa.Singleton<HaoHuaShengYanMod>.Inst.kHomeData;
            matchData = homeData.matchData;

            bool isBm = (curRankMidTabIdx == 1);
            RefreshRankListInfo(isBm);
        }
        //刷新右侧的排行信息与自己的信息
        private void RefreshRankListInfo(bool isBm)
        {
            // The BaoMing view restarts the countdown and fills the BaoMing list for the current
            // sub-tab. Other views fill the rank list and the self row; the second argument to
            // `SetSelfRankInfo` is true only on mid tab 0, sub-tab 1.
            var list = GetRankList();
            if (isBm)
            {
                RemoveBaoMingTimer();
                CreateBaoMingTimer();
                hhsyRank.SetData_BaomingList(curRankBaoMingTabIdx, list);
            }
            else
            {
                hhsyRank.SetData_RankList(list);
                //海选赛官方榜
                hhsyRank.SetSelfRankInfo(GetSelfRankInfo(), curRankMidTabIdx == 0 && curRankHaiXuanTabIdx == 1);
            }
        }
        private void CreateBaoMingTimer()
        {
            // Both times are handled as milliseconds: the difference is scaled by 0.001 and
            // rounded up. For example, 2500 ms left gives 3 seconds. A non-positive end time
            // forces 0.
            long curTime = Utils.GetTime();
            var deltaTime = (int)(matchData.signUpEndTime - curTime);
            this.remainBaoMingTime = (int)Mathf.Ceil((float)(deltaTime * 0.001f));
            if (matchData.signUpEndTime <= 0)
            {
                remainBaoMingTime = 0;
            }

            // The text is written once immediately, then a `TimerManager` timer with interval 1
            // calls the same refresh.
            RefreshBaoMingTimeText();
            this.timerBaoming = TimerManager.Instance.CreateTimer(TimerType.TimerUseSecond, true, 1, this.RefreshBaoMingTimeText);
        }
        /// <summary>
        /// Shows the current value, then decrements it. Starting from 3, the text shows 3, 2, 1,
        /// then the finished text, and the timer is removed on that tick.
        /// </summary>
        private void RefreshBaoMingTimeText()
        {
            if (remainBaoMingTime <= 0)
            {
                hhsyRank.TextBaoMingTime.SetText(bmOverStr);
                RemoveBaoMingTimer();
            }
            else
            {
                hhsyRank.TextBaoMingTime.SetText(string.Format(remainBMStr, CommonUIUtils.GetFormatTime(remainBaoMingTime)));
                remainBaoMingTime--;
            }
        }
        /// <summary>
        /// Safe to call when no timer exists; nulling the field lets `CreateBaoMingTimer` replace
        /// it.
        /// </summary>
        private void RemoveBaoMingTimer()
        {
            if (this.timerBaoming != null)
            {
                TimerManager.Instance.RemoveTimer(this.timerBaoming);
                this.timerBaoming = null;
            }
        }

        //TYPE_HHSYRANK
        private void OnItemUpdateRank(int a, object b)
        {
            // The cell is hidden while it is looked up or created in the RankCellList wrap list,
            // then shown again. Cell `index` maps to list entry `index` + 3, so entries 0–2 never
            // appear here. With 5 entries, cells 0–1 show entries 3–4, and later cells show
            // default rows numbered `index` + 3.
            var arr = b as object[];
            var index = (int)arr[0];
            Transform tran = (Transform)arr[1];
            tran.gameObject.SetActive(false);
            var tsItem = tran.transform;

            // Each wrap list is created lazily under its key in `m_Cmp`, and the per-cell
            // dictionaries are cached there by transform.
            if (!m_Cmp.ContainsKey("RankCellList"))
            {
                m_Cmp["RankCellList"] = MakeWrapContent.CreateList();
            }
            var pDict = MakeWrapContent.FindItemTrs(m_Cmp["RankCellList"], tsItem);
            if (pDict == null)
            {
                pDict = SaiShiRankCell.MakeRewardItem(tsItem);
                MakeWrapContent.AddNewItem(m_Cmp["RankCellList"], pDict);
            }
            tran.gameObject.SetActive(true);

            var list = GetRankList();
            //index从0开始，Info数据中要从index=3处开始
            var listCount = list != null ? list.Count - 3 : 0;
            if (list == null || index >= listCount)
            {//定高列表有东西可以刷新，所以得用满格的空白Rank
                SaiShiRankCell.SetDataDefault(pDict, index + 3);
            }
            else
            {//正常的数量
                HaoHuaShengYanMainRankInfo info = list[index + 3];
                if (info != null)
                {
                    SaiShiRankCell.SetData(pDict, info, index + 3);
                }
            }
        }

        /// <summary>
        /// Chooses the source list from the mid tab and its sub-tab. Any mid tab other than 0 or 1,
        /// including -1, falls to the JiFen branch. The BaoMing and JiFen branches keep a new empty
        /// list when their source is null, while the HaiXuan branch returns its source as stored.
        /// </summary>
        private List<HaoHuaShengYanMainRankInfo> GetRankList()
        {
            List<HaoHuaShengYanMainRankInfo> list = new List<HaoHuaShengYanMainRankInfo>();
            //根据大tab, 小tab的条件
            if (curRankMidTabIdx == 0)
            {//海选赛，只有全部和周
                if (curRankHaiXuanTabIdx == 0)
                {
                    list = homeData.trialRankInfo.totalTeamRankList;
                }
                else
                {
                    list = homeData.trialRankInfo.weekTeamRankList;
                }
            }
            else if (curRankMidTabIdx == 1)
            {//报名赛，只有战队和选手
                if (curRankBaoMingTabIdx == 0)
                {
                    if (homeData.teamRankList != null)
                    {
                        list = homeData.teamRankList;
                    }
                }
                else
                {
                    if (homeData.playerRankList != null)
                    {
                        list = homeData.playerRankList;
                    }
                }
            }
            else
            {   //预选赛，只有战队和选手
                if (curRankJiFenTabIdx == 0)
                {
                    if (homeData.teamRankList != null)
                    {
                        list = homeData.teamRankList;
                    }
                }
                else
                {
                    if (homeData.playerRankList != null)
                    {
                        list = homeData.playerRankList;
                    }
                }
            }

            return list;
        }
        /// <summary>
        /// Mid tab 0 reads the HaiXuan self entries. Every other mid tab, including 1, chooses team
        /// or player self rank by the JiFen sub-tab index.
        /// </summary>
        private HaoHuaShengYanMainRankInfo GetSelfRankInfo()
        {
            if (curRankMidTabIdx == 0)
            {//海选赛，只有全部和周
                if (curRankHaiXuanTabIdx == 0)
                {
                    return homeData.trialRankInfo.selfTotalTeamRank;
                }
                return homeData.trialRankInfo.selfWeekTeamRank;
            }
            //预选赛，只有战队和选手
            if (curRankJiFenTabIdx == 0)
            {
                return homeData.selfTeamRank;
            }
            return homeData.selfPlayerRank;
        }

        /// <summary>
        /// Each row shows up to 2 entries, and the row count rounds up. With 5 entries there are 3
        /// rows, and row 2 holds only entry 4. Cells with a row index past the last row keep
        /// whatever they showed before.
        /// </summary>
        private void OnItemUpdateName_Team(int a, object b)
        {
            var arr = b as object[];
            var index = (int)arr[0];
            Transform tran = (Transform)arr[1];
            tran.gameObject.SetActive(false);
            var tsItem = tran.transform;

            if (!m_Cmp.ContainsKey("NameCellList_Team"))
            {
                m_Cmp["NameCellList_Team"] = MakeWrapContent.CreateList();
            }
            var pDict = MakeWrapContent.FindItemTrs(m_Cmp["NameCellList_Team"], tsItem);
            if (pDict == null)
            {
                pDict = SaiShiNameCell_Team.MakeRewardItem(tsItem);
                MakeWrapContent.AddNewItem(m_Cmp["NameCellList_Team"], pDict);
            }
            tran.gameObject.SetActive(true);

            //将index对应到排行数据
            var list = GetRankList();
            var listCount = list.Count;
            int tLines = listCount / kNameCellNum_Team + ((listCount % kNameCellNum_Team) > 0 ? 1 : 0);
            if (list != null && index < tLines)
            {
                var xList = new List<HaoHuaShengYanMainRankInfo>();
                for (int i = 0; i < kNameCellNum_Team; i++)
                {
                    var xIndex = index * kNameCellNum_Team + i;
                    if (xIndex < listCount)
                    {
                        HaoHuaShengYanMainRankInfo info = list[xIndex];
                        xList.Add(info);
                    }
                }
                SaiShiNameCell_Team.SetData(pDict, xList);
            }
        }

        /// <summary>
        /// Same packing as the team list with 3 per row. With 7 entries there are 3 rows, and row 2
        /// holds only entry 6.
        /// </summary>
        private void OnItemUpdateName_Member(int a, object b)
        {
            var arr = b as object[];
            var index = (int)arr[0];
            Transform tran = (Transform)arr[1];
            tran.gameObject.SetActive(false);
            var tsItem = tran.transform;

            if (!m_Cmp.ContainsKey("NameCellList_Member"))
            {
                m_Cmp["NameCellList_Member"] = MakeWrapContent.CreateList();
            }
            var pDict = MakeWrapContent.FindItemTrs(m_Cmp["NameCellList_Member"], tsItem);
            if (pDict == null)
            {
                pDict = SaiShiNameCell_Member.MakeRewardItem(tsItem);
                MakeWrapContent.AddNewItem(m_Cmp["NameCellList_Member"], pDict);
            }
            tran.gameObject.SetActive(true);

            //将index对应到排行数据
            var list = GetRankList();
            var listCount = list.Count;
            int tLines = listCount / kNameCellNum_Member + ((listCount % kNameCellNum_Member) > 0 ? 1 : 0);

            if (list != null && index < tLines)
            {
                var xList = new List<HaoHuaShengYanMainRankInfo>();
                for (int i = 0; i < kNameCellNum_Member; i++)
                {
                    var xIndex = index * kNameCellNum_Member + i;
                    if (xIndex < listCount)
                    {
                        HaoHuaShengYanMainRankInfo info = list[xIndex];
                        xList.Add(info);
                    }
                }
                SaiShiNameCell_Member.SetData(pDict, xList);
            }
        }
        #endregion
        #region 出战面板
        //匹配界面出战列表
        private void OnItemUpdateChuZhan(int a, object b)
        {
            // Members come from the mod's `czMemberList`. A cell stays hidden unless its index is
            // within that list. Each bound cell records its uid → transform mapping, so
            // `chuzhanCellDic` always holds the transform last bound for that uid.
            var arr = b as object[];
            var index = (int)arr[0];
            Transform tran = (Transform)arr[1];
            tran.gameObject.SetActive(false);
            var tsItem = tran.transform;

            if (!m_Cmp.ContainsKey("ChuZhanCellList"))
            {
                m_Cmp["ChuZhanCellList"] = MakeWrapContent.CreateList();
            }
            var pDict = MakeWrapContent.FindItemTrs(m_Cmp["ChuZhanCellList"], tsItem);
            if (pDict == null)
            {
                pDict = SaiShiChuZhanCell.MakeRewardItem(tsItem);
                MakeWrapContent.AddNewItem(m_Cmp["ChuZhanCellList"], pDict);
            }

            List<HaoHuaShengYanMemberInfo> list = IxsaRa.Singleton<HaoHuaShengYanMod>.Inst.czMemberList;
            int count = list.Count;
            if (list != null && index < count)
            {
                tran.gameObject.SetActive(true);
                var info = list[index];
                chuzhanCellDic[info.uid] = tran;
                SaiShiChuZhanCell.SetData(index, pDict, info);
            }

        }

        #endregion
        #region 领取奖励
        //领取奖励单个项
        void OpenRewardView(object obj)
        {
            // Shows the first reward entry and passes `DelayShowNextReward` as the close callback,
            // so closing this dialog leads to the second entry. The payload must be a non-empty
            // reward list for indexing entry 0.
            rewardList = (obj) as List<HaoHuaShengYanRewardsData>;
            //第一个界面
            WKCommonRewardParam param = new WKCommonRewardParam
            {
                title = rewardList[0].rewardsDesc,
                rewardList = rewardList[0].rewards
            };
            //接的通用组件，点击关闭时，可以显示下一个界面，当前界面有多个奖励界面时，需要注意这个接口
            DlgWkCommonReward._ins.Open(DelayShowNextReward, null, param);
        }
        //奖励界面陆续显示
        void DelayShowNextReward()
        {
            // Defers by one frame through a coroutine on `UIManager.instance`, so the next dialog
            // opens after the close callback has returned rather than inside it.
            UIManager.instance.StartCoroutine(ShowNextReward());
        }
        IEnumerator ShowNextReward()
        {
            yield return null;
            OpenNextRewardView();
        }
        //打开第二个奖励界面
        void OpenNextRewardView()
        {
            // Only entry 1 is shown after the first. It is opened with no close callback, so the
            // chain stops there and any further entries are not shown.
            if (rewardList != null && rewardList.Count > 1)
            {
                //第二个界面
                WKCommonRewardParam param = new WKCommonRewardParam
                {
                    title = rewardList[1].rewardsDesc,
                    rewardList = rewardList[1].rewards
                };
                DlgWkCommonReward._ins.Open(null, null, param);
            }
        }
        #endregion

    }
}
