/*
 * Drives the avatar dressing dialog, plus small Spine helper components used by its screens.
 * DlgAvatar.OnShow subscribes its handlers to the shared event manager, sets the camera, wallet
 * and shop mode, and starts a one-second loop timer; OnHide removes those same handlers, clears
 * the loaders and removes the timers, so the two must stay paired. The suit helpers read ConfSuit
 * and ConfAvatarParts: PrepareSuitData maps each part to its first suit, and the price and
 * ownership checks add up over a suit's parts. AvatarMoneyBar opens the recharge screens, and each
 * StepData records one undress/dress change, tagged by its change type.
 */
using DG.Tweening;
using LitJson;
using Sirenix.Utilities;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.UI;

public partial class DlgAvatar : DlgBase
{
    /// <summary>
    /// The single shared dialog instance, created when the type loads. Other code reaches the
    /// dialog through it, the same way DlgQipaoTips._ins is used below.
    /// </summary>
    public static DlgAvatar _ins = new DlgAvatar();

    public override void OnShow()
    {
        var eventMgr = LE_Single<LE_Event_Mgr>.Get();
        StatusBarController.Inst.ShowGray();
        eventMgr.DispatchEvent("OnShowScreenClickEffect", null);
        UI.SetBtnDrawPrizeEnable(avatarOpenFrom);
        UI.SetPlayerDataLoadingObj(true);
        // Records network reachability at open time. The loop timer created at the end of OnShow
        // calls OnNetCheck every second.
        curReachable = Application.internetReachability != NetworkReachability.NotReachable;
        // Opens from gift sending show only the shop tab. Full-screen opens jump the camera
        // straight to position 6 with no tween and hide the right-hand panel.
        if (isAvatarOpenFromSendGift)
        {
            UI.SetOnlyShopTab();
        }
        else if (avatarOpenFrom == ConstDefine.AvatarOpenFrom.FullScreenShow)
        {
            // cameraPosDic must already hold key 6 at this point, because SetCamera reads its
            // field of view even when fullScreen picks a different transform.
            SetCamera(6, true, true);
            UI.SetUI(true, true);
            UI.rightPart.SetActive(false);
        }

        ClearSuitData();
        UIManager.instance.SetBg(false);
        eventMgr.DispatchEvent("UI_SHOWAVATAR_SPLASH", 0);
        base.OnShow();
        // Regular frame mode is switched on here with 30 and switched off with the same value in
        // OnHide.
        FrameListener.inst.SetRegularFrame(true, 30);
        eventMgr.AddEvent("ChangeGender", ChangeGender);
        eventMgr.AddEvent("PurchaseScene", PurchaseScene);
        eventMgr.AddEvent("ChangeScene", ChangeScene);
        eventMgr.AddEvent("DeletePlayerAvatarMatching", DeletePlayerAvatarMatching);
        eventMgr.AddEvent("GetWalletUrl", GetWalletUrl);
        eventMgr.AddEvent("GetPlayerData", GetPlayerDataCom);
        eventMgr.AddEvent("GetConfigInfo", GetConfigInfoCom);
        eventMgr.AddEvent("AvatarPostSave", AvatarPostSave);
        eventMgr.AddEvent("AvatarPurchase", AvatarPurchase);
        eventMgr.AddEvent("SaveAvatarMatching", SaveAvatarMatching);
        eventMgr.AddEvent("GetPlayerGuideStep", GetPlayerGuideStep);
        eventMgr.AddEvent("AvatarEnableCharacter", AvatarEnableCharacter);
        eventMgr.AddEvent("AvatarPurchaseCharacter", AvatarPurchaseCharacter);
        eventMgr.AddEvent("GetPlayerDataDef", GetPlayerDataDef);
        eventMgr.AddEvent("GetConfigInfoDef", GetConfigInfoDef);
        eventMgr.AddEvent("UI_QUIT_AVATAR", OnQuitAvatar);
        eventMgr.AddEvent("GiveAvatarSuccess", GiveAvatarSuccess);
        eventMgr.AddEvent("CheckNetState", CheckNetState);
        isOpenAllUI = false;
        shopMode = true;
        SetShopMode(null);
        SetBtnSaveState(false);
        UI.role3D.ClearHideList();
        changeActT = -1f;
        lastChangeT = -1f;
        // Deferred part changes. When a load completes, any parts queued in preBodyParts are shown
        // first, then any in preDelParts are removed, and both queues are reset so each batch
        // applies only once.
        onLoaded = () =>
        {
            if (preBodyParts != null)
            {
                UI.role3D.ShowParts(preBodyParts);
            }
            preBodyParts = null;
            if (preDelParts != null)
            {
                UI.role3D.DelParts(preDelParts);
            }
            preDelParts = null;
        };
        eventMgr.AddEvent("UI_ShopBuyCoinSuccess", UpdateWallet);
        eventMgr.AddEvent("UI_GETMONEY", UpdateWallet);
        eventMgr.AddEvent("UI_AVATAR_BUY_SUCCESS", OnAvatarBuySuccess);
        // Runs after SetShopMode and SetBtnSaveState, so a new-player open ends with all UI
        // hidden.
        if (avatarOpenFrom == ConstDefine.AvatarOpenFrom.NewPlayer)
        {
            SetAllUI(false, false);
        }
        eventMgr.AddEvent("ShopListItemClick", ShopListItemClick);
        eventMgr.AddEvent("UpdateShopList", UpdateShopList);
        LoadPlayerMode();
        UpdateWallet(null);
        // The handle is kept so OnHide can remove it; otherwise the one-second OnNetCheck loop
        // would keep running after the dialog hides.
        mNetCheckTm = TimerManager.Instance.CreateTimer(TimerType.Loop, true, 1f, OnNetCheck);
    }

