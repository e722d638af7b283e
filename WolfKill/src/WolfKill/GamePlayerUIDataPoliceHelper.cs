/*
 * Extension methods on GamePlayerUIData that show or hide four icon objects and put three of them
 * on the left or right by flipping the sign of the anchored x position. SetCPoliceWaterBreak only
 * toggles the first child of JoinChoosePolice, and SetJoinPoliceIcon hides that child each time,
 * so it has to be called after SetJoinPoliceIcon for the child to stay visible.
 */
using UnityEngine;

namespace WolfKill
{
    public static class GamePlayerUIDataPoliceHelper
    {
        public static void SetJoinPoliceIcon(this GamePlayerUIData uiData, bool showJoinPolice, bool isLeft = true)
        {
            // The y position is copied from PolicePk, not from JoinChoosePolice, so the join icon
            // lines up vertically with the PK icon.
            var anchordPos = uiData.PolicePk.GetComponent<RectTransform>().anchoredPosition;
            anchordPos.x = isLeft ? 65 : -65;
            uiData.JoinChoosePolice.GetComponent<RectTransform>().anchoredPosition = anchordPos;
            uiData.JoinChoosePolice.SetActive(showJoinPolice);
            uiData.JoinChoosePolice.transform.GetChild(0).gameObject.SetActive(false);
        }
        
        public static void SetPoliceIcon(this GamePlayerUIData uiData, bool showJoinPolice, bool isLeft = true)
        {
            var anchordPos = uiData.PoliceIcon.GetComponent<RectTransform>().anchoredPosition;
            anchordPos.x = isLeft ? 65 : -65;
            uiData.PoliceIcon.GetComponent<RectTransform>().anchoredPosition = anchordPos;
            uiData.PoliceIcon.SetActive(showJoinPolice);
        }
        
        public static void SetPolicePk(this GamePlayerUIData uiData, bool showJoinPolice, bool isLeft = true)
        {
            var anchordPos = uiData.PolicePk.GetComponent<RectTransform>().anchoredPosition;
            anchordPos.x = isLeft ? 100 : -100;
            uiData.PolicePk.GetComponent<RectTransform>().anchoredPosition = anchordPos;
            uiData.PolicePk.SetActive(showJoinPolice);
            
        }
        
        public static void SetCPoliceWaterBreak(this GamePlayerUIData uiData, bool show)
        {
            uiData.JoinChoosePolice.transform.GetChild(0).gameObject.SetActive(show);
        }
        
    }
}
