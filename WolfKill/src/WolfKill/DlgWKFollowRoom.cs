/*
 * Hosts the follow-room screen: a row of toggles, one per FollowRoomToggle passed to Open, each
 * paired by index with a child panel root. A switch opens the matching sub-dialog (mine, luxury
 * rank, rooms or watch) inside the selected toggle's panel. Open records the toggle list and the
 * type to select, OnInit builds the toggles from a hidden template, and OnShow and each toggle
 * click go through SelectSubPanel. The instance is a static singleton, so OnDestroy resets its
 * selection and toggle list before the next open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace WolfKill
{
    public class DlgWKFollowRoom : DlgBase
    {
        const string UIName = "DlgWKFollowRoom";

        public static DlgWKFollowRoom Ins = new DlgWKFollowRoom();

        List<FollowRoomToggle> toggleDatas = new List<FollowRoomToggle>();
        List<TogglePageItem> toggleList = new List<TogglePageItem>();
        Transform toggleGroupTrans;
        Transform toggleTrans;
        int selectItemType;

        public override void Open(Action closeF, Transform trs, object param)
        {
            // param must be an object array. With two elements the second is the initial item
            // type, e.g. {list, 2} selects type 2. Otherwise the first toggle's type is used,
            // which needs a non-empty list.
            object[] param1 = param as object[];
            if (param1.Length ==2)
            {
                toggleDatas = param1[0] as List<FollowRoomToggle>;
                selectItemType = System.Convert.ToInt16(param1[1]);
            }
            else
            {
                toggleDatas = param1[0] as List<FollowRoomToggle>;
                selectItemType = toggleDatas[0].itemType;

            }
            LoadPrefab(UIName, closeF, trs, "");
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);

            InitUIObjs();
            InitUIEvent();
        }

        void InitUIObjs()
        {
            GameObject[] gos = m_Dlg.relatedGameObject;
            toggleGroupTrans = gos[0].transform;

            toggleTrans = gos[1].transform;
            // The template stays hidden, and only its clones under the group are used as toggles.
            toggleTrans.gameObject.SetActive(false);

            GameObject[] panels = m_Dlg.relatedChildPanelRoots;
            for (int i = 0; i < toggleDatas.Count; i++)
            {
                // Toggle i gets panel root i, so the prefab needs at least as many panel roots as
                // there are toggle entries.
                TogglePageItem item = new TogglePageItem(GameObject.Instantiate(toggleTrans, toggleGroupTrans).gameObject, panels[i].transform);
                item.SetData(new TogglePageData(toggleDatas[i].itemType, toggleDatas[i].des), toggleDatas[i].itemType);
                toggleList.Add(item);
            }
        }

        void InitUIEvent()
        {
            SetEvent(10, -1, OnClickBtnClose);
            SetEvent(22, 1000, OnClickToggle);
            SetEvent(10, 200, OnClickBtnSearch);
        }

        public override void OnShow()
        {
            base.OnShow();

            SelectSubPanel(selectItemType);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            // Clearing here matters because InitUIObjs appends to toggleList on every init of this
            // shared instance.
            selectItemType = 0;
            toggleList.Clear();
        }

        public override void Clear()
        {
            base.Clear();
        }

        void SelectSubPanel(int itemType)
        {
            selectItemType = itemType;
            // If no toggle matches, selectindex stays 0, so a matching switch case still opens its
            // sub-dialog in the first panel with the first entry's data.
            int selectindex = 0;
            for (int i = 0; i < toggleList.Count; i++)
            {
                toggleList[i].Selected(toggleList[i].type == itemType);
                if (toggleList[i].type == itemType)
                {
                    selectindex = i;
                }
            }
            switch (itemType)
            {
                case (int)FollowRoomType.FRT_MINE:
                    DlgWKFollowRoomMine._ins.Open(null, toggleList[selectindex].panel, toggleDatas[selectindex]);
                    break;
                case (int)FollowRoomType.FRT_LUXURYRANK:
                    DlgWKFollowRoomLuxuryRank._ins.Open(null, toggleList[selectindex].panel, toggleDatas[selectindex]);
                    break;
                case (int)FollowRoomType.FRT_ROOMS:
                    DlgWKFollowRoomRooms._ins.Open(null, toggleList[selectindex].panel, toggleDatas[selectindex]);
                    break;
                case (int)FollowRoomType.FRT_WATCH:
                    DlgWKFollowRoomWatch._ins.Open(null, toggleList[selectindex].panel, toggleDatas[selectindex]);
                    break;
            }
        }

        #region UITouch
        void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }

        public void OnClickBtnSearch(int _, object __)
        {
            DlgWKSearchRoom.Ins.Open(null, null, null);
        }

        void OnClickToggle(int conId, object obj)
        {
            int itemType = Convert.ToInt32(obj);
            SelectSubPanel(itemType);
        }
        #endregion
    }
}
