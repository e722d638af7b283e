/*
 * Runs the screen where the player picks a match type and reaches season-pass, honor, rank and
 * help entries. Open takes an optional bool that plays an entry animation. OnShow sets SaishiMod's
 * openSaishiSelect flag, dispatches the splash event with 0, registers three event listeners that
 * OnHide removes, requests the passport list, and fills the view from SaishiMod's match route
 * info. SetViewInfo builds a match type to match id map, and the select button uses it. Passport
 * list events rebuild season-pass buttons from a hidden template and key them by season id, so
 * red-dot events can update the matching button.
 */
using DG.Tweening;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;



namespace WolfKill
{
    public class DlgWkSaiShi_SelectType : DlgBase
    {
        /// <summary>
        /// Single shared instance used to open this dialog.
        /// </summary>
        public static readonly DlgWkSaiShi_SelectType _ins = new DlgWkSaiShi_SelectType();
        private const string UIName = "DlgWkSaiShi_SelectType";

        public DlgWkSaiShi_SelectType()
        {

        }

        //--- 资源
        private GameObject btnHonorObj;
        private UIToggle toggleSound;
        private Animation panelSelectAnim;
        private DlgWkSaiShi_TabsSelect pSelect; //左右滑动
        /// <summary>
        /// Rebuilt by SetViewInfo on each show; a later entry with the same MatchType overwrites an
        /// earlier one.
        /// </summary>
        private Dictionary<int, int> matchIdDic = new Dictionary<int, int>();    //赛事列表  <天梯类型, 赛事Id>
        private Transform rightBtnsRoot;   //赛季通行证节点
        private GameObject btnSpItem;

        //--- 其他参数
        private bool withAnim;
        /// <summary>
        /// Maps a season id to its cloned season-pass button; it is cleared on show, on each
        /// rebuild and in Clear.
        /// </summary>
        private Dictionary<int, GameObject> txzBtnDic = new Dictionary<int, GameObject>();


        //----- override 
        public override void Open(System.Action closeF, Transform trs, object param)
        {
            if (param != null)
            {
                // When given, param must be a boxed bool; null means no entry animation.
                withAnim = (bool)param;
            }
            else
            {
                withAnim = false;
            }
            LoadPrefab(UIName, closeF, trs, "");
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }

        private void InitUIObjs()
        {
            var trLst = m_Dlg.relatedGameObject;
            // The indices must match the order of relatedGameObject in the prefab.
            pSelect = trLst[0].GetComponent<DlgWkSaiShi_TabsSelect>();
            panelSelectAnim = trLst[1].GetComponent<Animation>();
            btnHonorObj = trLst[2];
            toggleSound = trLst[3].GetComponent<UIToggle>();
            rightBtnsRoot = trLst[4].GetComponent<Transform>();
            btnSpItem = trLst[5];

            //--- 运营专区的我的活动不用显示
            btnHonorObj.SetActive(false);

            //--- 赛事通行证按钮模板
            btnSpItem.SetActive(false);

        }

        private void InitUIEvent()
        {
            SetEvent((int)UIConID.Button, -1, OnClickBtnClose);
            SetEvent((int)UIConID.Button, 1, OnClickBtnSaishi);
            SetEvent((int)UIConID.Button, 100, OnClickBtnHonor);          //荣耀大厅
            // The button value is the seasonId that RefreshPassportList assigns to each clone.
            SetEvent((int)UIConID.Button, 200, OnClickBtnSeasonPass);     //赛季通行证
            SetEvent((int)UIConID.Button, 300, OnClickBtnRank);           //排行
            SetEvent((int)UIConID.Button, 400, OnClickBtnHelp);

            SetEvent((int)UIConID.GroupToggleSelect, 1000, OnClickToggleSound);
            SetEvent((int)UIConID.ScrollPageCtrl, 101, OnPageChanged);      //跑马灯切换后回调
        }