    /// <summary>
    /// Mirrors OnShow: every AddEvent there has a DelEvent here. A handler added in OnShow needs
    /// its removal added here too, or it keeps firing after the dialog hides.
    /// </summary>
    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        FrameListener.inst.SetRegularFrame(false, 30);
        var eventMgr = LE_Single<LE_Event_Mgr>.Get();
        eventMgr.DelEvent("ChangeGender", ChangeGender);
        eventMgr.DelEvent("PurchaseScene", PurchaseScene);
        eventMgr.DelEvent("ChangeScene", ChangeScene);
        eventMgr.DelEvent("DeletePlayerAvatarMatching", DeletePlayerAvatarMatching);
        eventMgr.DelEvent("GetWalletUrl", GetWalletUrl);
        eventMgr.DelEvent("GetPlayerData", GetPlayerDataCom);
        eventMgr.DelEvent("GetConfigInfo", GetConfigInfoCom);
        eventMgr.DelEvent("AvatarPostSave", AvatarPostSave);
        eventMgr.DelEvent("AvatarPurchase", AvatarPurchase);
        eventMgr.DelEvent("SaveAvatarMatching", SaveAvatarMatching);
        eventMgr.DelEvent("GetPlayerGuideStep", GetPlayerGuideStep);
        eventMgr.DelEvent("AvatarEnableCharacter", AvatarEnableCharacter);
        eventMgr.DelEvent("AvatarPurchaseCharacter", AvatarPurchaseCharacter);
        eventMgr.DelEvent("GetPlayerDataDef", GetPlayerDataDef);
        eventMgr.DelEvent("GetConfigInfoDef", GetConfigInfoDef);
        eventMgr.DelEvent("GiveAvatarSuccess", GiveAvatarSuccess);
        eventMgr.DelEvent("CheckNetState", CheckNetState);
        eventMgr.DelEvent("UI_ShopBuyCoinSuccess", UpdateWallet);
        eventMgr.DelEvent("UI_GETMONEY", UpdateWallet);
        eventMgr.DelEvent("UI_AVATAR_BUY_SUCCESS", OnAvatarBuySuccess);
        eventMgr.DelEvent("ShopListItemClick", ShopListItemClick);
        eventMgr.DelEvent("UpdateShopList", UpdateShopList);
        eventMgr.DelEvent("UI_QUIT_AVATAR", OnQuitAvatar);
        UIManager.instance.SetBg(true);
        // Each of these three loaders is cleared and its field set to null, so a second OnHide
        // skips it. actEffectLoader, by contrast, is cleared but left assigned.
        if (sLoader != null)
        {
            sLoader.Clear();
            sLoader = null;
        }
        if (tLoader != null)
        {
            tLoader.Clear();
            tLoader = null;
        }
        if (mLoader != null)
        {
            mLoader.Clear();
            mLoader = null;
        }
        TimerManager.Instance.RemoveTimer(mTimer);
        TimerManager.Instance.RemoveTimer(mNetCheckTm);
        Avatar.TimelineMgr.instance.Destroy();
        if (actEffectLoader != null)
        {
            actEffectLoader.Clear();
        }
    }

    public override void SetShowDefault()
    {
        base.SetShowDefault();
    }

    /// <summary>
    /// When leachPageOpenDadian is set, the flag is cleared and this call reports nothing;
    /// otherwise a "switch" action is reported. A set flag therefore suppresses exactly one report.
    /// </summary>
    private void DadianSwitch()
    {
        if (leachPageOpenDadian)
        {
            leachPageOpenDadian = false;
            return;
        }
        DaDian("switch", "");
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnMemClear", null);
    }

    /// <summary>
    /// Any non-null payload quits the dialog. A null payload is ignored, so dispatching
    /// UI_QUIT_AVATAR with null does nothing.
    /// </summary>
    private void OnQuitAvatar(object b)
    {
        if (b == null)
        {
            return;
        }
        QuitAvatar();
    }

    /// <summary>
    /// Builds an analytics record from the action and item plus the dialog's state: entry point,
    /// page (shop or my), mode (face or clothes) and current tab. If DaDianMap is already at
    /// daDianName, the record is sent as a plain event; otherwise it is sent by entering that
    /// point.
    /// </summary>
    public void DaDian(string action = "", string item_id = "")
    {
        int from;
        switch (avatarOpenFrom)
        {
            case ConstDefine.AvatarOpenFrom.Lobby:
                // Only lobby and game-room opens get an entry code; every other open reports -1.
                from = 51;
                break;
            case ConstDefine.AvatarOpenFrom.GameRoom:
                from = 48;
                break;
            default:
                from = -1;
                break;
        }
        string page = shopMode ? "shop" : "my";
        string mode = isEditorFaceMode ? "face" : "clothes";
        int tab = curAvatarTabs;
        object data = new { action, from, item_id, page, mode, tab };
        if (DaDianMap.currentName == daDianName)
        {
            DaDianMap.DaDian(data, "");
            return;
        }
        DaDianMap.EnterPoint(daDianName, data);
    }

    /// <summary>
    /// Lazily reads the pos_name of camera position 6 and caches it in _cameraFullScreenPos. If the
    /// config row is missing, it logs an error and returns the still-empty field, so the next get
    /// tries again.
    /// </summary>
    private string cameraFullScreenPos
    {
        get
        {
            if (string.IsNullOrEmpty(_cameraFullScreenPos))
            {
                var conf = Common.Config.ConfAvatarCameraPos.Get(6);
                if (conf != null)
                {
                    _cameraFullScreenPos = conf.pos_name;
                }
                else
                {
                    Debug.LogError(string.Format("Camera full screen position not found for ID: {0}", 6));
                }
            }
            return _cameraFullScreenPos;
        }
    }

    /// <summary>
    /// Rebuilds cameraPosDic from every ConfAvatarCameraPos row, mapping each sn to the transform
    /// of that name under the dialog, together with its fov. A name that is not found logs an error
    /// and falls back to the full-screen camera point, so every configured sn gets an entry and
    /// SetCamera lookups for those ids do not throw.
    /// </summary>
    private void InitCameraPosDic()
    {
        cameraPosDic.Clear();
        Common.Config.ConfAvatarCameraPos.ForEach(data =>
        {
            Transform pos = RecursiveFindObject(UI.transform, data.pos_name);
            if (pos != null)
            {
                cameraPosDic[data.sn] = (pos, data.fov);
                return;
            }
            Debugger.LogError(string.Format("not find {0} p {1}", data.sn, data.pos_name));
            cameraPosDic[data.sn] = (UI.cameraPos_fullScreen, data.fov);
        });
    }

    /// <summary>
    /// Does nothing while a full-screen timeline plays. Calls that are not full screen remember the
    /// id as lastTabCamPos and close any open bubble tip. With directSet the camera snaps into
    /// place; otherwise position and rotation tween over cameraMoveTime, and the background tweens
    /// to its full-screen or default offset too, unless it has a child named
    /// Map_WolfKill_bg01_nomove. In both branches the field of view comes from
    /// cameraPosDic[cameraPosID].
    /// </summary>
    private void SetCamera(int cameraPosID, bool fullScreen = false, bool directSet = false)
    {
        if (isFullScreenTimeLine)
        {
            return;
        }
        if (!fullScreen)
        {
            lastTabCamPos = cameraPosID;
            if (DlgQipaoTips._ins.m_OnOpen)
            {
                DlgQipaoTips._ins.Close();
            }
        }
        Transform target = fullScreen ? UI.cameraPos_fullScreen : cameraPosDic[cameraPosID].Item1;
        Vector3 bgPos = fullScreen ? fullScreenBgPos : defultBgPos;
        if (directSet)
        {
            UI.U3DShowCameraTrans.localPosition = target.localPosition;
            UI.U3DShowCameraTrans.localEulerAngles = target.eulerAngles;
        }
        else
        {
            UI.U3DShowCameraTrans.DOLocalMove(target.localPosition, cameraMoveTime);
            UI.U3DShowCameraTrans.DORotate(target.eulerAngles, cameraMoveTime, RotateMode.Fast);
            if (curAvatarBg != null && curAvatarBg.Find("Map_WolfKill_bg01_nomove") == null)
            {
                curAvatarBg.DOLocalMove(bgPos, cameraMoveTime);
            }
        }
        UI.U3DShowCamera.m_Lens.FieldOfView = cameraPosDic[cameraPosID].Item2;
    }

    /// <summary>
    /// Returns true when no worn tab conflicts with the suit: for each cloth type of each part, any
    /// avatarTabsList entry on that tab holding a different part returns false. A missing suit
    /// gives false, parts missing from config are skipped, and a tab with no entry does not count
    /// against the suit. Example: suit parts 10 (tab 3) and 11 (tab 4) with worn list {tab 3: 10}
    /// gives true.
    /// </summary>
    private bool IsSuitInUse(int sn)
    {
        var suit = Common.Config.ConfSuit.Get(sn);
        if (suit == null)
        {
            return false;
        }
        foreach (int partSn in suit.avatarparts_list)
        {
            var part = Common.Config.ConfAvatarParts.Get(partSn);
            if (part == null)
            {
                continue;
            }
            foreach (int clothType in part.cloth_type)
            {
                foreach (AvatarTabData tabData in avatarTabsList)
                {
                    if (tabData.avatarTabsSn == clothType && tabData.avatarPartSn != part.sn)
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Compares against the integer parsed from ConfParam row 8 on every call. A value that is not
    /// an integer makes int.Parse throw.
    /// </summary>
    public static bool CheckIsAdvancedSuit(int quality_level)
    {
        return quality_level >= int.Parse(Common.Config.ConfParam.Get(8).value);
    }

    /// <summary>
    /// Adds up the cost of every part that GetPriceInfo prices, starting from currency -1 and cost
    /// 0. The first priced part sets the currency; later parts in a different currency are logged
    /// but still added. Example: parts costing 100 and 250 in currency 1 give cost 350 in currency
    /// 1. A missing or empty suit, or one with no priced parts, returns currency -1 and cost 0, and
    /// cost_type stays 1.
    /// </summary>
    public PriceInfo GetSuitPrice(int id)
    {
        PriceInfo price = new PriceInfo(id, -1, 0, 1);
        var suit = Common.Config.ConfSuit.Get(id);
        if (suit != null && suit.avatarparts_list.Length != 0)
        {
            foreach (int partSn in suit.avatarparts_list)
            {
                if (GetPriceInfo(partSn, out PriceInfo partPrice))
                {
                    if (price.currency_type == -1)
                    {
                        price.currency_type = partPrice.currency_type;
                    }
                    else if (price.currency_type != partPrice.currency_type)
                    {
                        Debugger.LogError(string.Format("suit {0} currency_type inconformity", id));
                    }
                    price.cost += partPrice.cost;
                }
            }
        }
        return price;
    }

    /// <summary>
    /// For each suit part, adds the count of the first matching entry in purchasedList and in
    /// receiveList; both lists must be non-null. haveCompleteSuit means every part has a positive
    /// count, and completeSuitCount is then the smallest count. haveNotCompleteSuit means some but
    /// not all parts are owned, and needBuyList is then the whole part list. Example: parts A and B
    /// with counts 2 and 1 give a complete suit with count 1; counts 2 and 0 give an incomplete
    /// suit with needBuyList [A, B].
    /// </summary>
    public void CheckSuitState(int id, out int avatarpartsLength, out List<int> needBuyList, out bool haveCompleteSuit, out bool haveNotCompleteSuit, out int completeSuitCount)
    {
        avatarpartsLength = 0;
        needBuyList = new List<int>();
        haveCompleteSuit = false;
        haveNotCompleteSuit = false;
        completeSuitCount = 0;
        var suit = Common.Config.ConfSuit.Get(id);
        if (suit == null || suit.avatarparts_list.Length < 1)
        {
            return;
        }
        avatarpartsLength = suit.avatarparts_list.Length;
        var ownedCounts = new Dictionary<int, int>();
        // Starts at int.MaxValue so that the first owned count replaces it.
        int minCount = int.MaxValue;
        int maxCount = int.MinValue;
        foreach (int one in suit.avatarparts_list)
        {
            int count = 0;
            defaultDressData.purchasedList.Any(o =>
            {
                if (o.avatarPartSn == one)
                {
                    count += o.count;
                    return true;
                }
                return false;
            });
            defaultDressData.receiveList.Any(o =>
            {
                if (o.avatarPartSn == one)
                {
                    count += o.count;
                    return true;
                }
                return false;
            });
            if (count > 0)
            {
                ownedCounts[one] = count;
                if (count < minCount)
                {
                    minCount = count;
                }
                if (count > maxCount)
                {
                    maxCount = count;
                }
            }
        }
        haveCompleteSuit = ownedCounts.Count == avatarpartsLength;
        haveNotCompleteSuit = !haveCompleteSuit && ownedCounts.Count > 0;
        completeSuitCount = haveCompleteSuit ? minCount : 0;
        if (haveNotCompleteSuit)
        {
            if (haveCompleteSuit)
            {
                foreach (var pair in ownedCounts)
                {
                    if (pair.Value - minCount == 0)
                    {
                        needBuyList.Add(pair.Key);
                    }
                }
            }
            else
            {
                needBuyList = suit.avatarparts_list.ToList();
            }
        }
    }

    /// <summary>
    /// Looks up the suit and forwards its full part list. A missing or empty suit changes nothing.
    /// </summary>
    public void AddBuyDic_typePart(Dictionary<int, int> buyDic_typePart, int suitID)
    {
        var suit = Common.Config.ConfSuit.Get(suitID);
        if (suit == null || suit.avatarparts_list.Length < 1)
        {
            return;
        }
        AddBuyDic_typePart(buyDic_typePart, suit.avatarparts_list.ToList());
    }

    /// <summary>
    /// For each part found in config, maps its first cloth type to the part sn and overwrites any
    /// earlier part on that tab, so a later entry wins. Example: parts 10 and 12 both on tab 3
    /// leave buyDic_typePart[3] = 12. Parts not in config are skipped, and a part with an empty
    /// cloth_type array throws.
    /// </summary>
    public void AddBuyDic_typePart(Dictionary<int, int> buyDic_typePart, List<int> needBuyList)
    {
        if (needBuyList == null || needBuyList.Count < 1)
        {
            return;
        }
        foreach (int partSn in needBuyList)
        {
            var part = Common.Config.ConfAvatarParts.Get(partSn);
            if (part != null)
            {
                buyDic_typePart[part.cloth_type[0]] = partSn;
            }
        }
    }

    /// <summary>
    /// Fills partSuitDic with part sn -&gt; suit sn across all suits. When a part belongs to
    /// several suits, the first suit visited keeps it and later ones only log. Nothing is cleared
    /// first, so a second call keeps the existing mappings.
    /// </summary>
    private void PrepareSuitData()
    {
        Common.Config.ConfSuit.ForEach(x =>
        {
            if (x.avatarparts_list != null)
            {
                x.avatarparts_list.ForEach(part =>
                {
                    if (partSuitDic.ContainsKey(part))
                    {
                        Debugger.Log(string.Format("", part, partSuitDic[part], x.sn));
                        return;
                    }
                    partSuitDic[part] = x.sn;
                });
            }
        });
    }

    /// <summary>
    /// Adds the part's suit to the item list at most once. A part with no suit, or whose suit is
    /// already in suitHashSet, adds nothing. Passing the same set through a loop keeps each suit
    /// from being added twice. The suit is added with -1 as the second argument.
    /// </summary>
    private void AddSuitItemDataList(int partSn, bool isGift, ref HashSet<int> suitHashSet, ReceiveItem receiveItem = null)
    {
        if (partSuitDic.TryGetValue(partSn, out int suitSn) && !suitHashSet.Contains(suitSn))
        {
            suitHashSet.Add(suitSn);
            AddItemDataList(suitSn, -1, isGift, receiveItem);
        }
    }

    /// <summary>
    /// Calls Save only when CheckNetError reports no error, then quits in either case, so with a
    /// network error the dialog closes without saving.
    /// </summary>
    private void SaveAndQuit()
    {
        if (!this.CheckNetError())
        {
            Save(true);
        }
        QuitAvatar();
    }

    private void OpenShopDefault()
    {
        OpenShop(null);
    }

    #region advanced

    private int curIndex = -1;
    private List<CharacterItemData> dataList = new List<CharacterItemData>();

    private List<Common.Config.ConfAvatarTabs> shopTabList = new List<Common.Config.ConfAvatarTabs>();
    private List<Common.Config.ConfAvatarTabs> haveTabList = new List<Common.Config.ConfAvatarTabs>();
    private List<Common.Config.ConfAvatarTabs> faceTabList = new List<Common.Config.ConfAvatarTabs>();

    /// <summary>
    /// 当前展示的套装id,最多有8个部件
    /// </summary>
    private List<ItemData> itemDataList = new List<ItemData>();

    /// <summary>
    /// [AvatarTabs]--[AvatarPart]
    /// </summary>
    private Dictionary<int, int> buyDic_typePart = new Dictionary<int, int>();

    private Dictionary<int, int> buyDic_Parttype = new Dictionary<int, int>();
    private Dictionary<int, AvatarTabData> curDressDic = new Dictionary<int, AvatarTabData>();

    /// <summary>
    /// 预装配触发时的事件
    /// </summary>
    private List<StepData> stepDatas = new List<StepData>();

    /// <summary>
    /// 资源下载监听
    /// </summary>
    private Dictionary<int, ResLoader> tLoader = new Dictionary<int, ResLoader>();

    #endregion

    # region FaceRig

    /// <summary>
    /// Starts at 1. Going by the DressData.lotteryOpen note, where 0 means open, this default reads
    /// as not open.
    /// </summary>
    private int _lotteryOpen = 1;

    #endregion

    private List<Common.Config.ConfAvatarBG> sceneConfList = new List<Common.Config.ConfAvatarBG>();
    private Dictionary<int, AvatarSceneItem> itemDic = new Dictionary<int, AvatarSceneItem>();
    private Dictionary<int, AvatarSaveItem> saveItemDic = new Dictionary<int, AvatarSaveItem>();
    private HashSet<int> suitTab = new HashSet<int>();
    private Dictionary<int, int> manDefaultDic = new Dictionary<int, int>();
    private Dictionary<int, int> womanDefaultDic = new Dictionary<int, int>();
    private HashSet<int> defaultPartSnSet = new HashSet<int>();
    private Dictionary<int, object> loadingDic = new Dictionary<int, object>();
    /// <summary>
    /// Background offsets that SetCamera tweens to: this one for full screen, defultBgPos for the
    /// normal view.
    /// </summary>
    private readonly Vector3 fullScreenBgPos = new Vector3(0f, -0.14f, -3f);
    private readonly Vector3 defultBgPos = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// Maps camera id to (transform, field of view). Filled by InitCameraPosDic and read by
    /// SetCamera.
    /// </summary>
    private Dictionary<int, (Transform, float)> cameraPosDic = new Dictionary<int, (Transform, float)>();
    /// <summary>
    /// Maps part sn to suit sn. Filled by PrepareSuitData and read by AddSuitItemDataList.
    /// </summary>
    private Dictionary<int, int> partSuitDic = new Dictionary<int, int>();
}

/// <summary>
/// Each handler takes (index, data) and ignores both. The xiu coin and coin handlers open the
/// recharge dialog in their own mode, while the diamond handler dispatches
/// OpenRechargeInOtherPackage instead.
/// </summary>
public static class AvatarMoneyBar
{
    /// <summary>The wallet's add buttons (the control ids the dressing dialogs give them).</summary>
    public enum ClickType
    {
        Diamond = 1601,
        XiuCoin = 1602,
        Coin = 1603,
    }

    public static void OnAddXiuCoinClick(int index, object data)
    {
        DlgRechargeCoin._ins.Open(null, null, DlgRechargeCoin.OpenType.XiuCoin);
    }

    public static void OnAddCoinClick(int index, object data)
    {
        DlgRechargeCoin._ins.Open(null, null, DlgRechargeCoin.OpenType.Coin);
    }

    public static void OnAddDiamondClick(int index, object data)
    {
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OpenRechargeInOtherPackage", null);
    }
}

/// <summary>
/// On each enable, waits a random delay between delayMin (0 by default) and delayMax seconds, then
/// loops animA on track 0, so copies enabled together start out of step. Without a SkeletonGraphic
/// nothing happens.
/// </summary>
public class RandomSpineAnimator : MonoBehaviour
{
    public float delayMin;
    public float delayMax = 0.6f;
    [SpineAnimation("", "", true, false)]
    public string animA = "idle";
    private SkeletonGraphic skeletonAnimation;

    private IEnumerator DelayEnable()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(delayMin, delayMax));
        skeletonAnimation.AnimationState.SetAnimation(0, animA, true);
    }

    private void OnEnable()
    {
        skeletonAnimation = GetComponent<SkeletonGraphic>();
        if (skeletonAnimation == null)
        {
            return;
        }
        StartCoroutine(DelayEnable());
    }
}

/// <summary>
/// On each enable: clears the graphic, plays animA once on track 0, queues animB looping on track 1
/// after delayB, and hides delayEnableObj. After delayB seconds it dispatches eventName, shows
/// delayEnableObj and hides delayDisableObj.
/// </summary>
public class SpineAnimatorController : MonoBehaviour
{
    [SpineAnimation("", "", true, false)]
    public string animA;
    [SpineAnimation("", "", true, false)]
    public string animB;
    public GameObject delayEnableObj;
    public GameObject delayDisableObj;
    public string eventName;
    public float delayB = 1f;

    private IEnumerator DelayEnable()
    {
        // A delayB of zero or less skips the wait, so the event and the object toggles run at
        // once, inside OnEnable's StartCoroutine call.
        if (delayB > 0f)
        {
            yield return new WaitForSeconds(delayB);
        }
        if (!string.IsNullOrEmpty(eventName))
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent(eventName, null);
        }
        if (delayEnableObj != null)
        {
            delayEnableObj.SetActive(true);
        }
        if (delayDisableObj != null)
        {
            delayDisableObj.SetActive(false);
        }
    }

    private void OnEnable()
    {
        SkeletonGraphic graphic = GetComponent<SkeletonGraphic>();
        if (graphic == null)
        {
            return;
        }
        graphic.Clear();
        graphic.AnimationState.SetAnimation(0, animA, false);
        if (!string.IsNullOrEmpty(animB))
        {
            graphic.AnimationState.AddAnimation(1, animB, true, delayB);
        }
        if (delayEnableObj != null)
        {
            // Hidden here so that the coroutine's SetActive(true) is what shows it once the delay
            // ends.
            delayEnableObj.SetActive(false);
        }
        StartCoroutine(DelayEnable());
    }
}

