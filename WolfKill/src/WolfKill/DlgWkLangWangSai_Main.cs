/*
 * Main screen of a monthly tournament, with a title, a rank list, a bottom action button and side
 * buttons for rewards, scores and rules. OnShow registers listeners and then either opens the
 * matching dialog or asks LangWangSaiMod for home data. The data comes back through the
 * "LangWangSai_*" events, whose handlers read kHomeData again before they refresh the view. Every
 * listener added in InitEventListener has a matching removal in DelEventListener, called from
 * OnHide, so the two lists must be changed together. Rank rows come from a wrap list whose cells
 * are built once per recycled transform by LangWangSaiRankCell, and rows start at list position 3.
 */
using System;
using System.Collections.Generic;
using Common;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Google.Protobuf.Collections;
using GameCode.Scripts.Manager;
using Game;
using Spine.Unity;
using TMPro;
using Debug = System.Diagnostics.Debug;
namespace WolfKill
{
    #region 狼王赛
    public class DlgWkLangWangSai_Main : DlgBase
    {
        /// <summary>
        /// Button labels are resolved once, when the class is first used, and reused by
        /// SetBottomInfo.
        /// </summary>
        private static readonly string kStrLQJL = WkStrHelper.GetSafeStr(10191051);
        private static readonly string kStrKSBS = WkStrHelper.GetSafeStr(10191016);

        public static readonly DlgWkLangWangSai_Main _ins = new DlgWkLangWangSai_Main();

        #region Construction
        public DlgWkLangWangSai_Main()
        {
        }
        #endregion

        #region Override
        public override void Open(Action closeF, Transform trs, object param)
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
            this.SetEvent((int)Defined.UI_EVENT_TAKE.UI_EVENT_CLICK, -1, this.OnClickBtnClose);
            // Each side button opens its own dialog and passes it data from homeData or matchData,
            // so these clicks assume RefreshPanelMain has already run.
            this.SetEvent((int)Defined.UI_EVENT_TAKE.UI_EVENT_CLICK, (int)P_OBJ_ID.ID_OBJ_1, this.OnClickBtnGame);
            this.SetEvent((int)Defined.UI_EVENT_TAKE.UI_EVENT_CLICK, (int)P_OBJ_ID.ID_OBJ_3, this.OnClickBtnReward);
            this.SetEvent((int)Defined.UI_EVENT_TAKE.UI_EVENT_CLICK, (int)P_OBJ_ID.ID_OBJ_5, this.OnClickBtnScore);
            this.SetEvent((int)Defined.UI_EVENT_TAKE.UI_EVENT_CLICK, (int)P_OBJ_ID.ID_OBJ_6, this.OnClickBtnRule);
            // Called by the wrap list with id 1002 each time a rank row transform needs data.
            this.SetEvent((int)Defined.UI_EVENT_TAKE.UI_EVENT_UPDATEITEM, 1002, this.OnItemUpdateRank);
        }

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
            rightBtnRootObj = objs[8];
            imgTopDi = objs[9];
            txtBtnGame = objs[10].GetComponent<UIText>();
            panelPrice = objs[11];
            textPrice = objs[12].GetComponent<UIText>();
            btnGame = objs[13];

