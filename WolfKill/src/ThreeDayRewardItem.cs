/*
 * Shows one reward of a three-day package: an animated icon, a count, and a marker that is visible
 * when yilingqu is true.
 */
using System;
using Selrevio;
using UnityEngine;

public class ThreeDayRewardItem : MonoBehaviour
{
    public GameObject icon_svga;

    public GameObject icon_gif;

    public GameObject imgGot;

    public UIText numText;

	public UIButton itemBtn;

    public void SetData(ThreeDayPackageHomeGoodsSet rewardInfo, bool yilingqu)
    {
        // Only icons ending in ".svga" and not containing "spine" go to the SVGA player; every
        // other icon loads as a GIF into icon_gif.
        if (rewardInfo.icon.EndsWith(".svga") && !rewardInfo.icon.Contains("spine"))
        {
            this.icon_svga.SetActive(true);
            this.icon_gif.SetActive(false);
            this.icon_svga.GetComponent<SvgaComponent>().PlaySvga(rewardInfo.icon, null, 0, null);
        }
        else
        {
            this.icon_svga.SetActive(false);
            this.icon_gif.SetActive(true);
            GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(rewardInfo.icon, this.icon_gif.GetComponent<UIImage>(), null, false);
        }
        this.numText.text = rewardInfo.num.ToString();
        this.imgGot.SetActive(yilingqu);
    }
}
