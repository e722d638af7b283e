/*
 * Dialog for choosing two requirements that applicants must meet: a donation exp threshold and a
 * rank. The options come from a DeluxeRoomJoinLimitData passed to Open. OnInit binds events and
 * then widgets. OnShow finds the current selections, builds one DropdownItemData list per menu,
 * and subscribes to a success event. Each pop menu asks for its size and for per-row updates
 * through the 150/151 callbacks, and row clicks report the chosen index. Confirm sends the
 * selected values to DeluxeRoomMod and waits for the success event to close. OnHide empties both
 * lists and unsubscribes.
 */
using System;
using System.Collections.Generic;
using Common;
using WolfKill;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using GameCode.Scripts.Manager;

namespace WolfKill
{
    /// <summary>
    /// 申请人员条件设置
    /// </summary>
    public class DlgMemberApplyLimit : DlgBase
    {
        private const string UIName = "DlgMemberApplyLimit";

        /// <summary>
        /// One shared instance, so fields persist between openings.
        /// </summary>
        public static readonly DlgMemberApplyLimit _ins = new DlgMemberApplyLimit();

        #region 定义UI的资源
        private UIImage imgBg;
        private GameObject centerObj;
        private UIPopMenu expPopMenu;
        private UIPopMenu dwPopMenu;
        private UIText txtTitle;
        private UIText txtTitleExp;
        private UIText txtTitleDW;
        private UIText txtTips1;
        private UIText txtTips2;
        private UIText txtCancel;
        private UIText txtConfirm;
        #endregion 

        /// <summary>
        /// Each item's Value equals its index in this list. The list is filled on every show and
        /// must be cleared on hide, or items would be appended twice.
        /// </summary>
        private readonly List<DropdownItemData> m_DonateExpDropDown = new List<DropdownItemData>();
         
        private readonly List<DropdownItemData> m_NumberDropDown = new List<DropdownItemData>();


        /// <summary>
        /// Index into donateExps. It is -1 when the current exp is not one of the options.
        /// </summary>
        int m_CurrentSelectExpIndex = 0;
        int m_CurrentSelectDwIndex = 0;
        private DeluxeRoomJoinLimitData limitData;
        public override void Open(Action closeF, Transform trs, object param)
        {
            if (param != null)
            {
                // A param of another type becomes null here, and OnShow then closes the dialog.
                limitData = param as DeluxeRoomJoinLimitData;
            }
            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);

            InitUIEvent();
            InitUIObjs();
        }

        #region ----------- 定义UI的资源 ---------
        /// <summary>
        /// Indices 0 to 10 must match the order of the prefab's related objects.
        /// </summary>
        private void InitUIObjs()
        {
            var relObjs = m_Dlg.relatedGameObject;
            imgBg = relObjs[0].GetComponent<UIImage>();
            centerObj = relObjs[1];
            expPopMenu = relObjs[2].GetComponent<UIPopMenu>();
            dwPopMenu = relObjs[3].GetComponent<UIPopMenu>();
            txtTitle = relObjs[4].GetComponent<UIText>();
            txtTitleExp = relObjs[5].GetComponent<UIText>();
            txtTitleDW = relObjs[6].GetComponent<UIText>();
            txtTips1 = relObjs[7].GetComponent<UIText>();
            txtTips2 = relObjs[8].GetComponent<UIText>();
            txtCancel = relObjs[9].GetComponent<UIText>();
            txtConfirm = relObjs[10].GetComponent<UIText>();
            CommonUIUtils.DoPopShowAnimation(centerObj, imgBg);
        }

        /// <summary>
        /// 初始化事件
        /// </summary>
        private void InitUIEvent()
        {
            SetEvent(10, -1, OnClickBtnClose);
            SetEvent(10, 100, OnConfirmBtnClick);

            // Callbacks for the 10000 menu go to the exp list and those for the 12000 menu go to
            // the rank list. The 8000 and 9000 click IDs match the controlIDs that the row
            // wrappers assign.
            SetEvent(150, 10000, OnPopExpChooseInit);
            SetEvent(151, 10000, OnPopExpItemUpdate);
            SetEvent(10, 8000, OnClickExpDropDown);

            SetEvent(150, 12000, OnPopDWChooseInit);
            SetEvent(151, 12000, OnPopDWItemUpdate);
            SetEvent(10, 9000, OnClickDWDropDown);
        }
        #endregion 

