/*
 * Lets the user pick a player to give a season pass to. The player list arrives through Open or
 * the SeasonPass_RefreshRecommendPlayers event and is rebuilt by ShowViewInfo, which preselects
 * the first entry. The user can change the target with the player toggles or by typing a numeric
 * uid into the search field, which triggers a search on SeasonPassMod. Confirming opens
 * DlgWkSeasonPassSelect with the chosen id and closes this dialog with its animation.
 */
using System;
using System.Collections.Generic;
using Selrevio.Const;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class DlgWkSeasonPassGift : DlgBase
    {
        public static readonly DlgWkSeasonPassGift _ins = new DlgWkSeasonPassGift();

        private const string UIName = "DlgWkSeasonPassGift";
        
        private Animation rootAnim;
        private UIText textTitle;
        private UIInputField inputSearch;

        private GameObject objEmpty, panelPlayer;
        private WKUIList playerItemList;

        /// <summary>
        /// Holds the chosen player id. A search that is pending or cleared leaves it at 0, and
        /// clearing with the close-input button sets it to -1. Both values are rejected on confirm.
        /// </summary>
        private int _selectedId;


        private List<ItemData> itemDatas;

        /// <summary>
        /// A null param keeps the list from the previous open, since the instance is shared.
        /// </summary>
        public override void Open(Action closeF, Transform trs, object param)
        {
            if (param != null)
            {
                itemDatas = (List<ItemData>)param;
            }

            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }

        void InitUIEvent()
        {
            SetEvent((int)e_Child.UIButton, -1, OnClickBtnClose);
            SetEvent((int)e_Child.UIButton, 100, OnClickBtnSure);
            SetEvent((int)e_Child.UIButton, 200, OnCloseInputClicked);

            SetEvent((int)e_Child.UIToggle, 1000, OnClickTogglePlayer);
            //搜索输入事件
            SetEvent((int)e_Child.UIInputField, 2000, OnInputSearchValueChanged);
        }

        void InitUIObjs()
        {
            var objMap = m_Dlg.relatedGameObject;
            int idx = 0;

            rootAnim = objMap[idx++].GetComponent<Animation>();
            textTitle = objMap[idx++].GetComponent<UIText>();
            inputSearch = objMap[idx++].GetComponent<UIInputField>();

            objEmpty = objMap[idx++];
            panelPlayer = objMap[idx++];
            playerItemList = objMap[idx++].GetComponent<WKUIList>();

            inputSearch.enableValueChangeEvent = true;
        }

        public override void OnShow()
        {
            base.OnShow();

            InitEventListener();

            ShowViewInfo();
        }

        private void InitEventListener()
        {
            // The listener is added on show and removed in OnHide, so a new list is handled only
            // while the dialog is visible.
            LE_Event_Mgr.Get().AddEvent("SeasonPass_RefreshRecommendPlayers", RefreshViewInfo);
        }

        public override void OnHide(int Code)
        {
            LE_Event_Mgr.Get().DelEvent("SeasonPass_RefreshRecommendPlayers", RefreshViewInfo);
            base.OnHide(Code);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Clear()
        {
            base.Clear();
        }

        void RefreshViewInfo(object obj)
        {
            if (obj == null)
            {
                return;
            }

            // Replaces the list with the pushed one and rebuilds the view, which also resets the
            // selection to the first player.
            itemDatas = (obj as List<ItemData>);
            ShowViewInfo();
        }

        void ShowViewInfo()
        {
            // With an empty list only the empty placeholder shows. Otherwise every row is created
            // and the first player's ID becomes the selection.
            var count = itemDatas.Count;
            bool haveData = count > 0;
            objEmpty.SetActive(!haveData);
            panelPlayer.SetActive(haveData);

            if (haveData)
            {
                playerItemList.CreateStatic(OnItemUpdate_Reward, count);
                OnClickTogglePlayer(1000, itemDatas[0].ID);
            }
        }

        void OnItemUpdate_Reward(int idx, GameObject obj)
        {
            // Called once per row by CreateStatic, with idx running from 0 to the list count minus
            // 1.
            obj.SetActive(true);

            var item = itemDatas[idx];
            obj.GetComponent<WKCommonSearchPlayerItem>().SetData(item);
        }


        private void OnClickBtnClose(int conId, object obj)
        {
            CloseFunc();
        }

        private void CloseFunc()
        {
            // Plays the closing animation on rootAnim and then calls Close.
            CommonUIUtils.CloseWithAnim(rootAnim, Close);
        }

        void OnClickBtnSure(int conId, object obj)
        {
            // Ids below 1 (nothing chosen, a search pending, or cleared) show a toast looked up by
            // string id, and the user's own uid is refused. Otherwise the selection dialog opens
            // with the id before this one closes.
            if (_selectedId < 1)
            {
                CommonUIUtils.ShowToast(20000009);
                return;
            }
            if (_selectedId == Store.userData.uid)
            {
                CommonUIUtils.ShowToast("不能赠送给自己");
                return;
            }
            DlgWkSeasonPassSelect._ins.Open(null, null, _selectedId);

            CloseFunc();
        }


        private void OnCloseInputClicked(int arg1, object arg2)
        {
            // Does nothing when the field is already empty. Otherwise it reloads the recommended
            // players, empties the field and marks the selection as cleared.
            if (inputSearch.text.Length < 1)
            {
                return;
            }
            IxsaRa.Singleton<SeasonPassMod>.Inst.GetRecommendPlayers(true);
            inputSearch.text = "";
            _selectedId = -1;
        }

        //点击赠礼对象
        void OnClickTogglePlayer(int conId, object obj)
        {
            // A null value leaves the previous selection unchanged.
            if (obj == null)
            {
                return;
            }
            _selectedId = Convert.ToInt32(obj);
        }

        void OnInputSearchValueChanged(int arg1, object arg2)
        {
            // Numeric text clears the selection and searches for that uid, for example "12345"
            // searches uid 12345. Empty text clears the selection and reloads the recommended
            // list. Any other text changes nothing.
            string text = inputSearch.text;

            if (int.TryParse(text, out int uid))
            {
                _selectedId = 0;
                IxsaRa.Singleton<SeasonPassMod>.Inst.SearchUserByUid(uid);
            }
            else if (string.IsNullOrEmpty(text))
            {
                _selectedId = 0;
                IxsaRa.Singleton<SeasonPassMod>.Inst.GetRecommendPlayers(true);
            }
        }
    }
}
