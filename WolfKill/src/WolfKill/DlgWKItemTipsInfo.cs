/*
 * View component for the item tips popup. Its fields are set in the Inspector. InitUI fills the
 * texts, the icon, the bottom buttons and the head frame from an ItemTipsInfo. ItemTipsInfo is a
 * plain data holder, filled by the DlgWKItemTips Open overloads.
 */
using GameCode.Scripts.Manager;
using IxsaRa;
using UnityEngine;

namespace WolfKill
{
    public class DlgWKItemTipsInfo : MonoBehaviour
    {
        [SerializeField]
        private GameObject svgaObj;
        [SerializeField]
        private GameObject iconObj;
        [SerializeField]
        private GifTextureContent imgIcon;
        [SerializeField]
        private SvgaComponentNew svgaIcon;
        [SerializeField]
        private UIText txtName;
        [SerializeField]
        private UIText txtType;
        [SerializeField]
        private UIText txtNumber;
        [SerializeField]
        private UIText txtDescription;
        
        [SerializeField]
        private GameObject botBtns;
        [SerializeField]
        private UIButton btnSuit;
        [SerializeField]
        private UIButton btnPlay;
        
        [SerializeField]
        private GameObject maskHead;
        [SerializeField]
        private UIImage imgHead;

        public void InitUI(ItemTipsInfo tipsInfo)
        {
            txtName.text = tipsInfo.itemName;
            txtType.text = tipsInfo.goodsType;
            txtNumber.text = tipsInfo.itemNumber.ToString();
            txtDescription.text = tipsInfo.itemDescription;
            SetItemIcon(tipsInfo.iconPath,tipsInfo.itemType);
            SetBotInfo(tipsInfo);
            SetImgHead(tipsInfo);
        }
        
        private void SetItemIcon(string url, int itemType)
        {
            CommonUIUtils.SetIcon(svgaObj, iconObj, url, false);
        }


        private void SetBotInfo(ItemTipsInfo tipsInfo)
        {
            // Only item type 15 gets the suit button. The button's value is set to itemId only
            // when the button is shown.
            bool showSuit = tipsInfo.itemType == 15;
            btnSuit.gameObject.SetActive(showSuit);
            bool showPlaySvga = tipsInfo.propType == "car";// "car" 是大脚怪物类型
            showPlaySvga = false;
            btnPlay.gameObject.SetActive(showPlaySvga);
            if (showSuit)
            {
                btnSuit.value = tipsInfo.itemId;
            }
            if (showPlaySvga)
            {
                btnPlay.value = tipsInfo.itemId;
            }
            // The bottom row is visible only when at least one of its two buttons is.
            botBtns.SetActive(showSuit|| showPlaySvga);
        }

        private void SetImgHead(ItemTipsInfo tipsInfo)
        {
            // When it matches, the mask is shown and the current user's own image is loaded into
            // it. Otherwise the mask is hidden.
            bool IsShowHead = tipsInfo.propType == "wheat";
            //头像框type -- wheat
            maskHead.SetActive(IsShowHead);
            if (IsShowHead)
            {
                HttpLoad.inst.LoadImage(Selrevio.Const.Store.userData.userImg, imgHead);
            }
        }
    }

    /// <summary>
    /// Data passed from DlgWKItemTips.Open into the dialog param and then on to InitUI.
    /// </summary>
    public class ItemTipsInfo
    {
        public int itemId; //  道具id
        public int itemType; // 道具大类型  SQL。t_item.type
        public string propType; // 道具类别 str  用于判断道具  SQL。t_item_attr.props_type
        public string iconPath;
        public string itemName;
        public string goodsType;// 道具小类型
        /// <summary>
        /// Kept as a string. The reward overload fills it from num.ToString(), and the string
        /// overload passes it through as given.
        /// </summary>
        public string itemNumber;
        public string itemDescription;
    }
}
