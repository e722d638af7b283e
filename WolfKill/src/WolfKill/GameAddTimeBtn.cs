/*
 * Shows the add-time button in one of two layouts, chosen from values in WolfKillAgoraMod.Inst. If
 * the cost type is 1 and time cards remain, it shows the card count. Otherwise it shows a cost
 * icon with a price. SetThemeImage restyles the background and all four labels from RoomMod.Inst.
 * The displayed values are read only when SetAddTimeInfo or the SetType methods run.
 */
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;
using WolfKill.Config;
using Object = UnityEngine.Object;

namespace WolfKill
{
    public class GameAddTimeBtn : MonoBehaviour
    {
        public GameObject addTimeObj;
        public UIButton addTimeBtn;
        public UIImage imgBtnDi;
        public GameObject addTimeType1;
        public UIText addTimeLabel1;
        public UIText addTimeTextNum1;
        
        public GameObject cardObj;
        public UIImage imgCard;
        
        public GameObject addTimeType2;
        public UIText addTimeLabel2;
        public UIText addTimeTextNum2;
        public UIImage imgCost;

        public void SetActive(bool isActive)
        {
            addTimeObj.SetActive(isActive);
        }

        public void SetThemeImage()
        {
            var roomMod = RoomMod.Inst;
            imgBtnDi.SetSprite(roomMod.GetSmallBtnImage());
            addTimeLabel1.color = roomMod.GetThemeBtnColor();
            addTimeLabel2.color = roomMod.GetThemeBtnColor();
            addTimeTextNum1.color = roomMod.GetThemeBtnColor();
            addTimeTextNum2.color = roomMod.GetThemeBtnColor();
        }

        public void SetAddTimeInfo()
        {
            // Cost type 1 with zero cards falls through to the price layout.
            if (WolfKillAgoraMod.Inst.CostType == 1 && WolfKillAgoraMod.Inst.TimeCardCount > 0)
            {
                SetType1Info();
                return;
            }
            SetType2Info();
        }

        public void SetType1Info()
        {
            addTimeType1.SetActive(true);
            addTimeType2.SetActive(false);

            var cardCount = WolfKillAgoraMod.Inst.TimeCardCount;
            // Counts above 99 are capped in the label: 150 shows "99+", while 7 shows "7".
            var numStr = cardCount > 99 ? "99+" : cardCount.ToString();
            addTimeTextNum1.SetText(numStr);
        }

        public void SetType2Info()
        {
            addTimeType1.SetActive(false);
            addTimeType2.SetActive(true);
            
            // Only cost types 2 and 5 change the icon; any other type keeps whatever sprite
            // imgCost already has.
            if (WolfKillAgoraMod.Inst.CostType == 2)
            {
                imgCost.SetSprite(WkCommonMod.GetMoneyIconNameByType(eCostType.Diamond));
            }
            else if (WolfKillAgoraMod.Inst.CostType == 5)
            {
                imgCost.SetSprite("Price_Magic_wk");
            }
            
            // The price is shown for every cost type that reaches this layout, including type 1
            // when no cards remain.
            addTimeTextNum2.SetText(WolfKillAgoraMod.Inst.CostNum.ToString());
        }
    }
}
