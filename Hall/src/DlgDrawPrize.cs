/*
 * Runs the lottery dialog. On show it adds handlers for named events on the shared event manager
 * and requests the prize pool. Each HTTP reply is re-dispatched as an event, so it is handled by
 * the matching handler. A draw first checks for a loaded pool and enough diamonds, then sets
 * drawPrizeing and starts the idle animation. The reply either starts the reveal at the most
 * valuable reward's slot, or stops the animation and shows the error. OnHide removes every handler
 * that OnShow adds, so the two lists must stay paired.
 */
using System;
using System.Collections;
using Common.Config;
using DG.Tweening;
using GameCode.Scripts.Manager;
using LitJson;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class DlgDrawPrize : DlgBase
{
    /// <summary>
    /// Single shared instance through which other code opens and queries the dialog.
    /// </summary>
    public static DlgDrawPrize _ins = new DlgDrawPrize();

    private DrawPrizeUI ui;
    /// <summary>
    /// Prize pool from the last successful data reply. It is null until then, and also after a
    /// reply with a nonzero code, which makes the next draw click re-request the pool instead of
    /// drawing.
    /// </summary>
    private DrawPrizeSC.Data data;
    /// <summary>
    /// True while a draw is in progress; clicks on either draw button are refused with a tip while
    /// it is set. This class clears it only on a failed reply or in OnShow.
    /// </summary>
    public bool drawPrizeing = false;
    public float maxLuckyVal
    {
        get
        {
            // Falls back to 1 so callers get a value before the pool has loaded.
            if (data == null) return 1.0f;
            return data.maxLuckyVal;
        }
    }

    // 获取抽奖数据
    private void GetDrawPrizeData()
    {
        var url = LE_COMMON_API.drawPrizeData;
        Debugger.Log("GetDrawPrizeData cs\r\n" + url);
        // The callback only re-dispatches the raw reply as an event; the parsing happens in
        // OnDrawPrizeData, which OnShow registers.
        Selrevio.HttpRequestUtil.AsyncGet(url, string.Empty, str => {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("GetDrawPrizeData", str);
        });
    }

    private void OnDrawPrizeData(object o)
    {
        var str = (string)o;
        // A network error returns before data is touched, so any previously loaded pool is kept.
        if (DlgAvatar.CheckNetError(str))
        {
            return;
        }
        var json = DrawPrizeSC.FromJson(str);
        Debugger.Log("GetData sc\r\n" + str);
        // Cleared first so a reply with a nonzero code leaves no stale pool behind.
        data = null;
        if (json.code == 0)
        {
            data = json.data;
            ui.SetData(json.data);
        }
        else
        {
            DlgTips._ins.Open(null, null, json.message);
        }
    }
    // 打开充值
    private void GoToShop()
    {
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OpenRechargeInOtherPackage");
    }
    // 开始抽奖
    private void DoDrawPrize(bool isOne)
    {
        if (data == null)
        {
            // With no pool loaded, the click only re-requests it, and the player must click again
            // to draw.
            GetDrawPrizeData();
            return;
        }
        // A single draw costs price and a ten draw costs priceTen. If the balance is short, a
        // localized tip is shown and recharge opened without sending any request.
        var needDiamondNum = isOne ? data.price : data.priceTen;
        if (DlgAvatar._ins.playerDiamond < needDiamondNum)
        {
            DlgTips._ins.Open(null, null, DlgAvatar.GetConfLocalize(10020098));
            GoToShop();
            return;
        }
        // The draw type goes into the URL as 1 for a single draw and 2 for ten.
        var url = string.Format(LE_COMMON_API.doDrawPrize, isOne?1:2);
        Debugger.Log("DoDrawPrize cs\r\n" + url);
        // Set before sending so repeated clicks during the request are refused.
        drawPrizeing = true;
        ui.IdleAnim();
        Selrevio.HttpRequestUtil.AsyncGet(url, string.Empty, str => {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("DoDrawPrize", str);
        });
    }

    private void OnDoDrawPrize(object o)
    {
        var str = (string)o;
        if (DlgAvatar.CheckNetError(str))
        {
            // Cleared on a network error so the player can try again.
            drawPrizeing = false;
            return;
        }
        var json = DoDrawPrizeSC.FromJson(str);
        Debugger.Log("DoDrawPrize sc\r\n" + str);
        if (json.code == 0)
        {
            // 刷新金币
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_ShopBuyCoinSuccess");
            // drawPrizeing is left set here while the reveal animation runs.
            ui.StartAnim(GetAnimIndex(json.data.rewardsItems),json.data);
        }
        else
        {
            ui.StopIdleAnim();
            drawPrizeing = false;
            DlgTips._ins.Open(null, null, json.message);
            // Code -2 also opens recharge after the message is shown.
            if (json.code == -2)
            {
                Debugger.LogError("跳转充钻石");
                GoToShop();
            }
        }
    }


    private void OnBoom(object o)
    {
        ui.boomObj.SetActive(true);
    }


    private void OnXingYunZhi_start(object o)
    {
        ui.xingYunZhiObj.SetActive(true);
        // The luck fade runs as a coroutine on the UI manager.
        UIManager.instance.StartCoroutine(OnLuckEvent());
    }

    private void OnTEXT_start(object o)
    {
        ui.titleFx.SetActive(true);
    }

    private void OnKa_start(object o)
    {
        UIManager.instance.StartCoroutine(ui.ShowPrizeItem());
        ui.PlayBtnAnim();
    }

    private void OnAnniu_one_start(object o)
    {
        ui.btnOne.SetActive(true);
        ui.btnTen.SetActive(true);
    }

    private void OnWuPing(object o)
    {
        UIManager.instance.StartCoroutine(ui.ShowPrizeResultItem());
    }

    private void OnAnNiu(object o)
    {
        ui.ShowPrizeResultConfirmBtn(true);
    }

    private IEnumerator OnLuckEvent(object o = null)
    {
        // Waits 0.1 s, then fades the luck title and number from transparent to opaque over 0.3 s.
        yield return new WaitForSeconds(0.1f);
        var time = 0.3f;
        ui.luckTitle.color = new Color(1, 1, 1, 0);
        ui.luckTitle.DOColor(new Color(1, 1, 1, 1), time);
        ui.luckNum.color = new Color(1, 1, 1, 0);
        ui.luckNum.DOColor(new Color(1, 1, 1, 1), time);
    }

    // 获取展示item的序号
    // 规则：选择价格最高的道具，展示该道具
    private int GetAnimIndex(System.Collections.Generic.List<DoDrawPrizeSC.PackData> rewardsItems)
    {
        // Picks the reward with the highest price, keeping the first one on ties, and turns its
        // one-based positionID into a slot index clamped to 0..11. A null or empty list gives 0.
        // Example: price 5 at position 3 and price 9 at position 8 give 8 - 1 = 7.
        if (rewardsItems == null || rewardsItems.Count < 1)
        {
            return 0;
        }
        int minIndex = -1;
        float maxPrice = float.MinValue;

        // 找到最贵的奖励，获得它的索引
        foreach(var r in rewardsItems)
        {
            if (r.price > maxPrice)
            {
                maxPrice = r.price;
                minIndex = r.positionID;
            }
        }

        // A positionID of 0, or minIndex left at -1, clamps to slot 0.
        return Math.Clamp(minIndex - 1, 0, 11);
    }

    private void OnInfoClick(int a, object b)
    {
        // Button 1 calls SetMode(false), the reverse of button -2.
        ui.SetMode(false);
    }

    private void OnOneClick(int a, object b)
    {
        if (!drawPrizeing)
        {
            DoDrawPrize(true);
        }
        else
        {
            DlgTips._ins.Open(null, null, DlgAvatar.GetConfLocalize(10020095));
        }
    }

    private void OnTenClick(int a, object b)
    {
        if (!drawPrizeing)
        {
            DoDrawPrize(false);
        }
        else
        {
            DlgTips._ins.Open(null, null, DlgAvatar.GetConfLocalize(10020095));
        }
    }

    private void OnItemClick(int a, object b)
    {
        // b carries the clicked slot index, so data must be loaded and the index must fall inside
        // cfgLotteryRewardsList.
        var index = Convert.ToInt32(b);
        ui.OpenItemInfo(data.cfgLotteryRewardsList[index]);
    }
    private void OnItemTryClick(int a, object b)
    {
        Debug.LogError("试穿");
    }
    private void OnItemCloseClick(int a, object b)
    {
        ui.CloseItemInfo();
        Debug.LogError("关闭物品");
    }
    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgDrawPrize", closeF, trs, "");
    }

    public override void OnInit(GameObject Go)
    {
        ui = Go.GetComponent<DrawPrizeUI>();
        // Menu buttons are keyed by id. The money bar types go to the money bar's add handlers, -1
        // closes, -2 and 1 switch SetMode, 2 and 3 draw once or ten times, 8 closes item info and
        // 9 closes the prize result.
        SetEvent((int)WareHouseType.Menu, (int)AvatarMoneyBar.ClickType.Diamond, AvatarMoneyBar.OnAddDiamondClick);        //增加钻石（特权礼包）
        SetEvent((int)WareHouseType.Menu, (int)AvatarMoneyBar.ClickType.XiuCoin, AvatarMoneyBar.OnAddXiuCoinClick);          //增加星币（拍拍币卡券礼包）
        SetEvent((int)WareHouseType.Menu, (int)AvatarMoneyBar.ClickType.Coin, AvatarMoneyBar.OnAddCoinClick);              //增加金币（炫舞商城金币）
        SetEvent((int)WareHouseType.Menu, -1, (int a, object b) => {
            this.Close();
        });
        SetEvent((int)WareHouseType.Menu, -2, (int a, object b) =>
        {
            ui.SetMode(true);
        });

        SetEvent((int)WareHouseType.Menu, 1, OnInfoClick);                
        SetEvent((int)WareHouseType.Menu, 2, OnOneClick);                
        SetEvent((int)WareHouseType.Menu, 3, OnTenClick);
        SetEvent((int)WareHouseType.Menu, 7, OnItemTryClick);
        SetEvent((int)WareHouseType.Menu, 8, OnItemCloseClick);
        SetEvent((int)WareHouseType.Menu, 9, (int a, object b) =>
        {
            ui.ClosePrizeResult();
        });
    }

    public override void OnShow()
    {
        base.OnShow();
        DaDianSystem.DaDian(new Godbrary.Roompage(), "selrevio_draw", "selrevio_draw", "");
        // Reset on each show so a draw left in progress when hidden does not block new draws.
        drawPrizeing = false;
        LE_Single<LE_Event_Mgr>.Get().AddEvent("GetDrawPrizeData", OnDrawPrizeData);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("DoDrawPrize", OnDoDrawPrize);
        //开始动画事件
        LE_Single<LE_Event_Mgr>.Get().AddEvent("boom", OnBoom);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("xingyunzhi_start", OnXingYunZhi_start);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("TEXT_start", OnTEXT_start);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("ka_start", OnKa_start);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("anniu_one_start", OnAnniu_one_start);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("wuping", OnWuPing);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("anniu", OnAnNiu);

        // Requested after the handlers are added so the reply has a listener.
        GetDrawPrizeData();

    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        // Must mirror OnShow exactly; a missed removal would leave that handler attached after
        // hiding.
        LE_Single<LE_Event_Mgr>.Get().DelEvent("GetDrawPrizeData", OnDrawPrizeData);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("DoDrawPrize", OnDoDrawPrize);
        //开始动画事件
        LE_Single<LE_Event_Mgr>.Get().DelEvent("boom", OnBoom);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("xingyunzhi_start", OnXingYunZhi_start);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("TEXT_start", OnTEXT_start);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("ka_start", OnKa_start);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("anniu_one_start", OnAnniu_one_start);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("wuping", OnWuPing);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("anniu", OnAnNiu);

    }

    public override void Clear()
    {
        base.Clear();
    }
}
