/*
 * Shows one banner: loads its picture into image1 and stores its value as the url of that image's
 * UIButton.
 */
using EnhancedUI.EnhancedScroller;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.UI;


public class MidCellViewChangjian : EnhancedScrollerCellView
{
    public UIImage image1;


    public void SetData(BannerResponse data )
    {
        GameCode.Scripts.Manager.HttpLoad.inst.LoadImage(data.pic, image1);
        image1.gameObject.GetComponent<UIButton>().url = data.value;
    }
}
