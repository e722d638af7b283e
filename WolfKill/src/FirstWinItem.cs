/*
 * Shows one first-win reward: it loads the icon and its background through GifTextureContent,
 * ignoring the callbacks, and writes num tinted with the given color after stripping '#'.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FirstWinItem : MonoBehaviour
{
    public UIText numText;
    public UIImage icon;
    public UIImage iconBg;
    public UIButton itemBtn;

    public void SetData(string url, int num, string color, string itemBg, bool isReward = false)
    {
        icon.GetComponent<GifTextureContent>().LoadGif(url, (value) => { });
        numText.text = CommonUIUtils.SetColor(num.ToString(), color.Replace("#",""));
        iconBg.GetComponent<GifTextureContent>().LoadGif(itemBg, (value) => { });
    }
}
