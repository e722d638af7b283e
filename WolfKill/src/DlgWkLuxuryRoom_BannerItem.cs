/*
 * One banner cell that shows two banners side by side. Each banner has an image loaded over HTTP,
 * a link stored on its button, and a title.
 */
using EnhancedUI.EnhancedScroller;
using GameCode.Scripts.Manager;
using UnityEngine;
using UnityEngine.UI;

public class DlgWkLuxuryRoom_BannerItem : EnhancedScrollerCellView
{
    public UIImage image1;
    public UIImage image2;
    public UIText txt1;
    public UIText txt2;

    /// <summary>
    /// Both arguments must be non-null; the controller passes a consecutive pair for each cell.
    /// </summary>
    public void SetData(LuxuryRoomBannerData data1,LuxuryRoomBannerData data2)
    {
        HttpLoad.inst.LoadImage(data1.imgUrl,image1);
        HttpLoad.inst.LoadImage(data2.imgUrl,image2);
        image1.gameObject.GetComponent<UIButton>().url = data1.linkUrl;
        image2.gameObject.GetComponent<UIButton>().url = data2.linkUrl;
        txt1.gameObject.GetComponent<UIText>().text = data1.title;
        txt2.gameObject.GetComponent<UIText>().text = data2.title;
    }
}
