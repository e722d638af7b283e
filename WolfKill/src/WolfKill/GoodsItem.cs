using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    /// <summary>
    /// 单个物品显示UI
    /// </summary>
    public class GoodsItem : MonoBehaviour
    {
        public Button btnItem;
        public GameObject Icon_svga;
        public GameObject Icon_gif;
        public UIText txtName;
        public UIText txtCount;

        private GoodsItemData _data;

        private void Awake()
        {
            // The listener is added once per instance and removed in OnDestroy.
            btnItem.onClick.AddListener(OnClick);
        }

        /// <summary>
        /// 点击显示道具提示
        /// </summary>
        private void OnClick()
        {
            // Only items with a goods type name open a tip. This reads _data, which SetData
            // assigns and SetTempItemData clears.
            if (_data.goodTypeName != null)
            {
                var itemTipsInfo = new ItemTipsInfo()
                {
                    itemId = _data.itemId,
                    iconPath = _data.icon,
                    itemName = _data.itemName,
                    goodsType = _data.goodTypeName,
                    itemNumber = _data.count.ToString(),
                    itemDescription = _data.desc
                };
                // The tip receives a copy of the current fields, and the count is sent as text.
                DlgWKItemTips.Ins.Open(null, null, itemTipsInfo);
            }
        }

        private void OnDestroy()
        {
            btnItem.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// 设置item信息
        /// </summary>
        /// <param name="data"></param>
        public void SetData(GoodsItemData data)
        {
            _data = data;
            SetIcon(data.icon);
            SetName(data.itemName);
            SetCount(data.count);
        }

        /// <summary>
        /// 设置TempItem信息
        /// </summary>
        /// <param name="data"></param>
        public void SetTempItemData(TempItem data)
        {
            // This clears _data. The count is shown from the preformatted string as
            // given.
            _data = default;
            SetIcon(data.iconUrl);
            SetName(data.itemName);
            txtCount.text = data.itemNumStr;
        }

        /// <summary>
        /// 设置图标
        /// </summary>
        /// <param name="imgUrl"></param>
        public void SetIcon(string imgUrl)
        {
            CommonUIUtils.SetIcon(Icon_svga, Icon_gif, imgUrl, true, 0f, 120f);
        }

        /// <summary>
        /// 设置道具名
        /// </summary>
        /// <param name="name"></param>
        public void SetName(string name)
        {
            txtName.text = name;
        }

        /// <summary>
        /// 设置道具数量
        /// </summary>
        /// <param name="count"></param>
        public void SetCount(int count)
        {
            txtCount.text = count.ToString();
        }

        /// <summary>
        /// 设置active
        /// </summary>
        /// <param name="isActive"></param>
        public void SetActive(bool isActive)
        {
            transform.gameObject.SetActive(isActive);
        }
    }
}