/// <summary>
/// Forwards the listed Spine events to the shared event manager, dispatching each one under the
/// Spine event's own name.
/// </summary>
public class SpineEventCtrl : MonoBehaviour
{
    [SpineEvent("", "skeletonAnimation", true, true, false)]
    public List<string> eventName = new List<string>();
    private List<Spine.EventData> eventData = new List<Spine.EventData>();

    private void OnEnable()
    {
        SkeletonGraphic graphic = GetComponent<SkeletonGraphic>();
        if (graphic == null)
        {
            return;
        }
        // Initializes the skeleton without overwriting, so its data exists before FindEvent looks
        // names up.
        graphic.Initialize(false);
        eventData.Clear();
        foreach (string name in eventName)
        {
            eventData.Add(graphic.Skeleton.Data.FindEvent(name));
        }
        // Removing before adding keeps a single subscription however many times the object is
        // enabled.
        graphic.AnimationState.Event -= HandleAnimationStateEvent;
        graphic.AnimationState.Event += HandleAnimationStateEvent;
    }

    private void HandleAnimationStateEvent(Spine.TrackEntry trackEntry, Spine.Event e)
    {
        foreach (Spine.EventData data in eventData)
        {
            if (data == e.Data)
            {
                Debugger.Log("Event fired! " + e.Data.Name);
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent(e.Data.Name, null);
            }
        }
    }
}