        public override void OnShow()
        {
            base.OnShow();
            IxsaRa.Singleton<SaishiMod>.Inst.openSaishiSelect = true;
            // The splash event gets 0 on show and 1 when the close button is pressed.
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_SHOWWOLF_SPLASH",0);
            // Listeners are added on every show and removed in OnHide, so each show/hide pair
            // registers them once.
            InitEventListener();

            // Stale buttons are dropped before the request. RefreshPassportList, registered above,
            // rebuilds them when SeasonPass_RefreshPassportList fires.
            txzBtnDic.Clear();
            IxsaRa.Singleton<JinBiaoSaiTXZMod>.Inst.GetPassportList();

            if (withAnim)
            {
                panelSelectAnim.Play("jinbiaosai_panelselect_enter");
            }

            SetViewInfo();
        }

        //--- otherevents
        private void InitEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("SaiShiHonor_RefreshHonorInfo", OpenSaiShiHonorView);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("SeasonPass_RefreshRedPoint_JBSTXZ", RefreshSeasonRed);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("SeasonPass_RefreshPassportList", RefreshPassportList);


        }

        public override void OnHide(int Code)
        {
            withAnim = false;
            LE_Single<LE_Event_Mgr>.Get().DelEvent("SaiShiHonor_RefreshHonorInfo", OpenSaiShiHonorView);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("SeasonPass_RefreshRedPoint_JBSTXZ", RefreshSeasonRed);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("SeasonPass_RefreshPassportList", RefreshPassportList);

            base.OnHide(Code);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Clear()
        {
            txzBtnDic.Clear();
            // The flag set in OnShow is cleared here rather than in OnHide.
            IxsaRa.Singleton<SaishiMod>.Inst.openSaishiSelect = false;
            base.Clear();
        }

        private void OpenSaiShiHonorView(object obj)
        {
            // An event without data opens no honor hall.
            if (obj == null)
            {
                return;
            }
             DlgWkSaiShi_HonorHall._ins.Open(null, null, obj);
        }

        /// <summary>
        /// <para>P1：界面具体数据</para>
        /// </summary>
        public void SetViewInfo()
        {
            var MatchListInfo = IxsaRa.Singleton<SaishiMod>.Inst.kMatchRouteInfo;
            int CountNum = MatchListInfo.MatchList.Count;

            // With an empty match list, an error is logged and nothing is filled: the tabs, the id
            // map and the sound toggle keep their old state.
            if (CountNum < 1)
            {
                Debugger.LogError("==============数据错误，没有赛事列表信息============");
                return;
            }

            pSelect.InitInfo();
            pSelect.SetData(MatchListInfo);

            matchIdDic.Clear();
            for (int i = 0; i < CountNum; i++)
            {
                MatchInfo item = MatchListInfo.MatchList[i];//赛事列表
                // For example, items (type 1, id 10) and (type 2, id 20) give {1:10, 2:20}.
                matchIdDic[item.MatchType] = item.MatchId;
            }


            //--- 设置toggle状态
            toggleSound.isOn = IxsaRa.Singleton<SaishiMod>.Inst.GetCurBGMucisValue();


        }

        //--- 刷新赛季通行证活动相关数据
        private void RefreshPassportList(object obj)
        {
            if (obj == null) return;
            // Old clones are removed first so that repeated events do not stack duplicate buttons.
            Utils.ClearChild(rightBtnsRoot);
            txzBtnDic.Clear();
            List<JinBiaoSaiTXZ_SeasonData> seasonList = obj as List<JinBiaoSaiTXZ_SeasonData>;
            for (int i = 0; i < seasonList.Count; i++)
            {
                JinBiaoSaiTXZ_SeasonData seasonInfo = seasonList[i];
                GameObject btnObj = UnityEngine.Object.Instantiate(btnSpItem, rightBtnsRoot);
                btnObj.SetActive(true);
                // This value is read back as the season id in OnClickBtnSeasonPass.
                btnObj.GetComponent<UIButton>().value = seasonInfo.seasonId;
                SetOneBtnSPInfo(btnObj, seasonInfo);
                // Season ids must be unique in the list, since Dictionary.Add throws on a
                // duplicate key.
                txzBtnDic.Add(seasonInfo.seasonId, btnObj);
            }

            // Forces the layout to place the new buttons immediately.
            CommonUIUtils.ForceRebuildLayoutImmediate(rightBtnsRoot);
        }

        /// <summary>
        /// 设置入口按钮数据
        /// </summary>
        /// <param name="btnItem"></param>
        /// <param name="info"></param>
        private void SetOneBtnSPInfo(GameObject btnItem, JinBiaoSaiTXZ_SeasonData info)
        {
            // Child index 1 of the button's related objects is the red dot.
            btnItem.GetComponent<UIItem>().relatedGameObject[1].SetActive(info.redDot);
        }

        private void RefreshSeasonRed(object obj)
        {
            if (obj == null) return;
            // The payload is object[] {seasonId, count}. For example, {5, 3} shows the dot on
            // season 5's button and {5, 0} hides it. A short array or an unknown season is
            // ignored.
            object[] objs = (object[])obj;
            if (objs.Length < 2) return;
            int seasonId = Convert.ToInt32(objs[0]);
            GameObject btnObj;
            if (txzBtnDic.TryGetValue(seasonId, out btnObj))
            {
                int value = Convert.ToInt32(objs[1]);
                btnObj.GetComponent<UIItem>().relatedGameObject[1].SetActive(value > 0 ? true : false);
            }
        }

        #region 事件回调

        //--- 关闭界面
        private void OnClickBtnClose(int conId, object obj)
        {
            // The splash event is sent before closing, and the game is stopped after the dialog
            // closes.
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_SHOWWOLF_SPLASH",1);
            Close();
            WolfKillGame.Instance.StopGame();
        }

        //--- 关闭,开启音乐
        private void OnClickToggleSound(int conId, object obj)
        {
            bool curValue = toggleSound.isOn;
            // Stores the toggle state as 1 or 0 under SaishiMod's saishiBgToggleTag key.
            PlayerPrefs.SetInt(IxsaRa.Singleton<SaishiMod>.Inst.saishiBgToggleTag, curValue ? 1 : 0);
        }

        //--- 选择赛事类型
        private void OnClickBtnSaishi(int conId, object obj)
        {
            // The button value is a match type; -1 shows a toast, and a type missing from
            // matchIdDic does nothing.
            int matchTypeId = Convert.ToInt32(obj);
            if (matchTypeId == -1)
            {
                CommonUIUtils.ShowToast(10190027);
                return;
            }

            int matchId;
            if (matchIdDic.TryGetValue(matchTypeId, out matchId))
            {
                IxsaRa.Singleton<SaishiMod>.Inst.SaiShi_SelectType(matchTypeId, matchId);
            }
        }

        //--- 荣耀大厅
        private void OnClickBtnHonor(int conId, object obj)
        {
            // Only requests data; OpenSaiShiHonorView opens the hall when
            // SaiShiHonor_RefreshHonorInfo arrives with data.
            IxsaRa.Singleton<SaishiMod>.Inst.GetSaiShiHonorInfo();
        }

        private void OnClickBtnSeasonPass(int conId, object obj)
        {
            int seasonId = Convert.ToInt32(obj);
            // The rest of the flow is left to JinBiaoSaiTXZMod.
            IxsaRa.Singleton<JinBiaoSaiTXZMod>.Inst.GetSeasonPassHomeData(seasonId);
        }

        //--- 排行
        private void OnClickBtnRank(int conId, object obj)
        {
            // Opens the rank page in a web view.
            RALBETOR.OpenWebView("https://portal.example/events/wolfseasonmatch?full_screen=1", "", 1);
        }

        //--- 规则
        private void OnClickBtnHelp(int conId, object obj)
        {
            // Opens the rules page in a web view.
            RALBETOR.OpenWebView("https://portal.example/activity/915C15a5ccm?full_screen=1&platform=1#/", "", 1);
        }
        private void OnPageChanged(int conId, object obj)
        {
            // The payload is an object[] whose first item is the boxed int page index; it is only
            // logged.
            int curIdx = (int)((object[])obj)[0];
            Debugger.Log("================当前显示页下标值================" + curIdx.ToString());
        }


        #endregion

    }



}
