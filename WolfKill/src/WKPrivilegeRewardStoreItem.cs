/*
 * Shows one warehouse reward with icon, name, day badge, stock count, detail button and dispatch
 * button; SetDataByResponse derives these values from LuxuryRoomSaijiWarehouseItemData and hands
 * them to SetData.
 */
using UnityEngine;
using WolfKill;

public class WKPrivilegeRewardStoreItem : MonoBehaviour
{
    public GameObject Icon_svga;
    public GameObject Icon_gif;
    public UIText TextName;
    public UIText TextRest;
    public GameObject BtnDetailGo;
    public GameObject DayGo;
    public UIText TextDay;
    public GameObject BtnDispatchGo;

    public void SetDataByResponse(int btnValue, LuxuryRoomSaijiWarehouseItemData itemData, bool showDispatch)
    {
        bool hasDetail = false;
        string url = string.Empty;
        // Without awardInfo the icon URL stays empty and no detail button is shown.
        if (itemData.awardInfo != null)
        {
            hasDetail = (itemData.awardInfo.spShow == 1) ? true : false;
            url = itemData.awardInfo.icon;
        }
        // The detail button's sn is set here because SetData only assigns the dispatch button's
        // value.
        BtnDetailGo.GetComponent<UIButton>().value = itemData.sn;
        SetData(btnValue, url, itemData.awardSimpleName, 1/*总是显示1天*/, hasDetail, itemData.num, showDispatch);
    }

    public void SetData(int btnValue, string url, string name, int day, bool hasDetail, int rest, bool canDispatch)
    {
        CommonUIUtils.SetIcon(Icon_svga, Icon_gif, url, true, 0f, 180f);

        TextName.text = name;

        DayGo.SetActive((day > 0));
        if (day > 0)
        {
            string strDay = string.Format("{0}天", day);
            TextDay.SetText(strDay);
        }

        BtnDetailGo.SetActive(hasDetail);

        string strRest = string.Format("库存：{0}", rest);
        TextRest.SetText(strRest);

        BtnDispatchGo.SetActive(canDispatch);
        // btnValue is stored on the dispatch button whether or not it is shown.
        BtnDispatchGo.GetComponent<UIButton>().value = btnValue;
    }
}
