/*
 * Renders one shop package from WKShopBaseData. Every image URL is built by formatting
 * WKShopMod.kShopResUrl with a file name from the data. SetData fills the background, tag, box
 * icon and effects, title, discount, reward list and price, and stores the cell index on the buy
 * button. Packages with a purchase limit show a strip. Limit type 4 shows a minute countdown
 * refreshed by a 60-second timer, and other types show the limit count. The timer is removed on
 * every rebind and in OnDisable.
 */
using System;
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using UnityEngine;
namespace WolfKill;

public class WKShopLiBaoCell : MonoBehaviour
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
    private UIImage imgTag;

    [SerializeField]
    private UIImage imgSale;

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
    private WKUIList rewardList;

    [SerializeField]
    private UIButton btnBuy;

    [SerializeField]
    private UIText txtPrice;

    private List<WKCommonRewardData> rewards = new List<WKCommonRewardData>();

    private int cellIdx;

    /// <summary>
    /// Remaining time in minutes. GetRemainTime formats it and decrements it by one per tick.
    /// </summary>
    private int remainTime;

    private string imgDiUrl;

    private GmTimer timerLimit;

    private string imgPreUrl => WKShopMod.kShopResUrl;

    public void SetData(int idx, WKShopBaseData data)
    {
        cellIdx = idx;
        // Removes any previous package's countdown first, so a rebound cell never keeps an old
        // timer.
        RemoveBaoMingTimer();
        string url = string.Format(imgPreUrl, data.packageBg);
        HttpLoad.inst.LoadGif(url, imgDi);
        string url2 = string.Format(imgPreUrl, data.packageMarkBg);
        HttpLoad.inst.LoadGif(url2, imgTag);
        SetImgBoxInfo(data);
        txtTitle.SetText(data.packageName);
        // The limit strip appears only when packageLimitNum is positive.
        bool flag = data.packageLimitNum > 0;
        ((Component)imgTime).gameObject.SetActive(flag);
        if (flag)
        {
            SetLimitInfo(data);
        }
        txtSale.SetText($"{data.packageDiscount}%");
        imgDiUrl = string.Format(imgPreUrl, data.packageItemBg);
        rewards = data.goods;
        // Builds rewards.Count items through SetOneRewardItem, which indexes rewards and uses
        // imgDiUrl. Both must be assigned before this call.
        rewardList.CreateStatic(SetOneRewardItem, rewards.Count);
        // The buy handler reads this value to know which cell's package to buy.
        btnBuy.value = idx;
        txtPrice.SetText($"{data.packagePrice}元");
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
        HttpLoad.inst.LoadGif(url, imgBox);
        // Both effect objects are shown only for a positive effect type, which is then passed to
        // WKShopMod.
        bool flag = data.packageAeTypeNum > 0;
        effBoxDown.SetActive(flag);
        effBoxUp.SetActive(flag);
        if (flag)
        {
            IxsaRa.Singleton<WKShopMod>.Inst.AddOneEffect(effBoxDown, effBoxUp, data.packageAeTypeNum);
        }
    }

    private void SetLimitInfo(WKShopBaseData data)
    {
        string url = string.Format(imgPreUrl, data.packageSubBg);
        HttpLoad.inst.LoadGif(url, imgTime);
        imgClock.SetActive(data.packageLimitType == 4);
        if (data.packageLimitType != 4)
        {
            txtTime.SetText($"限购次数{data.packageLimitNum}次");
        }
        else
        {
            RemoveBaoMingTimer();
            // packageSubTitle is used as a count of minutes for type 4.
            remainTime = data.packageSubTitle;
            // Paints the text once immediately, so it does not wait for the first 60-second tick.
            RefreshRemainTime();
            timerLimit = TimerManager.Instance.CreateTimer(TimerType.CLIENT, true, 60f, RefreshRemainTime);
        }
        // Rebuilds the strip's layout because the text width just changed.
        CommonUIUtils.ForceRebuildLayout(((Component)imgTime).gameObject);
    }

    private void RemoveBaoMingTimer()
    {
        if (timerLimit != null)
        {
            TimerManager.Instance.RemoveTimer(timerLimit);
            timerLimit = null;
        }
    }

    private void RefreshRemainTime()
    {
        string remainTime = GetRemainTime();
        txtTime.SetText(remainTime);
    }

    private string GetRemainTime()
    {
        // Zero or negative minutes shows the expired text instead of a time.
        if (remainTime <= 0)
        {
            return "已过期";
        }
        // Formats the value before decrementing. For example, 125 shows 2时5分 and leaves 124, 120
        // shows 2时, and 45 shows 45分.
        int num = remainTime / 60;
        int num2 = remainTime % 60;
        remainTime--;
        if (num == 0)
        {
            return $"{num2}分";
        }
        if (num2 == 0)
        {
            return $"{num}时";
        }
        return $"{num}时{num2}分";
    }

    private void SetOneRewardItem(int idx, GameObject obj)
    {
        WkCommonRewardItem component = obj.GetComponent<WkCommonRewardItem>();
        // Every item shares imgDiUrl as its background and gets a white number with a
        // half-transparent black outline offset by (2, -2).
        component.SetDataWithBg(rewards[idx], imgDiUrl);
        component.SetNumColor(new Color(1f, 1f, 1f, 1f));
        component.SetNumOutLineColor(new Color(0f, 0f, 0f, 0.5f));
        component.SetNumOutLineEffDistance(new Vector2(2f, -2f));
    }

    private void OnDisable()
    {
        // Stops the countdown while the cell is inactive.
        RemoveBaoMingTimer();
    }
}
