/*
 * Shows one backpack cell: an ItemData's icon, title, count and description, plus new, selected
 * and flag markers. When the data asks for it, a click also opens an item tips dialog. Selection
 * works through the shared ITEM_CLICK event: the clicked cell dispatches its ID, and every enabled
 * cell selects itself only if that ID is its own. Listeners are added in OnEnable and removed in
 * OnDisable, so disabled cells miss clicks and updates. SetData must run before any click or
 * update, because the handlers read _data.
 */
using UnityEngine;
using UnityEngine.UI;


namespace WolfKill
{
    public class Item : MonoBehaviour
    {
        //有图背包

        public UIButton btnItem;
        public GifTextureContent imgIcon;
        public UIText txtTitle;
        public UIText txtDescription;
        public UIText txtNumber;

        public GameObject objNew;
        public GameObject objSelected;
        public GameObject objFlag;

        ItemData _data;

        void OnEnable()
        {
            btnItem.onClick.AddListener(OnClick);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("ITEM_CLICK", OnItemClicked);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("ITEM_UPDATE", OnItemUpdated);
        }
        void OnDisable()
        {
            btnItem.onClick.RemoveAllListeners();
            LE_Single<LE_Event_Mgr>.Get().DelEvent("ITEM_CLICK", OnItemClicked);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("ITEM_UPDATE", OnItemUpdated);
        }

        void OnClick()
        {
            // The payload is [ID, ExtraData]; OnItemClicked ignores anything that is not exactly
            // two elements.
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ITEM_CLICK", new object[] { _data.ID, _data.ExtraData });

            // Tips open only when bShowTips is set; the ITEM_CLICK dispatch above happens either
            // way.
            if (_data.bShowTips)
            {
                ItemTipsInfo itemTipsInfo = new ItemTipsInfo
                {
                    itemId = _data.ID,
                    iconPath = _data.IconPath,
                    itemName = _data.Title,
                    goodsType = _data.GoodTypeName,
                    itemNumber = _data.Num.ToString(),
                    itemDescription = _data.Desc
                };

                DlgWKItemTips.Ins.Open(null, null, itemTipsInfo);
            }
        }

        void OnItemClicked(object obj)
        {
            object[] objs = obj as object[];
            if (objs == null || objs.Length != 2) return;

            int id = (int)objs[0];

            // Example: clicking the cell with ID 5 selects it and deselects every enabled cell
            // with another ID, including the previous selection.
            SetSelected(_data.ID == id);
        }

        void OnItemUpdated(object obj)
        {
            if (obj is MonthCardRewardChoseParam)
            {
                MonthCardRewardChoseParam param = (MonthCardRewardChoseParam)obj;
                // When a chosen reward replaces this cell's original ID, the cell takes on
                // SelectID and reloads its icon, so later clicks and updates match the new ID.
                if (param.OriID == _data.ID)
                {
                    _data.ID = param.SelectID;
                    imgIcon.LoadGif(param.Data.icon, null, true);
                }
            }
        }

        public void SetData(ItemData extraData)
        {
            _data = extraData;

            imgIcon.LoadGif(_data.IconPath, null);
            SetTitle(_data.Title);
            SetNumber(_data.Num);
            SetDescription(_data.Desc);
            SetNew(_data.bNewFlag);
            SetSelected(_data.bSelected);
            SetFlag(_data.bFlag);
        }

        void SetTitle(string title)
        {
            // Each setter skips a missing reference, so a prefab may leave out any of these
            // widgets; Unity's bool test also treats destroyed objects as missing.
            if (!txtTitle)
            {
                return;
            }

            txtTitle.text = title;
        }

        void SetNumber(string number)
        {
            if (!txtNumber)
            {
                return;
            }

            txtNumber.text = number;
        }

        void SetDescription(string desc)
        {
            if (!txtDescription)
            {
                return;
            }

            txtDescription.text = desc;
        }



        void SetNew(bool bNew)
        {
            if (!objNew)
            {
                return;
            }

            objNew.SetActive(bNew);
        }

        void SetSelected(bool bSelected)
        {
            if (!objSelected)
            {
                return;
            }

            objSelected.SetActive(bSelected);
        }

        void SetFlag(bool bFlag)
        {
            if (!objFlag)
            {
                return;
            }

            objFlag.SetActive(bFlag);
        }
    }
}
