/*
 * Hosts a tabbed table-choosing window. Open takes a list of WKChooseTableToggle entries, and
 * OnInit clones one toggle per entry, each tied to the child panel root at the same index.
 * Selecting a tab marks the matching toggle and opens DlgWkChooseTableHot or DlgWkChooseTableAll
 * inside that tab's panel root. A toggle click delivers the tab's itemType, which is mapped back
 * to a list position before the sub-dialog is chosen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class DlgWkChooseTable : DlgBase
    {
        public static DlgWkChooseTable _ins = new DlgWkChooseTable();

        private const string UIName = "DlgWkChooseTable";

        /// <summary>
        /// Set before LoadPrefab, so it is already in place whenever InitUIObjs reads it.
        /// </summary>
        private List<WKChooseTableToggle> toggleDatas = new List<WKChooseTableToggle>();
        /// <summary>
        /// Toggles in the same order as toggleDatas. OnDestroy clears this list, so a reloaded
        /// prefab does not keep stale entries.
        /// </summary>
        private List<TogglePageItem> toggleList = new List<TogglePageItem>();
        Transform toggleGroupTrans;
        Transform toggleTrans;

        /// <summary>
        /// Position of the selected toggle in toggleList, not its itemType. It is reset to 0 by
        /// OnDestroy and Clear.
        /// </summary>
        private int selectSubIndex = 0;

        public override void Open(Action closeF, Transform trs, object param)
        {
            toggleDatas = param as List<WKChooseTableToggle>;
            LoadPrefab(UIName, closeF, trs);
        }

        #region 初始化方法
        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIObjs();
            InitUIEvent();
        }

        /// <summary>
        /// 初始UI物体
        /// </summary>
        void InitUIObjs()
        {
            GameObject[] relatedGo = m_Dlg.relatedGameObject;
            toggleGroupTrans = relatedGo[0].transform;
            toggleTrans = relatedGo[1].transform;
            // The template toggle stays hidden, and only its clones are shown.
            toggleTrans.gameObject.SetActive(false);
            GameObject[] relatedRoot = m_Dlg.relatedChildPanelRoots;
            // relatedChildPanelRoots must have at least as many entries as toggleDatas, since
            // clone i uses root i.
            for (int i = 0; i < toggleDatas.Count; i++)
            {
                TogglePageItem item = new TogglePageItem(GameObject.Instantiate(toggleTrans, toggleGroupTrans).gameObject, relatedRoot[i].transform);
                item.SetData(new TogglePageData(toggleDatas[i].itemType, toggleDatas[i].des), toggleDatas[i].itemType);
                toggleList.Add(item);
            }
            // The first entry's type is selected at start, so toggleDatas must not be empty.
            SelectSubPanel(toggleDatas[0].itemType);
        }

        void InitUIEvent()
        {
            SetEvent(10, -1, OnClickBtnClose);
            SetEvent(22, 1000, OnClickToggle);
        }
        #endregion

        #region 声明周期
        /// <summary>
        /// 在使exist变为true之前会调用这个方法
        /// </summary>
        public override void OnShow()
        {
            base.OnShow();
            InitEventListener();
        }

        private void InitEventListener()
        {

        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            DelEventListener();
        }

        private void DelEventListener()
        {

        }

        /// <summary>
        /// 在使窗口使用的资源销毁时会调用的方法
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            selectSubIndex = 0;
            toggleList.Clear();
        }

        /// <summary>
        /// OnSceneExit时候回调此方法，用于清理数据
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            selectSubIndex = 0;
        }
        #endregion

        private void SelectSubPanel(int itemType)
        {
            int index = 0;
            // If no toggle has this itemType, index stays 0 and the first tab's sub-dialog is
            // opened.
            for (int i = 0; i < toggleList.Count; i++)
            {
                bool isSelect = toggleList[i].type == itemType;
                toggleList[i].Selected(isSelect);
                if (toggleList[i].type == itemType)
                {
                    index = i;
                }
            }
            selectSubIndex = index;
            // The sub-dialog is chosen by position, not by type: position 0 opens the hot list and
            // 1 the full list. Any later position only changes the toggle states.
            switch (selectSubIndex)
            {
                case 0://暗月热门
                    DlgWkChooseTableHot._ins.Open(null, toggleList[selectSubIndex].panel, null);
                    break;
                case 1://所有桌子
                    DlgWkChooseTableAll._ins.Open(null, toggleList[selectSubIndex].panel, null);
                    break;
            }
        }
        #region 事件处理
        void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }

        void OnClickToggle(int conId, object obj)
        {
            // obj goes through Convert.ToInt32, so it must convert to an int tab type.
            int type = Convert.ToInt32(obj);
            SelectSubPanel(type);
        }
        #endregion
    }
}
