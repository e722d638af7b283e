/*
 * Renders one month-card package from WKShopBaseData. It fills the background, title, box icon and
 * effects, discount, and two reward lists: goods granted at once and goods granted daily. Image
 * URLs come from formatting WKShopMod.kShopResUrl with the data's file names. When packageLimitNum
 * is positive, SetLimitStr writes the day text, the status-dependent price text and the buy
 * button's value. The day text is computed once per SetData; no timer runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace WolfKill;

public class WKShopMonthCardCell : MonoBehaviour
{
    [SerializeField]
    private UIImage imgDi;

    [SerializeField]
    private UIImage imgBox;

    [SerializeField]
    private GameObject effBoxDown;

    [SerializeField]
    private GameObject effBoxUp;

    [SerializeField]
    private UIText txtSale;

    [SerializeField]
    private UIText txtTitle;

    [SerializeField]
    private UIImage imgTime;

    [SerializeField]
    private GameObject imgClock;

    [SerializeField]
    private UIText txtTime;

    [SerializeField]
    private GameObject panelReward1;

    [SerializeField]
    private UIText txtReward1;

    [SerializeField]
    private WKUIList rewardList1;

    [SerializeField]
    private GameObject panelReward2;

    [SerializeField]
    private UIText txtReward2;

    [SerializeField]
    private WKUIList rewardList2;

    [SerializeField]
    private UIButton btnBuy;

    [SerializeField]
    private UIText txtPrice;

    private List<WKCommonRewardData> rewards = new List<WKCommonRewardData>();

    private List<WKCommonRewardData> dailyRewards = new List<WKCommonRewardData>();

    private int cellIdx;

    private string imgDiUrl;

    private string imgPreUrl => WKShopMod.kShopResUrl;

    public void SetData(int idx, WKShopBaseData data)
    {
        cellIdx = idx;
        // Fixed labels for the two reward panels.
        txtReward1.SetText("立即获得");
        txtReward2.SetText("每日获得");
        string url = string.Format(imgPreUrl, data.packageBg);
        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(url, imgDi);
        txtTitle.SetText(data.packageName);
        SetImgBoxInfo(data);
        // txtPrice and btnBuy.value are written only inside SetLimitStr, so they update only for
        // packages with a positive packageLimitNum.
        bool flag = data.packageLimitNum > 0;
        ((Component)imgTime).gameObject.SetActive(flag);
        if (flag)
        {
            string url2 = string.Format(imgPreUrl, data.packageSubBg);
            GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(url2, imgTime);
            // The clock is always shown with the limit strip here.
            imgClock.SetActive(value: true);
            SetLimitStr(data);
            CommonUIUtils.ForceRebuildLayout(((Component)imgTime).gameObject);
        }
        txtSale.SetText($"{data.packageDiscount}%");
        imgDiUrl = string.Format(imgPreUrl, data.packageItemBg);
        rewards = data.goods;
        // Each list builds its count of items through its own callback, which indexes the list
        // assigned just before.
        rewardList1.CreateStatic(SetOneRewardItem, rewards.Count);
        dailyRewards = data.dailyGoods;
        rewardList2.CreateStatic(SetOneDailyRewardItem, dailyRewards.Count);
    }

    private void SetImgBoxInfo(WKShopBaseData data)
    {
        // Without a box icon, the box and both effects are hidden.
        if (string.IsNullOrEmpty(data.packageBgIcon))
        {
            effBoxDown.SetActive(value: false);
            effBoxUp.SetActive(value: false);
            ((Component)imgBox).gameObject.SetActive(value: false);
            return;
        }
        ((Component)imgBox).gameObject.SetActive(value: true);
        string url = string.Format(imgPreUrl, data.packageBgIcon);
        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(url, imgBox);
        bool flag = data.packageAeTypeNum > 0;
        effBoxDown.SetActive(flag);
        effBoxUp.SetActive(flag);
        if (flag)
        {
            IxsaRa.Singleton<WKShopMod>.Inst.AddOneEffect(effBoxDown, effBoxUp, data.packageAeTypeNum);
        }
    }

    public void SetLimitStr(WKShopBaseData data)
    {
        string strLimit = string.Empty;
        // packageSubTitle in minutes divided by 1440 gives whole days. For example, 4000 gives 2,
        // 900 gives 0 and shows <1天, and 0 leaves the text empty.
        int num = data.packageSubTitle / 1440;
        // Status 0 shows the price and the validity period. Status 1 shows 领取, any other status
        // shows 续费, and both show the remaining days.
        if (data.status == 0)
        {
            txtPrice.SetText($"{data.packagePrice}元");
            if (num > 0)
            {
                strLimit = $"有效期{num}天";
            }
            else if (data.packageSubTitle > 0)
            {
                strLimit = "<1天";
            }
        }
        else
        {
            txtPrice.SetText((data.status != 1) ? "续费" : "领取");
            if (num > 0)
            {
                strLimit = $"剩余{num}天";
            }
            else if (data.packageSubTitle > 0)
            {
                strLimit = "<1天";
            }
        }
        // Packs status and index into one value, e.g. status 2 with cellIdx 3 gives 20003. They
        // can be split by /10000 and %10000 while cellIdx stays below 10000.
        btnBuy.value = data.status * 10000 + cellIdx;
        txtTime.SetText(strLimit);
    }

    private void SetOneRewardItem(int idx, GameObject obj)
    {
        WkCommonRewardItem component = obj.GetComponent<WkCommonRewardItem>();
        component.SetDataWithBg(rewards[idx], imgDiUrl);
        component.SetNumColor(new Color(1f, 1f, 1f, 1f));
        component.SetNumOutLineColor(new Color(0f, 0f, 0f, 0.5f));
        component.SetNumOutLineEffDistance(new Vector2(2f, -2f));
    }

    private void SetOneDailyRewardItem(int idx, GameObject obj)
    {
        WkCommonRewardItem component = obj.GetComponent<WkCommonRewardItem>();
        // Same item styling as SetOneRewardItem, reading from dailyRewards.
        component.SetDataWithBg(dailyRewards[idx], imgDiUrl);
        component.SetNumColor(new Color(1f, 1f, 1f, 1f));
        component.SetNumOutLineColor(new Color(0f, 0f, 0f, 0.5f));
        component.SetNumOutLineEffDistance(new Vector2(2f, -2f));
    }
}