        public override void OnShow()
        {
            base.OnShow();
            if (limitData==null)
            {
                Debugger.LogError("===========数据错误============");
                Close();
                return;
            }
            SetCommonText();
            // IndexOf matches by value. With options 100, 500, 1000, a current exp of 500 gives 1,
            // while 300 gives -1, so no row is marked and the menu text is left as it was.
            int tempIndex = limitData.donateExps.IndexOf(limitData.currDonateExp);
             
            m_CurrentSelectExpIndex = tempIndex;
            m_CurrentSelectDwIndex =GetCurDWIdx(limitData.currRatingRankLevel);

            // Both lists are built before the menus request rows, since the row callbacks read
            // them by index.
            InitDropDownExpChoose();
            InitDropDownDWChoose();

            //事件监听申请人设置成功后刷新界面
            LE_Single<LE_Event_Mgr>.Get().AddEvent("SetDeluxeRoomJoinLimitSucc", SetLimitSucc);
        }

        /// <summary>
        /// Returns the first rank whose level equals dwLv, or 0 when none does. With levels 0, 3,
        /// 5, a dwLv of 5 gives 2 and a dwLv of 4 gives 0.
        /// </summary>
        private int GetCurDWIdx(int dwLv)
        {
            int idx = 0;
            var dwList = limitData.ratingRanks;
            for (int i = 0; i < dwList.Count; i++)
            {
                if (dwList[i].level == dwLv)
                {
                    return i;
                }
            }

            return idx;
        }

        public void SetCommonText()
        {
            txtTitle.SetText(WkStrHelper.GetSafeStr(10190421));
            txtTitleExp.SetText(WkStrHelper.GetSafeStr(10190422));
            txtTitleDW.SetText(WkStrHelper.GetSafeStr(10190423));
            txtTips1.SetText(WkStrHelper.GetSafeStr(10190424));
            txtTips2.SetText(WkStrHelper.GetSafeStr(10190425));
            txtCancel.SetText(WkStrHelper.GetSafeStr(10180002));
            txtConfirm.SetText(WkStrHelper.GetSafeStr(10180001));
        }

        #region  ---------------  关闭窗体相关

        /// <summary>
        /// Clearing here pairs with the Add loops in OnShow. Removing the listener pairs with the
        /// AddEvent, so a hidden dialog does not react to later success events.
        /// </summary>
        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            ClearDropDownExpChoose();
            ClearDownDWChoose();
            LE_Single<LE_Event_Mgr>.Get().DelEvent("SetDeluxeRoomJoinLimitSucc", SetLimitSucc);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Clear()
        {
            base.Clear();
        }

