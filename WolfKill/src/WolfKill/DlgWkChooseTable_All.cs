/*
 * Lists all tables grouped by category. OnShow subscribes to "RefreshChooseTableAllList" and
 * requests list type 2 from WkChooseTableMod. RefreshView binds each WKChooseTableCates to a
 * ChooseTableCateItem, which in turn binds its recTypes to a pooled set of ChooseTableItem clones
 * and sizes itself to fit them. Both levels reuse existing clones, add new ones when a list grows
 * and hide the surplus. After binding, the category list's layout is rebuilt immediately so the
 * new heights take effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class DlgWkChooseTableAll : DlgBase
    {
        public static DlgWkChooseTableAll _ins = new DlgWkChooseTableAll();

        private const string UIName = "DlgWkChooseTableAll";

        Transform cateListTrans;
        Transform cateTrans;

        /// <summary>
        /// Latest category list received through RefreshView. Index i matches wrapper i in
        /// cateItemList.
        /// </summary>
        private List<WKChooseTableCates> cateList = new List<WKChooseTableCates>();

        /// <summary>
        /// Wrappers around category clones, in list order. Each one owns its own pool of table
        /// items.
        /// </summary>
        List<ChooseTableCateItem> cateItemList = new List<ChooseTableCateItem>();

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
            cateListTrans = relatedGo[0].transform;
            cateTrans = relatedGo[1].transform;
            // The category template stays hidden and is only used for cloning.
            cateTrans.gameObject.SetActive(false);
        }

        void InitUIEvent()
        {
            // The id 300 is the value each ChooseTableCateItem passes to its items' SetData. The
            // tutorial handler uses 400.
            SetEvent(10, 300, OnTableItemBtnClick);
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
            // The listener is attached before the request, so a reply raised during the request
            // still reaches RefreshView.
            InitEventListener();
            IxsaRa.Singleton<WkChooseTableMod>.Inst.GetChooseTableListByType(2);
        }

        private void InitEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshChooseTableAllList", RefreshView);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            // Unsubscribing on hide keeps the next OnShow from adding a second listener.
            DelEventListener();
        }

        private void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshChooseTableAllList", RefreshView);
        }

        /// <summary>
        /// 在使窗口使用的资源销毁时会调用的方法
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            cateList.Clear();
            // Each wrapper destroys its own table items and then its clone.
            for(int i = cateItemList.Count - 1; i >= 0; i--)
            {
                cateItemList[i].Destroy();
            }
            cateItemList.Clear();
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
            // _obj must be a List<WKChooseTableCates>. The hard cast throws for other types.
            cateList = (List<WKChooseTableCates>)_obj;
            for (int i = 0; i < cateList.Count; i++)
            {
                ChooseTableCateItem item;
                if(cateItemList.Count < i + 1)
                {
                    // Category clones are wrapped in plain objects built from the cloned
                    // Transform, while table items are components found on their clones.
                    item = new ChooseTableCateItem(GameObject.Instantiate(cateTrans, cateListTrans).transform);
                    cateItemList.Add(item);
                }
                else
                {
                    item = cateItemList[i];
                }
                item.SetActive(true);
                item.SetData(cateList[i]);
            }
            // Surplus wrappers are hidden, not destroyed, so a later longer list can reuse them.
            for (int i = cateList.Count; i < cateItemList.Count; i++)
            {
                cateItemList[i].SetActive(false);
            }
            // This recomputes the layout now, after every category has set its sizeDelta, rather
            // than waiting for the next layout pass.
            LayoutRebuilder.ForceRebuildLayoutImmediate(cateListTrans.GetComponent<RectTransform>());
        }
        #region 事件处理
        void OnTableItemBtnClick(int a, object b)
        {
            int tableId = Convert.ToInt32(b);
            IxsaRa.Singleton<WkChooseTableMod>.Inst.RequestToGame(tableId);
        }

        void OnTutorialBtnClick(int a,object b)
        {
            int tableId = Convert.ToInt32(b);
            DlgWkTutorialMain._ins.Open(null, null, new int[] { 1, 1, tableId });
        }
        #endregion

    }

    /// <summary>
    /// One category block: a title and its own pooled table items, read from the UIItem on the
    /// cloned Transform.
    /// </summary>
    class ChooseTableCateItem
    {
        private Transform trans;
        private UIText txtName;
        private Transform tableListTrans;
        private Transform tableTrans;
        private List<WKChooseTable> tableList = new List<WKChooseTable>();
        private List<ChooseTableItem> tableItemList = new List<ChooseTableItem>();
        /// <summary>
        /// The UIItem's related slots are positional: 0 title text, 1 table list parent, 2 table
        /// template.
        /// </summary>
        public ChooseTableCateItem(Transform trans)
        {
            this.trans = trans;
            UIItem item = trans.GetComponent<UIItem>();
            txtName = item.relatedGameObject[0].GetComponent<UIText>();
            tableListTrans = item.relatedGameObject[1].transform;
            tableTrans = item.relatedGameObject[2].transform;
        }

        public void SetData(WKChooseTableCates data)
        {
            trans.gameObject.SetActive(true);
            txtName.text = data.cateName;
            // tableList now refers to the same list object as data.recTypes, so the Clear in
            // Destroy empties that list too.
            tableList = data.recTypes;
            ChooseTableItem item;
            for (int i = 0; i < tableList.Count; i++)
            {
                // Same pooling as the outer list: existing clones are reused, new ones are added
                // only when the list is longer, and the extra ones are hidden below.
                if (tableItemList.Count < i + 1)
                {
                    item = GameObject.Instantiate(tableTrans, tableListTrans).GetComponent<ChooseTableItem>();
                    tableItemList.Add(item);
                }
                else
                {
                    item = tableItemList[i];
                }
                item.SetActive(true);
                // 300 matches the id that DlgWkChooseTableAll registers for table clicks.
                item.SetData(tableList[i], 300);
            }
            for (int i = tableList.Count; i < tableItemList.Count; i++)
            {
                tableItemList[i].SetActive(false);
            }
            //根据下面类型个数，设置界面高度
            int height = tableList.Count * 302 + (tableList.Count - 1) * 15 + 80;
            // The width is fixed at 1080; only the height follows the table count.
            trans.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, height);
        }

        public void SetActive(bool isActive)
        {
            trans.gameObject.SetActive(isActive);
        }

        public void Destroy()
        {
            tableList.Clear();
            // Table items are destroyed before the category's own object.
            for (int i = tableItemList.Count - 1; i >= 0; i--)
            {
                tableItemList[i].Destroy();
            }
            tableItemList.Clear();
            GameObject.Destroy(trans.gameObject);
        }
    }
}
