/*
 * Hosts the deluxe room ranking window, which has two tabs: a room ranking and a member ranking.
 * Open receives the room id and two red-dot states. Each tab switch opens the matching sub-dialog
 * inside that tab's panel, passing the data it needs. The room tab shows a red dot while either
 * state is positive, and two events keep those states current while the window is shown.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace WolfKill
{
    public class DlgWKDeluxeRankMain : DlgBase
    {
        /// <summary>
        /// One shared instance, so the selected tab and the red-dot states stay in fields between
        /// openings.
        /// </summary>
        public static DlgWKDeluxeRankMain _ins = new DlgWKDeluxeRankMain();
        
        private const string UIName = "DlgWKDeluxeRankMain";

        /// <summary>
        /// The tab labels read "room list" and "member list". Their order sets the tab indices that
        /// SelectSubPanel switches on.
        /// </summary>
        private List<string> toggleDatas = new List<string>() { "房间榜", "成员榜" };
        private List<TogglePageItem> toggleList = new List<TogglePageItem>();

        private int selectSubIndex = 0;

        private int curRoomId;

        private int starRiseRedDotType;
        private int roomPowerRedDotType;
        public override void Open(Action closeF, Transform trs, object obj)
        {
            // An array needs at least three elements, in the order room id, star-rise red dot,
            // room-power red dot, and each must be a boxed int. Any other argument leaves the
            // earlier values in place.
            if(obj is object[] objArr && objArr.Length > 2)
            {
                curRoomId = (int)objArr[0];
                starRiseRedDotType = (int)objArr[1];
                roomPowerRedDotType = (int)objArr[2];
            }
            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIObjs();
            InitUIEvent();
        }

        private void InitUIObjs()
        {
            var objArr = m_Dlg.relatedGameObject;
            var panelObjArr = m_Dlg.relatedChildPanelRoots;
            // Pairs relatedGameObject[i] with relatedChildPanelRoots[i] for each label, so the
            // prefab must supply at least two of each.
            for (int i = 0; i < toggleDatas.Count; i++)
            {
                var item = new TogglePageItem(objArr[i], panelObjArr[i].transform);
                item.SetData(new TogglePageData(i, toggleDatas[i]), i);
                toggleList.Add(item);
            }
        }

        private void InitUIEvent()
        {
            base.SetEvent((int)WindowMessage.UIControl, (int)WidgetID.CloseBtn, OnClickBtnClose);
            base.SetEvent((int)WindowMessage.UITagGroup, (int)WidgetID.TogglePage_0, OnClickToggle);
        }

        public override void OnShow()
        {
            base.OnShow();

            // Subscribes before the tab opens, so red-dot events sent while the window is shown
            // are caught.
            InitEventListener();

            SelectSubPanel(selectSubIndex);

            // Applies the red-dot states received in Open before any event arrives.
            RefreshRoomTabRed();
        }

        private void InitEventListener()
        {
            LE_Event_Mgr.Get().AddEvent("RefreshDeluxeRoomPowerRed", RefreshRoomPowerRedDot);
            LE_Event_Mgr.Get().AddEvent("RefreshDeluxeStarRiseRed", RefreshStarRiseRedDot);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);

            DelEventListener();
        }

        private void DelEventListener()
        {
            LE_Event_Mgr.Get().DelEvent("RefreshDeluxeRoomPowerRed", RefreshRoomPowerRedDot);
            LE_Event_Mgr.Get().DelEvent("RefreshDeluxeStarRiseRed", RefreshStarRiseRedDot);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            selectSubIndex = 0;
            // Emptying the list lets the next OnInit rebuild the tab items without adding a second
            // set.
            toggleList.Clear();
        }

        public override void Clear()
        {
            base.Clear();
            // The next show starts again on the room tab.
            selectSubIndex = 0;
        }

        /// <summary>
        /// 选择子界面
        /// </summary>
        /// <param name="index"></param>
        private void SelectSubPanel(int index)
        {
            selectSubIndex = index;
            for (int i = 0; i < toggleList.Count; i++)
            {
                toggleList[i].Selected(i == selectSubIndex);
            }

            switch (selectSubIndex)
            {
                case 0:
                    // Passes the same three values in the same order that this window received in
                    // Open.
                    var param = new object[] { curRoomId, starRiseRedDotType, roomPowerRedDotType };
                    DlgWKDeluxeRankSubRoom._ins.Open(null, toggleList[selectSubIndex].panel, param);
                    break;
                case 1:
                    // The member sub-dialog only needs the room id as a boxed int.
                    DlgWKDeluxeRankSubMember._ins.Open(null, toggleList[selectSubIndex].panel, curRoomId);
                    break;
                default:
                    break;
            }
        }

        private void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }

        private void OnClickToggle(int conId, object obj)
        {
            var index = Convert.ToInt32(obj);
            SelectSubPanel(index);
        }

        private void RefreshRoomPowerRedDot(object obj)
        {
            // The payload must be a boxed int. A value above 0 turns the dot on.
            var hasRed = (int)obj;
            roomPowerRedDotType = hasRed;
            RefreshRoomTabRed();
        }

        private void RefreshStarRiseRedDot(object obj)
        {
            var hasRed = (int)obj;
            starRiseRedDotType = hasRed;
            RefreshRoomTabRed();
        }

        private void RefreshRoomTabRed()
        {
            // The room tab is red if either state is positive. For example, room power 0 and star
            // rise 1 gives a red dot.
            toggleList[0].SetRed(roomPowerRedDotType > 0 || starRiseRedDotType > 0);
        }
    }
}
