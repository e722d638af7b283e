/*
 * Backs the avatar dressing dialog: it builds the selectable character list, applies a selection
 * to the 3D role, and keeps a pending-purchase selection of clothing parts. Character data comes
 * from config tables filtered by price and by what `defaultDressData` says the player bought or
 * received. `InitDataList` fills `dataList`, `InitCurIndex` and `OnSelectItemClick` move
 * `curIndex`, and `SetCharacter` loads the chosen model. Purchase, enable and other server calls
 * return JSON strings, which the handlers here parse, check with `CheckNetError` and write back
 * into `defaultDressData` before refreshing the UI. `defaultDressData` must be loaded before
 * almost any member here is used, because ownership checks and the sex-selected lists all read it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Common.Config;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using LitJson;
using Newtonsoft.Json;
using Sirenix.Utilities;
using Selrevio;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Const = Selrevio.Const;


public partial class DlgAvatar : DlgBase
{
    #region Base

    /// <summary>
    /// Only assigned by `SetCharacter` for a nonzero sn, so after sn 0 is chosen it still holds the
    /// earlier character.
    /// </summary>
    public Common.Config.ConfAvatarCharacter curConfCharacter;
    /// <summary>
    /// Passed to `StopTimeLine` every time a list item is selected.
    /// </summary>
    private int curTimeLineID;
    /// <summary>
    /// Index in `dataList` of the character whose sn equals `defaultDressData.characterPartId`; set
    /// by `InitCurIndex` and passed to each item so it can mark the one in use.
    /// </summary>
    private int curUseIndex;

    public AvatarUI UI;

    /// <summary>
    /// `playerID` is used as the target by `avatarPlayerID` when the dialog was opened from
    /// `SendGift`.
    /// </summary>
    private int playerID, roomId;

    private List<int> previewList;
    // 预览装备的性别 -1 表示没有单件预览 会自动穿戴玩家性别的同类服饰
    private int previewSex;

    private List<Common.Config.ConfAvatarTabs> curTabList;

    private void SetCharacter(Common.Config.ConfAvatarCharacter data)
    {
        // sn 0 is the player's own customised avatar, so it is rebuilt with `SetAvatar` and
        // `curConfCharacter` is left unchanged.
        if (data.sn == 0)
        {
            SetAvatar();
            return;
        }
        curConfCharacter = data;
        if (!string.IsNullOrEmpty(curConfCharacter.act_timeline))
        {
            // A character with a timeline first has `role3D` moved to local position (999, 999,
            // 999), before the scene and model change.
            UI.role3D.transform.localPosition = Vector3.one * 999;
        }
        // A `bgname` of 0 means the character has no background of its own, so the player's
        // current `defaultDressData.scene` is used.
        ChangeScene(Common.Config.ConfAvatarBG.Get(data.bgname == 0 ? defaultDressData.scene : data.bgname),
            () =>
            {
                // The model is only rebuilt in the callback, after the scene change has finished.
                AvatarManager.SetAvatarCharacterData(data, out string rawFile, out List<AvatarTabData> tabData,
                    out List<string> delParts, false);
                UI.role3D.SetModelRes(rawFile, tabData, delParts, true);
            });
    }

    public bool IsItemBuy(int sn)
    {
        // Expects `purchasedList` to be non-null; `Any` on a null list throws.
        return defaultDressData.purchasedList.Any(a => a.avatarPartSn == sn);
    }

    public bool IsItemGift(int sn, out ReceiveItem receiveItem)
    {
        // `List.Find` returns the first matching receive entry, or null when there is none, which
        // is how the bool is derived.
        receiveItem = defaultDressData.receiveList.Find(a => a.avatarPartSn == sn);
        return receiveItem != null;
    }

    public bool HaveItem(int sn)
    {
        return IsItemBuy(sn) || IsItemGift(sn, out _);
    }

    private void RefreshBtnState(Common.Config.ConfAvatarCharacter data)
    {
        // In shop mode the buttons always offer buying; otherwise they show use state, with sn 0
        // getting the separate customer layout.
        if (shopMode)
        {
            UI.SetBuyMode(data);
        }
        else
        {
            if (data.sn == 0)
            {
                UI.SetCustomerMode(defaultDressData.characterPartId == data.sn);
            }
            else
            {
                UI.SetUseMode(defaultDressData.characterPartId == data.sn);
            }
        }
    }

    public async void Purchase(int confirm = 1)
    {
        var cs = new PurchaseCS();
        // Precondition: `curIndex` must be a valid index into `dataList`.
        var selectData = dataList[curIndex];
        int partID = selectData.data.sn;
        // Sends a single part entry under tab 4001, the tab that `isCharacterMode` treats as the
        // character tab.
        cs.avatarPartSn.Add(new PurchaseCS.SaveAvatarVo(4001, partID, -1));
        // `confirm` 1 asks `GetGiftConfirm(1)` for the real flag; any other value, such as 0 from
        // `OnBtnFreeGet` and `PurchaseWithoutConfirm`, is sent unchanged.
        cs.pay_confirm = confirm == 1 ? GetGiftConfirm(1) : confirm;
        // Goes to the gift target when the dialog came from `SendGift`, otherwise to the current
        // user.
        cs.targetId = avatarPlayerID;
        cs.roomId = 0;
        Debugger.Log("PurchaseCS\r\n" + cs.ToJson());
        var str = await LE_COMMON_API.purchaseUrl.POSTAsync(cs);
        // The raw response, the request and the part sn are passed on in that order for whoever
        // handles the event to parse.
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("AvatarPurchaseCharacter",
            new object[] { str, cs, partID });
        var conf = ConfAvatarParts.Get(partID);
        // Analytics are only sent for confirmed purchases; currency and cost fall back to 0 when
        // the part has no config.
        if (confirm == 1)
        {
            DaDianMap.DaDian(new
            {
                action = "buy",
                sn = partID.ToString(),
                currency_type = conf?.currency_type ?? 0,
                cost = conf?.cost ?? 0
            }, "");
        }
    }

    public void OnBtnUseClick_select(int a, object b)
    {
        // When offline, `CheckNetError` has already shown the network tip, so nothing is sent.
        if (CheckNetError())
            return;
        UseCharacter(true);
    }

    public void OnBtnFreeGet(int a, object b)
    {
        Purchase(0);
    }

    public void OnBtnactivityGet(int a, object b)
    {
        // Shows the part's `get_tips` text; if the part has no config nothing happens.
        var confData = ConfAvatarParts.Get(dataList[curIndex].data.sn);
        if (confData != null)
            DlgTips._ins.Open(null,null,confData.get_tips);
    }

    public void UseCharacter(bool showTips = true)
    {
        // Example: on tab 4001 with the selected character sn 5, 5 is sent; on any other tab, 0 is
        // sent, and 0 is the sn of the customised avatar.
        int suitPartId = curAvatarTabs == 4001 ? dataList[curIndex].data.sn : 0;
        UseCharacter(suitPartId, showTips);
    }

    public void UseCharacter(int suitPartId, bool showTips = true)
    {
        var url = LE_COMMON_API.enableSuit + $"?suitPartId={suitPartId}";
        Debugger.Log("AvatarEnableCharacter cs\r\n" + url);
        // The response is dispatched as {response, suitPartId, showTips}, the same layout
        // `AvatarEnableCharacter` unpacks.
        HttpRequestUtil.AsyncGet(url, string.Empty, (str) =>
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("AvatarEnableCharacter",
                new object[] { str, suitPartId, showTips });
        });
        // Logged as soon as the request starts, without waiting for the server result.
        DaDianMap.DaDian(new { action = "use", sn = suitPartId.ToString() });
    }

    public void InitDataList(int selectID = -1)
    {
        // `curIndex` is not reset here; it only changes below when `selectID` is found.
        dataList.Clear();
        ConfAvatarCharacter.ForEach((a) =>
        {
            // Characters without price info are dropped; this is only logged for nonzero sn, so a
            // missing sn 0 is dropped silently.
            if (GetPriceInfo(a.sn, out var b))
            {
                if (shopMode)
                {
                    if (a.show_inshop == 1)
                    {
                        dataList.Add(new CharacterItemData(a));
                    }
                }
                else
                {
                    // Outside the shop, a character both bought and received gets two entries: one
                    // with `isBuy` true and one with `isBuy` false carrying its `ReceiveItem`.
                    if (IsItemBuy(a.sn))
                    {
                        dataList.Add(new CharacterItemData(a, true, GetCharacterItemPurchasedCount(a.sn), null));
                    }

                    if (IsItemGift(a.sn, out var receiveItem))
                    {
                        dataList.Add(new CharacterItemData(a, false, GetCharacterItemReceiveCount(a.sn), receiveItem));
                    }
                }
            }
            else if (a.sn != 0)
            {
                Debug.LogError($"没有角色{a.sn}的价格，从列表删除");
            }
        });
        // Sorted by `sortWeight` descending (weights 5 and 3 give 5 first, since 3 - 5 < 0). On a
        // tie, received entries (`isBuy` false) come before bought ones.
        dataList.Sort((a, b) =>
        {
            if (b.data.sortWeight == a.data.sortWeight)
            {
                return a.isBuy == b.isBuy ? 0 : a.isBuy ? 1 : -1;
            }

            return b.data.sortWeight - a.data.sortWeight;
        });
        // `curIndex` takes the first entry with that sn; if none matches, `curIndex` keeps its
        // previous value.
        if (selectID != -1)
        {
            for (int i = 0; i < dataList.Count; i++)
            {
                if (dataList[i].data.sn == selectID)
                {
                    curIndex = i;
                    break;
                }
            }
        }
    }

    private void OnSelectItemClick(int a, object b)
    {
        // Before `a` is checked, the loading state is cleared and `b` is read as the list index.
        ClearLoadingDic();
        int index = Convert.ToInt32(b);
        // For `a == 9800`, clicking the already selected item does nothing. For other values of
        // `a`, the same index is applied again, which refreshes the model.
        if (a == 9800)
        {
            if (curIndex == index)
            {
                return;
            }
        }

        this.curIndex = index;
        Avatar.TimelineMgr.instance.StopTimeLine(this.curTimeLineID, false);
        // `curIndex` has already been stored even when the list is empty and the method returns
        // here.
        if ((this.dataList.Count < 1))
        {
            return;
        }

        var data = this.dataList[this.curIndex];
        SetCharacter(data.data);
        SetLoadingMode(this.curConfCharacter.sn);
        RefreshBtnState(data.data);
        Transform parentTf = UI.wrapContent.transform;
        // Every child of `wrapContent` is expected to have an `AvatarSelectItem`; each child
        // updates its own selected look from `curIndex`.
        for (int i = 0; i < parentTf.childCount; i++)
        {
            parentTf.GetChild(i).GetComponent<AvatarSelectItem>().UpdateIsOn(curIndex, data);
        }

        UI.u_Role3D.ResetRotate();
        // The switch analytics event is only sent for `a == 9800`.
        if (a == 9800)
        {
            DaDianMap.DaDian(new { action = "switch", sn = data.data.sn.ToString() });
        }
    }

    public void OnSelectItemUpdate(int a, object b)
    {
        // `b` is an object array of {data index, item Transform, index}.
        var dobj = b as object[];
        var idx = (int)dobj[0];
        var o = ((Transform)dobj[1]).GetComponent<AvatarSelectItem>();
        var index = (int)dobj[2];

        var data = dataList[idx];
        // The bool from `GetPriceInfo` is not checked; whatever it writes to `priceInfo` is passed
        // to the item.
        GetPriceInfo(data.data.sn, out var priceInfo);
        o.SetData(idx, curIndex, curUseIndex, data, shopMode, priceInfo,defaultDressData.characterPartId);
    }

    public void OnBtnBuyClick_select(int a, object b)
    {
        // A negative `curIndex` means nothing is selected, so tip 10020035 is shown instead of
        // opening the shop.
        if (curIndex < 0)
        {
            OpenTips(10020035);
            return;
        }

        var selectData = dataList[curIndex];
        OpenShop(selectData.data.sn);
    }

    private void InitCurIndex(DressData dressData, bool refreshCurIndex = true)
    {
        // With `refreshCurIndex` true, the selection moves to the character in use. With false,
        // only `curUseIndex` is updated and the user's current selection stays.
        if (refreshCurIndex)
            curIndex = 0;
        if (dataList != null)
        {
            for (var i = 0; i < dataList.Count; i++)
            {
                if (dataList[i].data.sn == dressData.characterPartId)
                {
                    //点击时不需要改变current theindex
                    if (refreshCurIndex)
                    {
                        curIndex = i;
                    }

                    // If no entry matches, `curUseIndex` keeps its old value.
                    curUseIndex = i;
                    return;
                }
            }
        }

        // If the character in use is not listed, the selection falls back to the sn 0 entry, and
        // stays at 0 if that entry is missing too.
        if (refreshCurIndex)
        {
            // 1是和服 没法取0
            for (var i = 0; i < dataList.Count; i++)
            {
                if (dataList[i].data.sn == 0)
                {
                    curIndex = i;
                    return;
                }
            }
        }
    }

    public void RefreshItemList(bool setPos = true, bool IsRefrenshEmpty = true)
    {
        // The horizontal scroll position is read before `SetDataNum` rebuilds the items, so the
        // list can be put back where it was when `setPos` is true.
        var orgHorizontalPos = UI.listScrollView.horizontalNormalizedPosition;
        // The empty placeholder is only re-evaluated when `IsRefrenshEmpty` is true.
        if (IsRefrenshEmpty) UI.SetListEmpty(dataList.Count < 1);
        UI.wrapContent.SetDataNum(dataList.Count, curAvatarTabs, true);
        if (setPos)
        {
            UI.listScrollView.horizontalNormalizedPosition = orgHorizontalPos;
        }
    }

    /// <summary>
    /// 试穿
    /// </summary>
    private void PurchaseWithoutConfirm()
    {
        Purchase(0);
    }

    private void AvatarEnableCharacter(object o)
    {
        // The array layout {response, suitPartId, showTips} matches the dispatch in
        // `UseCharacter`.
        var data = (object[])o;
        string msg = (string)data[0];
        int id = (int)data[1];
        var showTips = (bool)data[2];
        Debugger.Log("AvatarEnableCharacter sc\r\n" + msg);
        if (CheckNetError(msg))
            return;
        var sc = DressDataBase<EnableCharacterSC>.FromJson(msg);
        if (sc.code == 0)
        {
            // The success tip only shows when tips were requested and the character tab (4001) is
            // open.
            if (showTips && curAvatarTabs == 4001)
                OpenTips(10020014);
            defaultDressData.characterPartId = id;
            // Passing false keeps the user's selection and only moves the in-use marker, then the
            // list is redrawn without touching scroll or empty state.
            InitCurIndex(defaultDressData, false);
            RefreshItemList(false, false);
            // If the enabled id has no character config, the buttons are not refreshed.
            var transConf = ConfAvatarCharacter.Get(id);
            if (transConf != null)
                this.RefreshBtnState(transConf);
        }
        else
        {
            DlgTips._ins.Open(null,null,sc.message);
        }
    }

    public int GetCharacterItemPurchasedCount(int id)
    {
        // Sums the `count` of every purchase entry with this sn; entries with 1 and 2 give 3. A
        // null list or no match returns 0 and logs an error.
        var result = 0;
        var found = false;
        if (defaultDressData.purchasedList != null)
        {
            foreach (var item in defaultDressData.purchasedList)
            {
                if (item.avatarPartSn == id)
                {
                    found = true;
                    result += item.count;
                }
            }
        }

        if (!found)
            UnityEngine.Debug.LogError($"未找到 {id} 的购买列表价格");
        return result;
    }

    public int GetCharacterItemReceiveCount(int id)
    {
        // Same summing rule as the purchased count, applied to `receiveList`.
        var result = 0;
        var found = false;
        if (defaultDressData.receiveList != null)
        {
            foreach (var item in defaultDressData.receiveList)
            {
                if (item.avatarPartSn == id)
                {
                    found = true;
                    result += item.count;
                }
            }
        }

        if (!found)
            UnityEngine.Debug.LogError($"未找到 GetCharacterItemReceiveCount {id} 的购买列表价格");
        return result;
    }

    public (int buyCount, int receiveCount) GetCharacterItemCount(int id)
    {
        return (GetCharacterItemPurchasedCount(id), GetCharacterItemReceiveCount(id));
    }

    protected override string daDianName
    {
        get { return "selrevio_show"; }
    }

    protected override bool autoEnterDaDianPos
    {
        get { return false; }
    }

    #endregion

    #region new data, logic

    /// <summary>
    /// When the dialog comes from `SendGift`, purchases and views target `playerID`; otherwise they
    /// target the logged-in user.
    /// </summary>
    public int avatarPlayerID => isAvatarOpenFromSendGift ? playerID : Const.Store.userData.uid;

    public void AddBuyData(int tab, int part)
    {
        // `buyDic_typePart` (tab to part) and `buyDic_Parttype` (part to tab) are kept as mirror
        // maps of the pending purchase selection, and every add and remove updates both.
        if (inSuitMode)
        {
            var suitConf = ConfSuit.Get(lastSuitID);
            // While an advanced suit is being tried and `CheckSuitModeOff(part)` allows it, all of
            // that suit's parts are taken out of the selection first.
            if (suitConf?.avatarparts_list != null && CheckIsAdvancedSuit(suitConf.quality_level) &&
                CheckSuitModeOff(part))
            {
                foreach (var pid in suitConf.avatarparts_list)
                {
                    var partConf = ConfAvatarParts.Get(pid);
                    if (partConf != null)
                    {
                        foreach (var partTab in partConf.cloth_type)
                        {
                            RemoveBuyData(partTab, pid);
                        }
                    }
                }
            }
        }

        // For the suit tab (1000), `part` is a suit id. Each member part clears every tab it
        // occupies and is then registered under its first cloth type. Example: members P1 with
        // types [3, 7] and P2 with [5] clear tabs 3, 7 and 5, then record 3 -> P1 and 5 -> P2.
        if (tab == suitTabsID)
        {
            var suitConf = ConfSuit.Get(part);
            if (suitConf?.avatarparts_list != null)
            {
                foreach (var pid in suitConf.avatarparts_list)
                {
                    var partConf = ConfAvatarParts.Get(pid);
                    if (partConf != null)
                    {
                        foreach (var partTab in partConf.cloth_type)
                        {
                            RemoveBuyData(partTab);
                        }

                        if (partConf.cloth_type.Length > 0)
                        {
                            int partTab = partConf.cloth_type[0];
                            buyDic_typePart[partTab] = pid;
                            buyDic_Parttype[pid] = partTab;
                        }
                    }
                }
            }
        }
        else
        {
            // A single part first evicts every pending part that shares a cloth type with it, then
            // takes its tab.
            RemoveSameTab(part);
            buyDic_typePart[tab] = part;
            buyDic_Parttype[part] = tab;
        }
    }

    /// <summary>
    /// 互相冲突的服饰类型，穿上某件衣服，脱掉与其冲突的
    /// </summary>
    private void RemoveSameTab(int part)
    {
        if (buyDic_Parttype.Count < 1)
        {
            return;
        }

        // The set holds every cloth type of the new part; any recorded part with at least one of
        // these types is treated as a conflict.
        var data = new HashSet<int>();
        var partConf = ConfAvatarParts.Get(part);
        if (partConf != null)
        {
            data.AddRange(partConf.cloth_type);
        }
        else
        {
            return;
        }

        if (data.Count < 1)
        {
            return;
        }

        // The keys are copied with `ToList` because `RemoveBuyData` removes entries from the
        // dictionary while this loop runs, and enumerating it directly would throw.
        foreach (var key in buyDic_Parttype.Keys.ToList())
        {
            var conf = ConfAvatarParts.Get(key);
            if (conf != null)
            {
                foreach (var type in conf.cloth_type)
                {
                    if (data.Contains(type))
                    {
                        // Each conflicting part is removed under the tab it was recorded with, so
                        // both maps lose the pair.
                        RemoveBuyData(buyDic_Parttype[key], key);
                        break;
                    }
                }
            }
        }
    }

    private void RemoveBuyData(int tab, int part)
    {
        // The two removals are independent; each is a no-op if its key is absent.
        buyDic_typePart.Remove(tab);
        buyDic_Parttype.Remove(part);
    }

    private void RemoveBuyData(int tab)
    {
        // Looks up the part recorded on the tab so both maps lose the pair; an unknown tab changes
        // nothing.
        if (buyDic_typePart.TryGetValue(tab, out var partID))
        {
            RemoveBuyData(tab, partID);
        }
    }

    public void ClearBuyData()
    {
        buyDic_typePart.Clear();
        buyDic_Parttype.Clear();
    }

    public bool IsEmptyPartId(int id)
    {
        return id == emptyPartId;
    }
    #endregion

    #region 爆炸的数据与脏逻辑

    /// <summary>
    /// Sentinel part id tested by `IsEmptyPartId`.
    /// </summary>
    public const int emptyPartId = 999999999;

    private SelveVia.CharacterElement _characterElement;

    private SelveVia.CharacterElement characterElement
    {
        get
        {
            // `FindObjectsOfType` scans all loaded objects, so the first `CharacterElement` of
            // type ROLE is cached and later reads skip the search.
            if (_characterElement == null)
            {
                var objs = UnityEngine.Object.FindObjectsOfType<SelveVia.CharacterElement>();
                if (objs != null || objs.Length != 0)
                {
                    foreach (var o in objs)
                    {
                        if (o.AvatarPartType == SelveVia.EAvatarPartType.ROLE)
                        {
                            _characterElement = o;
                            break;
                        }
                    }
                }
            }

            // While no ROLE element exists, every read logs this error and returns null.
            if (_characterElement == null)
            {
                Debugger.LogError("CharacterElement == null");
            }

            return _characterElement;
        }
    }

    /// <summary>
    /// Reset to 0 together with `stepDatas` when the gender changes.
    /// </summary>
    private int m_CurrentStep;
    private string defaultJsonStr;

    public DressData defaultDressData;
    /// <summary>
    /// Supplies `orgAvatarTabsList`; `IsItemInUse` needs it set for makeup and part checks, since
    /// it iterates that list.
    /// </summary>
    private DressData orgDefaultDressData;

    //默认step为0时识穿着列表，一进来需要先穿上
    public List<AvatarTabData> defaultAvatarList
    {
        // A `sex` of 1 selects the man list and any other value selects the woman list; the tab,
        // original tab and matching lists below use the same rule.
        get { return defaultDressData.sex == 1 ? defaultDressData.manDefaultAvatarList : defaultDressData.womanDefaultAvatarList; }
    }

    private string avatarBodyRes
    {
        // Only in `Preview` mode with a set `previewSex` does the body follow the previewed item's
        // sex; every other case uses `playerSex`.
        get { return CommonUtils.GetAvatarBody(avatarOpenFrom == ConstDefine.AvatarOpenFrom.Preview ? previewSex != -1 ? previewSex : playerSex : playerSex); }
    }

    /// <summary>
    /// 当前穿戴的物品数据
    /// </summary>
    public List<AvatarTabData> avatarTabsList
    {
        get { return defaultDressData.sex == 1 ? defaultDressData.manAvatarTabsList : defaultDressData.womanAvatarTabsList; }
    }

    /// <summary>
    /// Null until `orgDefaultDressData` is set; the man or woman list is chosen by the current
    /// `defaultDressData.sex`.
    /// </summary>
    private List<AvatarTabData> orgAvatarTabsList =>
        orgDefaultDressData == null ? null : defaultDressData.sex == 1 ? orgDefaultDressData.manAvatarTabsList : orgDefaultDressData.womanAvatarTabsList;

    //保存搭配
    private List<SaveAvatarData> saveAvatarDataList
    {
        get { return defaultDressData.sex == 1 ? defaultDressData.manMatchingList : defaultDressData.womanMatchingList; }
    }

    //代表正常只显示商品列表
    public bool shopMode
    {
        get => _shopMode;
        set => _shopMode = value;
    }

    public WalletDataSC walletData;

    private bool _shopMode;

    public int playerDiamond
    {
        // Reads 0 until `GetWalletUrl` has stored a wallet with data.
        get { return walletData == null ? 0 : walletData.data.diamond; }
    }

    public int playerSex
    {
        // Writing `playerSex` changes `defaultDressData.sex`, which switches every sex-selected
        // list above at once.
        get { return defaultDressData.sex; }
        set { defaultDressData.sex = value; }
    }

    private bool loadDefaultMode;

    private Action onLoaded;

    bool isCharacterMode => curAvatarTabs == 4001;

    public bool lotteryOpen
    {
        // True when `_lotteryOpen` is 0.
        get { return _lotteryOpen == 0; }
    }

    bool isAvatarOpenFromSendGift => avatarOpenFrom == ConstDefine.AvatarOpenFrom.SendGift;
    /// <summary>
    /// Tab id that makes `AddBuyData` treat the part as a suit id; `GetTabIdFromPartID` also
    /// returns it for suit configs.
    /// </summary>
    int suitTabsID => 1000;
    int makeUpTabsID => 2006;

    int twoPlaceDressDefaultID => playerSex == 1 ? 210100030 : 210100030;

    #endregion

    #region 捏脸

    private bool isCloseCenter;
    private bool isEditorFaceMode;

    private void SetAnimTrigger(string anim, bool includeFace = true)
    {
        // When included, the face part gets the trigger before the role body.
        if (includeFace)
        {
            UI.role3D.SetTrigger(anim, SelveVia.EAvatarPartType.AVATAR_FECE);
        }

        UI.role3D.SetTrigger(anim, SelveVia.EAvatarPartType.ROLE);
    }

    private void SetAnimStand()
    {
        SetAnimTrigger("stand");
    }

    #endregion

    //名字配置
    public static string GetConfLocalize(int id)
    {
        // Returns an empty string rather than null when the id has no entry.
        var conf = ConfLocalize.Get(id);
        if (conf == null) return string.Empty;
        return conf.str;
    }

    private void OpenTips(int id)
    {
        // A missing localisation id only logs an error; no tip is shown.
        var conf = ConfLocalize.Get(id);
        if (conf != null)
            DlgTips._ins.Open(null,null,conf.str);
        else
        {
            Debugger.LogError($"ConfLocalize.Get({id}) == null");
        }
    }

    public bool CheckIsDefault(int id)
    {
        // False when the default list for the current sex is null.
        return defaultAvatarList != null && defaultAvatarList.Any(o => o.avatarPartSn == id);
    }

    // 物品是否已经穿戴上 
    private bool IsItemInUse(ItemData data)
    {
        // Checks against `orgAvatarTabsList`, the original dress state, not the current
        // `avatarTabsList`.
        if (data.confType == ItemData.AvatarConfType.Suit)
        {
            return IsSuitInUse(data.sn);
        }
        else if (data.confType == ItemData.AvatarConfType.Makeup)
        {
            foreach (var p in orgAvatarTabsList)
            {
                // Makeup counts as in use only if it sits on the makeup tab and, when it has a
                // config, the first tab 2013 entry has a `colorID` equal to its `color_mouth`.
                // Example: `color_mouth` 4 with `colorID` 4 gives true, `colorID` 2 gives false,
                // and no 2013 entry gives -1, so false.
                if (p.avatarTabsSn == makeUpTabsID && p.avatarPartSn == data.sn)
                {
                    var m = ConfMakeup.Get(p.avatarPartSn);
                    if (m != null)
                    {
                        var curMouth = -1;
                        foreach (var q in orgAvatarTabsList)
                        {
                            if (q.avatarTabsSn == 2013)
                            {
                                curMouth = q.colorID;
                                break;
                            }
                        }

                        return curMouth == m.color_mouth;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
        }
        else if (data.confType == ItemData.AvatarConfType.Scene)
        {
        }
        else
        {
            foreach (int t in data.confAvatarParts.cloth_type)
            {
                foreach (var p in orgAvatarTabsList)
                {
                    // A part is in use when any of its cloth types holds an entry with the same sn
                    // and the same `type`.
                    if (p.avatarTabsSn == t && p.avatarPartSn == data.confAvatarParts.sn && p.type == data.type)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 部件类型是否需要加载
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    private bool CheckNeedLoad(ItemData data)
    {
        // Loading is skipped only when the part already dressed on the current tab uses the same
        // prefab; every other case, including makeup and suits, returns true.
        if (data.confType == ItemData.AvatarConfType.AvatarParts && curDressDic.ContainsKey(curAvatarTabs))
        {
            var conf = ConfAvatarParts.Get(curDressDic[curAvatarTabs].avatarPartSn);
            if (conf != null && conf.prefab_name == data.confAvatarParts.prefab_name)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 退出捏脸UI
    /// </summary>
    private void QuitAvatar()
    {
        switch (avatarOpenFrom)
        {
            // From the shop, the shop clothes and pending purchases are cleared and the dialog
            // stays open: in shop mode the toggle selection is reset, otherwise the current tab is
            // clicked again.
            case ConstDefine.AvatarOpenFrom.Shop:
                SetShopCloth(false, null);
                buyDic_typePart.Clear();
                if (shopMode)
                {
                    lastPartID = -1;
                    SetToggleSelect(-1, true);
                }
                else
                {
                    OnAvatarTypeClick(0, curAvatarTabs);
                }
                
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ON_AVATAR_CLOSE");
                break;
            // From the dress screen, only the close event is sent; the dialog is not closed here.
            case ConstDefine.AvatarOpenFrom.Dress:
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ON_AVATAR_CLOSE");
                break;
            default:
                // Every other source closes the dialog and reports the source as an int.
                Close();
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_AVATAR_ONCLOSE", (int)avatarOpenFrom);
                break;
        }
    }

    public static bool CheckNetError(string msg)
    {
        // Every response handler calls this first; a null or empty response shows localised tip
        // 10020066, or an empty tip if that text is missing.
        var b = string.IsNullOrEmpty(msg);
        if (b)
        {
            var conf = ConfLocalize.Get(10020066);
            var str = conf?.str ?? string.Empty;
            DlgTips._ins.Open(null,null,str);
        }

        return b;
    }

    public bool CheckNetError()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            // Passing null reuses the same network tip for the offline case.
            CheckNetError(null);
            return true;
        }

        return false;
    }

    // 通过partID获取tabsID
    private int GetTabIdFromPartID(int id)
    {
        // Part configs are checked first, then makeup, then suits, so an id found in several
        // tables resolves by this order; -1 means none matched.
        var confPart = ConfAvatarParts.Get(id);
        if (confPart != null)
        {
            return confPart.cloth_type[0];
        }

        if (ConfMakeup.Get(id) != null)
        {
            return makeUpTabsID;
        }

        if (ConfSuit.Get(id) != null)
        {
            return suitTabsID;
        }

        return -1;
    }


    // 根据partID 获取性别标识 要求此List无重复性别标识
    private int GetSexFromPartID(List<int> list)
    {
        if (list == null || list.Count < 1)
        {
            return -1;
        }

        // Only the first id is examined, with the same table order as `GetTabIdFromPartID`; a null
        // or empty list gives -1.
        var id = list[0];
        var conf = ConfAvatarParts.Get(id);
        if (conf != null)
        {
            return conf.cloth_gender;
        }

        var conf1 = ConfMakeup.Get(id);
        if (conf1 != null)
        {
            return conf1.cloth_gender;
        }

        var confSuit = ConfSuit.Get(id);
        if (confSuit != null)
        {
            return confSuit.cloth_gender;
        }

        return -1;
    }

    /// <summary>
    /// 切换性别
    /// </summary>
    /// <param name="o"></param>
    private void ChangeGender(object o)
    {
        // Payload layout is {response, requested sex}.
        var data = (object[])o;
        var msg = (string)data[0];
        var sex = (int)data[1];
        if (CheckNetError(msg))
            return;
        var sc = DressDataBase<ChangeGenderSC>.FromJson(msg);
        if (sc.code == 0)
        {
            // Pending purchases, tab toggles and the tab reset to 4001 all run while `playerSex`
            // is still the old value; the avatar, types and step history are rebuilt after it
            // changes.
            ClearBuyData();
            // 修改性别成功
            UI.shopToggle.isOn = true;
            OnChangeTogClick(6, 6);
            OnChangeShopHaveClick(6, 0);
            OnAvatarTypeClick(0, 4001);
            playerSex = sex;

            SetGenderState();
            // The new sex is also stored locally under the key `AvatarNetDataSex`.
            PlayerPrefs.SetInt("AvatarNetDataSex", sex);
            SetAvatar();
            InitAvatarTypes();
            UI.u_Role3D.ResetRotate();
            stepDatas.Clear();
            m_CurrentStep = 0;
            SetBtnBackState();
            SetBtnNextState();
            JudgeDiff();
            RefreshBtn();
            SetBtnSaveState(false);
            if (DlgQipaoTips._ins.m_OnOpen)
            {
                DlgQipaoTips._ins.Close();
            }

            // Set after the avatar is rebuilt, so the new look is photographed again.
            needTakePhoto = true;
        }
        else
        {
            DlgTips._ins.Open(null,null,sc.message);
        }
    }

    private void PurchaseScene(object o)
    {
        string data = (string)o;
        if (CheckNetError(data))
            return;
        Debugger.Log("PurchaseScene sc\r\n" + data);
        PurchaseSceneSC cs = DressDataBase<PurchaseSceneSC>.FromJson(data);
        if (cs.code == 0)
        {
            // Merging through a HashSet drops duplicates: owned {3, 5} plus 5 stays {3, 5}. The
            // list is then rebuilt with a new `SceneItem` for each sn.
            var res = defaultDressData.purchasedSceneList.Select(e => e.sceneSn).ToHashSet();
            res.Add(cs.data);
            defaultDressData.purchasedSceneList = res.Select(f => new SceneItem(f)).ToList();
            UpdateItem();
            UpdateWallet(null);
            RefreshBuyBtn(false);
        }
        else
        {
            DlgTips._ins.Open(null,null,cs.message);
        }
    }

    private void ChangeScene(object o)
    {
        var data = (string)o;
        if (CheckNetError(data))
            return;
        Debugger.Log("ChangeScene sc\r\n" + data);
        ChangeSceneSC cs = DressDataBase<ChangeSceneSC>.FromJson(data);
        if (cs.code == 0)
        {
            // Stores `curSceneConf.sn`, the scene chosen before the request, and goes through the
            // static `_ins` instead of `this`.
            _ins.defaultDressData.scene = curSceneConf.sn;
            UpdateItem();
            _ins.CloseAvatarScene();
        }
        else
        {
            DlgTips._ins.Open(null,null,cs.message);
        }
    }

    private void DeletePlayerAvatarMatching(object o)
    {
        var data = (string)o;
        Debugger.Log("删除装扮sc\r\n" + data);
        if (CheckNetError(data))
            return;
        DeletePlayerAvatarMatchingSC sc = DressDataBase<DeletePlayerAvatarMatchingSC>.FromJson(data);
        if (sc.code == 0)
        {
            // The server returns the deleted matching id; only the first saved outfit with that id
            // is removed, along with its screenshot file if one exists.
            var matchingId = Convert.ToInt64(sc.data);
            for (int i = 0; i < saveAvatarDataList.Count; i++)
            {
                if (saveAvatarDataList[i].matchingId == matchingId)
                {
                    var targetSavePath = AvatarCaptureScreenshot.GetImgPath(saveAvatarDataList[i]);
                    if (System.IO.File.Exists(targetSavePath))
                    {
                        System.IO.File.Delete(targetSavePath);
                    }

                    saveAvatarDataList.RemoveAt(i);
                    break;
                }
            }

            // The saved list is redrawn even when no outfit matched.
            SetSaveList();
        }
        else
        {
            DlgTips._ins.Open(null,null,sc.message);
        }
    }


    // 获取钱包
    private void GetWalletUrl(object o)
    {
        // A response without data returns early, so `walletData` and the texts keep their previous
        // values.
        string data = (string)o;
        if (CheckNetError(data))
            return;
        // A null diamond, gold or ticket string is shown as empty in both text sets.
        var walletSc = DressDataBase<WalletDataSC>.FromJson(data);
        if (walletSc?.data == null)
            return;
        walletData = walletSc;
        Debugger.Log("钱包数据sc\r\n" + data);
        UI.UIText_diamond.text = UI.UIText_diamond_1.text = walletData.data.diamondStr ?? "";
        UI.UIText_money.text = UI.UIText_money_1.text = walletData.data.goldsStr ?? "";
        UI.UIText_xiuTicket.text = UI.UIText_xiuTicket_1.text = walletData.data.xiuTicketStr ?? "";
        // The coroutine runs on `UIManager`, so it is tied to that object rather than to this
        // dialog.
        UIManager.instance.StartCoroutine(SetBg());
    }

    private void GetPlayerDataDef(object o)
    {
        // The false flag separates the default load from the deferred one in `GetPlayerDataCom`,
        // which passes true.
        GetPlayerData(o, false);
    }

    private void GetPlayerDataCom(object o)
    {
        string data = (string)o;
        Debugger.Log("玩家装扮sc\r\n" + data);
        var delayTime = 0.0f;
        // Any earlier timer is removed first, so if two responses arrive before it fires, only the
        // later one is handled, at the end of the frame.
        if (loadTimer != null) TimerManager.Instance.RemoveTimer(loadTimer);
        loadTimer = TimerManager.Instance.CreateTimer(TimerType.EndOfFrame, false, delayTime, () =>
        {
            GetPlayerData(o, true);
        });
    }

    //显示当前item的信息
    public class CharacterItemData
    {
        /// <summary>
        /// One list entry. The same config may appear twice, bought (`isBuy` true) and received
        /// (`isBuy` false); `count` is the matching summed total, and `receiveItem` is only set on
        /// received entries.
        /// </summary>
        public Common.Config.ConfAvatarCharacter data;
        public bool isBuy = true;
        public int count;
        public ReceiveItem receiveItem;

        public CharacterItemData(Common.Config.ConfAvatarCharacter data, bool isBuy = true, int count = 0,
            ReceiveItem ReceiveItem = null)
        {
            this.data = data;
            this.isBuy = isBuy;
            this.count = count;
            receiveItem = ReceiveItem;
        }
    }

    #region 捏世界 场景部分

    public const float cameraMoveTime = 0.25f;
    /// <summary>
    /// Current tab id: 4001 enables character mode, 1000 is read as the suit tab and 2006 as the
    /// makeup tab.
    /// </summary>
    private int curAvatarTabs;
    private int lastAvatarTabs;
    private int curAvatarPartId;
    private int lastPartID;
    private int lastIndex;
    private bool skipLoadLink;
    private ResLoader sLoader, mLoader, linkLoader, actEffectLoader;

    /// <summary>
    /// 当前装扮背景图片
    /// </summary>
    private Transform curAvatarBg;

    /// <summary>
    /// 当前是否是全屏时间轴
    /// </summary>
    private bool isFullScreenTimeLine;
    
    private  GameObject actEffectObj;

    #endregion

    #region 第三方sdk

    GmTimer mTimer;

    #endregion

    private float blinkNextTime;
    private bool isDlgColorOpen;
    private bool isSceneShopOpen;

    // 是否打印Steps字典和服装集字典
    private bool printStepDatas;
    private bool printDressDic;

    // 进入换装大厅来源
    private ConstDefine.AvatarOpenFrom avatarOpenFrom;

    #region 网络状态监听

    private bool curReachable;
    private GmTimer mNetCheckTm;

    #endregion

    private float changeActT;
    private float changeInterval;
    private float lastChangeT;
    private bool isOpenAllUI=false;

    private bool leachPageOpenDadian=false;

    /// <summary>
    /// Timer handle for the deferred player-data parse, replaced on each `GetPlayerDataCom` call.
    /// </summary>
    private GmTimer loadTimer;

    #region 场景的搜索功能

    //当前配置文件
    private ConfAvatarBG curSceneConf;
    public int saveIndex;

    #endregion

    #region  优化备份交互系统

    /// <summary>
    /// Raised after a successful gender change so the new look is captured.
    /// </summary>
    private bool needTakePhoto;
    private List<string> preBodyParts;
    private List<string> preDelParts;

    /// <summary>
    /// Read by `AddBuyData`: while true, the advanced suit `lastSuitID` can be taken out of the
    /// pending selection.
    /// </summary>
    private bool inSuitMode;
    private int lastSuitID;

    /// <summary>
    /// Static, so the price and tab caches are shared by every dialog instance and outlive a single
    /// opening.
    /// </summary>
    private static Dictionary<int, PriceInfo> priceDic;
    private static Dictionary<int, List<int>> avatarTabDic;

    #endregion
    private Action OnGetConfigInfo;

    private bool isListDataDirty;

    #region QIPAO

    private GameObject qipaoRoot;

    private const float defaultFov = 30f;
    private const int cameraFullScreenPosId = 6;
    private string _cameraFullScreenPos;
    private int lastTabCamPos;

    #endregion
}
