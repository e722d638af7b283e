/*
 * Runs the JinBiaoSai contest main screen from the home data held by JinBiaoSaiMod. OnInit binds
 * the widgets and hides the main panels. OnShow adds the listeners, runs the one-time subpanel
 * setup, and opens the matching dialog when the route is JinBiaoPiPei. The main panel is shown
 * only when the JinBiaoSai_RefreshMainView event reaches RefreshPanelMain. Later updates arrive as
 * events that reload homeData or update the ranks, red dots and season-pass button. homeData,
 * curRankTabIdx and the season list are shared by all handlers, and every listener added in OnShow
 * is removed in OnHide.
 */
using DG.Tweening;
using GameCode.Scripts.Manager;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace WolfKill
{
    public class DlgWkJinBiaoSai_Main : DlgBase
    {
        public static readonly DlgWkJinBiaoSai_Main _ins = new DlgWkJinBiaoSai_Main();
        private const string UIName = "DlgWkJinBiaoSai_Main";
        private UIImage imgTitle;
        private UIText textTime;
        private GameObject groupRank;
        private DlgWkJinBiaoSai_Main_Rank jbsRank;
        private GameObject imgTopDi;
        private GameObject groupTitle;
        private GameObject panelMain;
        private GameObject btnBackObj;
        private GameObject panelBottom;
        private DlgWkJinBiaoSai_Main_Bottom jbsBottom;
        private Animation rootAnim;
        private GameObject rootObj;
        /// <summary>
        /// Each access re-reads SaishiMod.kCurModeId, so a mode change made elsewhere is seen by
        /// the next check.
        /// </summary>
        private SaishiMod.MatchRouteEnum curModeId => IxsaRa.Singleton<SaishiMod>.Inst.kCurModeId;
        private GameObject btnSeasonPass;
        private GameObject imgRedSp;
        private GameObject rightBtnRootObj;
        private GameObject imgRedScore;

        /// <summary>
        /// A value of 0 makes RefreshRankInfo use the total ranking, and -1 means no tab is set, as
        /// after Clear or SetPanelMain. OnItemUpdateRank treats any value below 1, including -1, as
        /// the total ranking, while RefreshRankInfo does so only for 0.
        /// </summary>
        private int curRankTabIdx;
        /// <summary>
        /// SetViewTextInfo checks this flag so the subpanel InitInfo calls run once, until Clear
        /// sets it back to false.
        /// </summary>
        private bool isInitViewInfo = false;
        private bool winRewardInfoShowed;
        private JinBiaoSai_HomeData homeData;
        private List<JinBiaoSaiTXZ_SeasonData> jinBiaoSaiTXZ_SeasonDatas = new List<JinBiaoSaiTXZ_SeasonData>();
        public override void Open(System.Action closeF, Transform trs, object param)
        {
            LoadPrefab(UIName, closeF, trs);
        }
        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }
        private void InitUIEvent()
        {
            SetEvent(10, -1, OnClickBtnClose);
            SetEvent(10, 100, OnClickBtnSignUp);
            SetEvent(10, 200, OnClickBtnRevive);
            SetEvent(10, 300, OnClickBtnReward);
            SetEvent(10, 400, OnClickBtnSeasonPass);
            SetEvent(10, 500, OnClickBtnScore);
            SetEvent(10, 600, OnClickBtnRule);
            SetEvent(22, 1500, OnClickToggleRank);
            SetEvent(53, 1002, OnItemUpdateRank);
        }

        /// <summary>
        /// The indices 0 to 12 must match the prefab's order. HideAllObj runs last, so the dialog
        /// starts with only the back button showing.
        /// </summary>
        private void InitUIObjs()
        {
            GameObject[] objs = m_Dlg.relatedGameObject;
            imgTitle = objs[0].GetComponent<UIImage>();
            textTime = objs[1].GetComponent<UIText>();
            groupRank = objs[2];
            groupTitle = objs[3];
            panelMain = objs[4];
            panelBottom = objs[5];
            btnBackObj = objs[6];
            rootObj = objs[7];
            btnSeasonPass = objs[8];
            imgRedSp = objs[9];
            rightBtnRootObj = objs[10];
            imgTopDi = objs[11];
            imgRedScore = objs[12];
            
            rootAnim = rootObj.GetComponent<Animation>();
            jbsRank = groupRank.GetComponent<DlgWkJinBiaoSai_Main_Rank>();
            jbsBottom = panelBottom.GetComponent<DlgWkJinBiaoSai_Main_Bottom>();

            HideAllObj();
        }
        /// <summary>
        /// OnShow never calls ShowPanelMain; outside the JinBiaoPiPei route, the panels appear only
        /// after RefreshPanelMain handles its event. RefreshTXZRed uses the season list cached from
        /// an earlier RefreshPassportList, if any.
        /// </summary>
        public override void OnShow()
        {
            base.OnShow();
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_SHOWWOLF_SPLASH", 0);
            InitEventListener();
            winRewardInfoShowed = false;
            homeData = IxsaRa.Singleton<JinBiaoSaiMod>.Inst.kHomeData;
            SetViewTextInfo();
            if (curModeId == SaishiMod.MatchRouteEnum.JinBiaoPiPei)
            {
                ShowPanelPipei();
            }
            PlayBgMusic();
            RefreshTXZRed();
        }

        /// <summary>
        /// Each AddEvent here has a DelEvent with the same name and handler in DelEventListener, so
        /// change both lists together.
        /// </summary>
        private void InitEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("JinBiaoSai_RefreshMainView", RefreshPanelMain);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("JinBiaoSai_SignUpSuccess", RefreshAfterSignUp);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("JinBiaoSai_RefreshRankInfo", RefreshRankInfoFunc);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("JinBiaoSai_GetRewardInfo", OpenRewardView);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("JinBiaoSai_SetMainViewStatus", RefreshRootStatus);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("JinBiaoSai_CheckShowRevive", CheckShowRevive);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("SeasonPass_RefreshRedPoint_JBSTXZ", RefreshSeasonRed);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("SeasonPass_RefreshPassportList", RefreshPassportList);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("SaiShi_CancelMate", CencelMateFunc);
        }

        /// <summary>
        /// Listeners are removed and all background music is stopped before the base hide runs.
        /// </summary>
        public override void OnHide(int _nResult)
        {
            DelEventListener();
            IxsaRa.Singleton<WkAudioMod>.Inst.StopAllBgm();
            base.OnHide(_nResult);
        }
        private void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("JinBiaoSai_RefreshMainView", RefreshPanelMain);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("JinBiaoSai_SignUpSuccess", RefreshAfterSignUp);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("JinBiaoSai_RefreshRankInfo", RefreshRankInfoFunc);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("JinBiaoSai_GetRewardInfo", OpenRewardView);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("JinBiaoSai_SetMainViewStatus", RefreshRootStatus);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("JinBiaoSai_CheckShowRevive", CheckShowRevive);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("SeasonPass_RefreshRedPoint_JBSTXZ", RefreshSeasonRed);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("SeasonPass_RefreshPassportList", RefreshPassportList);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("SaiShi_CancelMate", CencelMateFunc);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }
        /// <summary>
        /// After this reset, the next show runs the subpanel setup again, and RefreshTXZRed finds
        /// no season until RefreshPassportList refills the list.
        /// </summary>
        public override void Clear()
        {
            curRankTabIdx = -1;
            isInitViewInfo = false;
            jinBiaoSaiTXZ_SeasonDatas.Clear();
            base.Clear();
        }

        /// <summary>
        /// Besides hiding the panels, this closes the matching dialog that ShowPanelPipei may have
        /// opened.
        /// </summary>
        private void HideAllObj()
        {
            btnBackObj.SetActive(true);
            rightBtnRootObj.SetActive(false);
            imgTopDi.SetActive(false);
            groupTitle.SetActive(false);
            panelMain.SetActive(false);
            panelBottom.SetActive(false);
            DlgWkSaishi_Pipei._ins.Close();
        }
        /// <summary>
        /// The scrolling rank list calls this once per visible row, passing an object array of row
        /// index, transform and begin index. Cell dictionaries are created once per transform and
        /// cached under "RewardCellList".
        /// </summary>
        private void OnItemUpdateRank(int nId, object oParam)
        {
            object[] objs = oParam as object[];

            int nItem_Idx = (int)objs[0];
            Transform trsItem = (Transform)objs[1];
            int nBeginIdx = (int)objs[2];

            trsItem.gameObject.SetActive(false);
            Transform trs = trsItem.transform;

            if (!m_Cmp.ContainsKey("RewardCellList"))
            {
                m_Cmp["RewardCellList"] = MakeWrapContent.CreateList();
            }

            Dictionary<string, object> dictItem = MakeWrapContent.FindItemTrs(m_Cmp["RewardCellList"], trs);

            if (dictItem == null)
            {
                dictItem = JinBiaoSaiRankCellNew.MakeRewardItem(trs);
                MakeWrapContent.AddNewItem(m_Cmp["RewardCellList"], dictItem);
            }

            trsItem.gameObject.SetActive(true);
            // The tab is read on every call, so rows redrawn after a toggle use the newly selected
            // list.
            bool isTotalRank = curRankTabIdx < 1;
            var rankList = isTotalRank ? homeData.totalRankList : homeData.rankList;
            // The top three entries are left out of the rows. With 8 entries there are 5 data
            // rows, and row 0 to 4 show entries 3 to 7. Row 5 gets a default cell numbered 8. A
            // null list makes every row a default.
            int mCutRankNum = rankList != null ? rankList.Count - 3 : 0;
            if (rankList != null && nItem_Idx < mCutRankNum)
            {
                JinBiaoSai_HomeRank rankInfo = rankList[nItem_Idx + 3];
                if (rankInfo != null)
                {
                    JinBiaoSaiRankCellNew.SetData(isTotalRank, dictItem, rankInfo, nItem_Idx + 3);
                }
            }
            else
            {
                JinBiaoSaiRankCellNew.SetDataDefault(isTotalRank, dictItem, nItem_Idx + 3);
            }
        }

        //刷新界面
        private void SetViewTextInfo()
        {
            if (isInitViewInfo)
            {
                return;
            }
            jbsRank.InitInfo();
            jbsBottom.InitInfo();
            isInitViewInfo = true;
        }
        /// <summary>
        /// This hides the back button as well. CencelMateFunc later brings back the back button,
        /// the right buttons and the top background, but not the title, main or bottom panels.
        /// </summary>
        private void ShowPanelPipei()
        {
            groupTitle.SetActive(false);
            panelMain.SetActive(false);
            panelBottom.SetActive(false);
            btnBackObj.SetActive(false);
            rightBtnRootObj.SetActive(false);
            imgTopDi.SetActive(false);
            DlgWkSaishi_Pipei._ins.Open(null, null, null);
        }

        private void PlayBgMusic()
        {
            if (IxsaRa.Singleton<SaishiMod>.Inst.GetCurBGMucisValue())
            {
                IxsaRa.Singleton<WkAudioMod>.Inst.CheckAndPlayBgm("champion_match_bgm");
            }
        }
        /// <summary>
        /// While the route is JinBiaoPiPei, this event is ignored, so the matching view is not
        /// covered by the main panels.
        /// </summary>
        private void RefreshPanelMain(object param)
        {
            if (curModeId == SaishiMod.MatchRouteEnum.JinBiaoPiPei)
            {
                return;
            }
            homeData = IxsaRa.Singleton<JinBiaoSaiMod>.Inst.kHomeData;
            SetPanelMain();
        }
        private void SetPanelMain()
        {
            // The tab is reset to -1 first so that the OnClickToggleRank(1500, 0) call below
            // passes its equality check and requests rank data, even when tab 0 was already
            // selected.
            curRankTabIdx = -1;
            winRewardInfoShowed = false;
            RefreshBtnScoreRed(homeData.redDotOfRecord);
            IxsaRa.Singleton<JinBiaoSaiTXZMod>.Inst.GetPassportList();
            OnClickToggleRank(1500, 0);
            ShowPanelMain();
            // The root is hidden whenever GetAutoOpenView finds a pending popup. The bool is boxed
            // into the object parameter that RefreshRootStatus expects.
            RefreshRootStatus(!GetAutoOpenView());
            CheckShowReviveBoard();
            CheckShowStarDW();
        }

        private void RefreshBtnScoreRed(bool bValue)
        {
            imgRedScore.SetActive(bValue);
        }
        private void ShowPanelMain()
        {
            imgTopDi.SetActive(true);
            btnBackObj.SetActive(true);
            rightBtnRootObj.SetActive(true);
            groupTitle.SetActive(true);
            textTime.gameObject.SetActive(true);
            panelMain.SetActive(true);
            panelBottom.SetActive(true);
            rootAnim.Play("saishi_enter_anim");
            SetTitleInfo();
            SetBottomInfo();
        }

        /// <summary>
        /// SetNativeSize runs in the load callback, so the title takes its size from the loaded
        /// image rather than from the placeholder.
        /// </summary>
        private void SetTitleInfo()
        {
            textTime.SetText(homeData.titleTime);
            HttpLoad.inst.LoadGif(homeData.titleImg, imgTitle, () =>
            {
                imgTitle.GetComponent<UIImage>().SetNativeSize();
            });
        }

        /// <summary>
        /// The bottom panel is hidden before the new state is applied. Any exception from reading
        /// homeData or from SetBottomInfo is logged here instead of thrown, so SetPanelMain still
        /// goes on to the root status and the popups.
        /// </summary>
        private void SetBottomInfo()
        {
            jbsBottom.PanelBottom.SetActive(false);
            try
            {
                DlgWkJinBiaoSai_Main_Bottom.JinBiaoSai_Bottom_Info info = new DlgWkJinBiaoSai_Main_Bottom.JinBiaoSai_Bottom_Info()
                {
                    btnState = homeData.btnState,
                    canRevive = homeData.canRevive,
                    reviveCostType = homeData.reviveCostType,
                    revivePrice = homeData.revivePrice,
                    csticket = homeData.csticket,
                    entranceFee = homeData.entranceFee,
                    discountEntranceFee = homeData.discountEntranceFee
                };
                jbsBottom.SetBottomInfo(info);
            }
            catch (Exception)
            {
                Debugger.LogError("=========锦标赛===========SetBottomInfo====数据有错====");
            }
        }

        /// <summary>
        /// The parameter must be a boxed bool; null is ignored. Showing the root also redraws the
        /// rank lists from the current homeData.
        /// </summary>
        private void RefreshRootStatus(object obj)
        {
            if (obj == null)
            {
                return;
            }
            bool isShow = (bool)obj;
            rootObj.SetActive(isShow);
            if (isShow)
            {
                RefreshRankInfo();
            }
        }

        /// <summary>
        /// This returns true if a win reward is pending and not yet shown, if a revive is both
        /// available and flagged, or if the star dialog is flagged. The checks run in that order.
        /// </summary>
        private bool GetAutoOpenView()
        {
            if (!winRewardInfoShowed && homeData.winRewardInfo != null)
            {
                return true;
            }
            if (homeData.canRevive > 0 && IxsaRa.Singleton<JinBiaoSaiMod>.Inst.needShowRevive)
            {
                return true;
            }
            if (IxsaRa.Singleton<JinBiaoSaiMod>.Inst.needShowStarDW)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only tab 0 uses the total lists; any other value, including -1, uses homeData.rankList
        /// and homeData.selfRank.
        /// </summary>
        private void RefreshRankInfo()
        {
            if (curRankTabIdx == 0)
            {
                jbsRank.SetData(homeData.totalRankList, true);
                jbsRank.SetSelfRankInfo(homeData.selfTotalRank, true);
            }
            else
            {
                jbsRank.SetData(homeData.rankList, false);
                jbsRank.SetSelfRankInfo(homeData.selfRank, false);
            }
        }

        /// <summary>
        /// The revive board opens only when canRevive is at least 1, needShowRevive is set and no
        /// star dialog is pending. When the star dialog is pending, it wins, and the revive waits
        /// for the JinBiaoSai_CheckShowRevive event to call this again.
        /// </summary>
        private void CheckShowReviveBoard()
        {
            if (homeData.canRevive < 1)
            {
                return;
            }
            if (!IxsaRa.Singleton<JinBiaoSaiMod>.Inst.needShowRevive)
            {
                return;
            }
            if (IxsaRa.Singleton<JinBiaoSaiMod>.Inst.needShowStarDW)
            {
                return;
            }
            // The enter animation is stopped before the board opens. needShowRevive is cleared
            // afterwards so the board is shown once per flag.
            rootAnim.Stop("saishi_enter_anim");
            object[] objs = { homeData.reviveCostType, homeData.revivePrice };
            DlgWkJinBiaoSai_Tips_Revive._ins.Open(null, null, objs);
            IxsaRa.Singleton<JinBiaoSaiMod>.Inst.needShowRevive = false;
        }

        private void CheckShowStarDW()
        {
            if (!IxsaRa.Singleton<JinBiaoSaiMod>.Inst.needShowStarDW)
            {
                return;
            }
            // needShowStarDW is cleared after opening, so the next SetPanelMain or
            // CheckShowReviveBoard no longer sees a pending star dialog.
            DlgWkJinBiaoSai_DW._ins.Open(null, null, IxsaRa.Singleton<JinBiaoSaiMod>.Inst.kDuanweiInfo);
            IxsaRa.Singleton<JinBiaoSaiMod>.Inst.needShowStarDW = false;
        }
        /// <summary>
        /// btnState is changed on the cached homeData without reloading it. The matching dialog
        /// opens even when homeData is null.
        /// </summary>
        private void RefreshAfterSignUp(object obj)
        {
            if (homeData != null)
            {
                homeData.btnState = 2;
                jbsBottom.SetBtn_Start();
            }
            ShowPanelPipei();
        }
        private void RefreshRankInfoFunc(object obj)
        {
            homeData = IxsaRa.Singleton<JinBiaoSaiMod>.Inst.kHomeData;
            RefreshRankInfo();    
        }
        private void OpenRewardView(object obj)
        {
            if (obj == null)
            {
                return;
            }
            List<JinBiaoSai_Data> rewardList = obj as List<JinBiaoSai_Data>;
            WKCommonRewardParam param = new WKCommonRewardParam()
            {
                title = rewardList[0].rewardsDesc,
                rewardList = rewardList[0].rewards,
            };
            DlgWkCommonReward._ins.Open(null, null, rewardList);
        }

        private void CheckShowRevive(object obj)
        {
            CheckShowReviveBoard();
        }

        /// <summary>
        /// The list is kept for RefreshTXZRed. The season-pass button shows only when the list has
        /// entries, and it stores the first season's id as its value.
        /// </summary>
        private void RefreshPassportList(object obj)
        {
            List<JinBiaoSaiTXZ_SeasonData> datas = obj as List<JinBiaoSaiTXZ_SeasonData>;
            jinBiaoSaiTXZ_SeasonDatas = datas;
            bool isShow = datas.Count > 0;
            btnSeasonPass.gameObject.SetActive(isShow);
            if (isShow)
            {
                btnSeasonPass.GetComponent<UIButton>().value = datas[0].seasonId;
            }
        }

        /// <summary>
        /// The event data must be an object array of at least two entries, where the second is a
        /// season id. For example, an id of 0 hides the red dot, and any id above 0 shows it.
        /// </summary>
        private void RefreshSeasonRed(object obj)
        {
            if (obj == null)
            {
                return;
            }
            object[] objs = (object[])obj;
            if (objs.Length < 2)
            {
                return;
            }
            int seasonId = Convert.ToInt32(objs[1]);
            imgRedSp.SetActive(seasonId > 0);
        }
        /// <summary>
        /// With an empty cached list the red dot is left as it is; otherwise its state comes from
        /// GetRedState for the first season.
        /// </summary>
        private void RefreshTXZRed()
        {
            if(jinBiaoSaiTXZ_SeasonDatas.Count > 0)
            {
                bool isShow = IxsaRa.Singleton<JinBiaoSaiTXZMod>.Inst.GetRedState(jinBiaoSaiTXZ_SeasonDatas[0].seasonId);
                imgRedSp.SetActive(isShow);
            }
        }
        private void CencelMateFunc(object obj)
        {
            btnBackObj.SetActive(true);
            rightBtnRootObj.SetActive(true);
            imgTopDi.SetActive(true);
        }
        /// <summary>
        /// When openSaishiSelect is false, the dialog closes and ExitOneSaiShi runs. Otherwise it
        /// closes, and ExitSaiShiMain runs only when kEnterType is not 0.
        /// </summary>
        private void OnClickBtnClose(int _nEvtID, object _oParam)
        {
            if (!IxsaRa.Singleton<SaishiMod>.Inst.openSaishiSelect)
            {
                Close();
                IxsaRa.Singleton<SaishiMod>.Inst.ExitOneSaiShi();
                return;
            }
            Close();
            if (IxsaRa.Singleton<SaishiMod>.Inst.kEnterType != 0)
            {
                IxsaRa.Singleton<SaishiMod>.Inst.ExitSaiShiMain();
            }
        }
        
        private void OnClickBtnSignUp(int _nEvtID, object _oParam)
        {
            // The state comes from the button's parameter, not from homeData. Case 1 and any
            // unlisted value make the same sign-up call, and case 3 sends SendContinueGame before
            // signing up.
            var btnState = Convert.ToInt32(_oParam);
            switch (btnState)
            {
                //报名
                case 1:
                    IxsaRa.Singleton<JinBiaoSaiMod>.Inst.JinBiaoSai_SignUp(false, true);
                    break;
                //继续游戏
                case 3:
                    IxsaRa.Singleton<SaishiMod>.Inst.SendContinueGame();
                    IxsaRa.Singleton<JinBiaoSaiMod>.Inst.JinBiaoSai_SignUp(false, true);
                    break;
                //领取奖励
                case 4:
                    IxsaRa.Singleton<JinBiaoSaiMod>.Inst.JinBiaoSai_GetReward();
                    break;
                //普通报名
                default:
                    IxsaRa.Singleton<JinBiaoSaiMod>.Inst.JinBiaoSai_SignUp(false, true);
                    break;
            }
        }
        private void OnClickBtnRevive(int _nEvtID, object _oParam)
        {
            // This is the same [reviveCostType, revivePrice] array layout that
            // CheckShowReviveBoard passes to the revive dialog.
            object[] objs = { homeData.reviveCostType, homeData.revivePrice };
            DlgWkJinBiaoSai_Tips_Revive._ins.Open(null, null, objs);
        }
        private void OnClickBtnSeasonPass(int _nEvtID, object _oParam)
        {
            int seasonId = Convert.ToInt32(_oParam);
            IxsaRa.Singleton<JinBiaoSaiTXZMod>.Inst.GetSeasonPassHomeData(seasonId, false, null);
        }
        /// <summary>
        /// Choosing the tab that is already selected does nothing. Otherwise the title and index
        /// change at once, and the request goes to JinBiaoSaiMod, while RefreshRankInfoFunc redraws
        /// from kHomeData when JinBiaoSai_RefreshRankInfo arrives.
        /// </summary>
        private void OnClickToggleRank(int _nEvtID, object _oParam)
        {
            int tabIdx = Convert.ToInt32(_oParam);
            if (curRankTabIdx == tabIdx)
            {
                return;
            }
            jbsRank.SetTitleName(tabIdx);
            curRankTabIdx = tabIdx;
            IxsaRa.Singleton<JinBiaoSaiMod>.Inst.GetJinBiaoSaiHomeData_Rank();
        }

        /// <summary>
        /// The reward lists are read from homeData at click time, so they reflect the last homeData
        /// loaded.
        /// </summary>
        private void OnClickBtnReward(int _nEvtID, object _oParam)
        {
            SaiShiCommonRewardParam param = new SaiShiCommonRewardParam()
            {
                title = WkStrHelper.GetSafeStr(10191020),
                rewardType = DlgWkSaiShi_Reward_New.eSaishiRewardType.JBS,
                jbsRewardList_Total = homeData.totalRankRewardsList,
                jbsRewardList_Week = homeData.weekRewardsList
            };
            DlgWkSaiShi_Reward_New._ins.Open(null, null, param);
        }

        private void OnClickBtnScore(int _nEvtID, object _oParam)
        {
            // The red dot is cleared on screen and reported only while homeData.redDotOfRecord is
            // set. The score dialog opens either way.
            if (homeData.redDotOfRecord)
            {
                RefreshBtnScoreRed(false);
                IxsaRa.Singleton<JinBiaoSaiMod>.Inst.JinBiaoSai_ScoreRedReport();
            }

            JinBiaoSaiScoreParam param = new JinBiaoSaiScoreParam()
            {
                userInfo = homeData.userInfo,
                bestGameContestRecord = homeData.bestGameContestRecord,
                gameContestRecords = homeData.gameContestRecords
            };
            DlgWkSaiShi_Score_JBS._ins.Open(null, null, param);
        }

        /// <summary>
        /// The rule text comes from the cached homeData.contestDesc at click time.
        /// </summary>
        private void OnClickBtnRule(int _nEvtID, object _oParam)
        {
            SaiShiCommonRuleParam param = new SaiShiCommonRuleParam()
            {
                title = WkStrHelper.GetSafeStr(10191029),
                ruleDesc = homeData.contestDesc,
                imgRuleUrl = string.Empty,
            };
            DlgWkSaiShi_Rule_New._ins.Open(null, null, param);
        }
    }
}
