/*
 * Drives the avatar dressing dialog's interface: it builds and sorts the item list for the
 * selected tab, marks which entry is currently worn, swaps the 3D role's parts, colours and
 * makeup, and toggles the shop, colour, scene and full-screen layouts. Tab clicks go through
 * OnAvatarTypeClick, which picks a camera and a view: hero tab 4001, scene tab 3001, saved-outfit
 * tab 3002, or the ordinary part list built into itemDataList. For ordinary parts, the list's
 * per-cell callback OnItemUpdate reads curDressDic, buyDic_typePart and curSuit to highlight the
 * current entry. Load callbacks end the loading state, reapply colours and play an animation,
 * timeline or effect, all sharing state such as curAvatarTabs, shopMode and isCloseCenter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Common.Config;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using SelveVia;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using Sirenix.Utilities;
using Selrevio;
using UnityEngine.Events;
using Avatar;

public partial class DlgAvatar : DlgBase {
    /// <summary>
    /// Groups the parts in the buy basket by the suit they belong to. When the basket holds as many
    /// distinct parts of a suit as that suit's avatarparts_list length, those single-part entries
    /// are removed and the suit sn is added under the key 1000. For example, a suit listing three
    /// parts with all three in the basket collapses into one suit entry, while two of three stay as
    /// separate parts.
    /// </summary>
    private void JudgeDiff() {
        var dirtySuitPartList = new Dictionary<int, HashSet<int>>();
        foreach (var partsSn in buyDic_typePart.Values) {
            var conf = ConfAvatarParts.Get(partsSn);
            if (conf != null) {
                if (!dirtySuitPartList.ContainsKey(conf.suitID)) {
                    dirtySuitPartList[conf.suitID] = new HashSet<int>();
                }

                dirtySuitPartList[conf.suitID].Add(conf.sn);
            }
        }

        // Removal happens only in this second loop, after the first loop over
        // buyDic_typePart.Values has finished, so that enumeration is never interrupted by
        // RemoveBuyData.
        foreach (var keyValuePair in dirtySuitPartList) {
            var conf = ConfSuit.Get(keyValuePair.Key);
            // The count comes from a HashSet, so the same part sn is counted once; parts with no
            // config were dropped in the first loop and never count toward a suit.
            if (conf != null && conf.avatarparts_list.Length == keyValuePair.Value.Count) {
                foreach (var suitPartsSn in keyValuePair.Value) {
                    // buyDic_Parttype maps a part sn back to the type key it was stored under,
                    // which is passed to RemoveBuyData along with the sn.
                    RemoveBuyData(buyDic_Parttype[suitPartsSn], suitPartsSn);
                }

                AddBuyData(1000, keyValuePair.Key);
            }
        }
    }

    /// <summary>
    /// Runs JudgeDiff first, so any completed suit is merged in the basket, then fills the save,
    /// buy and send-gift labels from localized strings and finally updates which of those buttons
    /// is visible.
    /// </summary>
    private void SetBtnSaveState() {
        JudgeDiff();
        var str_save = ConfLocalize.Get(10010007).str;
        UI.Text_Save.SetText(str_save);
        var str_buy = ConfLocalize.Get(10010008).str;
        UI.Text_Buy.SetText(str_buy);
        var str_sendGift = ConfLocalize.Get(10020062).str;
        UI.Text_SendGift.SetText(str_sendGift);
        RefreshBtn();
    }

    private void SetBtnSaveState(bool ns) {
    }

    /// <summary>
    /// Shows a confirmation box; only the second button's callback acts, leaving full-screen mode
    /// first if it is on and then requesting the gender change.
    /// </summary>
    private void OnBtnSexClick(int a, object b) {
        DlgMessageBox._ins.OpenBox(ConfLocalize.Get(10020016).str, ConfLocalize.Get(10020015).str, null, new ButtonInfo(ConfLocalize.Get(10020018).str, true), new ButtonInfo(ConfLocalize.Get(10020017).str, true, () => {
            if (isCloseCenter) {
                OnFullScreenBtnClick();
            }

            ChangeSex();
        }));
    }

    //更换性别
    private void ChangeSex() {
        UI.clothToggle.isOn = true;
        // Flips between the two gender values: 1 becomes 2, and 2 (or any value other than 1)
        // becomes 1.
        int sex = playerSex == 1 ? 2 : 1;
        // The server response string and the new gender are broadcast as the ChangeGender event;
        // playerSex itself is not changed in this method.
        Selrevio.HttpRequestUtil.AsyncGet($"{LE_COMMON_API.changeGenderUrl}?gender={sex}", string.Empty, (string str) => {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ChangeGender", new object[] { str, sex });
        });
    }

    /// <summary>
    /// 设置性别状态
    /// </summary>
    private void SetGenderState() {
        // Exactly one marker shows for gender 1 or 2; any other value hides both.
        UI.sex_man.SetActive(playerSex == 1);
        UI.sex_woman.SetActive(playerSex == 2);
    }

    /// <summary>
    /// 设置颜色模式
    /// </summary>
    /// <param name="isColorMode"></param>
    public void SetColorMode(bool isColorMode) {
        if (!isCloseCenter) {
            UI.rightPart.SetActive(!isColorMode && (curAvatarTabs != 4001));
        }

        UpdateBottomShow(!isColorMode);
    }

    private void UpdateBottomShow(bool isShow) {
        UI.bottom.SetActive(isShow);
        // The list is rebuilt only if it was marked dirty while hidden; the flag is cleared first
        // so one change triggers one rebuild.
        if (isShow && isListDataDirty) {
            isListDataDirty = false;
            UI.avatarListContent.SetDataNum(itemDataList.Count, curAvatarPartId, ignoreSameEffect: false, true);
        }
    }

    /// <summary>
    /// 点击颜色按钮
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnBtnColorClick(int a, object b) {
        if (curDressDic.ContainsKey(curAvatarTabs)) {
            //取颜色
            int avatarPartSn = curDressDic[curAvatarTabs].avatarPartSn;
            var conf = ConfAvatarParts.Get(avatarPartSn);
            if (conf == null) {
                return;
            }

            isDlgColorOpen = true;
            Action<int> action = delegate(int c) {
                curDressDic[curAvatarTabs].colorID = c;
                UpdateBtnSaveState();
            };

            // Shop mode is switched off while the panel is open; the close callback leaves colour
            // mode and sets shop mode back to false in full-screen mode or null otherwise.
            SetShopMode(false);
            DlgColor._ins.Open(delegate {
                SetColorMode(false);
                SetShopMode(isCloseCenter ? false : null);
            }, null, new object[] { conf, curDressDic[curAvatarTabs].colorID, action, conf.sn == curDressDic[curAvatarTabs].avatarPartSn });
            SetColorMode(true);
        }
    }

    /// <summary>
    /// Opening the scene dialog hides the left, right and bottom panels and sets isSceneShopOpen;
    /// nothing in this method shows them again.
    /// </summary>
    private void OnBtnSceneClick(int a, object b) {
        DlgAvatarScene._ins.Open();
        isSceneShopOpen = true;

        UI.leftPart.SetActive(false);
        UI.rightPart.SetActive(false);
        UI.bottom.SetActive(false);
    }

    /// <summary>
    /// Returns the first colour option of the tab's default part, or white when that part has no
    /// config or lists no colour options.
    /// </summary>
    public Color GetDefaultColor(int avatarTabsID) {
        int avatarPartSn = GetDefaultPartID(avatarTabsID);

        ConfAvatarParts conf = ConfAvatarParts.Get(avatarPartSn);
        if (conf == null || conf.change_color == null || conf.change_color.Length == 0) {
            return Color.white;
        }

        ConfChangeColor confColor = ConfChangeColor.Get(conf.change_color[0]);

        return DlgColor.HexToColor(confColor.color);
    }

    /// <summary>
    /// Only parts whose first tab has color_show set are recoloured. A colour saved in
    /// orgAvatarTabsList for the same part sn wins over the part's first listed colour. ChangeColor
    /// then applies it according to curAvatarTabs, so the current tab must be the part's tab for
    /// the right makeup channel to be used.
    /// </summary>
    public void SetDefaultColor(int avatarPartsID) {
        ConfAvatarParts conf = ConfAvatarParts.Get(avatarPartsID);
        ConfAvatarTabs tabsConf = ConfAvatarTabs.Get(conf.cloth_type[0]);
        if (tabsConf.color_show != 0) {
            AvatarTabData avatarTabData = this.orgAvatarTabsList.Find(delegate(AvatarTabData o) {
                return o.avatarPartSn == avatarPartsID;
            });
            int colorID = conf.change_color[0];
            if (avatarTabData != null) {
                colorID = avatarTabData.colorID;
            }

            ChangeColor(colorID);
        }
    }

    /// <summary>
    /// Does nothing while m_OnOpen is false. An unknown colour id logs an error and falls back to
    /// white. The makeup channel is chosen by curAvatarTabs: skin also uses the config intensity
    /// when the colour exists, the eyebrow colour tints the beard too, lipstick, contact lens and
    /// blush all go through the EYEBROW part, and any other tab is left unchanged.
    /// </summary>
    public void ChangeColor(int id) {
        if (!m_OnOpen) {
            return;
        }

        Color color = Color.white;
        ConfChangeColor conf = ConfChangeColor.Get(id);
        if (conf != null) {
            color = DlgColor.HexToColor(conf.color);
        }
        else {
            Debugger.LogError($"颜色错误{id}");
        }

        switch (curAvatarTabs) {
            case 2001://皮肤
                if (conf != null) {
                    UI.role3D.StartMarkUpEffect(EAvatarPartType.HAIR, EMakeUpType.Skin, color, conf.intensity);
                }
                else {
                    UI.role3D.StartMarkUpEffect(EAvatarPartType.HAIR, EMakeUpType.Skin, color);
                }
                break;
            case 2007://眉毛
                UI.role3D.StartMarkUpEffect(EAvatarPartType.EYEBROW, EMakeUpType.EyeBrow, color);
                UI.role3D.StartMarkUpEffect(EAvatarPartType.BEARD, EMakeUpType.Beard, color);
                break;
            case 2008://口红
                UI.role3D.StartMarkUpEffect(EAvatarPartType.EYEBROW, EMakeUpType.Lipstick, color);
                break;
            case 2011://美瞳
                UI.role3D.StartMarkUpEffect(EAvatarPartType.EYEBROW, EMakeUpType.ColorContact, color);
                break;
            case 2013://腮红
                UI.role3D.StartMarkUpEffect(EAvatarPartType.EYEBROW, EMakeUpType.Cheek, color);
                break;
        }
    }

    /// <summary>
    /// Starts the skin and eyebrow colours from the default parts of tabs 2001 and 2007, then
    /// overrides each with the colour saved for that tab in avatarTabsList; if a tab appears twice,
    /// the later entry wins. The eyebrow colour is applied to the beard as well, as ChangeColor
    /// does.
    /// </summary>
    private void InitColor() {
        Color tCol = GetDefaultColor(2001);
        Color eCol = GetDefaultColor(2007);
        foreach (AvatarTabData tabData in avatarTabsList) {
            if (tabData.avatarTabsSn == 2001) {
                ConfChangeColor tChangeColorConf = ConfChangeColor.Get(tabData.colorID);
                tCol = DlgColor.HexToColor(tChangeColorConf.color);
            }

            if (tabData.avatarTabsSn == 2007) {
                ConfChangeColor changeColorConf = ConfChangeColor.Get(tabData.colorID);
                eCol = DlgColor.HexToColor(changeColorConf.color);
            }
        }

        UI.role3D.StartMarkUpEffect(EAvatarPartType.HAIR, EMakeUpType.Skin, tCol);
        UI.role3D.StartMarkUpEffect(EAvatarPartType.EYEBROW, EMakeUpType.EyeBrow, eCol);
        UI.role3D.StartMarkUpEffect(EAvatarPartType.BEARD, EMakeUpType.Beard, eCol);
    }


    /// <summary>
    /// Runs after the whole model loads: notifies onLoaded, loads the linked cloth and ends the
    /// loading state. On hero tab 4001 the loading key is the selected character's sn, or 0 if
    /// there is none, instead of dressId. SetAvatar runs only when loadDefaultMode is set.
    /// </summary>
    private void OnModelLoaded(int dressId) {
        onLoaded?.Invoke();
        LoadClothLink(dressId);
        if (curAvatarTabs == 4001) {
            CloseLoadingMode(curConfCharacter != null ? curConfCharacter.sn : 0);
        }
        else {
            CloseLoadingMode(dressId);
        }

        
        if (loadDefaultMode) {
            SetAvatar();
        }
    }

    /// <summary>
    /// Plays the pending character's animation and clears it so a later load does not replay it.
    /// The queued parts to show and to delete are applied and their queues set to null, so each
    /// queue takes effect once, before a photo is taken.
    /// </summary>
    private void OnAllPartLoadOK() {
        if (curConfCharacter != null) {
            PlayAnimOrTimeline(curConfCharacter);
            curConfCharacter = null;
        }

        if (preBodyParts != null) {
            UI.role3D.ShowParts(preBodyParts);
        }

        preBodyParts = null;
        if (preDelParts != null) {
            UI.role3D.DelParts(preDelParts);
        }

        preDelParts = null;
        TakePhoto();
    }

    /// <summary>
    /// Waits to the end of the frame before playing the state, and one more frame before resetting
    /// the role's local position to zero, so the reset happens after the new state has taken
    /// effect.
    /// </summary>
    private async void WaitPlayAni(Animator ani, string aniState) {
        await UniTask.WaitForEndOfFrame();
        ani.Play(aniState);
        //等待一帧
        await UniTask.WaitForEndOfFrame();
        UI.role3D.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// A character with action ids plays one chosen by Random.Range with integer bounds, which
    /// excludes the upper bound, so any index from 0 to Length-1; its effect is created only if
    /// act_effect is set. Without action ids, a configured timeline replaces the one in
    /// curTimeLineID, whose id is stored so a later tab switch can stop it.
    /// </summary>
    private void PlayAnimOrTimeline(ConfAvatarCharacter conf) {
        if (conf.act_id != null && conf.act_id.Length > 0) {
            int index = Random.Range(0, conf.act_id.Length);
            ConfAvatarAni aniConf = ConfAvatarAni.Get(conf.act_id[index]);
            if (aniConf != null) {
                SetAnimTrigger(aniConf.change_act);
                if (!string.IsNullOrEmpty(conf.act_effect)) {
                    CreateActEffect(conf.act_effect);
                }
            }
            else {
                Debugger.LogError($"ConfAvatarAni.Get({conf.act_id[index]}) == null");
            }
        }
        else if (!string.IsNullOrEmpty(conf.act_timeline)) {
            TimelineMgr.instance.StopTimeLine(curTimeLineID);

            curTimeLineID = TimelineMgr.instance.PlayTimeLine(conf.act_timeline, UI.role3D.actorEntity, delegate {
            }, EAvatarPartType.ALLBODY, true, delegate {
            });
        }
    }

    /// <summary>
    /// Per-part load callback: ends loading for this part, reapplies the default or saved colour of
    /// curAvatarPartId, then plays a random action of that part. Parts with no action but with a
    /// timeline put the animator in its stand state and play the timeline without storing its id.
    /// </summary>
    private void OnPartLoadedFunc(int dressId) {
        LoadClothLink(dressId);
        CloseLoadingMode(dressId);
        SetDefaultColor(curAvatarPartId);
        ConfAvatarParts partConf = ConfAvatarParts.Get(curAvatarPartId);

        if (partConf.act_id.Length > 0) {
            int index = Random.Range(0, partConf.act_id.Length);
            var x = ConfAvatarAni.Get(partConf.act_id[index]);
            if (x != null) {
                // changeActT throttles actions: at 10 s with act_time 3 the next action can start
                // at 13 s or later, and loads before then skip both the animation trigger and the
                // effect.
                if (Time.realtimeSinceStartup >= changeActT) {
                    changeActT = Time.realtimeSinceStartup + x.act_time;
                    SetAnimTrigger(x.change_act);
                    CreateActEffect(partConf.act_effect);
                }
            }
            else {
                Debugger.LogError($"ConfAvatarAni.Get({partConf.act_id[index]}) == null");
            }
        }
        else if (!string.IsNullOrEmpty(partConf.act_timeline)) {
            //暂停动画
            SetAnimStand();
            TimelineMgr.instance.PlayTimeLine(partConf.act_timeline, UI.role3D.actorEntity, delegate { }, EAvatarPartType.ALLBODY, false, null);
        }
    }

    /// <summary>
    /// Destroys the current effect object and clears any earlier loader before starting a new load,
    /// so a new effect replaces the old one. The loaded object is parented to the role with zero
    /// local rotation and position and unit scale; a null result only logs an error.
    /// </summary>
    private void CreateActEffect(string res) {
        ClearActEffectObj();
        if (string.IsNullOrEmpty(res)) {
            return;
        }

        actEffectLoader?.Clear();
        actEffectLoader = ResourceManager.instance.CreateLoader(AssetType.Effect, res, res, delegate(UnityEngine.Object obj) {
            if (obj == null) {
                Debugger.LogError("CreateActEffect ResourceManager.instance.CreateLoader " + res + " error");
                return;
            }

            actEffectObj = obj as GameObject;
            actEffectObj.transform.parent = UI.role3D.transform;
            actEffectObj.transform.localEulerAngles = Vector3.zero;
            actEffectObj.transform.localPosition = Vector3.zero;
            actEffectObj.transform.localScale = Vector3.one;
        });
    }

    private void ClearActEffectObj() {
        // Unity's overloaded bool check treats an already destroyed object as absent, so Destroy
        // is not called on it twice.
        if (actEffectObj) {
            UnityEngine.Object.Destroy(actEffectObj);
        }
    }

    /// <summary>
    /// Toggles full-screen mode, but never when opened from the game index. Entering uses camera
    /// position 6; leaving restores lastTabCamPos. The right panel and shop mode are only updated
    /// while the colour dialog is not open, since colour mode sets them itself.
    /// </summary>
    private void OnFullScreenBtnClick(int a = 6, object b = null) {
        if (avatarOpenFrom == ConstDefine.AvatarOpenFrom.GameIndex) {
            return;
        }
        UI.u_Role3D.ResetRotate();
        isCloseCenter = !isCloseCenter;
        this.UI.SetUI(isCloseCenter);
        if (isCloseCenter) {
            SetCamera(6, true);
        }
        else {
            SetCamera(this.lastTabCamPos);
        }

        RefreshBtn(!isCloseCenter);
        if (!isDlgColorOpen) {
            UI.rightPart.SetActive(!isCloseCenter && (curAvatarTabs != 4001));
            SetShopMode(isCloseCenter ? false : null);
        }
    }

    /// <summary>
    /// Save shows outside shop mode and buy inside it; when opened for sending a gift, only the
    /// send-gift button shows. With active false the prize-draw button is hidden, otherwise its
    /// state comes from avatarOpenFrom.
    /// </summary>
    private void RefreshBtn(bool active = true) {
        UI.btn_Save.SetActive(!isAvatarOpenFromSendGift && !shopMode);
        UI.btn_Buy.SetActive(!isAvatarOpenFromSendGift && shopMode);
        UI.btn_SendGift.SetActive(isAvatarOpenFromSendGift);

        if (active) {
            UI.SetBtnDrawPrizeEnable(avatarOpenFrom);
        }
        else {
            UI.btnDrawPrize.SetActive(false);
        }
    }

    /// <summary>
    /// Cell callback of the scrolling list; a carries the data index, the cell transform and a
    /// count. Each transform's item dictionary is made once and cached in the bagTrs list, so
    /// recycled cells reuse it.
    /// </summary>
    public void OnItemUpdate(int itemListIndex, object a) {
        object[] ar = a as object[];
        int i = (int)ar[0];
        Transform t = (Transform)ar[1];
        int num = (int)ar[2];
        if (!m_Cmp.ContainsKey("bagTrs")) {
            m_Cmp["bagTrs"] = MakeWrapContent.CreateList();
        }

        Dictionary<string, object> d = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs"], t);
        if (d == null) {
            d = AvatarClothesItem.Make(t);
            MakeWrapContent.AddNewItem(m_Cmp["bagTrs"], d);
        }

        // Indices past the end of itemDataList leave the cell unchanged.
        if (itemDataList != null && i < itemDataList.Count) {
            var conf = itemDataList[i];
            AvatarTabData avatarTabData;
            bool isSubtypeMutex = IsSubtypeMutex(conf.sn, out avatarTabData);
            // An item counts as owned when any purchasedList entry has the same part sn.
            AvatarClothesItem.SetItem(d, conf, defaultDressData.purchasedList.Any((Item o) => o.avatarPartSn == conf.sn), curAvatarTabs, IsItemInUse(conf), i, isSubtypeMutex);

            // flag marks the highlighted cell: in shop mode it is the basket entry for the current
            // tab; otherwise the worn suit, the worn makeup, or the worn part of the same type.
            bool flag = false;
            if (shopMode) {
                flag = buyDic_typePart.ContainsKey(curAvatarTabs) && buyDic_typePart[curAvatarTabs] == conf.sn;
            }
            else {
                if (conf.confType == ItemData.AvatarConfType.Suit) {
                    flag = conf.sn == curSuit;
                }
                else if (conf.confType == ItemData.AvatarConfType.Makeup) {
                    // Makeup is highlighted only if it is worn on the makeup tab and, when it has
                    // a config, the blush tab 2013 colour equals its color_mouth.
                    flag = conf.sn == curDressDic[makeUpTabsID].avatarPartSn;
                    if (flag) {
                        ConfMakeup tmpConfMakeup = ConfMakeup.Get(conf.sn);
                        if (tmpConfMakeup != null) {
                            flag = (curDressDic[2013].colorID == tmpConfMakeup.color_mouth);
                        }
                    }
                }
                else {
                    AvatarTabData curAvatarTabsDressData = curDressDic.ContainsKey(conf.confAvatarParts.cloth_type[0]) ? curDressDic[conf.confAvatarParts.cloth_type[0]] : null;
                    var newAvatarTabsDressData = curAvatarTabsDressData != null && curAvatarTabsDressData.type == conf.type;
                    flag = newAvatarTabsDressData && (curAvatarTabsDressData.avatarPartSn > 0 && curAvatarTabsDressData.avatarPartSn == conf.sn);
                    if (!flag) {
                        // When the current tab wears nothing (no entry or sn 0), the empty-part
                        // entry is highlighted instead.
                        if (!curDressDic.ContainsKey(curAvatarTabs) || curDressDic[curAvatarTabs].avatarPartSn == 0) {
                            if (conf.sn == emptyPartId) {
                                flag = true;
                            }
                        }
                    }
                }
            }

            AvatarClothesItem.SetCurrent(d, flag, i, CheckIsDefault(conf.sn), IsEmptyPartId(conf.sn));
        }
    }

    /// <summary>
    /// Clears pending loads on every cached cell; bagTrs must already exist whenever itemDataList
    /// is set.
    /// </summary>
    private void ClearItemDataListLoad() {
        if (itemDataList != null) {
            List<object> r1 = m_Cmp["bagTrs"] as List<object>;
            for (int i = 0; i < r1.Count; i++) {
                AvatarClothesItem.ClearLoading(r1[i] as Dictionary<string, object>);
            }
        }
    }

    private void RefreshAvatarListState() {
        // The empty hint shows only for an empty list on tabs other than hero tab 4001.
        bool isEmpty = itemDataList.Count < 1;
        bool isActivity = curAvatarTabs == 4001;
        UI.SetListEmpty(!isActivity && isEmpty);
        UI.emptyText.text = ConfLocalize.Get(10010009).str;
    }

    private void SetDefaultPos() {
        var conf = ConfAvatarTabs.Get(1000);


        // cameraPos is indexed by gender, so playerSex 1 reads index 0 and 2 reads index 1.
        SetCamera(conf.cameraPos[playerSex - 1], false, true);
    }

    /// <summary>
    /// Order: empty-part entries first, then entries whose currency_type is not -1 before those
    /// that are; for the same sn the non-gift entry comes before the gift copy; then higher
    /// sortWeight, then higher sn. For weights 5 and 2, 2 - 5 gives -3, so the weight-5 item comes
    /// first.
    /// </summary>
    private void SortItemList() {
        itemDataList.Sort(delegate(ItemData a, ItemData b) {
            if (IsEmptyPartId(a.sn)) {
                return IsEmptyPartId(b.sn) ? 0 : -1;
            }

            if (IsEmptyPartId(b.sn)) {
                return 1;
            }

            var typeA = a.currency_type;
            var typeB = b.currency_type;

            if (typeA == -1 && typeB != -1) {
                return 1;
            }

            if (typeB == -1 && typeA != -1) {
                return -1;
            }

            if (a.sn == b.sn) {
                if (a.isGift && !b.isGift) {
                    return 1;
                }

                if (!a.isGift && b.isGift) {
                    return -1;
                }
            }

            if (a.sortWeight != b.sortWeight) {
                return b.sortWeight - a.sortWeight;
            }

            return b.sn - a.sn;
        });
    }

    private void SwitchAvatarMode() {
        // isCharacterMode shows the character list with its select buttons; otherwise tab 3001
        // shows the scene store, 3002 the saved-outfit view and any other tab the normal list,
        // with the empty hint cleared for the first two.
        bool itemListActive = isCharacterMode;
        UI.listScrollView.gameObject.SetActive(itemListActive);
        UI.CharacterSelectBtns.gameObject.SetActive(itemListActive);
        UI.Btn_Color.SafeActive(!itemListActive);
        UI.rightPart.SetActive(!itemListActive && (curAvatarTabs != 4001));
        this.SetShopMode(null);
        if (itemListActive) {
            UI.sceneStoreScrollView.SetActive(false);
            UI.saveScrollView.SetActive(false);
            UI.normalScrollView.SetActive(false);
            UI.btn_scene.SetActive(false);
            UI.btn_normal.SetActive(false);
        }
        else {

            bool isSceneScrollView = curAvatarTabs == 3001;
            bool isSaveScrollView = curAvatarTabs == 3002;
            if (isSceneScrollView) {
                UI.itemListContent.ForceUpdateConstraintCount();
            }

            UI.sceneStoreScrollView.SetActive(isSceneScrollView);
            UI.saveScrollView.SetActive(isSaveScrollView);
            UI.normalScrollView.SetActive(!isSceneScrollView && !isSaveScrollView);
            UI.btn_scene.SetActive(isSceneScrollView);
            UI.btn_normal.SetActive(!isSceneScrollView);
            if (isSceneScrollView || isSaveScrollView) {
                UI.SetListEmpty(false);
            }
        }
    }

    /// <summary>
    /// Tab click handler; b carries the tab id. Clears pending loads and the last selection, closes
    /// the tab red point, syncs every tab toggle, switches the view and camera (fixed position 6
    /// from the game index), then rebuilds the content. lastAvatarTabs keeps the previous tab, so
    /// leaving hero tab 4001 stops its timeline and restores the original avatar.
    /// </summary>
    private void OnAvatarTypeClick(int a, object b) {
        ClearLoadingDic();
        lastPartID = 0;
        lastIndex = -1;
        curAvatarTabs = Convert.ToInt32(b);
        ConfAvatarTabs conf = ConfAvatarTabs.Get(curAvatarTabs);

        //⚠此处不是玩家将红点置为已读，交由程序来判断是否需要关闭顶部tab红点⚠）
        AvatarRedPointManager.SetTabRedPointClose(_ins.avatarPlayerID, _ins.playerSex, curAvatarTabs);

        Transform transform = UI.avatarTypeContent.transform;
        for (int i = 0; i < transform.childCount; i++) {
            Transform rootTransform = transform.GetChild(i);
            AvatarTypeItem item = rootTransform.GetComponent<AvatarTypeItem>();
            item.UpdateIsOn(curAvatarTabs);
        }

        SwitchAvatarMode();

        Debugger.Log("SSS:" + avatarOpenFrom.ToString());

        if (avatarOpenFrom == ConstDefine.AvatarOpenFrom.GameIndex) {
            SetCamera(6, true, true);
        }
        else {
            SetCamera(conf.cameraPos[playerSex - 1]);
        }

        UI.u_Role3D.ResetRotate();

        //判断是否是英雄
        if (curAvatarTabs == 4001) {
            if (shopMode) {
                curIndex = -1;
                UI.EnableCharacterBuy();
            }


            InitDataList();


            bool isCallSelect = false;

            //商店模式设置到默认英雄
            if (shopMode) {
                curIndex = -1;
            }
            else {
                if (dataList.Count > 0) {
                    InitCurIndex(defaultDressData);
                    OnSelectItemClick(6, curIndex);
                    isCallSelect = true;
                }
                else {
                    SetOrgAvatar(shopMode);
                }
            }

            RefreshItemList(true, true);

            // Outside shop mode, arriving from another tab with no selection made above selects
            // curIndex once more.
            if (!isCallSelect && lastAvatarTabs != 4001) {
                if (!shopMode) {
                    Debug.LogError("按选中的英雄切换");
                    OnSelectItemClick(6, this.curIndex);
                }
            }

            lastAvatarTabs = curAvatarTabs;
        }
        else {
            if (lastAvatarTabs == 4001) {
                TimelineMgr.instance.StopTimeLine(curTimeLineID);
                SetOrgAvatar(shopMode);
            }

            lastAvatarTabs = curAvatarTabs;
            ResetSceneItemList();
            // 3001 builds the scene list, 3002 the saved outfits after recomputing saveIndex and
            // clearing cached save items, and any other tab the part list.
            switch (curAvatarTabs) {
                case 3001:
                    SetSceneItemList();
                    break;
                case 3002:
                    saveIndex = GetSaveIndex();
                    saveItemDic.Clear();
                    SetSaveList();
                    break;
                default:
                    SetItemList();
                    break;
            }

            DadianSwitch();
        }
    }

    /// <summary>
    /// Adds one entry only if it fits the current tab and gender: makeup and suit configs must
    /// match the player's gender, ordinary parts must also have cloth_type[0] equal to the tab. The
    /// empty-part id skips the gender check and only needs the tab anywhere in cloth_type. Unknown
    /// ids add nothing.
    /// </summary>
    private void AddItemDataList(int id, int count = 0, bool isGift = false, ReceiveItem receiveItem = null) {
        if (curAvatarTabs == makeUpTabsID) {
            ConfMakeup conf = ConfMakeup.Get(id);
            if (conf == null || conf.cloth_gender != playerSex) {
                return;
            }

            itemDataList.Add(new ItemData(conf, count, isGift, receiveItem));
        }
        else if (curAvatarTabs == suitTabsID) {
            ConfSuit conf = ConfSuit.Get(id);
            if (conf == null || conf.cloth_gender != playerSex) {
                return;
            }

            itemDataList.Add(new ItemData(conf, count, isGift, receiveItem));
        }
        else {
            ConfAvatarParts conf = ConfAvatarParts.Get(id);
            if (conf == null) {
                return;
            }

            if (IsEmptyPartId(id)) {
                if (conf.cloth_type.Length > 0 && conf.cloth_type.Contains(curAvatarTabs)) {
                    itemDataList.Add(new ItemData(conf, count, isGift, receiveItem));
                }
            }
            else {
                if (conf.cloth_gender != playerSex) {
                    return;
                }

                if (conf.cloth_type.Length == 0) {
                    Debugger.LogError($"ConfAvatarParts {id} cloth_type ==null");
                    return;
                }

                if (conf.cloth_type[0] != curAvatarTabs) {
                    return;
                }

                itemDataList.Add(new ItemData(conf, count, isGift, receiveItem));
            }
        }
    }

    /// <summary>
    /// Shop mode lists each part GetClothList returns for the tab once. Otherwise purchased items,
    /// then received items, are added with their suit parts, each sn once per pass, and finally the
    /// empty-part entry. addSet is cleared between passes, so an sn both bought and received
    /// appears twice, once as a gift, and SortItemList orders the pair.
    /// </summary>
    private void SetItemList() {
        itemDataList.Clear();
        if (shopMode) {
            var havePartID = GetClothList(curAvatarTabs);
            HashSet<int> haveDressidSet = havePartID != null ? new HashSet<int>(havePartID) : new HashSet<int>();
            foreach (int id in haveDressidSet) {
                AddItemDataList(id);
            }
        }
        else {
            HashSet<int> addSet = new HashSet<int>();
            //套装的部件
            HashSet<int> suitAddSet = new HashSet<int>();
            foreach (var target in defaultDressData.purchasedList) {
                if (addSet.Contains(target.avatarPartSn)) {
                    continue;
                }

                addSet.Add(target.avatarPartSn);
                AddItemDataList(target.avatarPartSn, target.count);
                AddSuitItemDataList(target.avatarPartSn, false, ref suitAddSet);
            }

            addSet.Clear();
            suitAddSet.Clear();
            foreach (var receive in defaultDressData.receiveList) {
                if (addSet.Contains(receive.avatarPartSn)) {
                    continue;
                }

                addSet.Add(receive.avatarPartSn);
                AddItemDataList(receive.avatarPartSn, receive.count, true, receive);
                AddSuitItemDataList(receive.avatarPartSn, true, ref suitAddSet, receive);
            }

            AddItemDataList(emptyPartId);
        }

        SortItemList();

        //顺序不能颠倒防止顶层滑下依然显示
        if (curAvatarTabs == suitTabsID) {
            // The selected id passed to SetDataNum is the worn suit on the suit tab and the worn
            // part, or 0, on other tabs.
            curAvatarPartId = curSuit;
        }
        else {
            curAvatarPartId = curDressDic.ContainsKey(curAvatarTabs) ? curDressDic[curAvatarTabs].avatarPartSn : 0;
        }

        RefreshAvatarListState();

        if (UI.avatarListContent.gameObject.activeInHierarchy) {
            UI.avatarListContent.SetDataNum(itemDataList.Count, curAvatarPartId, true);
        }

        ConfAvatarTabs conf = ConfAvatarTabs.Get(curAvatarTabs);
        UI.Btn_Color.SafeActive((conf.color_show > 0));
    }

    /// <summary>
    /// Applies a saved outfit to UI.role3D or the given role; every tab in data must already have
    /// an entry in curDressDic. Only changed parts whose tab has change_type 1 are swapped: the old
    /// part is unloaded, both hide lists are collected and curDressDic takes the new sn. Then parts
    /// hidden only by old parts are shown again, the new hide list is applied and removed from
    /// pending loads, and the changed prefabs are set.
    /// </summary>
    private void DressCloth(SaveAvatarData data, SAvatarShow3D role3D = null) {
        HashSet<string> hideSet = new HashSet<string>();
        //旧有
        HashSet<string> oldHideSet = new HashSet<string>();
        HashSet<string> changeList = new HashSet<string>();
        SAvatarShow3D showRoleModel = role3D == null ? UI.role3D : role3D;
        foreach (var itemData in data.avatarTabsList) {
            if (curDressDic[itemData.avatarTabsSn].avatarPartSn != itemData.avatarPartSn) {
                ConfAvatarParts partConf = ConfAvatarParts.Get(itemData.avatarPartSn);
                if (partConf == null) {
                    continue;
                }

                ConfAvatarTabs tabConf = ConfAvatarTabs.Get(partConf.cloth_type[0]);
                if (tabConf.change_type != 1) {
                    continue;
                }

                ConfAvatarParts oldConf = ConfAvatarParts.Get(curDressDic[itemData.avatarTabsSn].avatarPartSn);

                if (oldConf != null) {
                    UnloadPart(oldConf.sn);

                    oldHideSet.AddRange(oldConf.dis_part);
                }
                hideSet.AddRange(partConf.dis_part);
                changeList.Add(partConf.prefab_name);

                curDressDic[itemData.avatarTabsSn].avatarPartSn = itemData.avatarPartSn;
            }
        }

        //求旧有零件与新添加隐藏零件的差集
        IEnumerable<string> showList = oldHideSet.Where(o => !hideSet.Contains(o));


        // Example: old hides {A, B} and new hides {B, C} give showList {A}; B stays hidden and C
        // is added by AddHideList.
        showRoleModel.ShowParts(showList.ToList());

        showRoleModel.AddHideList(hideSet.ToList());

        DelShowPartWhenLoad(hideSet.ToList()); //嵌套在替换零件就需要清掉。

        showRoleModel.SetCharacter(changeList.ToList(), data.avatarTabsList);
    }

    /// <summary>
    /// Builds the full prefab list for a saved outfit, starting with the gender's face prefab, then
    /// each part whose first tab has change_type 1. Sn 0 is skipped quietly; other unknown sns and
    /// parts without a prefab name log an error and are skipped.
    /// </summary>
    public void SaveDressCloth(List<AvatarTabData> avatarTabsList) {
        List<string> changeList = new List<string>() { Common.CommonUtils.GetAvatarFace(playerSex) };
        foreach (var itemData in avatarTabsList) {
            ConfAvatarParts partConf = ConfAvatarParts.Get(itemData.avatarPartSn);
            if (partConf == null) {
                if (itemData.avatarPartSn != 0) {
                    Debugger.LogError($"ConfAvatarParts 没有 {itemData.avatarPartSn}");
                }

                continue;
            }

            ConfAvatarTabs tabConf = ConfAvatarTabs.Get(partConf.cloth_type[0]);
            if (tabConf.change_type != 1) {
                continue;
            }

            if (string.IsNullOrEmpty(partConf.prefab_name)) {
                Debugger.LogError($"ConfAvatarParts {itemData.avatarPartSn} prefab_name==null");
                continue;
            }

            changeList.Add(partConf.prefab_name);
        }

        sAvatarShow3D.SetModelRes(avatarBodyRes, avatarTabsList, changeList, true);
    }

    /// <summary>
    /// Shop mode uses every background; otherwise only those whose sn appears in
    /// purchasedSceneList. The comparison b.order - a.order puts higher order first.
    /// </summary>
    public void PrepareSceneData() {
        if (shopMode) {
            sceneConfList = ConfAvatarBG.array;
        }
        else {
            HashSet<int> sceneIdsSet = new HashSet<int>(defaultDressData.purchasedSceneList.Select(o => o.sceneSn));
            sceneConfList = ConfAvatarBG.array.Where(o => sceneIdsSet.Contains(o.sn)).ToList();
        }

        sceneConfList.Sort((a, b) => b.order - a.order);
    }
}
