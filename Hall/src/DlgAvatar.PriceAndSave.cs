/*
 * Loads the shop price configuration, tracks the per-sex default outfit, keeps owned and received
 * item counts in step after gifting, and builds the working outfit map that save and purchase
 * requests are made from. The config GET in InitPrice does not parse its own reply: it
 * rebroadcasts the text as the "GetConfigInfo" event, and GetConfigInfo then fills priceDic (price
 * by item sn) and avatarTabDic (item sns by tab) before raising OnGetConfigInfo. curDressDic, the
 * working outfit keyed by tab, is rebuilt by InitCurDressDic and then changed by the
 * ChangeBlender/ChangeTexture/ChangeMakeup helpers. Save and Purchase read that state, post it,
 * and hand the raw reply to "AvatarPostSave" or "AvatarPurchase" listeners. Loading indicators and
 * the save button state are recomputed from the same shared fields.
 */
using Common;
using Common.Config;
using System.Collections.Generic;
using static Common.Character;
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;
using Selrevio;
using SelveVia;
using Sirenix.Utilities;
using Random = UnityEngine.Random;
using DG.Tweening;

public partial class DlgAvatar : DlgBase
{
    /// <summary>
    /// Fetches the config at most once per dialog instance: once priceDic exists, the callback
    /// fires at once with the cached data instead of making a new request.
    /// </summary>
    private void InitPrice()
    {
        if (priceDic != null)
        {
            OnGetConfigInfo?.Invoke();
            return;
        }
        // A null route from the API table becomes an empty string, so the GET call is always given
        // a string.
        string route = LE_COMMON_API.getConfigInfo ?? "";
        Debugger.Log("getConfigInfo cs\r\n" + route);
        // The reply is not parsed here; it is dispatched as "GetConfigInfo", so whichever handler
        // is registered for that event name does the parsing.
        HttpRequestUtil.AsyncGet(route, string.Empty, (string str) =>
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("GetConfigInfo", str);
        });
    }

    /// <summary>
    /// Takes the event's object argument so it can be used as an event handler; it differs from
    /// GetConfigInfoCom only in passing false rather than true.
    /// </summary>
    void GetConfigInfoDef(object o)
    {
        GetConfigInfo(o, false);
    }
    void GetConfigInfoCom(object o)
    {
        GetConfigInfo(o, true);
    }
    /// <summary>
    /// On a non-zero code the server message is shown and the dictionaries are left as they were,
    /// so on a first load priceDic stays null and the next InitPrice call requests again.
    /// </summary>
    void GetConfigInfo(object o, bool isCheck)
    {
        string str = (string)o;
        Debugger.Log("getConfigInfo sc\r\n" + str);
        ConfigInfoSC sc = DressDataBase<ConfigInfoSC>.FromJson(str);
        if (sc.code != 0)
        {
            DlgTips._ins.Open(null, null, sc.message);
            return;
        }
        var data = sc.data;
        // Both maps are replaced before the null check, so a successful reply without data leaves
        // them empty, InitPrice then counts the config as loaded, and OnGetConfigInfo is not
        // raised for that reply.
        priceDic = new Dictionary<int, PriceInfo>();
        avatarTabDic = new Dictionary<int, List<int>>();
        if (data == null) return;
        // All price lists merge into one map keyed by sn; when two lists share an sn, the list
        // added later wins.
        AddDic(data.makeupPriceList);
        AddDic(data.suitPriceList);
        AddDic(data.avatarBgPriceList);
        if (data.avatarPartPriceInfoList != null)
        {
            foreach (var item in data.avatarPartPriceInfoList)
            {
                AddDic(item.priceInfoList);
            }
        }
        // Part lists are keyed by their clothType after these fixed keys are set, so a clothType
        // equal to 2006, 1000 or 3001 replaces that fixed entry.
        avatarTabDic[2006] = data.GetPriceList(data.makeupPriceList);
        avatarTabDic[1000] = data.GetPriceList(data.suitPriceList);
        avatarTabDic[3001] = data.GetPriceList(data.avatarBgPriceList);
        if (data.avatarPartPriceInfoList != null)
        {
            foreach (var item in data.avatarPartPriceInfoList)
            {
                avatarTabDic[item.clothType] = data.GetPriceList(item.priceInfoList);
            }
        }
        OnGetConfigInfo?.Invoke();
    }

    /// <summary>
    /// Uses indexer assignment, so a duplicate sn overwrites the earlier entry instead of throwing;
    /// priceDic must already exist.
    /// </summary>
    void AddDic(List<PriceInfo> list)
    {
        if (list == null || list.Count < 1) return;
        foreach (var item in list)
        {
            priceDic[item.sn] = item;
        }
    }

    /// <summary>
    /// A missing price is logged as an error unless CheckIsDefault(id) is true; in both cases the
    /// method returns false and priceInfo is left at its default value.
    /// </summary>
    public bool GetPriceInfo(int id, out PriceInfo priceInfo)
    {
        bool result = priceDic.TryGetValue(id, out priceInfo);
        if (!result && !CheckIsDefault(id))
        {
            Debugger.LogError(string.Format("GetPriceInfo null {0}", id));
        }
        return result;
    }

    /// <summary>
    /// Returns null for an unknown tab after logging it, so callers must handle a null list.
    /// </summary>
    private List<int> GetClothList(int avatarTabs)
    {
        if (avatarTabDic.ContainsKey(avatarTabs))
        {
            return avatarTabDic[avatarTabs];
        }
        Debugger.LogError(string.Format("avatarTabDic doesn't ContainsKey({0})", avatarTabs));
        return null;
    }

    /// <summary>
    /// Only sex 1 selects the man table; any other value, including 0, selects the woman table.
    /// </summary>
    public Dictionary<int, int> defaultDic
    {
        get
        {
            if (defaultDressData.sex != 1)
            {
                return womanDefaultDic;
            }
            return manDefaultDic;
        }
    }

    /// <summary>
    /// The sn set is filled straight from both lists with Select, so unlike SetDefaultDress this
    /// step needs both lists to be non-null.
    /// </summary>
    void InitDefaultDress(DressData data)
    {
        manDefaultDic.Clear();
        womanDefaultDic.Clear();
        SetDefaultDress(data.manDefaultAvatarList, ref manDefaultDic);
        SetDefaultDress(data.womanDefaultAvatarList, ref womanDefaultDic);
        defaultPartSnSet.Clear();
        defaultPartSnSet.AddRange(data.manDefaultAvatarList.Select(o => o.avatarPartSn));
        defaultPartSnSet.AddRange(data.womanDefaultAvatarList.Select(o => o.avatarPartSn));
    }

    public bool CheckIsDefaultPart(int id)
    {
        return defaultPartSnSet.Contains(id);
    }

    /// <summary>
    /// When a tab appears twice with different parts, the clash is logged but the later entry is
    /// still written, so the last one wins.
    /// </summary>
    void SetDefaultDress(List<AvatarTabData> avatarList, ref Dictionary<int, int> dic)
    {
        if (avatarList == null || avatarList.Count < 1) return;
        foreach (var item in avatarList)
        {
            if (dic.ContainsKey(item.avatarTabsSn))
            {
                if (dic[item.avatarTabsSn] != item.avatarPartSn)
                {
                    Debugger.LogError(string.Format("The default dress generated by the server is wrong,\r\nthe same tab {0} ", item.avatarTabsSn)
                        + string.Format("gives two different values {0}、{1}", dic[item.avatarTabsSn], item.avatarPartSn));
                }
            }
            dic[item.avatarTabsSn] = item.avatarPartSn;
        }
    }

    /// <summary>
    /// Looks up the table for the current sex only; -1 means the tab has no default for that sex.
    /// </summary>
    public int GetDefaultPartID(int tabID)
    {
        int partID;
        if (defaultDic.TryGetValue(tabID, out partID))
        {
            return partID;
        }
        Debugger.Log(string.Format("<color=red>{0} 没有默认装扮</color>", tabID));
        return -1;
    }
    bool ContainDefaultPartID(int tabID)
    {
        return defaultDic.ContainsKey(tabID);
    }

    /// <summary>
    /// For each reported count, the first itemDataList entry with the same sn and gift flag is
    /// updated, or removed when the count is 0 or less. The owned lists in the dress data are then
    /// changed to match, and the list view is refreshed even when the input is null.
    /// </summary>
    public void UpdateItemDataList(bool isGift, List<AvatarRecycleInfo> avatarPartCountInfos)
    {
        if (avatarPartCountInfos != null)
        {
            for (int i = 0; i < avatarPartCountInfos.Count; i++)
            {
                for (int j = 0; j < itemDataList.Count; j++)
                {
                    if (itemDataList[j].sn == avatarPartCountInfos[i].avatarPartSn && itemDataList[j].isGift == isGift)
                    {
                        // The break after the removal stops j from indexing the shifted list.
                        if (avatarPartCountInfos[i].count > 0)
                            itemDataList[j].count = avatarPartCountInfos[i].count;
                        else
                            itemDataList.RemoveAt(j);
                        int id = avatarPartCountInfos[i].avatarPartSn;
                        int count = avatarPartCountInfos[i].count;
                        if (isGift)
                        {
                            UpdateReceiveList(defaultDressData.receiveList, id, count);
                            UpdateReceiveList(orgDefaultDressData.receiveList, id, count);
                        }
                        else
                        {
                            UpdatePurchasedList(defaultDressData.purchasedList, id, count);
                            UpdatePurchasedList(defaultDressData.purchasedList, id, count);
                        }
                        break;
                    }
                }

                // This runs whether or not an itemDataList entry matched, so the dress data stays
                // in step for items that are not currently listed; if the earlier update already
                // removed the entry, Find returns null and nothing happens.
                if (isGift)
                {
                    ReceiveItem receiveItem = defaultDressData.receiveList.Find((o) => { return o.avatarPartSn == avatarPartCountInfos[i].avatarPartSn; });
                    if (receiveItem != null)
                    {
                        if (avatarPartCountInfos[i].count < 1)
                            defaultDressData.receiveList.Remove(receiveItem);
                        else
                            receiveItem.count = avatarPartCountInfos[i].count;
                    }
                }
                else
                {
                    Item item = defaultDressData.purchasedList.Find((o) => { return o.avatarPartSn == avatarPartCountInfos[i].avatarPartSn; });
                    if (item != null)
                    {
                        if (avatarPartCountInfos[i].count < 1)
                            defaultDressData.purchasedList.Remove(item);
                        else
                            item.count = avatarPartCountInfos[i].count;
                    }
                }
            }
        }
        UI.avatarListContent.SetDataNum(itemDataList.Count, curAvatarPartId, true);
    }

    /// <summary>
    /// Unlike the public overload, a null or empty list returns before the list view refresh.
    /// </summary>
    void UpdateItemDataList(bool isGift, List<GiveAvatarSC.Data> recommendUserInfoList)
    {
        if (recommendUserInfoList == null || recommendUserInfoList.Count < 1) return;
        for (int i = 0; i < recommendUserInfoList.Count; i++)
        {
            var data = recommendUserInfoList[i];
            for (int j = 0; j < itemDataList.Count; j++)
            {
                if (itemDataList[j].sn == data.avatarPartSn && itemDataList[j].isGift == isGift)
                {
                    if (data.count > 0)
                    {
                        itemDataList[j].count = data.count;
                        break;
                    }
                    else
                    {
                        itemDataList.RemoveAt(j);
                        break;
                    }
                }
            }
            int id = data.avatarPartSn;
            int count = data.count;
            if (isGift)
            {
                UpdateReceiveList(defaultDressData.receiveList, id, count);
                UpdateReceiveList(orgDefaultDressData.receiveList, id, count);
            }
            else
            {
                UpdatePurchasedList(defaultDressData.purchasedList, id, count);
                UpdatePurchasedList(defaultDressData.purchasedList, id, count);
            }
        }
        UI.avatarListContent.SetDataNum(itemDataList.Count, curAvatarPartId, true);
    }

    /// <summary>
    /// For each given part that no longer appears in itemDataList, the default part of its tab is
    /// collected and the given item's toggle is cleared. The default's index is -1 when that
    /// default is not listed. If a tab has no default, -1 itself goes into the set.
    /// </summary>
    private void CheckClothCountAndTakeOff(List<GiveAvatarSC.Data> recommendUserInfoList)
    {
        if (recommendUserInfoList == null || recommendUserInfoList.Count < 1) return;
        var removeClothIDSet = new HashSet<int>();
        foreach (var one in recommendUserInfoList)
        {
            if (!itemDataList.Any(o => o.confAvatarParts.sn == one.avatarPartSn))
            {
                int tabID = GetTabIdFromPartID(one.avatarPartSn);
                int defaultPartID = GetDefaultPartID(tabID);
                removeClothIDSet.Add(defaultPartID);
                int idx = -1;
                for (int i = 0; i < itemDataList.Count; i++)
                {
                    if (itemDataList[i].confAvatarParts.sn == defaultPartID)
                    {
                        idx = i;
                        break;
                    }
                }
                setCurrentToggle(one.avatarPartSn, idx, false);
            }
        }
        // All collected defaults load in one call; curAvatarPartId takes the first set element,
        // whose order the HashSet does not define when several tabs are affected.
        if (removeClothIDSet.Count > 0)
        {
            var list = removeClothIDSet.ToList();
            LoadClothWithIDList(list, 1, -1);
            curAvatarPartId = list[0];
            UpdateBtnSaveState();
        }
    }

    /// <summary>
    /// Gifted items always come from the purchased side, which is why isGift is false here.
    /// </summary>
    public void GiveAvatarSuccess(object o)
    {
        lastPartID = 0;
        List<GiveAvatarSC.Data> recommendUserInfoList = (List<GiveAvatarSC.Data>)o;
        UpdateItemDataList(false, recommendUserInfoList);
        if (curAvatarTabs == 4001)
        {
            //赠送成功后刷新界面
            InitDataList(-1);
            RefreshItemList(true, true);
            OnChangeShopHaveClick(0, 6);
        }
        else
        {
            //赠送成功后检查列表中有无赠送装扮，如果没有则换成默认装扮
            CheckClothCountAndTakeOff(recommendUserInfoList);
        }
    }

    /// <summary>
    /// o is an int where 1 means reachable; the wallet is refreshed only on a change from
    /// unreachable to reachable, e.g. false then 1 calls UpdateWallet, while true then 1 does not.
    /// </summary>
    public void CheckNetState(object o)
    {
        bool state = (int)o == 1;
        if (!curReachable & state)
        {
            UpdateWallet(null);
        }
        curReachable = state;
    }
    /// <summary>
    /// Changes only the first entry with this sn and removes it when the new count is below 1; a
    /// null list is ignored.
    /// </summary>
    void UpdateReceiveList(List<ReceiveItem> receiveList, int avatarPartSn, int count)
    {
        if (receiveList != null)
            for (int i = 0; i < receiveList.Count; i++)
            {
                if (receiveList[i].avatarPartSn == avatarPartSn)
                {
                    receiveList[i].count = count;
                    if (receiveList[i].count < 1)
                    {
                        receiveList.RemoveAt(i);
                    }
                    break;
                }
            }
    }

    /// <summary>
    /// Same rule as UpdateReceiveList: the first match only, with removal when the count is below
    /// 1.
    /// </summary>
    void UpdatePurchasedList(List<Item> purchasedList, int avatarPartSn, int count)
    {
        if (purchasedList != null)
            for (int i = 0; i < purchasedList.Count; i++)
            {
                if (purchasedList[i].avatarPartSn == avatarPartSn)
                {
                    purchasedList[i].count = count;
                    if (purchasedList[i].count < 1)
                    {
                        purchasedList.RemoveAt(i);
                    }
                    break;
                }
            }
    }
    /// <summary>
    /// Depth-first and pre-order: each child is checked by name before its own subtree, and the
    /// first match is returned.
    /// </summary>
    private Transform RecursiveFindObject(Transform parent, string targetName)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == targetName)
            {
                return child;
            }
            Transform result = RecursiveFindObject(child, targetName);
            if (result != null)
            {
                return result;
            }
        }
        return null; // 如果未找到目标对象，则返回null
    }

    /// <summary>
    /// The order matters: the copied tab data comes first, preview items then override it, and
    /// finally every configured tab still missing gets an entry with part 0, so later
    /// curDressDic[tab] lookups for configured tabs find an entry.
    /// </summary>
    private void InitCurDressDic(bool useShop = true)
    {
        curDressDic.Clear();

        TraverseDefaultDressData(one =>
        {
            curDressDic[one.avatarTabsSn] = one;
        }, useShop);
        AvatarRedPointManager.Init(avatarPlayerID, playerSex);
        UI.RefreshRedPoint();
        SetPreviewParam();
        ConfAvatarTabs.ForEach(tabConfig =>
        {
            if (!curDressDic.ContainsKey(tabConfig.sn))
            {
                curDressDic[tabConfig.sn] = new AvatarTabData(tabConfig.sn, 0);
            }
        });
    }

    /// <summary>
    /// Runs only when the dialog was opened with PreviewPet and a non-empty preview list. A suit
    /// entry is expanded into its parts, each written to the part's own tab; any other entry sets
    /// its own tab. For the same tab, later entries override earlier ones.
    /// </summary>
    void SetPreviewParam()
    {
        if (avatarOpenFrom != ConstDefine.AvatarOpenFrom.PreviewPet || previewList == null || previewList.Count < 1) return;
        if (previewList.Count == 1)
        {
            ConfAvatarCharacter.Get(previewList[0]);
        }
        foreach (var partSn in previewList)
        {
            int tabID = GetTabIdFromPartID(partSn);
            if (tabID == suitTabsID)
            {
                var conf = ConfSuit.Get(partSn);
                if (conf != null)
                {
                    if (conf.avatarparts_list != null && conf.avatarparts_list.Length > 0)
                    {
                        foreach (var id in conf.avatarparts_list)
                        {
                            var t = GetTabIdFromPartID(id);
                            if (!curDressDic.ContainsKey(t))
                            {
                                curDressDic[t] = new AvatarTabData(t, id);
                            }
                            else
                            {
                                curDressDic[t].avatarPartSn = id;
                            }
                        }
                    }
                }
            }
            else
            {
                if (!curDressDic.ContainsKey(tabID))
                {
                    curDressDic[tabID] = new AvatarTabData(tabID, partSn);
                }
                else
                {
                    curDressDic[tabID].avatarPartSn = partSn;
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the default tables first, then copies the chosen tab list through a JSON round
    /// trip, so objects handed to func are new instances and changes to them do not reach
    /// avatarTabsList or orgAvatarTabsList.
    /// </summary>
    private void TraverseDefaultDressData(Action<AvatarTabData> func, bool useShop = true)
    {
        InitDefaultDress(defaultDressData);
        List<AvatarTabData> tempData = null;
        string json = JsonConvert.SerializeObject(useShop ? avatarTabsList : orgAvatarTabsList);
        tempData = JsonConvert.DeserializeObject<List<AvatarTabData>>(json);
        if (tempData != null)
            foreach (var one in tempData)
            {
                if (func != null)
                    func(one);
            }
    }

    /// <summary>
    /// 初始化场景
    /// </summary>
    private void InitScene()
    {
        // The scene id comes from the dress data; an unknown id is logged and the current scene is
        // kept.
        ConfAvatarBG confAvatarBG = ConfAvatarBG.Get(defaultDressData.scene);
        if (confAvatarBG != null)
        {
            ChangeScene(confAvatarBG);
        }
        else
        {
            Debugger.LogError(string.Format("ConfAvatarBG.Get({0}) == null", defaultDressData.scene));
        }
    }

    /// <summary>
    /// Sorts by ascending tab_order.
    /// </summary>
    int SortConfAvatarTabs(ConfAvatarTabs a, ConfAvatarTabs b)
    {
        return a.tab_order - b.tab_order;
    }

    /// <summary>
    /// A tab is kept when show is 1, or when show is 2 in dev builds, and when its gender is 0 or
    /// matches the player. Types 1 and 3 go to the owned list and, except sn 3002, to the shop
    /// list; type 2 goes to the face list.
    /// </summary>
    private void InitAvatarData()
    {
        shopTabList.Clear();
        haveTabList.Clear();
        faceTabList.Clear();
        ConfAvatarTabs.ForEach(avatar =>
        {
            if (avatar.show == 1 || (avatar.show == 2 && AppConst.IS_DEV))
            {
                if (avatar.tab_gender == 0 || avatar.tab_gender == playerSex)
                {
                    if (avatar.tab_type == 1 || avatar.tab_type == 3)
                    {
                        if (avatar.sn != 3002)
                        {
                            shopTabList.Add(avatar);
                        }
                        haveTabList.Add(avatar);
                    }
                    else if (avatar.tab_type == 2)
                    {
                        faceTabList.Add(avatar);
                    }
                }
            }
        });
        shopTabList.Sort(SortConfAvatarTabs);
        haveTabList.Sort(SortConfAvatarTabs);
        faceTabList.Sort(SortConfAvatarTabs);
        // The first shop tab after sorting becomes the current tab, or -1 when no shop tab passed
        // the filters.
        curAvatarTabs = shopTabList.Count > 0 ? shopTabList[0].sn : -1;
        InitCameraPosDic();
        PrintDressDic();
    }

    /// <summary>
    /// UseCharacter and SetSubtypeMutex run before curDressDic is read. Entries with key 0, part 0
    /// or an unknown tab are skipped. A positive part id is sent only if it appears in the
    /// purchased or received list, while a negative id is sent without that check. The reply, the
    /// request and showTips go to "AvatarPostSave" listeners.
    /// </summary>
    public async void Save(bool showTips = true)
    {
        UseCharacter();
        SetSubtypeMutex();
        SaveCS saveCS = new SaveCS();
        string dadianStr = "";
        foreach (var one in curDressDic)
        {
            if (one.Key == 0 || one.Value.avatarPartSn == 0) continue;
            if (ConfAvatarTabs.Get(one.Value.avatarTabsSn) == null) continue;
            if (one.Value.avatarPartSn > 0)
            {
                //除开空装扮都要去购买列表和领取列表中检查
                if (!defaultDressData.purchasedList.Any(o => o.avatarPartSn == one.Value.avatarPartSn)
                    && !defaultDressData.receiveList.Any(o => o.avatarPartSn == one.Value.avatarPartSn))
                    continue;
            }
            dadianStr += one.Value.avatarPartSn.ToString() + ",";
            saveCS.avatarPartSn.Add(new SaveCS.SaveAvatarVo(one.Key, one.Value.avatarPartSn, one.Value.colorID, one.Value.type));
        }
        Debugger.Log(string.Format("保存 {0}\r\n{1}", defaultDressData.sex, saveCS.ToJson()));
        string n = await HttpRequestUtil.POSTAsync(LE_COMMON_API.postSaveUrl, saveCS, "application/x-www-form-urlencoded");
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("AvatarPostSave", new object[] { n, saveCS, showTips });
        // Drops the trailing comma, e.g. "12,34," becomes "12,34"; an empty string stays empty.
        dadianStr = dadianStr.Substring(0, dadianStr.Length > 0 ? dadianStr.Length - 1 : 0);
        DaDian("save", dadianStr);
    }

    /// <summary>
    /// Stored "GIFTQUESTION" holds a time; while the current time is before it, a requested confirm
    /// of 1 becomes 0, e.g. stored 1000 and now 900 gives 0. A request of 0 stays 0, and a stored
    /// value that is not numeric makes Convert.ToInt64 throw.
    /// </summary>
    public int GetGiftConfirm(int isConfirm = 1)
    {
        //是否弹窗  1是 0否
        var nowtime = Utils.GetCurrentTime();
        var time = System.Convert.ToInt64(PlayerPrefs.GetString("GIFTQUESTION", "0"));
        if (time > 0 && nowtime < time && isConfirm == 1)
        {
            isConfirm = 0;
        }
        return isConfirm;
    }

    /// <summary>
    /// Each id is tried as an avatar part first, then as a suit, then as makeup, so an id found in
    /// several tables is sent as a part; ids found in none are dropped from the request.
    /// </summary>
    public async void Purchase(HashSet<int> purchaseList, int confim = 1)
    {
        //是否弹窗  1是 0否
        confim = GetGiftConfirm(confim);
        PurchaseCS purchaseCS = new PurchaseCS();
        foreach (var one in purchaseList)
        {
            var conf = ConfAvatarParts.Get(one);
            if (conf != null)
            {
                purchaseCS.avatarPartSn.Add(new PurchaseCS.SaveAvatarVo(conf.cloth_type[0], conf.sn, -1));
            }
            else if (ConfSuit.Get(one) != null)
            {
                purchaseCS.avatarPartSn.Add(new PurchaseCS.SaveAvatarVo(suitTabsID, one, 0));
            }
            else if (ConfMakeup.Get(one) != null)
            {
                purchaseCS.avatarPartSn.Add(new PurchaseCS.SaveAvatarVo(makeUpTabsID, one, 0));
            }
        }
        // The log is written before pay_confirm, targetId and roomId are set, so it shows their
        // default values.
        Debugger.Log("PurchaseCS\r\n" + purchaseCS.ToJson());
        purchaseCS.pay_confirm = confim;
        purchaseCS.targetId = avatarPlayerID;
        // A room id is sent only when the dialog was opened for sending a gift; otherwise it is 0.
        purchaseCS.roomId = isAvatarOpenFromSendGift ? roomId : 0;
        string n = await HttpRequestUtil.POSTAsync(LE_COMMON_API.purchaseUrl, purchaseCS, "application/x-www-form-urlencoded");
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("AvatarPurchase", new object[] { n, purchaseCS, purchaseList });
    }

    /// <summary>
    /// Saves only when CheckNetError returns false.
    /// </summary>
    public void OnBtnSaveClick(int a, object b)
    {
        if (!CheckNetError())
            Save();
    }

    /// <summary>
    /// With nothing to buy, a tip is shown. The gift path opens the shop directly. When a suit is
    /// in the buy map, CheckSuitState decides whether to ask the user: the first button adds the
    /// whole suit, and the second adds only needBuyList.
    /// </summary>
    private void BtnBuyClick(int tipsID, bool isAvatarOpenFromSendGift)
    {
        int suitID;
        if (buyDic_typePart.Count < 1)
        {
            OpenTips(tipsID);
        }
        else if (isAvatarOpenFromSendGift)
            OpenShop();
        else if (buyDic_typePart.TryGetValue(1000, out suitID))
        {
            List<int> needBuyList;
            int needCoin;
            bool isSuperAvatarDress, needAlert;
            int needSuperCoin;
            CheckSuitState(suitID, out needCoin, out needBuyList, out isSuperAvatarDress, out needAlert, out needSuperCoin);
            if (needAlert)
            {
                DlgMessageBox._ins.OpenBox(ConfLocalize.Get(10020055).str, ConfLocalize.Get(10020056).str, null, false,
                new ButtonInfo(ConfLocalize.Get(10020057).str, true, () =>
                {
                    AddBuyDic_typePart(buyDic_typePart, suitID);
                    OpenShop();
                }),
                new ButtonInfo(ConfLocalize.Get(10020058).str, true, () =>
                {
                    AddBuyDic_typePart(buyDic_typePart, needBuyList);
                    OpenShop();
                }));
            }
            else
            {
                AddBuyDic_typePart(buyDic_typePart, suitID);
                OpenShop();
            }
        }
        else
        {
            OpenShop();
        }
    }

    /// <summary>
    /// The buy button also resets lastPartID; the gift button below does not.
    /// </summary>
    public void OnBtnBuyClick(int a, object b)
    {
        BtnBuyClick(10020035, false);
        lastPartID = 0;
    }

    /// <summary>
    /// The true argument only picks the branch inside BtnBuyClick; OpenShop still passes the field
    /// isAvatarOpenFromSendGift to the sale dialog.
    /// </summary>
    public void OnBtnSendGiftClick(int a, object b)
    {
        BtnBuyClick(10020063, true);
    }

    /// <summary>
    /// With no argument, every buy entry except the key 1000 entry is passed; with an argument,
    /// only that id is passed. Color mode is on while the sale dialog is open and is switched off
    /// in its close callback.
    /// </summary>
    private void OpenShop(int? characterConfID = null)
    {
        List<int> pars = new List<int>();
        // 存放换装选择的界面
        if (characterConfID == null)
        {
            // 全部包含
            foreach (var item in buyDic_typePart)
            {
                if (item.Key == 1000) continue;
                pars.Add(item.Value);
            }
        }
        else
        {
            // 只包含此角色
            pars.Add((int)characterConfID);
        }

        DlgAvatarSale._ins.Open(() =>
        {
            SetColorMode(false);
        }, null, new object[] { isAvatarOpenFromSendGift, pars });
        SetColorMode(true);
    }

    /// <summary>
    /// The old face's blend shape is reset to weight 0 before the new one is applied, so only one
    /// key of this tab stays active. The tab must already be in curDressDic, because data is read
    /// without a null check.
    /// </summary>
    private void ChangeBlender(int id)
    {
        int type = ConfAvatarParts.Get(id).cloth_type[0];
        AvatarTabData data;
        curDressDic.TryGetValue(type, out data);
        ConfFace conf = ConfFace.Get(data.avatarPartSn);
        if (conf != null)
            UI.role3D.SetBlendShapeWeight(conf.key, 0, EAvatarPartType.Face);
        ConfFace newConf = ConfFace.Get(id);
        if (newConf != null)
            UI.role3D.SetBlendShapeWeight(newConf.key, newConf.value, EAvatarPartType.Face);
        else
        {
            Debugger.LogError(string.Format("ConfFace.Get({0}) == null", id));
        }
        curDressDic[type].avatarPartSn = id;
    }
    /// <summary>
    /// Choosing the part already worn switches to the tab's default instead, e.g. clicking the worn
    /// 501 loads GetDefaultPartID of its tab. If that returns -1, the config lookup fails and an
    /// error is logged.
    /// </summary>
    private void ChangeTexture(int dressId)
    {
        var conf = ConfAvatarParts.Get(dressId);

        AvatarTabData tabData;
        curDressDic.TryGetValue(conf.cloth_type[0], out tabData);
        var oldID = tabData.avatarPartSn;
        //如果已经穿戴了此id,且没有穿戴过默认id
        dressId = (dressId == tabData.avatarPartSn) ? GetDefaultPartID(conf.cloth_type[0]) : dressId;
        conf = ConfAvatarParts.Get(dressId);
        if (conf != null)
        {
            ResLoader loader;
            int clothType = conf.cloth_type[0];
            // One loader per cloth type: clearing the previous loader means only the latest
            // request for a type is kept.
            tLoader = tLoader ?? new Dictionary<int, ResLoader>();
            if (tLoader.TryGetValue(clothType, out loader))
            {
                loader.Clear();
            }
            tLoader[clothType] = ResourceManager.instance.CreateLoader(AssetType.Texture, conf.prefab_name, conf.prefab_name, (obj) =>
            {
                ChangeTextureCD(obj, conf, (type, makeUpType, texture2D) =>
                {
                    UI.role3D.StartMarkUpEffect(type, makeUpType, texture2D);
                });
                CloseLoadingMode(dressId);
            });
            // The outfit map is updated at once, before the texture finishes loading.
            curDressDic[conf.cloth_type[0]].avatarPartSn = dressId;
        }
        else
        {
            Debugger.LogError(string.Format("ConfAvatarParts.Get({0}) == null", dressId));
        }
    }

    /// <summary>
    /// Only one makeup loader is kept, so a new selection clears the previous load. When the
    /// texture arrives, rouge, lip and eye colors are applied; the lip step runs only if the mouth
    /// color config exists, and it also records that color on tab 2013.
    /// </summary>
    private void ChangeMakeup(ConfMakeup confMakeup)
    {
        if (mLoader != null)
        {
            mLoader.Clear();
            mLoader = null;
        }
        mLoader = ResourceManager.instance.CreateLoader(AssetType.Texture, confMakeup.texture_name, confMakeup.texture_name, (obj) =>
        {
            UI.role3D.StartMarkUpEffect(EAvatarPartType.Face, EMakeUpType.YunZhang, DlgColor.HexToColor(confMakeup.color_rouge), obj as Texture2D);
            ConfChangeColor lip = ConfChangeColor.Get(confMakeup.color_mouth);
            if (lip != null)
            {
                UI.role3D.StartMarkUpEffect(EAvatarPartType.Face, EMakeUpType.KouHong, DlgColor.HexToColor(lip.color));
                curDressDic[2013].colorID = confMakeup.color_mouth;
            }

            UI.role3D.StartMarkUpEffect(EAvatarPartType.Face, EMakeUpType.YanYing, DlgColor.HexToColor(confMakeup.color_eye));

            CloseLoadingMode(confMakeup.sn);
        });
    }

    #region btnSave状态

    /// <summary>
    /// Enables saving when the current tab's selection differs from the saved list. For tab 1000
    /// this means any suit part missing from the saved list, e.g. suit parts {10,11} with 10 saved
    /// leaves {11}, which enables saving. For tab 2006, a differing part or color, or a saved lip
    /// color that differs from the makeup's mouth color, enables it. A non-zero characterPartId
    /// always enables saving.
    /// </summary>
    private void UpdateBtnSaveState()
    {
        // Starts true, so a suit missing from config, or a tab absent from the saved list with a
        // non-empty part, leaves saving enabled.
        bool flag = true;
        bool flagOrg = false;
        foreach (var data in orgAvatarTabsList)
        {
            if (data.avatarTabsSn == curAvatarTabs)
            {
                flagOrg = true;
                if (data.avatarTabsSn == 1000)
                {
                    var confSuit = ConfSuit.Get(curAvatarPartId);
                    if (confSuit == null) break;
                    HashSet<int> set = new HashSet<int>(confSuit.avatarparts_list);
                    foreach (var tab in orgAvatarTabsList)
                    {
                        if (set.Contains(tab.avatarPartSn))
                        {
                            set.Remove(tab.avatarPartSn);
                        }
                    }
                    flag = set.Count > 0;
                    break;
                }
                else if (data.avatarTabsSn == 2006)
                {
                    flag = data.avatarPartSn != curAvatarPartId || data.colorID != curDressDic[curAvatarTabs].colorID;
                    
                    if (!flag)
                    {
                        var conf = ConfMakeup.Get(data.avatarPartSn);
                        int lipColorId = -1;
                        foreach (var t in orgAvatarTabsList)
                        {
                            if (t.avatarTabsSn == 2013)
                            {
                                lipColorId = t.colorID;
                                break;
                            }
                        }
                        if (lipColorId == -1 || conf == null)
                            break;
                        flag = lipColorId != conf.color_mouth;
                    }
                    break;
                }
                else
                {
                    flag = data.avatarPartSn != curAvatarPartId || data.colorID != curDressDic[curAvatarTabs].colorID;
                    break;
                }
            }
        }
        if (!flagOrg)
        {
            if (curAvatarPartId == emptyPartId)
            {
                flag = false;
            }
        }

        if (!flag)
        {
            flag = defaultDressData.characterPartId != 0;
        }

        SetBtnSaveState(flag);
    }

    /// <summary>
    /// Color is a struct, so the caller's value is not changed by setting alpha here.
    /// </summary>
    private Color GetColor(Color color, float a)
    {
        color.a = a;
        return color;
    }

    /// <summary>
    /// Ignores the id and turns on only the global indicator.
    /// </summary>
    private void SetLoadingMode(int confCharacterID)
    {
        UI.loadingObj.isLoading = true;
    }

    /// <summary>
    /// Does nothing for items in use or items that need no load. Otherwise older per-item
    /// indicators are cleared, and the absolute sn is matched against active bag buttons and then
    /// scene items. A scene item overwrites a bag entry under the same id in loadingDic.
    /// </summary>
    private void SetLoadingMode(ItemData itemData)
    {
        int id = itemData.sn;
        if (IsItemInUse(itemData) || !CheckNeedLoad(itemData))
            return;
        ClearItemDataListLoad();
        id = System.Math.Abs(id);
        foreach (var one in m_Cmp["bagTrs"] as List<object>)
        {
            var go = Tp<UIButton>.Get((one as Dictionary<string, object>)["btn"]).gameObject;
            if (Tp<UIButton>.Get((one as Dictionary<string, object>)["btn"]).value == id && go.activeSelf)
            {

                AvatarUILoading loading = ((one as Dictionary<string, object>)["loading"] as GameObject).GetComponent<AvatarUILoading>();
                loading.isLoading = true;
                loadingDic[id] = loading;
            }
        }
        if (itemDic.TryGetValue(id, out var item))
        {
            item.loading.isLoading = true;
            loadingDic[id] = item;
        }
        UI.loadingObj.isLoading = true;
    }

    /// <summary>
    /// The global indicator is always turned off; a per-item indicator is turned off only if one
    /// was registered under this exact id.
    /// </summary>
    private void CloseLoadingMode(int id)
    {
        UI.loadingObj.isLoading = false;
        object item;
        if(loadingDic.TryGetValue(id, out item))
        {
            if(item is AvatarUILoading)
            {
                (item as AvatarUILoading).isLoading = false;
            }
            else if (item is AvatarSceneItem)
            {
                (item as AvatarSceneItem).loading.isLoading = false;
            }
        }
    }

    /// <summary>
    /// Drops the references without resetting their isLoading flags.
    /// </summary>
    private void ClearLoadingDic()
    {
        loadingDic.Clear();
    }
    #endregion
}
