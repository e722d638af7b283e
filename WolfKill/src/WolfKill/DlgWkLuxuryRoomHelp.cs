/*
 * Help dialog that lists four fixed localized text ids in an irregular list view. OnInit stores
 * the ids once; each show resets the view and adds one item per id, all using model 0. The view
 * raises init and refresh events carrying the index and the item transform, and both fill the
 * item's text through FillItemInfo. Clear empties the ids.
 */
using System;
using System.Collections.Generic;
using Game;
using Game.Common.Mono;
using IxsaRa;
using UnityEngine;

namespace WolfKill
{
    public class DlgWkLuxuryRoomHelp : DlgBase
    {
        public static readonly DlgWkLuxuryRoomHelp _ins = new DlgWkLuxuryRoomHelp();
        
        private const string UIName = "DlgWkLuxuryRoomHelp";

        private UIListViewIrregular _msgListViewIrregular;
        /// <summary>
        /// Holds string-table ids, not text. Clear empties it and only OnInit refills it, so the
        /// number of items built on show equals the ids added since the last Clear.
        /// </summary>
        private List<int> _data = new List<int>();

        #region UI Open  Destroy Show Hide Clear
        public override void Open(Action closeF, Transform trs, object param)
        {
            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
            _data.Add(10192041);
            _data.Add(10192042);
            _data.Add(10192043);
            _data.Add(10192044);
        }

        void InitUIObjs()
        {
            var game = m_Dlg.relatedGameObject;
            _msgListViewIrregular = game[0].GetComponent<UIListViewIrregular>();
        }

        private void InitUIEvent()
        {
            SetEvent((int)WidgetType.Button, -1, OnClickBtnClose);
            // The -1 button and button 5300 both close the dialog.
            SetEvent((int)WidgetType.Button, 5300, OnClickBtnClose);
            
            // Init and refresh for list id 100 share the same filler.
            SetEvent((int)WidgetType.UIListViewItem, 100, OnInitMsgItem);
            SetEvent((int)WidgetType.UIListViewItemRefresh, 100, OnRefreshMsgItem);
        }
        
        public override void OnShow()
        {
            base.OnShow();
            InitEventListener();
            InitInfo();
        }
        
        /// <summary>
        /// 初始化事件监听
        /// </summary>
        private void InitEventListener()
        {
            
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            DelEventListener();
        }

        /// <summary>
        /// 删除事件监听
        /// </summary>
        private void DelEventListener()
        {
           
        }

        /// <summary>
        /// 当 GameObject 被 Destroy 销毁前
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// 当 GameObject Active = false -> Hide
        /// 清数据，清状态
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            _data.Clear();
        }
        #endregion
        
        void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }

        void InitInfo()
        {
            // The view is reset before adding, so repeated shows do not stack items.
            _msgListViewIrregular.ResetList();
            List<ListViewIrregularItem> items = new List<ListViewIrregularItem>();
            for (int i = 0; i < _data.Count; i++)
            {
                items.Add(new ListViewIrregularItem
                {
                    Index = i,
                    ModelIndex = 0,
                });
            }
            _msgListViewIrregular.AddItemList(items);
        }

        void OnInitMsgItem(int a, object b)
        {
            // b must be an object array holding the index and then the transform; any other shape
            // fails at the casts.
            var datas = b as object[];
            var index = (int)datas[0];
            var trans = (Transform)datas[1];
            
            FillItemInfo(index, trans);
        }

        private void OnRefreshMsgItem(int a, object b)
        {
            var datas = b as object[];
            var index = (int)datas[0];
            var trans = (Transform)datas[1];
            
            FillItemInfo(index, trans);
        }

        void FillItemInfo(int index, Transform trs)
        {
            // An index beyond the stored ids leaves the item's text unchanged.
            if (_data.Count > index)
            {
                var id = _data[index];
                // The text widget is expected as the first related object of the item's UIItem.
                trs.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIText>().SetText(WkStrHelper.GetSafeStr(id));
            }
        }
    }
}