        private void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }

        private void OnConfirmBtnClick(int conId, object obj)
        {
            // Falls back to the current exp when the stored value was not among the options (index
            // -1).
            int exp = m_CurrentSelectExpIndex >= 0 ? limitData.donateExps[m_CurrentSelectExpIndex] : limitData.currDonateExp;
            int diwei = limitData.ratingRanks[m_CurrentSelectDwIndex].level;
            // The dialog stays open until the success event triggers SetLimitSucc.
            IxsaRa.Singleton<DeluxeRoomMod>.Inst.SetRoomJoinLimit(exp, diwei);
        }

        void SetLimitSucc(object obj)
        {
            Close();
        }
        #endregion  ---------------  关闭窗体相关

        #region 经验选择框

        /// <summary>
        /// 初始化下拉菜单
        /// </summary>
        private void InitDropDownExpChoose()
        {
            for (int i = 0; i < limitData.donateExps.Count; i++)
            {
                DropdownItemData tempItem = new DropdownItemData()
                {
                    txtLimit =limitData.donateExps[i].ToString(),
                    IsChoose = false,
                    Value = i
                };
                // Value is set to i, so the index a row reports on click points straight back into
                // this list.
                m_DonateExpDropDown.Add(tempItem);
            }

            var firstItem = m_DonateExpDropDown.Find(a => a.Value == m_CurrentSelectExpIndex);
            if (firstItem != null)
            {
                firstItem.IsChoose = true;
                //设置下拉菜单默认选项为当前选项
                expPopMenu.SetText(firstItem.txtLimit);
            }
        }

        private void OnPopExpChooseInit(int a, object b)
        {
            UIPopMenuContent tempContent = (UIPopMenuContent)((object[])b)[0];
            // One pop row is created per option.
            tempContent.ReSize(m_DonateExpDropDown.Count, 5);
        }

        private void OnPopExpItemUpdate(int a, object b)
        {
            object[] objs = (object[])b;
            int index = (int)objs[0];
            int total = (int)objs[1];
            Transform trs = ((Transform)objs[2]);
            // Row dictionaries are created lazily and kept in m_Cmp under their own key. A row is
            // found by its transform, so a recycled transform reuses its cached widgets instead of
            // being looked up again.
            if (!m_Cmp.ContainsKey("bagTrs"))
            {
                m_Cmp["bagTrs"] = MakeWrapContent.CreateList();
            }

            var listItem = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs"], trs);
            if (listItem == null)
            {
                listItem = DeluxeApplyDropDownExpItem.Make(trs);
                MakeWrapContent.AddNewItem(m_Cmp["bagTrs"], listItem);
            }

            DropdownItemData tempData = null;
            List<DropdownItemData> mList = m_DonateExpDropDown;
            // An index beyond the list leaves the row unchanged.
            if (mList != null && index < mList.Count)
            {
                tempData = mList[index];
            }
            if (tempData != null)
            {
                DeluxeApplyDropDownExpItem.SetItem(listItem, tempData);
            }
        }

        private void OnClickExpDropDown(int a, object b)
        {
            // b is the button value set by SetItem, which is the item's list index.
            int index = Convert.ToInt32(b);
            expPopMenu.SetText(m_DonateExpDropDown[index].txtLimit);//菜单值显示用户选择的值
            expPopMenu.OnCloseClick();

            //记录当前选择的选项
            m_CurrentSelectExpIndex = index;
            // After this loop exactly one item is marked as chosen, which SetItem renders on the
            // next row update.
            m_DonateExpDropDown[index].IsChoose = true;
             for (int i = 0; i < m_DonateExpDropDown.Count; i++)
             {
                     if (i != index)
                     {
                             m_DonateExpDropDown[i].IsChoose = false;
                     }
             }
             expPopMenu.ClearOptions();
        }

        private void ClearDropDownExpChoose()
        {
            m_DonateExpDropDown.Clear();
            expPopMenu.ClearOptions();
        }
        #endregion 经验结束 

        #region 段位选择框开始

        private void InitDropDownDWChoose()
        {
            for (int i =0; i < limitData.ratingRanks.Count; i++)
            {
                DropdownItemData tempItem = new DropdownItemData()
                {
                    txtLimit = limitData.ratingRanks[i].name,
                    IsChoose = false,
                    Value = i
                };
                m_NumberDropDown.Add(tempItem);
            }

            // As with exp, a current rank that is not found still selects index 0 through
            // GetCurDWIdx.
            var firstItem = m_NumberDropDown.Find(a => a.Value == m_CurrentSelectDwIndex);
            if (firstItem != null)
            {
                firstItem.IsChoose = true;
                //设置下拉菜单默认选项为当前选项
                dwPopMenu.SetText(firstItem.txtLimit);
            }
        }

        private void OnPopDWChooseInit(int a, object b)
        {
             UIPopMenuContent tempContent = (UIPopMenuContent)((object[])b)[0];
             Debugger.Log("OnPopNumberInit: " + m_NumberDropDown.Count.ToString());
             tempContent.ReSize(m_NumberDropDown.Count, 4);
        }


        private void OnPopDWItemUpdate(int a, object b)
        {
            object[] objs = (object[])b;
            int index = (int)objs[0];
            int total = (int)objs[1];
            Transform trs = ((Transform)objs[2]);
            // A separate key from the exp menu, so the two menus' cached rows never mix.
            if (!m_Cmp.ContainsKey("bagTrs2"))
            {
                m_Cmp["bagTrs2"] = MakeWrapContent.CreateList();
            }

            var listItem = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs2"], trs);
            if (listItem == null)
            {
                listItem = DeluxeApplyDropDownDWItem.Make(trs);
                MakeWrapContent.AddNewItem(m_Cmp["bagTrs2"], listItem);
            }

            DropdownItemData tempData = null;
            List<DropdownItemData> mList = m_NumberDropDown;
            if (mList != null && index < mList.Count)
            {
                tempData = mList[index];
            }
            if (tempData != null)
            {
                DeluxeApplyDropDownDWItem.SetItem(listItem, tempData);
            }
        }

        private void OnClickDWDropDown(int a, object b)
        {
            // Same flow as the exp click, but the stored index feeds ratingRanks in
            // OnConfirmBtnClick.
            int index = Convert.ToInt32(b);
            dwPopMenu.SetText(m_NumberDropDown[index].txtLimit);//菜单值显示用户选择的值
            dwPopMenu.OnCloseClick();

            //记录当前选择的选项
            m_CurrentSelectDwIndex = index;
            m_NumberDropDown[index].IsChoose = true;
            for (int i = 0; i < m_NumberDropDown.Count; i++)
            {
                if (i != index)
                {
                    m_NumberDropDown[i].IsChoose = false;
                }
            }
            dwPopMenu.ClearOptions();
        }

        private void ClearDownDWChoose()
        {
            m_NumberDropDown.Clear();
            dwPopMenu.ClearOptions();
        }
        #endregion   段位结束 
    }
}
