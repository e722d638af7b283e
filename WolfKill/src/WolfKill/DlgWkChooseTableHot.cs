/*
 * Lists hot tables. Each OnShow subscribes RefreshView to the "RefreshChooseTableHotList" event
 * and asks WkChooseTableMod for list type 1. RefreshView binds the delivered list to
 * ChooseTableItem clones of a hidden template, reusing existing clones and hiding extra ones.
 * Clicking a table asks WkChooseTableMod to enter it, and the tutorial button opens
 * DlgWkTutorialMain for that table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class DlgWkChooseTableHot : DlgBase
    {
        public static DlgWkChooseTableHot _ins = new DlgWkChooseTableHot();

        private const string UIName = "DlgWkChooseTableHot";

        Transform tableListTrans;
        Transform tableTrans;

        /// <summary>
        /// Latest list received through RefreshView. Index i matches clone i in tableItemList.
        /// </summary>
        private List<WKChooseTable> tableList = new List<WKChooseTable>();

        /// <summary>
        /// Pool of cloned table items. It grows as needed and is destroyed only in OnDestroy.
        /// </summary>
        List<ChooseTableItem> tableItemList = new List<ChooseTableItem>();

        public override void Open(Action closeF, Transform trs, object param)
        {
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
            tableListTrans = relatedGo[0].transform;
            tableTrans = relatedGo[1].transform;
            // The template stays hidden and is only used as the source for clones.
            tableTrans.gameObject.SetActive(false);
        }

        void InitUIEvent()
        {
            // The id 200 is the value RefreshView passes to each item's SetData. The tutorial
            // handler uses 400.
            SetEvent(10, 200, OnTableItemBtnClick);
            SetEvent(10, 400, OnTutorialBtnClick);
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
            // The listener is attached before the request, so a reply raised during the request
            // still reaches RefreshView.
            IxsaRa.Singleton<WkChooseTableMod>.Inst.GetChooseTableListByType(1);
        }

        private void InitEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshChooseTableHotList", RefreshView);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            // Unsubscribing on hide keeps the next OnShow from adding a second listener.
            DelEventListener();
        }

        private void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshChooseTableHotList", RefreshView);
        }

        /// <summary>
        /// 在使窗口使用的资源销毁时会调用的方法
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            tableList.Clear();
            // Each clone is destroyed before the list is emptied.
            for (int i = tableItemList.Count - 1; i >= 0; i--)
            {
                tableItemList[i].Destroy();
            }
            tableItemList.Clear();
        }

        /// <summary>
        /// OnSceneExit时候回调此方法，用于清理数据
        /// </summary>
        public override void Clear()
        {
            base.Clear();
        }
        #endregion

        private void RefreshView(object _obj = null)
        {
            // _obj must be a List<WKChooseTable>. The hard cast throws for other types, and a null
            // list fails at Count.
            tableList = (List<WKChooseTable>)_obj;
            for (int i = 0; i < tableList.Count; i++)
            {
                ChooseTableItem item;
                // With 5 clones and a 3-table list, clones 0 to 2 are rebound and 3 to 4 are
                // hidden by the second loop. A 7-table list would add two new clones.
                if(tableItemList.Count < i + 1)
                {
                    item = GameObject.Instantiate(tableTrans, tableListTrans).GetComponent<ChooseTableItem>();
                    tableItemList.Add(item);
                }
                else
                {
                    item = tableItemList[i];
                }
                item.SetActive(true);
                item.SetData(tableList[i], 200);

            }
            for (int i = tableList.Count; i < tableItemList.Count; i++)
            {
                tableItemList[i].SetActive(false);
            }
        }

        #region 事件处理
        void OnTableItemBtnClick(int a, object b)
        {
            int tableId = Convert.ToInt32(b);
            IxsaRa.Singleton<WkChooseTableMod>.Inst.RequestToGame(tableId);
        }

        void OnTutorialBtnClick(int a, object b)
        {
            int tableId = Convert.ToInt32(b);
            // The tutorial is opened with {1, 1, tableId}, and only the table id comes from the
            // click.
            DlgWkTutorialMain._ins.Open(null, null, new int[] { 1, 1, tableId });
        }
        #endregion

    }
}
