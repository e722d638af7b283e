/*
 * Backs the gift dialog. InitUI takes the card's Datum and an initial player list, and the wrap
 * content draws entries from _playerInfos on demand. Searching by numeric uid or clearing the
 * field asks MonthCardMod for new lists, which arrive through SearchUserUpdate and replace the
 * shown entries. Clicks set _selectedId, and OK checks it before calling CheckPayByDiamond with
 * that player as recipient.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WolfKill
{
    public class MonthPresentInfo : MonoBehaviour
    {
        public UIButton backgroundButton;
        public UIButton closeButton;
        public UIButton okButton;
        public UIButton closeInputButton;
        public UIInputField inputSearch;
        public UIWrapContent wrapContent;
        public GameObject objEmpty;
        public GameObject objInfo;
        private readonly List<ItemData> _playerInfos = new List<ItemData>();
        private int _selectedId;
        private string _searchText;
        private Datum _datum;

        private void Awake()
        {
            // Registered once in Awake; the wrap content calls it for each index it needs to draw.
            wrapContent.SetUpdateItemFunction(UpdateItemFunction);
        }

        private void OnEnable()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("ITEM_CLICK", OnItemClicked);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("SearchUserUpdate", OnSearchUserUpdate);
        }

        private void OnDisable()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("ITEM_CLICK", OnItemClicked);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("SearchUserUpdate", OnSearchUserUpdate);
        }

        public void OnCloseButtonClicked(int arg1, object arg2)
        {
            DlgWKMonthPresent.Ins.Close();
        }

        public void OkButtonClicked(int arg1, object arg2)
        {
            if (_datum == null)
            {
                return;
            }

            // Ids below 1 mean nothing is selected: 0 after a search or reload, -1 after clearing
            // the input.
            if (_selectedId < 1)
            {
                DlgWkMessage._ins.Open(null, null, WkStrHelper.GetSafeStr(20000009));
                return;
            }

            // Gifting to the current user's own uid is refused before any payment call.
            if (_selectedId == Selrevio.Const.Store.userData.uid)
            {
                DlgWkMessage._ins.Open(null, null, "不能赠送给自己");
                return;
            }

            MonthCardMod.CheckPayByDiamond(_datum.diamondPackageId, _datum.cashPackageId, _datum.vipType, _selectedId);
        }

        private void OnItemClicked(object obj)
        {
            var arr = obj as object[];
            if (arr == null || arr.Length != 2)
            {
                return;
            }

            // arr[0] must be a boxed int; it is used as the recipient id compared against the
            // user's uid.
            _selectedId = (int)arr[0];
        }

        private void OnSearchUserUpdate(object obj)
        {
            var items = obj as List<ItemData>;
            if (items == null)
            {
                return;
            }

            SetItems(items);
        }

        public void OnInputSearchValueChanged(int arg1, object arg2)
        {
            var text = inputSearch.text;
            // Numeric text searches that uid; for example, "12345" calls SearchUser(12345). Empty
            // text reloads recommendations, and any other text does nothing. Both active paths
            // clear the selection because the list will be replaced.
            if (int.TryParse(text, out var uid))
            {
                _selectedId = 0;
                MonthCardMod.SearchUser(uid);
                return;
            }

            if (string.IsNullOrEmpty(text))
            {
                _selectedId = 0;
                MonthCardMod.RecommendPlayers(_datum, true);
            }
        }

        public void OnCloseInputClicked(int arg1, object arg2)
        {
            // Does nothing when the field is already empty.
            if (inputSearch.text.Length < 1)
            {
                return;
            }

            MonthCardMod.RecommendPlayers(_datum, true);
            inputSearch.text = "";
            _selectedId = -1;
        }

        private void UpdateItemFunction(int index, Transform item)
        {
            // Indexes past the stored list are skipped, leaving that row as it was.
            if (_playerInfos.Count <= index)
            {
                return;
            }

            item.GetComponent<Item>().SetData(_playerInfos[index]);
        }

        public void InitUI(object data)
        {
            if (data is not object[] { Length: 2 } arr)
            {
                return;
            }

            _datum = arr[0] as Datum;
            var items = arr[1] as List<ItemData>;
            SetItems(items);
        }

        private void SetItems(List<ItemData> items)
        {
            // A null or empty list only shows the empty placeholder and returns, so _playerInfos
            // keeps its previous entries.
            var isList = items != null && items.Count > 0;
            objEmpty.SetActive(!isList);
            objInfo.SetActive(isList);
            if (!isList)
            {
                return;
            }

            _playerInfos.Clear();
            // The entries are copied into the list the wrap content reads, and SetDataNum then
            // sets the row count to match.
            _playerInfos.AddRange(items);
            wrapContent.SetDataNum(_playerInfos.Count, 0, true, false);
        }

        public void DestroyUI()
        {
        }
    }
}