            rootAnim = rootObj.GetComponent<Animation>();
            lwsRank = groupRank.GetComponent<DlgWkLangWangSai_Main_Rank>();
            // Only the back button stays visible until home data arrives and SetPanelMain shows
            // the rest.
            HideAllObj();
        }
        #endregion

        #region Function
        private void HideAllObj()
        {
            btnBackObj.SetActive(true);
            groupTitle.SetActive(false);
            panelMain.SetActive(false);
            panelBottom.SetActive(false);
            rightBtnRootObj.SetActive(false);
            imgTopDi.SetActive(false);
        }
        public override void OnShow()
        {
            LE_Event_Mgr.Get().DispatchEvent("UI_SHOWWOLF_SPLASH", 0);
            base.OnShow();
            InitEventListener();

            lwsRank.InitInfo();

            DaDianSystem.DaDian(new PageEvent<string>("wolfking_match"), "wolfking_match", "wolfking_match", "");

            PlayBgMusic();

            // In matching mode the matching dialog opens straight away and no home data is
            // requested here.
            if (IxsaRa.Singleton<SaishiMod>.Inst.kCurModeId == SaishiMod.MatchRouteEnum.LangWSPiPei)
            {
                ShowPanelPipei();
            }
            else
                IxsaRa.Singleton<LangWangSaiMod>.Inst.GetLangWangSaiHomeData(true);
        }

        /// <summary>
        /// Handlers are added on each show and removed on each hide, so they are attached only
        /// while the screen is visible.
        /// </summary>
        private void InitEventListener()
        {
            LE_Event_Mgr.Get().AddEvent("LangWangSai_RefreshMainView", RefreshPanelMain);
            LE_Event_Mgr.Get().AddEvent("LangWangSai_RefreshRankInfo", RefreshRankInfo);
            LE_Event_Mgr.Get().AddEvent("LangWangSai_GetRewardInfo", OpenRewardView);
            LE_Event_Mgr.Get().AddEvent("LangWangSai_SetMainViewStatus", RefreshRootStatus);
            LE_Event_Mgr.Get().AddEvent("LangWangSai_RefreshBottom", RefreshBottom);
            LE_Event_Mgr.Get().AddEvent("LangWangSai_SignUpSuccess", RefreshSignUp);
            LE_Event_Mgr.Get().AddEvent("SaiShi_CancelMate", CencelMateFunc);
        }

        public override void OnHide(int Code)
        {
            DelEventListener();
            // Stops all background music, including the track started in PlayBgMusic.
            IxsaRa.Singleton<WkAudioMod>.Inst.StopAllBgm();
            base.OnHide(Code);
        }

        private void DelEventListener()
        {
            LE_Event_Mgr.Get().DelEvent("LangWangSai_RefreshMainView", RefreshPanelMain);
            LE_Event_Mgr.Get().DelEvent("LangWangSai_RefreshRankInfo", RefreshRankInfo);
            LE_Event_Mgr.Get().DelEvent("LangWangSai_GetRewardInfo", OpenRewardView);
            LE_Event_Mgr.Get().DelEvent("LangWangSai_SetMainViewStatus", RefreshRootStatus);
            LE_Event_Mgr.Get().DelEvent("LangWangSai_RefreshBottom", RefreshBottom);
            LE_Event_Mgr.Get().DelEvent("LangWangSai_SignUpSuccess", RefreshSignUp);
            LE_Event_Mgr.Get().DelEvent("SaiShi_CancelMate", CencelMateFunc);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Clear()
        {
            base.Clear();
        }

        void PlayBgMusic()
        {
            if (IxsaRa.Singleton<SaishiMod>.Inst.GetCurBGMucisValue())
            {
                IxsaRa.Singleton<WkAudioMod>.Inst.CheckAndPlayBgm("champion_match_bgm");
            }
        }

        /// <summary>
        /// matchData is taken from the fresh homeData, so the two always come from the same
        /// response.
        /// </summary>
        private void RefreshPanelMain(object param)
        {
            homeData = IxsaRa.Singleton<LangWangSaiMod>.Inst.kHomeData;
            matchData = homeData.monthlyMatchData;
            SetPanelMain();
        }
        private void SetPanelMain()
        {
            imgTopDi.SetActive(true);
            rightBtnRootObj.SetActive(true);
            btnBackObj.SetActive(true);
            groupTitle.SetActive(true);
            textTime.gameObject.SetActive(true);
            panelMain.SetActive(true);
            panelBottom.SetActive(true);
            SetTitleInfo();
            SetBottomInfo();

            // Shows the root again and resets the rank scroll position.
            RefreshRootStatus(true);
            int fee = matchData.entranceFee;
            // A fee of 0 hides the price panel, although the text is still set to "0".
            panelPrice.SetActive(fee > 0);
            textPrice.SetText(fee.ToString());
            rootAnim.Play("saishi_enter_anim");
        }

        private void SetTitleInfo()
        {
            textTime.SetText(matchData.titleTime);

            // After the image has loaded, it is resized to its native texture size so the title
            // keeps its own proportions.
            HttpLoad.inst.LoadGif(matchData.titleImg, imgTitle, () =>
            {
                  imgTitle.gameObject.GetComponent<UIImage>().SetNativeSize();
            });
        }

        private void SetBottomInfo()
        {
            // The button is visible when either flag is set, and the reward-claim label wins when
            // both are. OnClickBtnGame uses the same priority.
            btnGame.SetActive(homeData.showTakeRewards || homeData.inMatching);
            if (homeData.showTakeRewards)
            {
                txtBtnGame.SetText(kStrLQJL);
            }
            else
            {
                txtBtnGame.SetText(kStrKSBS);
            }
        }

        private void OnClickBtnClose(int conId, object obj)
        {
            // Both branches close this screen. Without the selection hall this tournament is
            // exited, and with it the tournament main is exited unless the entry type is Match.
            if (!IxsaRa.Singleton<SaishiMod>.Inst.openSaishiSelect)//如果没有大厅来这里
            {
                Close();
                IxsaRa.Singleton<SaishiMod>.Inst.ExitOneSaiShi();
            }
            else  //有大厅返回
            {
                Close();
                if (IxsaRa.Singleton<SaishiMod>.Inst.kEnterType != SaishiMod.SaishiEnterType.Match)  //推送或者返回上级入口比赛大厅页面
                {
                    IxsaRa.Singleton<SaishiMod>.Inst.ExitSaiShiMain();
                }
            }
        }
        private void OnClickBtnGame(int conId, object obj)
        {
            // A reward claim takes priority over continuing a match, and when neither flag is set
            // a message toast is shown.
            if (homeData.showTakeRewards)
            {
                IxsaRa.Singleton<LangWangSaiMod>.Inst.LangWangSai_GetReward();
            }
            else if (homeData.inMatching)
            {
                IxsaRa.Singleton<SaishiMod>.Inst.SendContinueGame();
                IxsaRa.Singleton<LangWangSaiMod>.Inst.LangWangSai_RequestSignUp(false);
            }
            else
            {
                CommonUIUtils.ShowToast(homeData.notInMatchingMsg);
            }
        }
        private void OnClickBtnReward(int conId, object obj)
        {
            // MonthlyReward
            SaiShiCommonRewardParam param = new SaiShiCommonRewardParam
            {
                title = WkStrHelper.GetSafeStr(10191020),
                rewardType = DlgWkSaiShi_Reward_New.eSaishiRewardType.LWS,
                lwsRewardList = homeData.groupMatchRewards
            };
            DlgWkSaiShi_Reward_New._ins.Open(null, null, param);
        }
        private void OnClickBtnScore(int conId, object obj)
        {
            SaiShiCommonScoreParam param = new SaiShiCommonScoreParam
            {
                scoreType = DlgWkSaiShi_Score_Common.eSaiShiScoreType.LWS,
                matchGameTypeScoreList = homeData.matchGameTypeScoreList,
            };
            DlgWkSaiShi_Score_Common._ins.Open(null, null, param);
        }
        private void OnClickBtnRule(int conId, object obj)
        {
            SaiShiCommonRuleParam param = new SaiShiCommonRuleParam
            {
                title = WkStrHelper.GetSafeStr(10191029),
                ruleDesc = matchData.matchDesc,
                imgRuleUrl = matchData.scoreUrl,
            };
            DlgWkSaiShi_Rule_New._ins.Open(null, null, param);
        }

        private void RefreshRankInfo(object obj)
        {
            homeData = IxsaRa.Singleton<LangWangSaiMod>.Inst.kHomeData;
            matchData = homeData.monthlyMatchData;
            lwsRank.SetData_RankList(homeData.rankList);
            lwsRank.SetSelfRankInfo(homeData.selfRank);
        }
        private void OpenRewardView(object obj)
        {
            CommonSaiShiRewardData d = obj as CommonSaiShiRewardData;
            WKCommonRewardParam param = new WKCommonRewardParam
            {
                title = d.title,
                rewardList = d.rewards
            };
            DlgWkCommonReward._ins.Open(null, null, param);
        }

        private void RefreshRootStatus(object obj)
        {
            // Expects a bool, where null is ignored and true also resets the rank list position.
            if (obj == null) return;
            bool setActive = (bool)obj;
            this.rootObj.SetActive(setActive);
            if (setActive) //显示
            {
                lwsRank.ResetRankContentPos();
            }
        }

        private void RefreshBottom(object obj)
        {
            homeData = IxsaRa.Singleton<LangWangSaiMod>.Inst.kHomeData;
            matchData = homeData.monthlyMatchData;
            SetBottomInfo();
        }

        void RefreshSignUp(object obj)
        {
            ShowPanelPipei();

        }

        //显示匹配中面板
        void ShowPanelPipei()
        {
            Debugger.LogError("=================显示匹配信息===============");
            // Hides everything, including the back button, while the matching dialog is open;
            // CencelMateFunc shows the back button again when matching is cancelled.
            imgTopDi.SetActive(false);
            rightBtnRootObj.SetActive(false);
            groupTitle.SetActive(false);
            panelMain.SetActive(false);
            panelBottom.SetActive(false);
            btnBackObj.SetActive(false);
            DlgWkSaishi_Pipei._ins.Open(null, null, null);

        }

        void CencelMateFunc(object obj)
        {
            btnBackObj.SetActive(true);
        }

        private void OnItemUpdateRank(int a, object b)
        {
            // The argument array carries the row index, the row transform and the wrap index, in
            // that order.
            object[] arg = b as object[];
            int index = (int)arg[0];
            Transform tr = (Transform)arg[1];
            int wrapIdx = (int)arg[2];

            // The row is hidden while it is bound and shown again once its data is set.
            tr.gameObject.SetActive(false);
            Transform itemTrs = tr.transform;
            // The cell list is created on first use and stored in m_Cmp under "RankCellList".
            if (!m_Cmp.ContainsKey("RankCellList"))
            {
                m_Cmp["RankCellList"] = MakeWrapContent.CreateList();
            }
            // A transform already in the list reuses its stored item, so each recycled transform
            // gets only one item.
            Dictionary<string, object> aItem = MakeWrapContent.FindItemTrs(m_Cmp["RankCellList"], itemTrs);
            if (aItem == null)
            {
                aItem = LangWangSaiRankCell.MakeRewardItem(itemTrs);
                MakeWrapContent.AddNewItem(m_Cmp["RankCellList"], aItem);
            }
            tr.gameObject.SetActive(true);

            // Wrap rows start at list position 3. Example: with 10 entries maxIdx is 7, so rows
            // 0–6 show entries 3–9 and rows 7 and above get default data with ranks 10 and up.
            // With a null list, or fewer than 4 entries, every row is default.
            int maxIdx = homeData.rankList != null ? homeData.rankList.Count - 3 : 0;
            if (homeData.rankList != null && index < maxIdx)
            {
                LangWangSaiMain_RankInfo itemRankInfo = homeData.rankList[index + 3];
                if (itemRankInfo != null)
                {
                    LangWangSaiRankCell.SetData(aItem, itemRankInfo, index + 3);
                }
            }
            else
            {
                LangWangSaiRankCell.SetDataDefault(aItem, index + 3);
            }
        }
        #endregion
        #region Data
        private const string UIName = "DlgWkLangWangSai_Main";

        private UIImage imgTitle;
        private UIText textTime;

        private GameObject groupRank;

        private DlgWkLangWangSai_Main_Rank lwsRank;

        //子界面
        private GameObject groupTitle;
        private GameObject panelMain;


        GameObject btnBackObj;
        private Animation rootAnim;
        private GameObject rootObj;
        private GameObject panelBottom;
        GameObject rightBtnRootObj;
        GameObject imgTopDi;  //顶部三个按钮的那块背景图 

        UIText txtBtnGame;
        private GameObject panelPrice;
        private UIText textPrice;

        GameObject btnGame;

        /// <summary>
        /// Reassigned from LangWangSaiMod.kHomeData by each refresh handler.
        /// </summary>
        public LangWangSaiMain_Data homeData;
        private LangWangSaiMain_MonthlyMatchData matchData;
        #endregion
    }
    #endregion
}
namespace WolfKill
{
    /// <summary>
    /// Builds and fills the per-row item dictionaries that the wrap list in DlgWkLangWangSai_Main
    /// stores for each recycled transform.
    /// </summary>
    public class LangWangSaiRankCell
    {
        static public Dictionary<string, object> MakeRewardItem(Transform tr)
        {
            // Keys used later: "rankCell" is read by SetData and SetDataDefault, and "trs" holds
            // the row transform.
            return new Dictionary<string, object>
            {
                { "trs", tr},
                { "rankCell", tr.GetComponent<WKSaiShiRankNormalCell>() },
            };
        }

        static public void SetData(Dictionary<string, object> aItem, LangWangSaiMain_RankInfo rankInfo, int idx)
        {
            // idx is the list position passed by OnItemUpdateRank, which is the wrap index plus 3.
            Tp<WKSaiShiRankNormalCell>.Get(aItem["rankCell"]).SetData_LWS(rankInfo, idx);
        }

        static public void SetDataDefault(Dictionary<string, object> aItem, int i)
        {
            Tp<WKSaiShiRankNormalCell>.Get(aItem["rankCell"]).SetDataDefault(i);

        }
    }

}
