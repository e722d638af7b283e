/*
 * Displays one offered role in the picking formation. SetViewByData shows the role's image from
 * ConfTableRoleBase and a cost icon and price chosen by the entry's Type, then binds the button. A
 * click sends SelectRoleReq for that role through TableBoardMod, but only once DlgWkChooseRole
 * allows clicks, and only once per binding.
 */
using UnityEngine;
using UnityEngine.UI;
using IxsaRa;
using WolfKill.Config;
using WolfKill;

namespace WolfKill
{
    public class WkChooseRoleRoleItem : MonoBehaviour
    {
        public UIText CostText;
        public UIImage RoleImage;
        public UIImage CostIcon;
        public UIButton ClickBtn;
        /// <summary>
        /// Role id sent on click. SetViewByData sets it.
        /// </summary>
        private int _thisId;
        /// <summary>
        /// Set by the first accepted click and reset only by SetViewByData.
        /// </summary>
        private bool _ifClick = false;

        public void SetViewByData(SCSelectRoleInfo id)
        {
            _ifClick = false;
            _thisId = id.RoleID;
            SetViewById(id);
            // Existing listeners are removed before OnClickItem is added, so rebinding a reused
            // item leaves one handler.
            ClickBtn.RemoveListener();
            ClickBtn.onClick.AddListener(OnClickItem);
        }

        private void SetViewById(SCSelectRoleInfo id)
        {
            ConfTableRoleBase conf = ConfTableRoleBase.Get(id.RoleID);

            RoleImage.SetSprite(conf.roleImage);
            // The cost widgets are reset to visible with white text first, because items can be
            // rebound with a different Type.
            CostIcon.gameObject.SetActive(true);
            CostText.gameObject.SetActive(true);
            CostText.color = Color.white;

            // Types 1, 3 and 4 use the diamond icon, 2 uses gold, 5 and 99 have their own icons,
            // and 0 hides the cost. Any other Type keeps the previous sprite and price text.
            if (id.Type == 1)
            {
                CostIcon.SetSprite("WkChooseRoleDiamond");
                CostText.text = id.Price.ToString();
            }
            else if (id.Type == 2)
            {
                CostIcon.SetSprite("WkChooseRoleGold");
                CostText.text = id.Price.ToString();
            }
            else if (id.Type == 3)//discount diamond
            {
                CostIcon.SetSprite("WkChooseRoleDiamond");
                CostText.text = id.Price.ToString();
            }
            else if (id.Type == 4)//discountFree diamond
            {
                CostIcon.SetSprite("WkChooseRoleDiamond");
                CostText.text = id.Price.ToString();
            }
            else if (id.Type == 5)//魔法石
            {
                CostIcon.SetSprite("Price_Magic_wk");
                CostText.text = id.Price.ToString();
            }
            else if (id.Type == 99)//1全神贯注卡
            {
                CostIcon.SetSprite("chooseRoleCard");
                CostText.text = id.Price.ToString();
            }
            else if (id.Type == 0)//免费
            {
                CostIcon.gameObject.SetActive(false);
                CostText.gameObject.SetActive(false);
            }
        }

        private void OnClickItem()
        {
            // Clicks are ignored during the dialog's 0.5 s start delay and after this item has
            // already sent a request.
            if(!DlgWkChooseRole._ins.canClick || _ifClick)
            {
                return;
            }
            _ifClick = true;
            IxsaRa.Singleton<TableBoardMod>.Inst.SelectRoleReq(_thisId);
        }

        void OnDestroy()
        {
            StopAllCoroutines();
        }
    }
}