/// <summary>
/// Destroys the linked object when this component is destroyed, so obj does not outlive it.
/// </summary>
public class DestroyAction : MonoBehaviour
{
    public GameObject obj;

    private void OnDestroy()
    {
        if (obj != null)
        {
            Destroy(obj);
        }
    }
}

/// <summary>
/// Model steps also record which avatar tab changed.
/// </summary>
internal class StepDataModel : StepData
{
    public int avatarTabs;

    public StepDataModel(int undressID, int dressID, int avatarTabs) : base(undressID, dressID)
    {
        changeType = AvatarChangeType.Model;
        this.avatarTabs = avatarTabs;
    }
}

/// <summary>
/// Only sets the change type. Blender, Texture and Makeup steps carry no more data than the base
/// class.
/// </summary>
internal class StepDataBlender : StepData
{
    public StepDataBlender(int undressID, int dressID) : base(undressID, dressID)
    {
        changeType = AvatarChangeType.Blender;
    }
}

internal class StepDataTexture : StepData
{
    public StepDataTexture(int undressID, int dressID) : base(undressID, dressID)
    {
        changeType = AvatarChangeType.Texture;
    }
}

internal class StepDataMakeup : StepData
{
    public StepDataMakeup(int undressID, int dressID) : base(undressID, dressID)
    {
        changeType = AvatarChangeType.Makeup;
    }
}

/// <summary>
/// One recorded change step: the id taken off and the id put on. Each subclass constructor sets
/// changeType; the base constructor leaves it at the enum's default.
/// </summary>
internal class StepData
{
    public AvatarChangeType changeType;
    public int undressID;
    public int dressID;

    public StepData(int undressID, int dressID)
    {
        this.undressID = undressID;
        this.dressID = dressID;
    }
}
