/*
 * Client-side shop module. Most methods follow one pattern: send an HTTP GET built by formatting
 * an LE_API_WolfKill template, deserialize the JSON reply, then broadcast the result through the
 * event manager for the shop dialogs, or show the server message as a toast. Coin requests check
 * an error field, while goods and reward requests check a code field. Month cards and gift packs
 * go through WKPayMod; when the purchase is for another user, the matching goods list is refetched
 * for that user. The shop red dot combines a new-day check, per-tab opened flags and a cached
 * month-card reward flag that only GetShopMonthCardRed refreshes.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Selrevio.Proto;
using IxsaRa;
using Selrevio;
using UnityEngine;
using WolfKill;
public class WKShopMod : ModuleBase<WKShopMod>
{
    /// <summary>
    /// Format template whose single placeholder {0} takes an image name.
    /// </summary>
    public static string kShopResUrl = "https://cdn.example/wolf-kill/wolf-gift-model-upload/2025-08-WKSHOPNEW/{0}.png";

    /// <summary>
    /// 金币购买列表
    /// </summary>
    public WKShopGetCoinListResponse ShopGetCoinListResponse = null;

    /// <summary>
    /// 延时卡是否有月卡奖励
    /// </summary>
    private bool hasMonthCardReward = false;

    #region 金币商店

    #region 按钮特效 文案
    /// <summary>
    /// Prefab names loaded by AddOneEffectObj. Each effect type has a Down and an Up layer.
    /// </summary>
    public readonly string kEffBoxNameUp = "shangdian_baoxiang1";
    public readonly string kEffBoxNameDown = "shangdian_baoxiang2";

    public readonly string kEffCatNameUp = "shangdian_zhaocaimao1";
    public readonly string kEffCatNameDown = "shangdian_zhaocaimao2";
    #endregion

    #endregion

    public override void Init()
    {
        base.Init();
    }
    public override void Clear()
    {
        base.Clear();
    }

    public void OpenShopView()
    {
        DlgWKShop._ins.Open();
    }

    #region 金币商店
    public void GetShopCoinList()
    {
        // On failure the recharge dialog opens and no refresh event fires, so any earlier list
        // stays in ShopGetCoinListResponse.
        HttpRequestUtil.AsyncGet(LE_API_WolfKill.WKShopCoinList, "", (string json) =>
        { 
            var root = JsonConvert.DeserializeObject<RootMessageResponse>(json);
            if (root.error == 0)
            {
                // root.data is turned back into text and parsed a second time as the typed
                // response.
                ShopGetCoinListResponse = JsonConvert.DeserializeObject<WKShopGetCoinListResponse>(root.data.ToString());
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("WKShopRefreshCoinList");
            }
            else
            {
                DlgWKIosRecharge._ins.Open();
                return;
            }
        });
    }

    /// <summary>
    /// 购买金币
    /// </summary>
    public void ShopBuyCoins(int money, int price)
    {
        // money and price fill the template's first and second placeholders, in that order.
        HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.WKShopBuyCoins, money, price), "", (string json) =>
        {
            var root = JsonConvert.DeserializeObject<RootMessageResponse>(json);
            if (root.error == 0)
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("WKShopBuyCoinSuccess");
                // MoneyUpdate follows the success event so balance displays refresh.
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MoneyUpdate");
            }
            else
            {
                // Unlike the coin-list failure, this opens the dialog with a third argument of 1.
                DlgWKIosRecharge._ins.Open(null, null, 1);
            }
        });
    }
    #endregion

    #region 商品列表
    public void GetShopGoodList(int sType, int uid = 0)
    {
        // The caller's own uid is sent as 0; for example, if the current user is 1001, passing
        // 1001 becomes 0, while 2002 is sent unchanged.
        if (uid == Selrevio.Const.Store.userData.uid)
        {
            uid = 0;
        }
        HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.GetShopGoods, sType,uid), "", (string json) =>
        { //getShopGoods
            var res = JsonConvert.DeserializeObject<WKShopRootResponse>(json);
            if (res.code == 0)
            {
                // sType selects both the event and the field: 0 and 1 send tableShopBases, and 2
                // sends tableShopItems. If res.data is null, the payload is null.
                if (sType == 0)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("GetShopGoodsList_RefreshLiBao", res.data?.tableShopBases);
                }
                else if (sType == 1)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("GetShopGoodsList_RefreshYueKa", res.data?.tableShopBases);
                }
                else if (sType == 2)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("GetShopGoodsList_RefreshItem", res.data?.tableShopItems);
                }
                else
                {
                    Debugger.LogError("===========sType类型错误==============");
                }
            }
            else
            {
                CommonUIUtils.ShowToast(res.message);
            }
        });
    }
    #endregion

    #region 道具商品
    /// <summary>
    /// sn为0代表正常购买，subSn从列表中抽取
    /// </summary>
    public void BuyShopItem(int sn)
    {
        // The loading mask is hidden first thing in the callback, before the response is parsed.
        CommonUIUtils.ShowLoading(15f, 10180006);
        HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.ShopBuyItem,sn), "", (string json) =>
        {
            CommonUIUtils.HideLoading();
            var res = JsonConvert.DeserializeObject<WKShopBuyItemRoot>(json);
            if (res.code == 0)
            {
                // A success reply with no data shows nothing and fires no event.
                if (res.data != null)
                {
                    var param =  new WKCommonRewardParam
                    {
                        title = WkStrHelper.GetSafeStr(10190268),
                        rewardList = res.data.goods
                    };
                    DlgWkCommonReward._ins.Open(null, null, param);
                    // The reward dialog opens first, then listeners receive the whole data object.
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ShopBuyItemSucc_Refresh", res.data);
                }
            }
            else
            {
                CommonUIUtils.ShowToast(res.message);
            }
        });
    }
    #endregion

    #region 月卡
    public void ShopBuyMonthCard(int idx, int goodsId, bool renew, int toUserId = 0)
    {
        // Pay takes the goods id as a string, a success callback and the recipient id.
        WKPayMod.Inst.Pay(goodsId.ToString(), () =>
        {
            // Self versus gift is decided by comparing toUserId with the current user's id, so a
            // self-purchase must pass the caller's own id; any other value takes the gift branch.
            if (toUserId == WolfKillGame.Instance.GetUserID())
            {
                if (renew)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ShopRenewMonthCardSucc", idx);
                }
                else
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ShopBuyMonthCardSucc", idx);
                }
            }
            else
            {
                // Refetches month cards (sType 1) for the recipient; GetShopGoodList turns the
                // caller's own id into 0.
                GetShopGoodList(1, toUserId);
                CommonUIUtils.ShowToast("赠送成功");
            }
        }, toUserId);
    }
    #endregion

    #region 礼包
    public void ShopBuyLibao(int idx, int goodsId, int toUserId = 0)
    {
        WKPayMod.Inst.Pay(goodsId.ToString(), () =>
        {
            if (toUserId == WolfKillGame.Instance.GetUserID())
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ShopBuyLibaoSucc", idx);
            }
            else
            {
                // Same as the month-card gift branch but refetches gift packs (sType 0).
                GetShopGoodList(0, toUserId);
                CommonUIUtils.ShowToast("赠送成功");
            }
        }, toUserId);
    }
    #endregion

    #region 购买展示
    public void GetMonthCardReward(int idx, int sn)
    {
        CommonUIUtils.ShowLoading(15f, 10180006);
        HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.GetMonthCardReward, sn), "", (string json) =>
        {
            CommonUIUtils.HideLoading();
            var res = JsonConvert.DeserializeObject<WKCommonRewardResponse>(json);
            if (res.code == 0)
            {
                if (res.data != null)
                {
                    var param = new WKCommonRewardParam
                    {
                        title = WkStrHelper.GetSafeStr(10190268),
                        rewardList = res.data
                    };
                    DlgWkCommonReward._ins.Open(null, null, param);
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ShopGetMonthCardRewardSucc", idx);
                    // Re-queries the reward state so hasMonthCardReward and the red dot update
                    // after a claim.
                    GetShopMonthCardRed();
                }
            }
            else
            {
                CommonUIUtils.ShowToast(res.message);
            }
        });
    }
    #endregion

    #region 获取商城车svga链接
    public void GetSvgaInfo(int id)
    {
        HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.GetSvgaInfo, id), "", (string json) =>
        {
            var res = JsonConvert.DeserializeObject<WKShopSvgaRoot>(json);
            if (res.code == 0)
            {
                if (res.data != null)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("GetCarSvgaDataSuccess", res.data);
                }
            }
            else
            {
                CommonUIUtils.ShowToast(res.message);
            }
        });
    }
    #endregion

    #region 随机展示名单
    public void GetRecommendPlayers(bool update = false)
    {
        CommonUIUtils.ShowLoading(15f, 10180006);
        // string.Format is given no arguments, so the template is used as is.
        HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.RecommendPlayers), "", (string data) =>
        {
            CommonUIUtils.HideLoading();
            MonthCardRecommendPlayer res = JsonConvert.DeserializeObject<MonthCardRecommendPlayer>(data);
            if (res == null || res.code != 0)
            {
                return;
            }
            List<ItemData> itemDataList = new List<ItemData>();
            // An empty or missing player list still dispatches an empty list, so the view clears.
            if (res.data.players != null && res.data.players.Count > 0)
            {
                itemDataList.AddRange(res.data.players.Select((player) => new ItemData
                {
                    ID = player.userId,
                    IconPath = player.avatar,
                    Desc = player.userName,
                }));
            }
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ShopRefreshRecommendPlayers", itemDataList);
        });
    }
    #endregion

    #region 用户搜索
    /// <summary>
    /// 检索用户接口
    /// </summary>
    /// <param name="searchUserId"></param>
    public void SearchUserByUid(int searchUserId)
    {
        HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.SearchUser, searchUserId), "", (string data) =>
        {
            MonthCardPlayerSearch res = JsonConvert.DeserializeObject<MonthCardPlayerSearch>(data);
            if (res == null)
            {
                return;
            }

            List<ItemData> itemDataList = new List<ItemData>();
            if (res.data != null)
            {
                // The single search hit is marked selected; this shares its event with
                // GetRecommendPlayers, so the same view shows either result.
                ItemData item = new ItemData
                {
                    ID = res.data.userId,
                    IconPath = res.data.headImg,
                    Desc = res.data.nickName,
                    bSelected = true,
                };
                itemDataList.Add(item);
            }
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ShopRefreshRecommendPlayers", itemDataList);
        });
    }
    #endregion

    #region 红点逻辑
    /// <summary>
    /// 商店红点逻辑
    /// </summary>
    /// <returns></returns>
    public bool GetShopRed()
    {
        // Checks run in order and stop at the first true: new day, then any unopened tab, then the
        // cached month-card reward.
        if (WKDateTimeConvert.GetIsNewDay("shop_icon"))
            return true;

        if (GetShopMenuRed())
            return true;

        return hasMonthCardReward;
    }

    /// <summary>
    /// 每一页单独的红点
    /// </summary>
    /// <returns></returns>
    private bool GetShopMenuRed()
    {
        // True as soon as any configured tab reports a red dot.
        foreach (var item in ConfigClient.kMenuConf_Normal.menuItems)
        {
            if (GetShopMenuRedOne(item.toggleIdx))
            {
                return true;
            }
        }
        return false;
    }

    public bool GetShopMenuRedOne(int menuIdx)
    {
        // For tab 2 the key is "shop_menu_tab_2"; the tab shows red while that stored flag is
        // false.
        var hadUnlocked = PlayerPDHelper.GetBool($"shop_menu_tab_{menuIdx}");
        if (!hadUnlocked)
        {
            return true;
        }
        return false;
    }

    public void GetShopMonthCardRed()
    {
        var url = string.Format(LE_API_WolfKill.GetShopMonthCardRed);
        // Goes through RoomMod.GetUrl rather than HttpRequestUtil, and shows no loading mask.
        RoomMod.Inst.GetUrl(url, "", (string data) =>
        {
            WKShopMonthCardRed res = JsonConvert.DeserializeObject<WKShopMonthCardRed>(data);
            if (res == null)
            {
                // A null reply clears the flag and fires no event.
                hasMonthCardReward = false;
                return;
            }
            // With a reply but no data, the flag keeps its old value and the event still fires.
            if (res.data != null)
            {
                // rewardNum 2 gives true; 0 gives false.
                hasMonthCardReward = res.data.rewardNum > 0;
            }
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshShopMonthCardRed", hasMonthCardReward);
        });
    }
    #endregion

    #region 2025年11月按钮特效AddOneEffect
    public void AddOneEffect(GameObject effDown, GameObject effUp, int effType)
    {
        // Both parents are emptied first so repeat calls replace effects instead of stacking them.
        // Any effType other than 1 or 2 leaves them empty.
        Utils.ClearChild(effDown.transform);
        Utils.ClearChild(effUp.transform);
        if (effType == 1)//1:宝箱
        {
            AddOneEffectObj(effDown, kEffBoxNameDown);
            AddOneEffectObj(effUp, kEffBoxNameUp);
        }
        else if (effType == 2)//2:招财猫
        {
            AddOneEffectObj(effDown, kEffCatNameDown);
            AddOneEffectObj(effUp, kEffCatNameUp);
        }
    }

    private void AddOneEffectObj(GameObject parent, string effName)
    {
        GameObject obj = GameObject.Instantiate(ResourceManager.instance.LoadAsset<GameObject>(effName, 2, effName, false));
        // Assigning transform.parent keeps the world position, so local position and scale are
        // then reset to sit at the parent's origin at scale 1.
        obj.transform.parent = parent.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
    }
    #endregion
}
