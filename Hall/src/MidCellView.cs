using EnhancedUI.EnhancedScroller;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This is a simple example of a view that a cell may use.
/// It is a combination of UI elements.
/// </summary>
public class MidCellView : EnhancedScrollerCellView
{
    public UIImage image1;
    public UIImage image2;

    /// <summary>
    /// Each cell shows two banners side by side. Each image's button takes its url from that
    /// banner's value.
    /// </summary>
    public void SetData(BannerResponse data, BannerResponse data1)
    {
        GameCode.Scripts.Manager.HttpLoad.inst.LoadImage(data.pic, image1);
        GameCode.Scripts.Manager.HttpLoad.inst.LoadImage(data1.pic, image2);
        image1.gameObject.GetComponent<UIButton>().url = data.value;
        image2.gameObject.GetComponent<UIButton>().url = data1.value;
    }
}
