/*
 * Lets the user pick a gift recipient from recommended or searched players, then opens DlgWKShop
 * with that choice. Open records the gift type. OnShow listens for "ShopRefreshRecommendPlayers",
 * whose List<ItemData> payload replaces the list and preselects its first entry. Typing in the
 * search box asks WKShopMod for a user by numeric uid, or for the recommended players again when
 * the box is emptied. Each of these requests clears the selection until new results arrive. The
 * confirm button checks the selection and passes uid, name and gift type on.
 */
using System;
using DG.Tweening;
using IxsaRa;
using System.Collections.Generic;
using Selrevio.Const;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    /// <summary>
    /// 商城->选择赠送对象
    /// </summary>
    public class DlgWKShop_Gift : DlgBase
    {
        public static readonly DlgWKShop_Gift _ins = new DlgWKShop_Gift();

        private const string UIName = "DlgWKShop_Gift";
        private List<ItemData> itemDatas = new List<ItemData>();

        private UIInputField inputSearch;
        private GameObject close_input;
        private GameObject panelEmpty;
        private GameObject uIText;

        private GameObject panelPlayer;
        private WKUIList playerList;

        /// <summary>
        /// 0 means nothing is selected, and -1 is set after the search is cleared; OnClickBtnSure
        /// rejects both because it needs a positive id.
        /// </summary>
        private int _selectedId = 0; // 选中的操作者ID
        private string selectPlayerName; // 选中的操作者
        /// <summary>
        /// Passed through unchanged as the third element of the array given to DlgWKShop.
        /// </summary>
        private int _selectGiftType = 0; // 选中的礼物类型

        #region 面板主体

        public override void Open(System.Action closeF, Transform trs, object obj)
        {
            if (obj != null)
            {
                var objs = obj as object[];
                // A non-null obj must be an object[] whose first element converts to a 16-bit
                // integer; a null obj means gift type 0.
                _selectGiftType = Convert.ToInt16(objs[0]);
            }
            else
            {
                _selectGiftType = 0;
            }

            base.LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);

            InitUIEvent();
            InitUIObjs();
        }

        private void InitUIEvent()
        {
            SetEvent((int)CtlType.Button, (int)BtnId.Close, OnClickBtnClose);
            SetEvent((int)CtlType.Button, (int)BtnId.CloseInput, OnCloseInputClicked);
            SetEvent((int)CtlType.Button, (int)BtnId.Sure, OnClickBtnSure);
            SetEvent((int)CtlType.Toggle, (int)BtnId.ToggleTop, OnClickTogglePlayer);
            SetEvent((int)CtlType.InputField, (int)BtnId.InputSearch, OnInputSearchValueChanged);
        }

        private void InitUIObjs()
        {
            GameObject[] objs = ((UIMod)m_Dlg).relatedGameObject;

            inputSearch = objs[0].GetComponent<UIInputField>();
            close_input = objs[1];
            panelEmpty = objs[2];
            uIText = objs[3];
            panelPlayer = objs[4];
            playerList = objs[5].GetComponent<WKUIList>();

            //移动端使用此种方式做赋值判断
            inputSearch.enableValueChangeEvent = true;
        }

        public override void OnShow()
        {
            base.OnShow();
            InitEventListener();
        }

        private void InitEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("ShopRefreshRecommendPlayers", RefreshView);
        }

        public override void OnHide(int Code)
        {
            DelEventListener();
            base.OnHide(Code);
        }

        private void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("ShopRefreshRecommendPlayers", RefreshView);
        }

        public override void OnDestroy()
        {
            playerList.DestroyAllCells();
            base.OnDestroy();
        }

        public override void Clear()
        {
            // Selection and gift type are reset, so a reopened panel starts with nobody chosen.
            _selectedId = 0;
            _selectGiftType = 0;
            selectPlayerName = string.Empty;
            base.Clear();
        }
        #endregion

        #region 刷新面板
        private void RefreshOneCell(int idx, GameObject cellObj)
        {
            var _cell = cellObj.GetComponent<WKCommonSearchPlayerItem>();
            _cell.SetData(itemDatas[idx]);
        }

        private void RefreshView(object obj)
        {
            if (null == obj)
            {
                return;
            }
            // The payload replaces itemDatas, which both RefreshOneCell and GetPlayerNameById
            // index, so cells and the name lookup read the same list.
            itemDatas = obj as List<ItemData>;
            ShowViewInfo();
        }

        private void ShowViewInfo()
        {
            // For example, an empty list shows panelEmpty and hides panelPlayer, while three
            // players show panelPlayer with three cells.
            int count = itemDatas.Count;
            bool isPanelPlayer = (count > 0);
            panelEmpty.SetActive(!isPanelPlayer);
            panelPlayer.SetActive(isPanelPlayer);

            if (isPanelPlayer)
            {
                playerList.CreateStatic(RefreshOneCell, count);
                // The first cell's toggle is turned on and OnClickTogglePlayer is called directly
                // with the first player's ID, so _selectedId and selectPlayerName match the
                // highlighted cell without a click.
                playerList.GetCellByIndex(0).GetComponent<UIToggle>().isOn = true;
                OnClickTogglePlayer((int)BtnId.ToggleTop, itemDatas[0].ID);
            }
        }
        #endregion

        #region 业务代码
        private void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }

        private void OnClickBtnSure(int conId, object obj)
        {
            // Rejects the confirm when no player is selected.
            if (_selectedId <= 0)
            {
                CommonUIUtils.ShowToast(20000009);
                return;
            }

            // Gifting to the current user's own uid is refused with a toast.
            if (_selectedId == Store.userData.uid)
            {
                CommonUIUtils.ShowToast("不能赠送给自己");
                return;
            }
            // The receiving dialog gets the values in this order: uid, display name, gift type.
            object parem = new object[3] { _selectedId, selectPlayerName, _selectGiftType };
            DlgWKShop._ins.Open(null, null, parem);
        }

        /// <summary>
        /// 点击输入框关闭按钮
        /// </summary>
        private void OnCloseInputClicked(int arg1, object arg2)
        {
            // When the box is already empty there is nothing to clear, so no request is sent.
            if (inputSearch.text.Length < 1)
            {
                return;
            }

            //清空
            Singleton<WKShopMod>.Inst.GetRecommendPlayers(true);
            inputSearch.text = "";
            _selectedId = -1;
            selectPlayerName = string.Empty;
        }

        private void OnClickTogglePlayer(int conId, object obj)
        {
            if (null == obj)
            {
                return;
            }
            // obj is the player ID carried by the toggle; the display name is then found in
            // itemDatas by that ID.
            _selectedId = Convert.ToInt32(obj);
            selectPlayerName = GetPlayerNameById();
        }

        /// <summary>
        /// Linear search of the current list that returns the Desc of the first entry whose ID
        /// matches, or an empty string when no entry matches.
        /// </summary>
        private string GetPlayerNameById()
        {
            foreach (var item in itemDatas)
            {
                if (item.ID == _selectedId)
                {
                    return item.Desc;
                }
            }
            return string.Empty;
        }

        private void OnInputSearchValueChanged(int arg1, object arg2)
        {
            var str = inputSearch.text;
            // For example, "12345" parses and triggers a uid search. Non-numeric text such as
            // "abc" sends no request and leaves the selection unchanged, and only an empty box
            // reloads the recommended players.
            if (int.TryParse(str, out int uid))
            {
                _selectedId = 0;
                Singleton<WKShopMod>.Inst.SearchUserByUid(uid);
            }
            else
            {
                if (string.IsNullOrEmpty(str))
                {
                    _selectedId = 0;
                    Singleton<WKShopMod>.Inst.GetRecommendPlayers(true);
                }
            }
        }
        #endregion
    }
}
