/*
 * Shows one reward: CommonUIUtils.SetIcon chooses between the SVGA and GIF holders for the url,
 * and num is shown as passed.
 */
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;

public class daily_task_reward_Item : MonoBehaviour
{
    public GameObject icon_svga;
    public GameObject icon_gif;
    public UIText numText;

    public void SetData(string url, string num)
    {
        CommonUIUtils.SetIcon(icon_svga, icon_gif, url);
        numText.text = num;
    }
}
