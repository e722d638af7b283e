/*
 * Shows a dialog with three rankings for one deluxe room (power, star rise and star level),
 * switched by tabs. Open stores the room id and two red-dot states. OnInit binds prefab objects
 * and widget events. OnShow registers event-bus listeners, requests the selected tab's list and
 * paints the tab red dots. Requests go out through DeluxeRoomMod, and the answers return as events
 * whose handlers store the list and pass it to DeluxeRoomRankItemController; the item-update
 * handlers fill scrolled rows from the same stored list, and listeners are removed again in
 * OnHide.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WolfKill.Config;

namespace WolfKill
{
    public class DlgWKDeluxeRankSubRoom : DlgBase
    {
        /// <summary>
        /// One shared instance: the selected tab and the two week indexes live on it across
        /// openings, and only Clear and OnDestroy reset them.
        /// </summary>
        public static DlgWKDeluxeRankSubRoom _ins = new DlgWKDeluxeRankSubRoom();
        private const string UIName = "DlgWKDeluxeRankSubRoom";
        private UIText power_txtTime; //榜单时间
        private UIButton power_btnChange; //按钮
        private UIText power_txtChange; //按钮对应文字
        private GameObject power_btnRed; //按钮红点
        private UIText starRise_txtTime; //榜单时间
        private UIButton starRise_btnChange; //按钮
        private UIText starRise_txtChange; //按钮对应文字
        private GameObject starRise_btnRed; //按钮红点

        /// <summary>
        /// A tab's position in this list is the index used by SelectSubPanel and toggleList, and
        /// InitUIObjs reads two prefab objects per entry.
        /// </summary>
        private List<string> toggleDatas = new List<string> //切换页面
        {
            "战力榜",
            "升星榜",
            "星级榜",
        };

        private List<TogglePageItem> toggleList = new List<TogglePageItem>();
        private int selectSubIndex;
        private int curRoomId;
        /// <summary>
        /// Both red-dot types are first set by Open and later replaced by the red-dot events; any
        /// value above 0 lights the tab's red dot.
        /// </summary>
        private int starRiseRedDotType; //升星红点 0:无红点 1:排行榜有红点 2：领取按钮有红点
        private int roomPowerRedDotType; //战力红点 0:无红点 1:排行榜有红点 2：领取按钮有红点

        private List<RankList> starRiseList = new List<RankList>(); //升星榜
        /// <summary>
        /// 0 shows the current week and 1 the previous week; the list request sends this value plus
        /// 1.
        /// </summary>
        private int curStarRiseIdx;
        private List<DeluxeRankRoomPower> powerList = new List<DeluxeRankRoomPower>(); //房间战力榜
        /// <summary>
        /// Same 0 and 1 week scheme as curStarRiseIdx, for the power ranking.
        /// </summary>
        private int curPowerIdx;
        private List<StarItemRank> starLevelList = new List<StarItemRank>(); //星级榜

        public override void Open(Action closeF, Transform trs, object obj)
        {
            // The expected payload is an object[] of room id, star-rise red-dot type and power
            // red-dot type, each a boxed int; without it the shared instance keeps its earlier
            // values.
            var info = obj as object[];
            if (info != null && info.Length > 1)
            {
                this.curRoomId = (int)info[0];
                this.starRiseRedDotType = (int)info[1];
                this.roomPowerRedDotType = (int)info[2];
            }

            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            this.InitUIObjs();
            this.InitUIEvent();
        }

        private void InitUIObjs()
        {
            var objs = m_Dlg.relatedGameObject;
            // Related objects come in pairs: 2*i is the tab toggle and 2*i+1 the page it controls.
            // With three tabs, objs[1], objs[3] and objs[5] are the pages and objs[6] follows
            // them.
            for (int i = 0; i < this.toggleDatas.Count; i++)
            {
                var target = new TogglePageItem(objs[2 * i], objs[2 * i + 1].transform);
                target.SetData(new TogglePageData(i, this.toggleDatas[i]), i);
                this.toggleList.Add(target);
            }

            //战力榜
            var rankView = objs[1].GetComponent<UIItem>();
            // Each page's keys share the prefix later passed to
            // DeluxeRoomRankItemController.RefreshRankList; the self-rank row starts hidden.
            m_Cmp["RoomPowerContent"] = rankView.relatedGameObject[0].GetComponent<UIWrapContent>(); //列表
            m_Cmp["RoomPowerSelfItem"] = DeluxeRoomPowerItem.Make(rankView.relatedGameObject[1].transform); //自身排名
            m_Cmp["RoomPowerSelfGo"] = rankView.relatedGameObject[1]; //自身排名
            rankView.relatedGameObject[1].SetActive(false);
            power_txtTime = rankView.relatedGameObject[2].GetComponent<UIText>(); //榜单时间
            power_btnChange = rankView.relatedGameObject[3].GetComponent<UIButton>(); //按钮
            power_txtChange = rankView.relatedGameObject[4].GetComponent<UIText>(); //按钮对应文字
            power_btnRed = rankView.relatedGameObject[5]; //按钮红点

            //升星榜
            var starRiseView = objs[3].GetComponent<UIItem>();
            m_Cmp["StarRiseContent"] = starRiseView.relatedGameObject[0].GetComponent<UIWrapContent>(); //列表
            m_Cmp["StarRiseSelfItem"] = DeluxeRoomStarRiseItem.Make(starRiseView.relatedGameObject[1].transform); //自身排名
            m_Cmp["StarRiseSelfGo"] = starRiseView.relatedGameObject[1]; //自身排名
            starRiseView.relatedGameObject[1].SetActive(false);
            starRise_txtTime = starRiseView.relatedGameObject[2].GetComponent<UIText>(); //榜单时间
            starRise_btnChange = starRiseView.relatedGameObject[3].GetComponent<UIButton>(); //按钮
            starRise_txtChange = starRiseView.relatedGameObject[4].GetComponent<UIText>(); //按钮对应文字
            starRise_btnRed = starRiseView.relatedGameObject[5]; //按钮红点

            //星级榜
            var starLevelView = objs[5].GetComponent<UIItem>();
            m_Cmp["StarLevelContent"] = starLevelView.relatedGameObject[0].GetComponent<UIWrapContent>(); //列表
            m_Cmp["StarLevelSelfItem"] = DeluxeStarRankItem.Make(starLevelView.relatedGameObject[1].transform); //自身排名
            m_Cmp["StarLevelSelfGo"] = starLevelView.relatedGameObject[1]; //自身排名
            starLevelView.relatedGameObject[1].SetActive(false);

            m_Cmp["Empty"] = objs[6]; //空占位
        }

        private void InitUIEvent()
        {
            // One event id can be bound to several widget ids; for example,
            // DeluxeRisePowerBtnClick drives both week switches and the power help button.
            SetEvent((int)PlayerRoomUIEvent.BtnCloseClick, (int)UIWidgetID.CommonUIMask, OnClickBtnClose);
            SetEvent((int)PlayerRoomUIEvent.ToggleClick, (int)WkUIWidgetID.DeluxeRankToggle, OnClickToggle);
            SetEvent((int)ItemClickEvent.RoomHeadClick, (int)WkUIWidgetID.BtnHeadItem, OnHomeHeadItemClick);

            SetEvent((int)ItemClickEvent.WrapContentItemUpdate, (int)WkUIWidgetID.DeluxeStarRankItem, OnStarRankItemUpdate); //星级排行榜item

            /** 升星榜 ***/
            SetEvent((int)PlayerRoomUIEvent.DeluxeRisePowerBtnClick, (int)WkUIWidgetID.DeluxeStarRankRuleBtn, OnClickStarRiseChange); //升星榜-切换
            SetEvent((int)ItemClickEvent.OpenRankBox, (int)WkUIWidgetID.BtnReceive, OnBoxReceiveBtnClick); //升星榜-宝箱奖励
            SetEvent((int)ItemClickEvent.WrapContentItemUpdate, (int)WkUIWidgetID.DeluxeStarRiseItem, OnStarRiseItemUpdate); //升星排行榜item

            /** 战力榜 ***/
            SetEvent((int)PlayerRoomUIEvent.DeluxeRisePowerBtnClick, (int)WkUIWidgetID.DeluxePowerRuleChangeButton, OnClickRoomPowerChange); //战力榜-切换
            SetEvent((int)PlayerRoomUIEvent.DeluxeRisePowerBtnClick, (int)WkUIWidgetID.DeluxeHelpPowerBtn, OnClickRoomPowerHelp); //战力榜-帮助按钮
            SetEvent((int)ItemClickEvent.OpenRankBox, (int)WkUIWidgetID.DeluxePowerRuleReceiveButton, OnRoomPowerBoxReceiveBtnClick); //战力榜-宝箱奖励
            SetEvent((int)ItemClickEvent.WrapContentItemUpdate, (int)WkUIWidgetID.DeluxePowerRuleItem, OnRoomPowerItemUpdate); //排行榜item
        }

        public override void OnShow()
        {
            base.OnShow();
            // Listeners are added before SelectSubPanel sends its request so the reply event has a
            // handler; the tab from the last showing is reselected.
            this.InitEventListener();
            this.SelectSubPanel(this.selectSubIndex);
            this.RefreshRedDot();
        }

        private void InitEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshDeluxeRoomPowerList", this.RefreshRoomPowerRank);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshDeluxeRoomPowerRed", this.RefreshRoomPowerRedDot);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshDeluxeStarRiseRank", this.RefreshStarRiseRank); //升星榜
            LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshDeluxeStarRiseRed", this.RefreshStarRiseRedDot); //升星榜红点
            LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshDeluxeStarRank", this.RefreshStarRankFunc); //星级榜
            LE_Single<LE_Event_Mgr>.Get().AddEvent("OpenDeluxuRoomInfo", this.OpenDeluxuRoomInfo); //打开至尊房信息
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            this.DelEventListener();
        }

        private void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshDeluxeRoomPowerList", this.RefreshRoomPowerRank);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshDeluxeRoomPowerRed", this.RefreshRoomPowerRedDot);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshDeluxeStarRiseRank", this.RefreshStarRiseRank); //升星榜
            LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshDeluxeStarRiseRed", this.RefreshStarRiseRedDot); //升星榜红点
            LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshDeluxeStarRank", this.RefreshStarRankFunc); //星级榜
            LE_Single<LE_Event_Mgr>.Get().DelEvent("OpenDeluxuRoomInfo", this.OpenDeluxuRoomInfo); //打开至尊房信息
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            this.selectSubIndex = 0;
            this.curStarRiseIdx = 0;
            this.curPowerIdx = 0;
            toggleList.Clear();
        }

        public override void Clear()
        {
            base.Clear();
            this.selectSubIndex = 0;
        }

        /// <summary>
        /// Selects the tab, hides the empty placeholder, shows a loading indicator and requests
        /// that tab's data. An index outside 0 to 2 still changes the selection but sends no
        /// request.
        /// </summary>
        private void SelectSubPanel(int index)
        {
            this.selectSubIndex = index;
            for (int i = 0; i < this.toggleList.Count; i++)
            {
                this.toggleList[i].Selected(i == this.selectSubIndex);
            }

            Tp<GameObject>.Get(m_Cmp["Empty"]).SetActive(false);
            CommonUIUtils.ShowLoading(5, 10180006);
            switch (this.selectSubIndex)
            {
                case 0:
                {
                    this.GetRoomPowerList();
                    break;
                }
                case 1:
                {
                    this.GetStarRiseList();
                    break;
                }
                case 2:
                {
                    this.GetStarRankList();
                    break;
                }
            }
        }

        private void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }

        private void OnClickToggle(int conId, object obj)
        {
            int index = Convert.ToInt32(obj);
            this.SelectSubPanel(index);
        }

        public void OnHomeHeadItemClick(int a, object roomId)
        {
            // The room info request is flagged as coming from the power ranking only when the
            // power tab (0) is selected.
            var roomRank = this.selectSubIndex == 0;
            IxsaRa.Singleton<RoomMod>.Inst.RequestGetDeluxeRoomInfo(Convert.ToInt32(roomId), false, roomRank);
        }

        #region 战力榜

        private void GetRoomPowerList()
        {
            // Re-enters the week switch with the stored index, so returning to this tab keeps the
            // week last chosen.
            this.OnClickRoomPowerChange((int)WkUIWidgetID.DeluxePowerRuleChangeButton, this.curPowerIdx);
        }

        //切换排行榜
        private void OnClickRoomPowerChange(int a, object b)
        {
            int cur = Convert.ToInt32(b);
            this.curPowerIdx = cur;
            // The switch button holds the other week's index (0 gives 1, 1 gives 0), and its label
            // names that other week.
            this.power_btnChange.value = cur == 0 ? 1 : 0;
            this.power_txtChange.text = cur == 0 ? "上周排名" : "本周排名";
            // The list type sent is the index plus 1: the current week is 1 and the previous week
            // is 2.
            IxsaRa.Singleton<DeluxeRoomMod>.Inst.GetDeluxeRoomPowerList(this.curRoomId, cur + 1);
            // The button dot is hidden first. On the current week, type 1 asks the server to clear
            // the ranking dot and type 2 lights the button dot. On the previous week, type 2 asks
            // the server to clear it, and any other case leaves the dot hidden.
            this.power_btnRed.SetActive(false);
            if (this.curPowerIdx == 0)
            {
                if (this.roomPowerRedDotType == 1)
                {
                    IxsaRa.Singleton<DeluxeRoomMod>.Inst.SendRoomPowerToggleClick(); //取消红点
                }
                else if (this.roomPowerRedDotType == 2)
                {
                    this.power_btnRed.SetActive(true);
                }
            }
            else
            {
                if (this.roomPowerRedDotType == 2)
                {
                    IxsaRa.Singleton<DeluxeRoomMod>.Inst.SendRoomPowerToggleClick(); //取消红点
                }
            }
        }

        private void RefreshRoomPowerRank(object obj)
        {
            if (obj == null)
            {
                return;
            }

            var data = obj as DeluxeRankRoomPowerData;
            var desc = data.countTimeDesc;
            // On the current-week view, from 23:00 on Sunday by the device clock, the server's
            // countdown text is replaced by a fixed dictionary string.
            if (this.curPowerIdx == 0 && DateTime.Now.DayOfWeek == DayOfWeek.Sunday && DateTime.Now.Hour >= 23)
            {
                desc = WkStrHelper.GetSafeStr(10190403);
            }

            this.power_txtTime.SetText(desc);
            // OnRoomPowerItemUpdate draws rows from this stored list, so it is replaced before the
            // refresh.
            this.powerList = data.ranks;
            DeluxeRoomRankItemController.RefreshRankList(m_Cmp, this.powerList, "RoomPower", data.curRoomRank, DeluxeRoomPowerItem.SetItem);
        }

        private void OnRoomPowerItemUpdate(int a, object b)
        {
            DeluxeRoomRankItemController.ProcessItemUpdate(a, b, m_Cmp, "roomPowerList", DeluxeRoomPowerItem.Make, DeluxeRoomPowerItem.SetItem, this.powerList);
        }

        private void OnRoomPowerBoxReceiveBtnClick(int a, object b)
        {
            var index = Convert.ToInt32(b);
            // The first element picks which ranking's rewards the detail dialog shows: 3 here and
            // 2 for the star-rise box.
            object[] dataArr = new object[] { 3, index };
            DlgRoomActivityRankRewardDetail._ins.Open(null, null, dataArr);
        }

        private void OnClickRoomPowerHelp(int conId, object obj)
        {
            // Opens the power ranking help page full-screen in a web view.
            RALBETOR.OpenWebView("https://help.example/activity/949C7f9321m?full_screen=1&platform=1#/", "", 1);
        }

        #endregion

        #region 升星榜

        private void GetStarRiseList()
        {
            this.OnClickStarRiseChange((int)WkUIWidgetID.DeluxeStarRankRuleBtn, this.curStarRiseIdx);
        }

        //切换排行榜
        private void OnClickStarRiseChange(int a, object b)
        {
            // Same scheme as the power switch: the button holds the other index, the request sends
            // index plus 1, and the same red-dot rules follow.
            int cur = Convert.ToInt32(b);
            this.curStarRiseIdx = cur;
            this.starRise_btnChange.value = cur == 0 ? 1 : 0;
            this.starRise_txtChange.text = cur == 0 ? "上周排名" : "本周排名";
            IxsaRa.Singleton<DeluxeRoomMod>.Inst.GetDeluxeStarRiseList(this.curRoomId, cur + 1);
            this.starRise_btnRed.SetActive(false);
            if (this.curStarRiseIdx == 0)
            {
                if (this.starRiseRedDotType == 1)
                {
                    IxsaRa.Singleton<DeluxeRoomMod>.Inst.SendStarRiseToggleClick(); //取消红点
                }
                else if (this.starRiseRedDotType == 2)
                {
                    this.starRise_btnRed.SetActive(true);
                }
            }
            else
            {
                if (this.starRiseRedDotType == 2)
                {
                    IxsaRa.Singleton<DeluxeRoomMod>.Inst.SendStarRiseToggleClick(); //取消红点
                }
            }
        }

        //刷新升星榜
        private void RefreshStarRiseRank(object obj)
        {
            if (obj == null)
            {
                return;
            }

            var data = obj as StarRiseData;
            var desc = data.countTimeDesc;
            // Same Sunday 23:00 override as the power ranking, applied only on the current-week
            // view.
            if (this.curStarRiseIdx == 0 && DateTime.Now.DayOfWeek == DayOfWeek.Sunday && DateTime.Now.Hour >= 23)
            {
                desc = WkStrHelper.GetSafeStr(10190403);
            }

            this.starRise_txtTime.SetText(desc);
            // OnStarRiseItemUpdate reads rows from this list, so it must hold the newest data
            // before the refresh.
            this.starRiseList = data.rankList;
            DeluxeRoomRankItemController.RefreshRankList(m_Cmp, this.starRiseList, "StarRise", data.selfRank, DeluxeRoomStarRiseItem.SetRiseItem);
        }

        private void OnStarRiseItemUpdate(int a, object b)
        {
            DeluxeRoomRankItemController.ProcessItemUpdate(a, b, m_Cmp, "starRiseList", DeluxeRoomStarRiseItem.Make, DeluxeRoomStarRiseItem.SetRiseItem, this.starRiseList);
        }

        private void OnBoxReceiveBtnClick(int a, object b)
        {
            var index = Convert.ToInt32(b);
            object[] dataArr = new object[] { 2, index };
            DlgRoomActivityRankRewardDetail._ins.Open(null, null, dataArr);
        }

        #endregion

        #region 星级榜

        private void GetStarRankList()
        {
            // The star-level ranking has no week switch, so only the room id is sent.
            IxsaRa.Singleton<DeluxeRoomMod>.Inst.GetDeluxeStarRankList(curRoomId);
        }

        private void RefreshStarRankFunc(object obj)
        {
            if (obj == null)
            {
                return;
            }

            var data = obj as DeluxeStarRankResponse;
            // OnStarRankItemUpdate draws from this stored list.
            this.starLevelList = data.rankList;
            DeluxeRoomRankItemController.RefreshRankList(m_Cmp, this.starLevelList, "StarLevel", data.selfRank, DeluxeStarRankItem.SetStarItem);
        }

        private void OnStarRankItemUpdate(int a, object b)
        {
            DeluxeRoomRankItemController.ProcessItemUpdate(a, b, m_Cmp, "starLevelList", DeluxeStarRankItem.Make, DeluxeStarRankItem.SetStarItem, this.starLevelList);
        }

        #endregion

        private void OpenDeluxuRoomInfo(object obj)
        {
            if (obj == null)
            {
                return;
            }

            // The room info dialog gets a leading false flag and the event payload unchanged.
            object[] dataArr = new object[] { false, obj };
            DlgWKDeluxeRoomInfo._ins.Open(null, null, dataArr);
        }

        #region 红点处理

        /// <summary>
        /// Repaints both tab dots from the stored types; the star-level tab never gets one.
        /// </summary>
        private void RefreshRedDot()
        {
            this.RefreshRoomPowerRedDot(this.roomPowerRedDotType);
            this.RefreshStarRiseRedDot(this.starRiseRedDotType);
        }

        private void RefreshRoomPowerRedDot(object obj)
        {
            // The payload must be a boxed int of the same 0, 1, 2 type; it replaces the stored
            // value, so later week switches use the new one.
            int type = (int)obj;
            this.roomPowerRedDotType = type;
            toggleList[0].SetRed(type > 0);
        }

        private void RefreshStarRiseRedDot(object obj)
        {
            int type = (int)obj;
            this.starRiseRedDotType = type;
            toggleList[1].SetRed(type > 0);
        }

        #endregion
    }
}
