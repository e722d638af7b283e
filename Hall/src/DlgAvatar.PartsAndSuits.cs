/*
 * Handles the avatar dressing dialog's server responses and turns part and suit choices from
 * config into model changes on the 3D role. Response handlers parse JSON through DressDataBase.
 * They update the cached dress data, its purchasedList inventory and curDressDic, which holds the
 * tab, part and color for each cloth type, and then refresh buttons or open tips and dialogs. The
 * part loaders fill two shared lists: preDelParts holds model names to delete and preBodyParts
 * holds body parts to show again. Suit state (inSuitMode, lastSuitID, suitTab) is set by
 * SetSuitMode and read by TakeOffSuit, so a later single part can break up a worn suit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Playables;
using Common.Config;
using Common;
using Newtonsoft.Json;
using Sirenix.Utilities;

public partial class DlgAvatar : DlgBase
{
    /// <summary>
    /// Calls SetGameObject every time the property is read, passing whether playerSex is 1 and the
    /// role3D object; the result is not stored.
    /// </summary>
    private SAvatarShow3D sAvatarShow3D => UI.avatarCapture.SetGameObject((playerSex == 1), UI.role3D.gameObject);

    #region AvatarCS 获取
    /// <summary>
    /// Handles the player data response in str. On success it stores the raw JSON and the parsed
    /// data, then runs the scene, avatar, tab and button setup in sequence before starting the
    /// blink timer.
    /// </summary>
    private void GetPlayerData(object o,bool isCheck) {
        string str = (string)o;
        var playerData = DressDataBase<PlayerDataSC>.FromJson(str);

        // Runs before the check, so the loading indicator is off on both paths; retry turns it
        // back on.
        UI.SetPlayerDataLoadingObj(false);

        // The cache write and both dress data fields are set after this check, so a failed
        // response leaves them as they were.
        if (string.IsNullOrEmpty(str) || playerData == null || playerData.code != 0) {
            // The same closure is the box's default action and the retry button's action, so both
            // reload the player model.
            Action retry = () => {           
                LoadPlayerMode();
                UI.SetPlayerDataLoadingObj(true);

            };
            // Two buttons: one closes the dialog through OnCloseButtonClick(6, 6), the other runs
            // retry.
            DlgMessageBox._ins.OpenBox(string.Empty, GetConfLocalize(10020059), retry,
               new ButtonInfo(GetConfLocalize(10020061), true, () => { OnCloseButtonClick(6, 6); }),
               new ButtonInfo(GetConfLocalize(10020060), true, retry));
            return;
        }
        defaultJsonStr = str;
        AvatarManager.WriteData(playerData); // 写入个人虚拟形象缓存       
        defaultDressData = playerData.data;
        // Parsed again from the stored string instead of reusing playerData.data, so it is the
        // result of its own FromJson call.
        orgDefaultDressData = DressDataBase<PlayerDataSC>.FromJson(defaultJsonStr).data;
        _lotteryOpen = playerData.data.lotteryOpen;

        // 初始化 GetPlayerData的结果数据
        loadDefaultMode = false;

        InitScene();
        SetAvatar();

        InitAvatarData();
        // The default position is skipped only when the dialog was opened from AccountInfo.
        if (avatarOpenFrom != ConstDefine.AvatarOpenFrom.AccountInfo){
            SetDefaultPos();
        }
        InitAvatarTypes();
        // OnDrawPrize refreshes the tab list only while shopMode is false.
        shopMode = true;
        SetBtnBackState();
        SetBtnNextState();
        SetBtnSaveState();
        SetGenderState();
        PrintDressDic();

        //播放眨眼
        ResetBlinkNextTime();
        // A frame-loop timer compares realtimeSinceStartup, which ignores timeScale, with
        // blinkNextTime; when the time is reached it fires the "stand" trigger and schedules the
        // next blink.
        mTimer = TimerManager.Instance.CreateTimer(TimerType.FrameLoop, true, 1.0f, () => {
            if (Time.realtimeSinceStartup >= blinkNextTime) {
                UI.role3D.SetTrigger("stand", SelveVia.EAvatarPartType.None);
                ResetBlinkNextTime();
            }
        });

        isDlgColorOpen = false;
        isSceneShopOpen = false;
        UI.avatarCapture.Init(defaultDressData);
        
        // Set to 51 for AvatarOut and 48 for Packbag; any other entry leaves -1, so DaDian runs
        // only for those two entries.
        int dadianType = -1;
        if ( avatarOpenFrom == ConstDefine.AvatarOpenFrom.AvatarOut ) {
            dadianType = 51;
        }else if ( avatarOpenFrom == ConstDefine.AvatarOpenFrom.Packbag ) {
            dadianType = 48;
        }
        if ( dadianType  != -1) {
            DaDian("", "");
        }

        // Runs last; GetPlayerGuideStep returns at once unless the dialog was opened from
        // AvatarOut.
        GetPlayerGuideStep();
    }
    /// <summary>
    /// objs holds the response JSON, the SaveCS that was sent and whether to show a tip. On code 0
    /// both tab lists are rebuilt from the sent request, not from the response, so they match what
    /// was saved.
    /// </summary>
    private void AvatarPostSave(object o) {
        object[] objs = (object[])o;
        string str = (string)objs[0];
        SaveCS carrier = (SaveCS)objs[1];
        bool showTips = (bool)objs[2];

     
        Debugger.Log("AvatarPostSave sc\r\n" + str);

        if (CheckNetError(str)) {
            return;
        }
            
        var sc = DressDataBase<SaveSC>.FromJson(str);
        if (sc.code ==0) {
            if (showTips) OpenTips(10020014);
            // 保存成功后帮定数据
            avatarTabsList.Clear();
            orgAvatarTabsList.Clear();

            // 逆序遍历
            for (int i = carrier.avatarPartSn.Count - 1; i >= 0; i--) {
                // Walks the request backwards, so both lists end up in the reverse of the request
                // order. Each saved tabSn is expected to have an entry in curDressDic already,
                // because the entry is updated in place and not created.
                SaveCS.SaveAvatarVo avo = carrier.avatarPartSn[i];

                avatarTabsList.Add(new AvatarTabData(avo.tabSn, avo.partSn, avo.colorSn, 1));
                orgAvatarTabsList.Add(new AvatarTabData(avo.tabSn, avo.partSn, avo.colorSn, 1));

                // 显示虚拟形象数据
                curDressDic[avo.tabSn].avatarTabsSn = avo.tabSn;
                curDressDic[avo.tabSn].avatarPartSn = avo.partSn;
                curDressDic[avo.tabSn].colorID = avo.colorSn;
            }
            // Refreshes the list with the same item count and the current part selected.
            UI.avatarListContent.SetDataNum(itemDataList.Count, curAvatarPartId, true, true);

            UpdateBtnSaveState();
            // needCheck is false, so the capture runs even when needTakePhoto is not set.
            TakePhoto(false);
        } else {
            DlgTips._ins.Open(null, null, sc.message);
        }
    }

    /// <summary>
    /// objs holds the response JSON, the PurchaseCS and the set of part IDs sent. Code 0 is
    /// success, -2 raises the recharge event, -1100 opens the convert dialog with the same ID set,
    /// and any other code shows the server message.
    /// </summary>
    private void AvatarPurchase(object o) {
        object[] objs = (object[])o;
        string str = (string)objs[0];
        PurchaseCS carrier = (PurchaseCS)objs[1];
        HashSet<int> sendList = (HashSet<int>)objs[2];
        Debugger.Log("PurchaseSC\r\n" + str);
        if (CheckNetError(str)) {
            return;
        }
        var sc = DressDataBase<PurchaseSC>.FromJson(str);
        if (sc == null) {
            Debugger.LogError("PurchaseSC ==null");
            return;
        }

        if (sc.code == 0) {
            // Resets the last part worn before the success handling below.
            lastPartID = 0; // 重置上一件服饰
            DealBuySucc(carrier, sc); // 处理购买成功
            ClearBuyData();
            UseCharacter(false);
        } else if (sc.code == -2) { // 服饰购买不足"指定的资产不足"
            DlgTips._ins.Open(null, null, sc.message);
            Debugger.LogError("跳转金币购买");
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OpenRechargeInOtherPackage");
        } else if (sc.code == -1100) { // 虚拟形象服饰购买不足，出现弹框询问
            DlgAvatarBuyConvert._ins.Open(null, null, new object[] { sc.data.result, sendList });
        } else {
            DlgTips._ins.Open(null, null, sc.message);   
        }

        // 购买失败时重置点击购买状态
        if (sc.code != 0) DlgAvatarSale._ins.isClickBuy = false;

        // 打点
        string sendAvatarList = "";
        // Joins the sent IDs and drops the trailing comma; for example {3, 7} gives "3,7," and
        // then "3,7". This runs for failed responses too, and the event name starts with send_ or
        // buy_ depending on isAvatarOpenFromSendGift.
        foreach (int id in sendList) {
            sendAvatarList += id.ToString() + ",";
        }
        sendAvatarList = sendAvatarList.Substring(0, sendAvatarList.Length - 1);
        if (isAvatarOpenFromSendGift) {
            DaDian(sc.code == 0 ? "send_complete" : "send_failed", sendAvatarList);
        } else {
            DaDian(sc.code == 0 ? "buy_complete" : "buy_failed", sendAvatarList);
        }
    }

    // 确认购买虚拟形象角色
    private void AvatarPurchaseCharacter(object o) {
        // objs holds the response JSON, the PurchaseCS and the bought character's sn. On success
        // the inventory count for that sn goes up by one, or a new Item with color -1 and count 1
        // is added.
        object[] objs = (object[])o;
        string str = (string)objs[0];
        PurchaseCS carrier = (PurchaseCS)objs[1];
        int sn = (int)objs[2];

        Debugger.Log("PurchaseSC\r\n" + str);
        if (CheckNetError(str)) {
            return;
        }
        var sc = DressDataBase<PurchaseSC>.FromJson(str);
        if (sc == null) {
            Debugger.LogError("PurchaseSC ==null");
            return;
        }

        if (sc.code == 0) {
            OpenTips(10020013);
            // 背包内增加
            bool hasPart = false;
            foreach (Item item in defaultDressData.purchasedList) {
                if (item.avatarPartSn == sn) {
                    item.count++;
                    hasPart = true;
                    break;
                }
            }
            if (!hasPart) {
                var item = new Item(sn, -1);
                item.count = 1;
                defaultDressData.purchasedList.Add(item);
            }
            // Button state is refreshed only when the character config exists.
            ConfAvatarCharacter confAvatarCharacter = ConfAvatarCharacter.Get(sn);
            if (confAvatarCharacter != null) {
                RefreshBtnState(confAvatarCharacter);
            }
            UseCharacter(false);
            // Returning here means the isClickBuy reset at the end runs only for failed purchases.
            return;
        } else if (sc.code == -2) { // 服饰购买不足"指定的资产不足"
            DlgTips._ins.Open(null, null, sc.message);
            Debugger.LogError("跳转金币购买");
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OpenRechargeInOtherPackage");
        } else if (sc.code == -1100) { // 虚拟形象服饰购买不足，出现弹框询问
            // Unlike the part purchase, this passes an empty ID set plus PurchaseWithoutConfirm as
            // a third element.
            DlgAvatarBuyConvert._ins.Open(null, null, new object[] { sc.data.result, new HashSet<int>(), new Action(PurchaseWithoutConfirm) });
        } else {
            DlgTips._ins.Open(null, null, sc.message);
        }

        DlgAvatarSale._ins.isClickBuy = false;
    }

    /// <summary>
    /// Merges draw rewards into the inventory. A reward adds its num to the entry with the same
    /// itemId, or adds a new Item with color -1 and count num; for example, an existing count 1
    /// plus a reward of num 2 gives 3.
    /// </summary>
    public void OnDrawPrize(List<DoDrawPrizeSC.PackData> rewardsItems) {
        if (rewardsItems != null && rewardsItems != null) {
            foreach (var reward in rewardsItems) {
                bool hasPart = false;
                foreach (Item item in defaultDressData.purchasedList) {
                    if (item.avatarPartSn == reward.itemId) {
                        item.count += reward.num;
                        hasPart = true;
                        break;
                    }
                }
                if (!hasPart) {
                    var item = new Item(reward.itemId, -1);
                    item.count = reward.num;
                    defaultDressData.purchasedList.Add(item);
                }
            }
        }

        if (!shopMode) {
            // Reopens the current tab with -1 so the list shows the new counts; this is skipped in
            // shop mode.
            OnAvatarTypeClick(-1, curAvatarTabs);
        }
    }

    // 购买后处理
    void DealBuySucc(PurchaseCS purchaseCS, PurchaseSC purchaseSC) {
        // 送礼成功
        if (isAvatarOpenFromSendGift) {
            // For a gift the inventory is not updated: the sale dialog closes, the wallet
            // refreshes and the avatar screen quits.
            DlgAvatarSale._ins.Close();
            UpdateWallet();
            this.QuitAvatar();
            return; 
        }

        // 纠正背包数据
        HashSet<int> existPart = new HashSet<int>();
        // existPart removes duplicate partSn values in buyParts, so each distinct part adds at
        // most one to its count; two entries for part 10 give +1. New entries take colorSn from
        // the response.
        if (purchaseSC.data != null && purchaseSC.data.buyParts != null) {
            foreach (var item in purchaseSC.data.buyParts) {
                if (!existPart.Contains(item.partSn)) {           // 使用的是排重后的数据
                    existPart.Add(item.partSn);
                    bool hasPart = false;
                    foreach (Item item1 in defaultDressData.purchasedList) {
                        if (item1.avatarPartSn == item.partSn) {
                            item1.count++;
                            hasPart = true;
                            break;
                        }
                    }
                    if (!hasPart) {
                        var item1 = new Item(item.partSn, item.colorSn);
                        item1.count = 1;
                        defaultDressData.purchasedList.Add(item1);
                    }
                }
            }
        }

        // 购买成功
        OpenTips(10020013);
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_AVATAR_BUY_SUCCESS");
        RefreshBtn(true);

        // 省去单次穿保存，提高速度
        if (curAvatarTabs != 4001 && avatarOpenFrom != ConstDefine.AvatarOpenFrom.AvatarInIntro && avatarOpenFrom != ConstDefine.AvatarOpenFrom.AvatarOutIntro && !this.CheckNetError() ) {
            // Reached only when the current tab is not 4001, the dialog was not opened from an
            // intro entry and no net error is reported; otherwise the bought part is not saved as
            // worn.
            Save(false); // 穿上
        } 
         
        // Closes the sale dialog whether or not the save ran.
        DlgAvatarSale._ins.Close();
    }

    // 穿搭
    void SaveAvatarMatching(object o) {
        // On code 0 the saved matching is added to the man list when the returned sex is 1 and to
        // the woman list otherwise, then SetSaveList redraws the list.
        string str = (string)o;
        Debugger.Log("SaveAvatarMatching sc\r\n" + str);
        if (CheckNetError(str)) {
            return;
        }
        var sc = DressDataBase<SaveAvatarMatchingSC>.FromJson(str);
        if (sc.code == 0) {
            OpenTips(10020014);
            var matchingList = (sc.data.sex == 1 ? defaultDressData.manMatchingList : defaultDressData.womanMatchingList); 
            matchingList.Add(sc.data.playerAvatarMatchingVo);

            SetSaveList();
        } else {
            DlgTips._ins.Open(null, null, sc.message);
        }
    }

    //获取新手引导的状态
    void GetPlayerGuideStep() {
        // Returns early on the review server and for every open source except AvatarOut.
        if (AppConst.IsImport) return; // 审核服
        if (avatarOpenFrom != ConstDefine.AvatarOpenFrom.AvatarOut) return;

        // A null URL becomes an empty string before the request.
        string url = LE_COMMON_API.getPlayerGuideStep ?? "";
        Debugger.Log("getPlayerGuideStep CS\r\n" + url);
        // The response is not handled inline; it is sent out as the "GetPlayerGuideStep" event
        // with the raw string.
        Selrevio.HttpRequestUtil.AsyncGet(url, (string str) => {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("GetPlayerGuideStep", str);
        });
    }

    /// <summary>
    /// Opens the guide dialog only when code is 0 and data is 0; any other data value opens
    /// nothing.
    /// </summary>
    void GetPlayerGuideStep(object o) {
        string str = (string)o;
        Debugger.Log("getPlayerGuideStep SC\r\n" + str);
        var sc = DressDataBase<GetPlayerGuideStepSC>.FromJson(str);
        if (sc.code == 0) {
            if (sc.data == 0) {
                DlgAvatarGuide._ins.Open(null, null, sc.data);
            }
        } else {
            DlgTips._ins.Open(null, null, sc.message);
        }
    }
    #endregion
    #region take photo

    /// <summary>
    /// 拍照
    /// </summary>
    void TakePhoto(bool needCheck = true) => UIManager.instance.StartCoroutine(_TakePhoto(needCheck));

    /// <summary>
    /// Removes the cloned model from both capture roots; it is also passed to the capture as its
    /// completion callback.
    /// </summary>
    private void ClearPos() {
        AvatarCaptureScreenshot.ClearChild(UI.avatarCapture.manShow.transform);
        AvatarCaptureScreenshot.ClearChild(UI.avatarCapture.womanShow.transform);
    }
    /// <summary>
    /// Exits when needCheck is set and no photo is pending. Otherwise it waits for the end of the
    /// frame, clones the role's first child under the pose root for the player's sex with zero
    /// local position and rotation, and starts the capture keyed by avatarPlayerID.
    /// </summary>
    IEnumerator _TakePhoto(bool needCheck = true) {
        if (needCheck && !needTakePhoto) yield break;
        yield return new WaitForEndOfFrame();
        bool isMan = playerSex == 1;

        // Clearing first removes any earlier clone, so only one copy sits under the capture roots.
        ClearPos();
        UI.avatarCapture.manShow.gameObject.SetActive(isMan);
        UI.avatarCapture.womanShow.gameObject.SetActive(!isMan);
        GameObject g = UnityEngine.Object.Instantiate(UI.role3D.transform.GetChild(0).gameObject);
        g.transform.SetParent(isMan ? UI.avatarCapture.manPos : UI.avatarCapture.womanPos);
        g.transform.localPosition = Vector3.zero;
        g.transform.localEulerAngles = Vector3.zero;
        UIManager.instance.StartCoroutine(UI.avatarCapture.TakePhoto($"{avatarPlayerID}", 1f, this.ClearPos));
        // Cleared right after the capture coroutine starts, before the capture finishes.
        needTakePhoto = false;
    }
    #endregion
    #region 带套装标记

    /// <summary>
    /// Returns the first suit in the suitTabsID clothing list that is fully worn, or -1. A suit
    /// counts as worn when, for every part with a config, curDressDic holds that part on each of
    /// its cloth types; for example, parts A (types 1 and 3) and B (type 5) need slots 1 and 3 to
    /// hold A and slot 5 to hold B. Parts without config are skipped.
    /// </summary>
    int curSuit {
        get {
            var suits = GetClothList(suitTabsID);
            if (suits != null) {
                foreach (var suit in suits) {
                    bool succ = true;
                    int partID = suit; // 记录套装ID
                    var confSuit = ConfSuit.Get(suit);
                    foreach (var avatarPartId in confSuit.avatarparts_list) {
                        var confAvatarPart = ConfAvatarParts.Get(avatarPartId);
                        if (confAvatarPart == null) continue;
                        foreach (var type in confAvatarPart.cloth_type) {
                            if (curDressDic[type].avatarPartSn != confAvatarPart.sn) {
                                succ = false;
                                break;
                            }
                        }
                        if (!succ) break;
                    }
                    if (succ) return partID;
                }
            }
            return -1;
        }
    }
    #endregion

    #region 上层界面设置

    /// <summary>
    /// Shows or hides the top, bottom and back UI; the right panel also stays hidden on tab 4001.
    /// The camera position list is indexed by playerSex - 1, so sex 1 uses index 0.
    /// </summary>
    public void SetAllUI(bool isOpen, bool setPreviewCameraPos = false) {
        isOpenAllUI = isOpen;
        UI.topRoot.SetActive(isOpen);
        UI.rightPart.SetActive(isOpen && (curAvatarTabs != 4001));
        UpdateBottomShow(isOpen);
        UI.btnBack.SetActive(isOpen);

        if (isOpen) {
            DaDian("", "");
            var confTab = ConfAvatarTabs.Get(curAvatarTabs);
            if (confTab != null) SetCamera(confTab.cameraPos[playerSex - 1], false, false);
            if (avatarOpenFrom == ConstDefine.AvatarOpenFrom.AvatarSceneChange) {
                // When opened from a scene change, this dialog's name is pushed onto UINameStack
                // and becomes TopUIName.
                UINameStack.Push(mz_Name);
                TopUIName = UINameStack.Peek();
            }
        } else {
            DlgColor._ins.Close();
            var confTab = ConfAvatarTabs.Get(1001);
            // On close the camera moves to tab 1001's position, but only once dress data has
            // loaded.
            if (defaultDressData != null && confTab != null) SetCamera(confTab.cameraPos[playerSex - 1], false, false);
        }

    }
    #endregion 上层界面设置

    #region 载入服饰

    // 获取默认服饰名
    private string GetDefaultDress(ConfAvatarParts conf) {
        // Gives the fallback prefab for a part. A part with one cloth type gets the default part
        // of that tab, a part with two types gets twoPlaceDressDefaultID's prefab, and any other
        // length or a missing config gives an empty string.
        if (conf == null) return string.Empty;

        int len = conf.cloth_type.Length;
        switch (len) {
            case 1:
                var confAvatarTabs = ConfAvatarTabs.Get(conf.cloth_type[0]);
                if (confAvatarTabs != null) {
                    var dressWithSuitCode = GetDefaultPartID(confAvatarTabs.sn);
                    var confAvatarPart = ConfAvatarParts.Get(dressWithSuitCode);
                    if (confAvatarPart != null) return confAvatarPart.prefab_name;
                }
                break;
            case 2:
                var twoPlaceDress = ConfAvatarParts.Get(twoPlaceDressDefaultID);
                if (twoPlaceDress != null) return twoPlaceDress.prefab_name;
                break;
        }
        return string.Empty;
    }

    // 增加要删除的模型
    private void AddDelParts(params string[] list) {
        // preDelParts is created on first use; names are appended without checking for duplicates.
        if (preDelParts == null) {
            preDelParts = new List<string>();
        }
        preDelParts.AddRange(list);
    }

    // 加载服饰默认挂点
    private void LoadPart(int dressId, int unDressId = 0) {
        // Loads a part by its prefab, swapping it for unDressId when that is non-zero. If the
        // asset is missing, the loading state for dressId is closed and nothing else changes.
        var conf = ConfAvatarParts.Get(dressId);

        //! 是否挂了默认资源
        if (!ResourceManager.instance.IsHasAssets(AssetType.DlgAvatar, conf.prefab_name)) {
            Debugger.LogError("没有这个资源 Asset Name:" + conf.prefab_name);
            CloseLoadingMode(dressId);
            return;
        }

        HashSet<string> removeSet = new HashSet<string>(); // 要显示的
        HashSet<string> addSet = new HashSet<string>(); // 要隐藏的
        if (unDressId != 0) {
            var unDressConf = ConfAvatarParts.Get(unDressId);
            // Both sets receive the hidden parts of the part being taken off.
            removeSet.AddRange(unDressConf.dis_part);
            addSet.AddRange(unDressConf.dis_part);
            //! 类型不一致需要删除先穿服饰
            if (unDressConf.cloth_type[0] != conf.cloth_type[0]) {
                // The old prefab is queued for deletion only when its first cloth type differs
                // from the new part's.
                AddDelParts(unDressConf.prefab_name);
            }
        }

        //! 先载入，再删（顺序执行）
        var cs = UI.role3D;
        List<(string, string)> dressNames = new List<(string, string)>();
        // Each entry pairs the new prefab with its default fallback prefab from GetDefaultDress.
        dressNames.Add((conf.prefab_name, GetDefaultDress(conf)));
        cs.AddParts(dressNames, dressId);
        UI.role3D.AddHideList(conf.dis_part.ToList());
        // Parts the new dress hides are taken out of the pending show list, so the load does not
        // show them again.
        DelShowPartWhenLoad(conf.dis_part.ToList());
        var res = addSet.ToList();
        // Old hidden parts still in the role's hide list at this point are dropped; the rest are
        // queued to show. If the old part hid sock and leg and the new one hides leg, only sock is
        // queued.
        for (int i = res.Count - 1; i >= 0; i--) {
            if (UI.role3D.HideListContains(res[i])) res.RemoveAt(i);
        }
        AddShowPartWhenLoad(res);
        // Runs after the check above, so an entry hidden by both parts, such as leg in that
        // example, is also removed from the hide list here.
        foreach (var remove in removeSet) {
            UI.role3D.HideListRemove(remove);
        }
    }

    // load时要强制显示的
    private void DelShowPartWhenLoad(List<string> lst) {
        // Does nothing before the list exists; List.Remove takes out the first matching entry for
        // each name.
        if (preBodyParts == null) {
            return;
        }
        foreach (var item in lst) {
            preBodyParts.Remove(item);
        }
    }

    // load时要隐藏的
    private void AddShowPartWhenLoad(List<string> lst) {
        // Removing before adding moves a name to the end instead of adding another copy when it is
        // already listed once.
        if (preBodyParts == null) {
            preBodyParts = new List<string>();
        }
        foreach (var item in lst) {
            preBodyParts.Remove(item);
            preBodyParts.Add(item);
        }
    }

    // 卸载服饰，显示身体
    private void UnloadPart(int unDressId) {
        // Queues the part's prefab for deletion and shows the body parts it hid; an unknown ID is
        // ignored.
        var unDressConf = ConfAvatarParts.Get(unDressId);
        if ( unDressConf != null ) {
            AddDelParts(unDressConf.prefab_name);
            AddShowPartWhenLoad(unDressConf.dis_part.ToList());
        }
    }

    // 保存提取套装信息
    void TakeOffSuit(ItemData itemData, int dressId) {
        // Acts only in suit mode and when the new part uses a cloth type held by the suit. A suit
        // whose config exists but is not advanced is left alone; a missing config goes on to take
        // the suit off.
        if (inSuitMode && CheckSuitModeOff(dressId)) {
            var conf = ConfSuit.Get(lastSuitID);
            if (conf != null && !CheckIsAdvancedSuit(conf.quality_level)) return;

            HashSet<int> skipSet = new HashSet<int>();
            // On tab 1000 dressId is a suit, so the cloth types of all its parts are skipped;
            // otherwise dressId is a single part.
            if ( curAvatarTabs == 1000 ) {
                ConfSuit confSuit = ConfSuit.Get(dressId);
                if (confSuit != null) { 
                    foreach (int id in confSuit.avatarparts_list) {
                        ConfAvatarParts conf1 = ConfAvatarParts.Get(id);
                        if (conf1 != null) { 
                            skipSet.AddRange(conf1.cloth_type);
                        }
                    }
                }
            }else { 
                ConfAvatarParts conf1 = ConfAvatarParts.Get(dressId);
                if (conf1 != null) { 
                    skipSet.AddRange(conf1.cloth_type);
                }
            }
            // skipLoadLink is set before LoadSuit, and suit state is cleared after it.
            skipLoadLink = true;
            LoadSuit(lastSuitID, true, itemData, skipSet);
            ClearSuitData();
        }
    }

    // 加载整套服装, 参数：服饰id ， 是否卸下
    // takeOff true：卸下， false：穿上
    private void LoadSuit(int dressId, bool takeOff, ItemData itemData, HashSet<int> skipSet = null) {

        // Only putting a suit on checks its config. Taking off reloads default parts for cloth
        // types that have one; other types have their prefab deleted and their slot set to 0.
        var conf = ConfSuit.Get(dressId);
        if (!takeOff) {
            if (conf == null || conf.avatarparts_list.Length < 1) {
                Debugger.LogError($"ConfSuit.Get({dressId}) == null");
                return;
            }
        }

        List<int> dressIDs = new List<int>();
        if (takeOff) {   // 脱下套装
            HashSet<string> removeSet = new HashSet<string>(); // 要删除的模型
            foreach (int itemId in conf.avatarparts_list) {
                ConfAvatarParts partConf = ConfAvatarParts.Get(itemId);
                if (partConf != null) {
                    foreach(var type in partConf.cloth_type){
                        // break leaves this part's type loop, so every later type of the same part
                        // is skipped too; types [1, 3] with skip set {1} leave type 3 untouched.
                        if (skipSet != null && skipSet.Contains(type)) break;
                        if (ContainDefaultPartID(type)) { 
                            dressIDs.Add(GetDefaultPartID(type));
                        }else { 
                            removeSet.Add(partConf.prefab_name);
                            curDressDic[type].avatarPartSn = 0; 
                        }
                    }
                }
            }
            AddDelParts(removeSet.ToArray());
        } else {
            dressIDs.AddRange(conf.avatarparts_list);
        }
        SetLoadingMode(itemData);
        // Loading mode is set first, then the IDs load with the item's type and the current part
        // as the selected ID.
        LoadClothWithIDList(dressIDs, itemData.type, curAvatarPartId);
    }

    /// <summary>
    /// Puts each ID in list on the role. Part IDs update curDressDic for every cloth type they
    /// cover. Blender and texture tabs are changed in place, and IDs without a part config are
    /// tried as makeup. Replaced parts then decide which models to delete and which body parts to
    /// show, and SetCharacter gets the collected prefab names and tab data.
    /// </summary>
    private void LoadClothWithIDList(List<int> list, int type, int dressID = -1) {

        List<string> parts = new List<string>();
        List<AvatarTabData> avatarTabDatas = new List<AvatarTabData>();

        HashSet<int> subtypeSet = new HashSet<int>(); // 需要隐藏的整大套装的类型
        HashSet<string> disHash = new HashSet<string>();
        // Writes one slot and collects the prefab and its hidden parts. The slot color is the
        // first change_color or 0, but the tab data uses -1 when change_color is empty.
        void AddData(int cloth_type, ConfAvatarParts cd) {
            if (cd != null) {
                curDressDic[cloth_type].avatarTabsSn = cloth_type;
                curDressDic[cloth_type].avatarPartSn = cd.sn;
                curDressDic[cloth_type].colorID = cd.change_color != null && cd.change_color.Length > 0 ? cd.change_color[0] : 0;

                parts.Add(cd.prefab_name);
                disHash.AddRange(cd.dis_part); // 该模块底下要隐藏的模块

                avatarTabDatas.Add(new AvatarTabData(cloth_type, cd.sn, cd.change_color.Length > 0 ? cd.change_color[0] : -1, type));
            }
        };

        foreach (var partSn in list) {
            var conf = ConfAvatarParts.Get(partSn);
            if (conf != null) {
                foreach (var cloth_type in conf.cloth_type) {
                    // 如果一个loader 带两个类型？
                    if (curDressDic.ContainsKey(cloth_type)) {
                        // The change type comes from the tab of the part's first cloth type and is
                        // used for each of its types.
                        var changeType = (AvatarChangeType)ConfAvatarTabs.Get(conf.cloth_type[0]).change_type;
                        switch (changeType) {
                            case AvatarChangeType.Blender:
                                ChangeBlender(partSn);
                                // continue skips AddData, so blender and texture changes do not
                                // touch curDressDic here.
                                continue;
                            case AvatarChangeType.Texture:
                                ChangeTexture(partSn);
                                continue;
                            default:
                                break; // 换色和卸下
                        }

                        // 换普通服饰
                        int lastPart = curDressDic[cloth_type].avatarPartSn;
                        // Picking the part already worn leaves the type loop, so nothing changes
                        // for this part.
                        if (partSn == lastPart) break;
                        // subtypeSet collects the sn of each replaced part.
                        subtypeSet.Add(lastPart);
                        var conf0 = ConfAvatarParts.Get(lastPart);
                        // Type==2的情况是连身衣服，ClothType为1 | 3，这会导致一些部位被隐藏，比如袜子，根据类型来将Type==2的衣服对应2个部位入库
                        if (conf0 != null && conf0.cloth_type.Length > 1) {
                            // When the replaced part covered several types, each other type is
                            // refilled from defaultAvatarList. Replacing a one-piece on types 1
                            // and 3 with a top on type 1 puts the type 3 default back.
                            foreach (int extCT in conf0.cloth_type) {
                                if (extCT != cloth_type) {
                                    var ext = defaultAvatarList.Find((AvatarTabData o) => { return o.avatarTabsSn == extCT; });
                                    if (ext != null) {
                                        AddData(extCT, ConfAvatarParts.Get(ext.avatarPartSn));
                                    }
                                }
                            }
                        }
                    } else {
                        // A new slot starts with color 0; AddData below fills in the real values.
                        curDressDic[cloth_type] = new AvatarTabData(cloth_type, conf.sn, 0, type);
                    }
                    AddData(cloth_type, conf);
                }
            } else {
                // IDs with no part config are looked up as makeup.
                var confmake = ConfMakeup.Get(partSn);
                if (confmake != null) {
                    ChangeMakeup(confmake);
                } else {
                    Debugger.LogError($"ConfAvatarParts ConfMakeup .Get({partSn}) == null");
                }
            }
        }
        HashSet<string> removeSet = new HashSet<string>(); // 要隐藏的模块
        HashSet<string> addSet = new HashSet<string>();
        // For each replaced part, hidden parts no new part hides are queued to show. Its prefab is
        // deleted only if no listed part's first cloth type is among its types; an old part on [1,
        // 3] stays when a new part starts on type 3.
        foreach (var id in subtypeSet) {
            var itConf = ConfAvatarParts.Get(id);
            if (itConf != null) {
                if (itConf.dis_part != null && itConf.dis_part.Length > 0) {
                    foreach (var item in itConf.dis_part) {
                        if (!disHash.Contains(item)) {
                            removeSet.Add(item);
                        }
                    }
                }
                var removeItemSuit = true;
                foreach (var n in list) {
                    var cdtN = ConfAvatarParts.Get(n);
                    if (cdtN != null && itConf.cloth_type.Contains(cdtN.cloth_type[0])) {
                        removeItemSuit = false;
                        break;
                    }
                }

                if (removeItemSuit) {
                    addSet.Add(itConf.prefab_name);
                }
            }
        }
        AddDelParts(addSet.ToArray());
        AddShowPartWhenLoad(removeSet.ToList());

        // Prefab names and tab data go in the order they were added, together with dressID.
        UI.role3D.SetCharacter(parts, avatarTabDatas, dressID);
    }

    #endregion

    #region 套装数据

    public bool IsInSuitMode => inSuitMode;
    public int LastSuitID => lastSuitID;
    /// <summary>
    /// lastSuitID is kept after clearing, so LastSuitID still reports the previous suit.
    /// </summary>
    private void ClearSuitData() {
        inSuitMode = false;
        suitTab.Clear();
    }

    /// <summary>
    /// An unknown suit ID changes nothing. Otherwise suitTab is rebuilt from the cloth types of
    /// every part in the suit that has a config.
    /// </summary>
    private void SetSuitMode(int id) {
        var conf = ConfSuit.Get(id);
        if (conf != null) {
            inSuitMode = true;
            lastSuitID = id;
            suitTab.Clear();

            if (conf.avatarparts_list != null) {
                foreach (var partID in conf.avatarparts_list) {
                    var itConf = ConfAvatarParts.Get(partID);
                    if (itConf != null) {
                        suitTab.AddRange(itConf.cloth_type);
                    }
                }
            }
        }
    }

    // 检查将穿的服饰是否脱下套装， true 脱下
    private bool CheckSuitModeOff(int id) {
        // True when any cloth type of the part is held by the current suit; suitTab {1, 3, 5} and
        // a part on type 3 give true.
        var item = ConfAvatarParts.Get(id);
        if (item != null) {
            if (item.cloth_type != null) {
                foreach (var type in item.cloth_type) {
                    if (suitTab.Contains(type)) {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 是否在当前的服装装扮数据中有互斥项
    /// </summary>
    private bool IsSubtypeMutex(int id, out AvatarTabData avatarTabData) {
        // Returns false for a missing part, a zero subtype or an empty mutex list. Otherwise it
        // returns the first worn slot whose part has a non-zero subtype, a non-empty mutex list
        // and a subtype in this part's mutex set. Part A with mutex [4] matches a worn part with
        // subtype 4.
        avatarTabData = null;
        var currConfAvatarParts = ConfAvatarParts.Get(id); 
        if (currConfAvatarParts == null || currConfAvatarParts.cloth_subtype == 0 || currConfAvatarParts.mutex_subtype.Length < 1)
            return false;
        //服饰子类型互斥集合
        HashSet<int> mutexSubTypeSet = new HashSet<int>(currConfAvatarParts.mutex_subtype);
        foreach (var pair in curDressDic) {
            var confAvatarParts = ConfAvatarParts.Get(pair.Value.avatarPartSn);
            // 是否装扮包含当前服装的类型，并且type>0
            if (confAvatarParts != null && confAvatarParts.cloth_subtype != 0 && confAvatarParts.mutex_subtype.Length>=1&&mutexSubTypeSet.Contains(confAvatarParts.cloth_subtype)) {
                avatarTabData = pair.Value;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 检查当前装扮中的互斥服装，有则提示
    /// </summary>
    private void SetSubtypeMutex() {
        // Checks every worn part and shows the tip once if any clash is found; no slot is changed
        // here.
        bool removeOne = false;
        AvatarTabData item;
        // The part IDs are copied to a list before the loop.
        foreach (var id in curDressDic.Values.Select(o => o.avatarPartSn).ToList()) {
            if (IsSubtypeMutex(id, out item)) {
                removeOne = true;
            }
        }
        if (removeOne) {
            OpenTips(10020033);
        }
    }

    /// <summary>
    /// 刷新背包期的互斥数据
    /// </summary>
    private void RefreshSubtypeMutex() {
        AvatarTabData item;
        // Each bag entry's button value is an index into itemDataList; an index outside the list
        // is shown with no clash.
        foreach (Dictionary<string, object> bagTr in m_Cmp["bagTrs"] as List<object>) {
            int key = (int)(Tp<UIButton>.Get(bagTr["btn"]).value);
            bool subtypeMutex = false;
            if ( key >= 0 && key < itemDataList.Count ) { 
                subtypeMutex = IsSubtypeMutex(itemDataList[key].sn,out item);
            }
            AvatarClothesItem.SetSubtypeMutex(bagTr, subtypeMutex);
        }
    }

    /// <summary>
    ///  选择场景
    /// </summary>
    public void ChangeScene(ConfAvatarBG conf, Action action = null) {
        for (int i = 0; i < UI.stageRoot.childCount; i++) {
            UnityEngine.Object.DestroyImmediate(UI.stageRoot.GetChild(i).gameObject);
        }
        // The previous loader is cleared before a new one is made, so only one scene load is held
        // at a time.
        if (sLoader != null) {
            sLoader.Clear();
            sLoader = null;
        }
        sLoader = ResourceManager.instance.CreateLoader(AssetType.DlgAvatar,
                            conf.prefab_name,
                            conf.prefab_name,
            (obj) => {
                if (obj == null) {
                    Debugger.LogError("加载 " + conf.prefab_name + " == null");
                } else {
                    // action runs only when the load succeeds, before the scene is placed.
                    action?.Invoke();
                    GameObject go = obj as GameObject;
                    curAvatarBg = go.transform;
                    go.transform.parent = UI.stageRoot;
                    // Position and angle are read as x, y and z from the config arrays; scale is
                    // uniform.
                    go.transform.localPosition = new Vector3(conf.position[0], conf.position[1], conf.position[2]);
                    go.transform.localScale = Vector3.one * conf.scale;
                    go.transform.localEulerAngles = new Vector3(conf.angle[0], conf.angle[1], conf.angle[2]);
                }
                // Sent after both a failed and a successful load.
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_OnSceneChanged");

            }, null, "");
    }
    #endregion
}
