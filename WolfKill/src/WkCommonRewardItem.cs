/*
 * Displays one reward cell with an icon, count, optional background, tag and "got" marker, and
 * opens the item tips dialog on click. SetDataWithBg and SetData(WKCommonRewardData) store the
 * reward data and pass its icon and count to SetData(string, int). That method draws the icon
 * through CommonUIUtils.SetIcon into the svga and gif objects, sets the count and hides the got
 * marker. Calling SetData(string, int) directly does not replace the stored reward data, so a
 * click then opens whatever data was stored before. The remaining setters only adjust the look of
 * the number text, the background and the tag.
 */
using UnityEngine;
using UnityEngine.UI;
using WolfKill;
using LitJson;
using Sirenix;
using Sirenix.Utilities;
using GameCode.Scripts.Manager;

//使用此脚本的子物体了结构必须与WKTipGoodItem一致
public class WkCommonRewardItem : MonoBehaviour
{
    [SerializeField]
    private UIButton itemBtn;

    [SerializeField]
    private UIImage imgDi;
    [SerializeField]
    private GameObject icon_svga; //svga图
	[SerializeField]
    private GameObject icon_gif; //gif图
    [SerializeField]
    private UIText numText;

    private WKCommonRewardData itemData;
    [SerializeField]
    private GameObject imgGot;

    [SerializeField]
    private GameObject imgTag;

    private int num;

    private void Awake()
    {
        // The listener added here is removed in OnDestroy.
        itemBtn.onClick.AddListener(OnClick);
    }

    void OnDestroy()
    {
        itemBtn.onClick.RemoveAllListeners();
    }

    void OnClick()
    {
        // No dialog opens before reward data has been set, or when the data has no goodTypeName.
        if (itemData == null || itemData.goodTypeName == null)
            return;

        DlgWKItemTips.Open(itemData);
    }

    /// <summary>
    /// 设置Item显隐
    /// </summary>
    public void SetActive(bool isActive)
    {
        gameObject.SetActive(isActive);
    }

    /// <summary>
    /// 按钮使能
    /// </summary>
    public void SetBtnEnable(bool isEnable)
    {
        itemBtn.enabled = isEnable;
    }

    public void SetItemBtnValue(int id)
    {
        itemBtn.value = id;
    }

    public void SetDataWithBg(WKCommonRewardData rewardInfo, string imgDiUrl, bool useNativeSize = true)
    {
        SetImageDi(imgDiUrl);
        SetData(rewardInfo, useNativeSize);
    }

    public void SetData(WKCommonRewardData rewardInfo, bool useNativeSize = true)
    {
        itemData = rewardInfo;
        SetData(rewardInfo.icon, rewardInfo.num, useNativeSize);
    }

    public void SetData(string iconPath, int num, bool useNativeSize = true)
    {
        CommonUIUtils.SetIcon(icon_svga,icon_gif, iconPath, useNativeSize, 0, 0);

        SetNum(num);
        SetImgGotVisible(false);
    }

    private void SetImageDi(string bgPath)
    {
        if (imgDi == null)
            return;
        // A null or empty path leaves the current background as it is.
        if (string.IsNullOrEmpty(bgPath))
            return;
        HttpLoad.inst.LoadImage(bgPath, imgDi);
    }

    public void SetLocalImageDi(string bgName)
    {
        imgDi.SetSprite(bgName);

    }

    public void SetLoaclImgTag(string tagUrl = "")
    {
        // This can only show the tag; a missing tag object or an empty name leaves its current
        // visibility unchanged.
        if (imgTag == null || string.IsNullOrEmpty(tagUrl))
            return;
        imgTag.SetActive(true);
         imgTag.GetComponent<UIImage>().SetSprite(tagUrl);
    }

    public void SetNum(int num)
    {
        this.num = num;
        // Positive counts show as, for example, "x5"; zero or a negative count clears the text.
        if (num > 0)
        {
            numText.text = "x" + num.ToString();
        }
        else
        {
            numText.text = "";
        }
    }

    public void SetNumColor(Color color)
    {
        numText.color = color;
    }

    public void SetNumOutLineColor(Color color)
    {
        // The outline setters do nothing when the number text has no OutLineEx component.
        var s = numText.GetComponent<OutLineEx>();
        if (s != null)
        {
            s.effectColor = color;
        }
    }
    
    
    public void SetNumOutLineEffDistance(Vector2 effDis)
    {
        var s = numText.GetComponent<OutLineEx>();
        if (s != null)
        {
            s.effectDistance = effDis;
        }
    }

    public void SetNumFontSize(int sizeNum)
    {
        numText.fontSize = sizeNum;
    }

    public void SetImgGotVisible(bool bValue)
    {
        if (imgGot == null) return;
        imgGot.SetActive(bValue);
    }
}
