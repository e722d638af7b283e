/*
 * Turns clicks in the avatar dressing screen into changes on the 3D role, the worn-part map and an
 * undo/redo history. OnItemClick applies a chosen list item as a makeup, suit, model, color-blend
 * or texture change. It updates curDressDic, which maps tab sn to an AvatarTabData holding the
 * worn part sn, and appends a StepData to stepDatas at the m_CurrentStep cursor, which the Back
 * and Next buttons walk. Recycle and give actions pass CheckCountIsEnough first. Close and back
 * presses unwind open layers. The shop/owned switch rebuilds the worn set, and Reset returns the
 * current mode's tabs to their defaults. curAvatarPartId, curAvatarTabs and itemDataList are
 * shared by almost every method, and setCurrentToggle writes curAvatarPartId, which later steps
 * read.
 */
using DG.Tweening;
using System;
using Common.Config;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using Color = UnityEngine.Color;

public partial class DlgAvatar : DlgBase
{
    /// <summary>
    /// Handles a click on an item in the part list. b is the item's index into itemDataList, and a
    /// is not used. The click passes a throttle, clears the item's red point and skips repeat
    /// clicks. It then branches on the current tab to apply the change, records at most one undo
    /// step and refreshes the buttons.
    /// </summary>
    public void OnItemClick(int a, object b)
    {
        UI.role3D.transform.localPosition = Vector3.zero; // Important: Fix a bug randomly occur about avatar's position
        // Throttle: a click accepted at time t blocks every click until t + changeInterval in real
        // time, so fast repeated taps are dropped before any state changes.
        if (Time.realtimeSinceStartup < lastChangeT)
        {
            return;
        }

        lastChangeT = Time.realtimeSinceStartup + changeInterval;

        int index = Convert.ToInt32(b);
        ItemData data = itemDataList[index];
        int id = data.sn;
        
        // The red point is closed before the repeat check, so a repeat click that does nothing
        // else still clears it.
        AvatarRedPointManager.SetRedPointClose(avatarPlayerID, playerSex, id);
        // A repeat needs both the same sn and the same index. The same sn at a different list
        // index still goes through.
        if (lastPartID == id && lastIndex == index)
        {
            return;
        }

        skipLoadLink = false;
        
        PrintDressDic("脱套装前");
        // In the suit tab, SetSuitMode runs before the in-use check below, so it runs even for a
        // suit that is then rejected.
        if (curAvatarTabs == this.suitTabsID)
        {
            SetSuitMode(id);
        }
        // The shop purchase record is added before the early returns below, so an in-use suit or
        // an empty-part entry is still recorded.
        if (this.shopMode) 
            AddBuyData(this.curAvatarTabs, id);

        // A suit that is already worn is only deselected in the list. No model change and no undo
        // step follow.
        if (curAvatarTabs == this.suitTabsID && IsSuitInUse(id))
        {
            SetToggleSelect(index, false);
            return;
        }
        
        // An empty-part entry takes off whatever the current tab holds: its prefab is removed from
        // role3D and the tab's sn becomes 0. No StepData is recorded for this. lastPartID is reset
        // so that the next click on any part is not treated as a repeat.
        if (IsEmptyPartId(id))
        {
            lastPartID = 0;
            
            // curAvatarPartId takes the empty entry's id even when the tab held nothing, in which
            // case config is null and nothing is deleted.
            curAvatarPartId = id;
            var config = ConfAvatarParts.Get(curDressDic[curAvatarTabs].avatarPartSn);
            if (config != null)
            {
                UI.role3D.DelParts(new List<string>{config.prefab_name});
                curDressDic[curAvatarTabs].avatarPartSn = 0;
                UpdateBtnSaveState();
            }

            SetToggleSelect(index, false);
            

            return;
        }

        // The suit is taken off before lastPartID and lastIndex change, so the repeat check above
        // still compared against the previous click.
        TakeOffSuit(data, id);
        PrintDressDic("脱套装 后");
        lastPartID = id;
        lastIndex = index;
        CheckShowQipaoTips(id);

        curDressDic[curAvatarTabs].type = data.type;
        // Snapshot of the previous selection. setCurrentToggle below overwrites curAvatarPartId
        // with id, and LoadSuit is told whether the clicked suit equals the one selected before.
        var clothChangedCache = curAvatarPartId;
        // Besides refreshing the list, this sets curAvatarPartId = id. Every branch below reads
        // the clicked id through curAvatarPartId.
        setCurrentToggle(id, index); //刷新list UI

        UpdateBtnSaveState();
        StepData stepData = null;
        if (curAvatarTabs == this.makeUpTabsID) //化妆
        {
            //curAvatarPart 保存的是装扮的模型的状态
            id = curAvatarPartId;
            // The tab's old makeup sn is read before it is overwritten two lines down, so the step
            // can restore it.
            int avatarPartSnBefore = curDressDic[makeUpTabsID].avatarPartSn; //变换前的状态

            ConfMakeup makeup = ConfMakeup.Get(id);

            SetLoadingMode(data); //加载新的模型
            ChangeMakeup(makeup); //make up 相关操作

            //记录下点击的新的状态
            curDressDic[makeUpTabsID].avatarPartSn = id;

            // A step is recorded only on a real change. For example, clicking makeup 12 while 12
            // is already applied records nothing.
            if (avatarPartSnBefore != id) //保证不是一样的数据
                stepData = new StepDataMakeup(avatarPartSnBefore, id); //记录一个可以还原的方案
        }
        else if(curAvatarTabs == this.suitTabsID) //套装
        {
            // The suit branch never sets stepData, so suit changes add no undo step and only trim
            // the redo tail below.
            LoadSuit(id, clothChangedCache == curAvatarPartId, data);

            UI.u_Role3D.ResetRotate();
        } 
        else //服装
        {
            // Clothing: the affected tab is the part's first cloth_type, which can differ from
            // curAvatarTabs. For this reason the "before" value comes from tempCurrentTabs.
            ConfAvatarTabs tabsConfig = null;


            //服装需要对应的部位是谁
            ConfAvatarParts partConfig = ConfAvatarParts.Get(id);

            //cloth_type服装部位
            tabsConfig = ConfAvatarTabs.Get(partConfig.cloth_type[0]);

            int change_type = tabsConfig.change_type;

            int tempCurrentTabs = partConfig.cloth_type[0]; //哪个部位的服装（衣服，裤子，耳环）
            int avatarPartSnBefore = curDressDic[tempCurrentTabs].avatarPartSn; //取上一个状态的数据
            
            // change_type of that tab decides how the part is applied. A value that matches no
            // case leaves stepData null.
            switch ((AvatarChangeType)change_type) //区分 模型改变，颜色改变，texture材质（皮肤）改变
            {
                case AvatarChangeType.Model: //模型改变
                    SetLoadingMode(data);
                    // ReloadDressData dresses curAvatarPartId, which is positive here, into every
                    // tab listed in the part's cloth_type.
                    ReloadDressData(curAvatarPartId); //换装
                    
                    // If the new part clashes with another worn part, a tip is shown and the
                    // clashing part is dropped from the shop list. The tab of the clashing part
                    // then gets its default, or is emptied when it has none. The model step is
                    // built after this, from tempCurrentTabs' final sn, and it keeps curAvatarTabs
                    // so that Back can return to this tab.
                    if(IsSubtypeMutex(curAvatarPartId, out var mutexOne))
                    {
                        OpenTips(10020033);
                        if(shopMode) RemoveBuyData(mutexOne.avatarTabsSn, mutexOne.avatarPartSn);
                        int defaultSn = GetDefaultPartID(mutexOne.avatarTabsSn);
                        if (defaultSn == -1) // 若该类型部位无默认穿着，则不穿该部位
                        {
                            var mutexPartConfig = ConfAvatarParts.Get(mutexOne.avatarPartSn);

                            if (mutexPartConfig != null)
                            {
                                UI.role3D.DelParts(new List<string>() { mutexPartConfig.prefab_name });
                                curDressDic[mutexOne.avatarTabsSn].avatarPartSn = 0;
                            }
                        }
                        else 
                            this.LoadClothWithIDList(new List<int>() { defaultSn }, 1);
                    }

                    //记录改变的步骤
                    stepData = new StepDataModel(avatarPartSnBefore, curDressDic[tempCurrentTabs].avatarPartSn, this.curAvatarTabs);
                    break;
                // Only the color blend changes. The step keeps the previous and the new part sn of
                // tempCurrentTabs so that Back and Next can call ChangeBlender with either one.
                case AvatarChangeType.Blender: //颜色变换
                    ChangeBlender(partConfig.sn); 
                    stepData = new StepDataBlender(avatarPartSnBefore, partConfig.sn);
                    break;
                case AvatarChangeType.Texture: //皮肤&外皮材质&外皮颜色改变控制
                    // id here is still the clicked sn, because setCurrentToggle made
                    // curAvatarPartId equal to it and this branch does not reassign id.
                    SetLoadingMode(data);
                    ChangeTexture(id);
                    stepData = new StepDataTexture(avatarPartSnBefore, partConfig.sn);
                    break;
            }
        }
        
        PrintDressDic("穿衣 后");
        
        // m_CurrentStep advances only when a step is recorded. This guard keeps RemoveRange from
        // getting a negative count. Otherwise it drops the redo tail: with 5 steps and m_CurrentStep 3,
        // steps 4 and 5 go, and the new step becomes step 4.
        if (m_CurrentStep <= stepDatas.Count)
        {
            stepDatas.RemoveRange(m_CurrentStep, stepDatas.Count - m_CurrentStep);
        }

        // stepData stays null for suits, unchanged makeup and unmatched change types. In those
        // cases the cursor does not move, although the redo tail above has already been cut.
        if (stepData != null)
        {
            // m_CurrentStep counts the steps currently applied. After this, it equals the 1-based
            // position of the newest step, which is what GetStepData expects.
            m_CurrentStep++;
            stepDatas.Add(stepData);
        }

        SetBtnBackState();
        SetBtnNextState();
        SetBtnSaveState();

        PrintStepDatas();

        RefreshSubtypeMutex();

        // Passes "dress_up" and id as text to DaDian. In the makeup branch id was replaced by
        // curAvatarPartId.
        DaDian("dress_up", id+"");
    }

    /// <summary>
    /// The bubble-tips dialog is a single instance. If it is open it is refreshed with the new id,
    /// otherwise it is opened under qipaoRoot.
    /// </summary>
    private void CheckShowQipaoTips(int dressId)
    {
        if (DlgQipaoTips._ins.m_OnOpen)
        {
            DlgQipaoTips._ins.RefreshTips(dressId);
        }
        else
        {
            DlgQipaoTips._ins.Open(null, qipaoRoot.transform, dressId);
        }
    }

    /// <summary>
    /// Checks whether a character item has a spare copy to recycle or give. For the part recorded
    /// in defaultDressData one copy counts as worn. Count 1 shows the tip and returns false, count
    /// 2 returns true. Any other part only needs count &gt; 0, and count 0 is refused with no tip.
    /// </summary>
    public bool CheckCountIsEnough(CharacterItemData data)
    {
        if (defaultDressData.characterPartId == data.data.sn)
        {
            if (data.count == 1)
                OpenTips(10020032);
            return data.count > 1;
        }
        return data.count > 0;     
    }

    /// <summary>
    /// Checks whether a list item may leave the wardrobe. In the suit tab, a worn suit whose
    /// cardType is 1 is refused. A part that is not in avatarTabsList is allowed at once. Otherwise
    /// each entry with the same sn and type is checked: default parts are refused, and so is a last
    /// copy that is in use. If no entry matches, the item is allowed.
    /// </summary>
    public bool CheckCountIsEnough(ItemData data)
    {
        if(curAvatarTabs == this.suitTabsID)
        {
            // Of the values CheckSuitState gives back, only cardType is read here.
            _ins.CheckSuitState(data.sn, out var time, out var itemIDs, out var isPartial, out var isOwned,out var cardType);
            if (cardType == 1 && IsSuitInUse(data.sn))
            {
                OpenTips(10020032);
                return false;
            }
        }
        if (!avatarTabsList.Any((o) => o.avatarPartSn == data.sn))
            return true;
        for(int i = 0; i < itemDataList.Count; ++i)
        {
            if (itemDataList[i].sn == data.sn && itemDataList[i].type == data.type)
            {
                if (CheckIsDefault(data.sn))
                {
                    OpenTips(10020036);
                    return false;
                }

                if(itemDataList[i].count <= 1 && IsItemInUse(itemDataList[i]))
                {
                    OpenTips(10020032);
                   
                    return false;
                }
            }
        }
        return true;
    }

    public void OnCharacterItemRecycleClick(int a, object b)
    {
        // a and b are ignored. The item comes from dataList[curIndex], so curIndex must point at
        // the selected character item.
        CharacterItemData data = dataList[curIndex];
        ConfAvatarParts conf = ConfAvatarParts.Get(data.data.sn);
        if (conf == null)
        {
            Debug.LogError(string.Format("OnCharacterItemRecycleClick {0} ", data.data.sn));
            return;
        }

        if (!CheckCountIsEnough(data))
            return;

        bool isInuse = defaultDressData.characterPartId == data.data.sn;
        // The worn copy is left out of the count passed on. For example, count 3 on the worn part
        // becomes 2. The third argument is the negation of isBuy.
        ItemData itemData = new ItemData(conf, isInuse ? data.count - 1 : data.count, !data.isBuy, data.receiveItem);

        // Type 1 is passed to the recycle dialog. OnItemRecycleClick checks the count again, this
        // time with the ItemData overload.
        OnItemRecycleClick(itemData, 1);
    }

    public void OnCharacterItemGiveClick(int a, object b)
    {
        CharacterItemData data = dataList[curIndex];
        ConfAvatarParts conf = ConfAvatarParts.Get(data.data.sn);
        if (conf == null)
        {
            Debug.LogError(string.Format("OnCharacterItemRecycleClick {0} ", data.data.sn));
            return;
        }

        if (!CheckCountIsEnough(data))
            return;
        bool isInuse = defaultDressData.characterPartId == data.data.sn;
        ItemData itemData = new ItemData(conf, isInuse ? data.count - 1 : data.count, !data.isBuy, data.receiveItem);
        // Same checks and count as the recycle path, but the item goes to the give dialog, and
        // color mode is switched on after it opens.
        DlgAvatarGiveSelect._ins.Open(null, null, itemData);
        SetColorMode(true);
    }

    public void OnCharacterItemRecycleGiftClick(int a, object b)
    {
        CharacterItemData data = dataList[curIndex];
        ConfAvatarParts conf = ConfAvatarParts.Get(data.data.sn);
        if (conf == null)
        {
            Debug.LogError(string.Format("OnCharacterItemRecycleClick {0} ", data.data.sn));
            return;
        }
        if (!CheckCountIsEnough(data))
            return;
        bool isInuse = defaultDressData.characterPartId == data.data.sn;
        ItemData itemData = new ItemData(conf, isInuse ? data.count - 1 : data.count, !data.isBuy, data.receiveItem);
        // Same as the character recycle path except that type 2 is passed to the recycle dialog.
        OnItemRecycleClick(itemData, 2);

    }

    public void OnItemRecycleShopClick(int a, object b)
    {
        // b is the index into itemDataList. This path passes type 1, and the gift variant below
        // passes type 2.
        int index = Convert.ToInt32(b);
        ItemData itemData = itemDataList[index];

        OnItemRecycleClick(itemData, 1);
    }

    public void OnItemRecycleGiftClick(int a, object b)
    {
        int index = Convert.ToInt32(b);
        OnItemRecycleClick(itemDataList[index], 2);
    }

    /// <summary>
    /// Opens the recycle dialog with an object array of the item, the type and whether the item is
    /// worn. Callers that already checked counts pass checkCount false to skip CheckCountIsEnough.
    /// </summary>
    public void OnItemRecycleClick(ItemData data, int type, bool checkCount = true)
    {
        if (checkCount && !CheckCountIsEnough(data))
            return;

        DlgAvatarRecycle._ins.Open(null, null, new object[] { data, type, IsItemInUse(data) });
        SetColorMode(true);
    }

    public void OnItemGiveClick(int a, object b)
    {
        int index = Convert.ToInt32(b);
        ItemData itemData = itemDataList[index];
        // The count check runs before opening, so a worn last copy or a default part never reaches
        // the give dialog.
        if (!CheckCountIsEnough(itemData))
            return;
        DlgAvatarGiveSelect._ins.Open(null, null, itemData);
        SetColorMode(true);
    }

    #region Debug

    /// <summary>
    /// Logs the step list only when printStepDatas is set. Only Model steps write their fields,
    /// while other types are counted in the header but add no line.
    /// </summary>
    private void PrintStepDatas()
    {
        if (!printStepDatas)
            return;
        StringBuilder sb = new StringBuilder(string.Format("StepDatas Count = {0} m_CurrentStep = {1} :", stepDatas.Count, m_CurrentStep));
        foreach (var item in stepDatas)
        {
            switch (item.changeType)
            {
                case AvatarChangeType.Model:
                {
                    StepDataModel data = (StepDataModel)item;
                    sb.Append(string.Format("\r\nmodel {0}   {1}   {2}", data.undressID, data.dressID, data.avatarTabs));
                    break;
                }
                case AvatarChangeType.Blender:
                    break;
                case AvatarChangeType.Texture:
                    break;
            }
        }
        Debugger.LogError(sb);
    }

    /// <summary>
    /// Logs one "tab =&gt; part sn" line per curDressDic entry, with str as a heading when it is
    /// given. It does nothing unless printDressDic is set.
    /// </summary>
    private void PrintDressDic(string str = null)
    {
        if (!printDressDic)
            return;
        StringBuilder sb = new StringBuilder("curDressDic :");

        foreach (var item in curDressDic) 
        {
            sb.Append(string.Format("\r\n{0} => {1}", item.Key, item.Value.avatarPartSn));
        }

        if (string.IsNullOrEmpty(str))
        {
            Debugger.LogError(sb);
        }
        else
        {
            Debugger.LogError($"{str}\r\n{sb}");
        }
    }

    #endregion

    /// <summary>
    /// One press closes only the top layer, in this order: full-screen view, color dialog, scene
    /// shop. Only when none of them is open does the avatar screen quit.
    /// </summary>
    private void OnCloseButtonClick(int a, object b)
    {

        // Pops only when this press closes the avatar screen and this dialog is on top of the
        // stack; TopUIName then follows the new top.
        if (!this.isCloseCenter && !this.isDlgColorOpen && !this.isSceneShopOpen && DlgBase.UINameStack.Count > 0 && DlgBase.UINameStack.Peek() == mz_Name)
        {
            DlgBase.UINameStack.Pop();
            if (DlgBase.UINameStack.Count > 0)
                DlgBase.TopUIName = DlgBase.UINameStack.Peek();
        }
        
        if (this.isCloseCenter)
        {
            // Leaves full-screen through its own button handler, with 6 as the first argument.
            this.OnFullScreenBtnClick(6, null);
            
            return;
        }
        
        if (this.isDlgColorOpen)
        {
            DlgColor._ins.Close();
            this.isDlgColorOpen = false;
            
            return;
        }

        if (this.isSceneShopOpen)
        {
            this.CloseAvatarScene();
            
            return;
        }

        QuitAvatar();
    }

    public override void NativeBackBtnEvent(object back)
    {
        // Hardware back acts only when this dialog is the top UI, so it cannot close the screen
        // from under another dialog.
        if (TopUIName == mz_Name)
            OnCloseButtonClick(0, null);
    }

    public void CloseAvatarScene()
    {
        this.isSceneShopOpen = false;
        // Passes the label "CloseAvatarScene" to ThreadUtils.DetectCurrentPthreadKeyRemainCount.
        ThreadUtils.DetectCurrentPthreadKeyRemainCount("CloseAvatarScene");

        // The right part stays hidden while tab 4001 is current.
        UI.rightPart.SetActive(curAvatarTabs != 4001);
        UpdateBottomShow(true);
    }

    /// <summary>
    /// Switches between face editing (b == 1) and clothing. The red point of the mode being entered
    /// is closed.
    /// </summary>
    private void OnChangeTogClick(int a, object b)
    {
        bool old = isEditorFaceMode;
        isEditorFaceMode = Convert.ToInt32(b) == 1;
        
        AvatarRedPointManager.SetMainTabRedPointClose(avatarPlayerID, playerSex, !isEditorFaceMode);
        
        // The tab is reset only on a real mode change. Entering face mode picks the first face
        // tab, or -1 when the list is empty.
        if (isEditorFaceMode && !old)
        {
            curAvatarTabs = faceTabList.Count > 0 ? faceTabList[0].sn : -1;       
        }
        // The non-short-circuit & on two bools gives the same result as && here. On leaving face
        // mode, the first shop tab or owned tab is picked, and these lists are indexed without a
        // count check.
        if (!isEditorFaceMode & old)
        {
            curAvatarTabs = shopMode ? shopTabList[0].sn : haveTabList[0].sn;       
        }


        InitAvatarTypes();
        UI.u_Role3D.ResetRotate();

        UI.RefreshRedPoint();
    }



    /// <summary>
    /// Walks orgAvatarTabsList only until the first tab whose worn part differs from the original,
    /// then writes a log line.
    /// </summary>
    private void LoadDefaultAvatar()
    {
        foreach (var item in this.orgAvatarTabsList)
        {
            if (curDressDic[item.avatarTabsSn].avatarPartSn != item.avatarPartSn)
            {
                break;
            }
        }
        Debugger.LogError($"加载默认装扮");
    }

    #region 商城模式

    /// <summary>
    /// 更新商城模式模型显示
    /// </summary>
    /// <param name="useShop">fasle：仅使用已购数据，清理未购买数据模型</param>
    private void SetShopCloth(bool useShop, List<int> useList = null)
    {
        // Rebuilds the worn model for shop or owned mode. The wear list is, in order of
        // preference, useList, the shop purchase list, or the original outfit. Tabs that the list
        // does not cover and that are not default tabs have their prefabs queued for deletion. An
        // empty purchase dictionary makes the method return before any of this, including useList.
        if (this.buyDic_typePart.Values.Count < 1)
            return;

        List<int> wearList = new List<int>();
        HashSet<int> typeIDSet = new HashSet<int>();
        
        // Expands suits into their parts and gathers every tab those parts cover. wearList aliases
        // orgList, so a useList passed in is changed in place. For example, [S, P] with suit S =
        // [A, B] becomes [P, A, B].
        void PrepareData(List<int> orgList)
        {
            wearList = orgList;
            var suitAdds = new List<int>();
            // The list is walked backwards so that RemoveAt does not shift items not yet visited.
            // Suit parts are appended only after the loop, so they are not checked as suits again.
            for (int i = wearList.Count - 1; i >= 0; i--)
            {
                var suitSn = wearList[i];
                
                var suitConf = ConfSuit.Get(suitSn);
                if (suitConf != null)
                {
                    suitAdds.AddRange(suitConf.avatarparts_list);
                    wearList.RemoveAt(i);
                }
            }
            wearList.AddRange(suitAdds);
            
            foreach (var partSn in wearList)
            {
                ConfAvatarParts avatarPartConf = ConfAvatarParts.Get(partSn);
                if (avatarPartConf != null)
                {
                    typeIDSet.AddRange(avatarPartConf.cloth_type);
                }
            }
        }

        if (useList != null)
        {
            PrepareData(useList);
        }
        else if (useShop)
        {
            PrepareData(buyDic_typePart.Values.ToList());
        }
        else
        {
            // Owned mode restores the original outfit. Tab ids come straight from
            // orgAvatarTabsList instead of the parts' cloth_type.
            foreach(var item in orgAvatarTabsList)
            {
                wearList.Add(item.avatarPartSn);
                typeIDSet.Add(item.avatarTabsSn);
            }
        }

        List<string> delPrefabNames = new List<string>();
        // Only prefabs are queued for deletion here. The curDressDic entries themselves are left
        // as they are.
        foreach (var item in this.curDressDic)
        {
            if (!typeIDSet.Contains(item.Key) && !defaultAvatarList.Any((o) => o.avatarTabsSn == item.Key))
            {
                ConfAvatarParts avatarPartConf = ConfAvatarParts.Get(item.Value.avatarPartSn);
                if (avatarPartConf != null)
                {
                    delPrefabNames.Add(avatarPartConf.prefab_name);
                }
            }
        }

        AddDelParts(delPrefabNames.ToArray());
        // Deletions are queued before the load. The second argument is 0 in shop mode and 1
        // otherwise.
        LoadClothWithIDList(wearList, useShop ? 0 : 1);
    }

    //切换拥有&商城
    public void OnChangeShopHaveClick(int a, object b)
    {
        // b must be a boxed int, since any other type makes the cast throw. 0 selects shop mode.
        shopMode = (int)b == 0;
        
        if (curAvatarTabs != 4001)
        {
            SetShopCloth(shopMode);
        }
        
        if (shopMode)
        {
            UI.CloseBtn();
        }

        RefreshBtn();

        // Tab 3002 is left when switching, and the first shop tab, or -1, is taken instead.
        if (curAvatarTabs == 3002)
        {
            curAvatarTabs = shopTabList.Count > 0 ? shopTabList[0].sn : -1;
        }
        
        InitAvatarTypes();
        SetShopMode();
        SwitchAvatarMode();
        // After the mode and tab lists are rebuilt, tabs 3001 and 3002 also refresh their own
        // lists.
        switch (curAvatarTabs)
        {
            case 3001:
                SetSceneItemList();
                break;
            case 3002:
                SetSaveList();
                break;
        }
    }

    /// <summary>
    /// In character mode the money bar is always shown and the sex selector hidden. Otherwise, when
    /// enable is null the two follow shopMode in opposite ways. When enable is given, both get that
    /// same value. A visible money bar starts SetBg as a coroutine on UIManager.instance.
    /// </summary>
    private void SetShopMode(bool? enable = null)
    {
        if (isCharacterMode)
        {
            UI.moneyBar.SetActive(true);
            UI.sex.SetActive(false);
        }
        else
        {
            UI.moneyBar.SetActive(enable ?? shopMode);
            UI.sex.SetActive(enable ?? !shopMode);  

            if (UI.moneyBar.activeSelf)
                UIManager.instance.StartCoroutine(SetBg());
        }
    }
    #endregion

    #region 页面内操作栏

    /// <summary>
    /// Steps are 1-based: a valid step from 1 to Count maps to stepDatas[step - 1]. For example,
    /// step 3 gives index 2, while step 0 or anything past Count gives null.
    /// </summary>
    private StepData GetStepData(int step)
    {
        if (step > 0 && step <= stepDatas.Count)
        {

            int index = step - 1;
            if (index < 0)
                index = 0;
            return stepDatas[index];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Casts to StepDataModel, so only Model steps may be passed. A null step gives 0, isDress
    /// picks dressID and otherwise undressID.
    /// </summary>
    private int GetStepDreesID(StepData data, bool isDress)
    {
        if (data != null)
        {
            StepDataModel model = (StepDataModel)data;
            if (!isDress)
                return model.undressID;
            else
                return model.dressID;
        }
        return 0;
    }

    /// <summary>
    /// Undo: the step at the cursor is reversed and the cursor moves back one. The button is only
    /// enabled when m_CurrentStep &gt; 0, so stepData is non-null here. id, which stays -1 for
    /// makeup and for removal, is what setCurrentToggle finally selects.
    /// </summary>
    private void OnBtnBackClick(int a, object b)
    {
        StepData stepData = GetStepData(m_CurrentStep);
        int id = -1;

        switch (stepData.changeType)
        {
            case AvatarChangeType.Model:

                StepDataModel m_Step = (StepDataModel)stepData;
                int undressID = GetStepDreesID(stepData, false);
                m_CurrentStep--;
                // Traced case by case, this gives undressID every time: temp_id 0 gives undressID,
                // a different temp_id gives undressID, and an equal temp_id is the same value. The
                // step's own tab becomes current again before the reload.
                if (m_Step.undressID != 0)
                {
                    StepData temp = GetStepData(m_CurrentStep);
                    int temp_id = temp != null && temp.changeType == AvatarChangeType.Model ? GetStepDreesID(temp, true) : 0;

                    PrintStepDatas();

                    if (temp_id == 0)
                    {
                        curAvatarPartId = undressID;
                    }
                    else
                    {
                        if (undressID != 0 && undressID != temp_id)
                            curAvatarPartId = undressID;
                        else
                            curAvatarPartId = temp_id;
                    }
                    id = curAvatarPartId;

                    if (stepData != null)
                        curAvatarTabs = ((StepDataModel)stepData).avatarTabs;
                }
                else
                {
                    // The step put a part on an empty tab. curAvatarPartId 0 makes ReloadDressData
                    // take its removal path for that tab.
                    curAvatarTabs = m_Step.avatarTabs;
                    curAvatarPartId = m_Step.undressID;
                }

                ReloadDressData();
                break;
            // Blender and Texture undo restore the previous step's dressID when that step has the
            // same type. Otherwise they restore this step's undressID.
            case AvatarChangeType.Blender:
                m_CurrentStep--;
                StepData temp_blender = GetStepData(m_CurrentStep);
                if (temp_blender != null && temp_blender.changeType == AvatarChangeType.Blender)
                {
                    ChangeBlender(temp_blender.dressID);
                    id = temp_blender.dressID;
                }
                else
                {
                    ChangeBlender(stepData.undressID);
                    id = stepData.undressID;
                }
                break;
            case AvatarChangeType.Texture:
                m_CurrentStep--;
                StepData temp_texture = GetStepData(m_CurrentStep);
                if (temp_texture != null && temp_texture.changeType == AvatarChangeType.Texture)
                {
                    ChangeTexture(temp_texture.dressID);
                    id = temp_texture.dressID;
                }
                else
                {
                    ChangeTexture(stepData.undressID);
                    id = stepData.undressID;
                }
                break;

            case AvatarChangeType.MakeUp:
                m_CurrentStep--;
                // Makeup undo reapplies the step's undressID, and id stays -1.
                ConfMakeup makeup = ConfMakeup.Get(stepData.undressID);
                ChangeMakeup(makeup);
                break;
        }
        // Index 0 is passed, so the default and empty flags come from itemDataList[0]. This call
        // also sets curAvatarPartId to id, so it becomes -1 after a makeup undo or a removal.
        setCurrentToggle(id, 0, isDirectSet: true);
        SetBtnBackState();
        SetBtnNextState();
        SetBtnSaveState();
    }


    /// <summary>
    /// Redo: the cursor moves forward one and the step now under it is reapplied. The button is
    /// enabled only while m_CurrentStep &lt; Count, so temp is non-null. stepData is the step
    /// before the move and is null at cursor 0.
    /// </summary>
    private void OnBtnNextClick(int a, object b)
    {
        StepData stepData = GetStepData(m_CurrentStep);
        m_CurrentStep++;
        StepData temp = GetStepData(m_CurrentStep);
        int id = -1;

        if (temp.changeType == AvatarChangeType.Model)
        {
            StepDataModel m_Step = (StepDataModel)temp;
            // A Model redo puts the step's dressID back on the step's own tab through
            // ReloadDressData.
            curAvatarPartId = GetStepDreesID(temp, true);
            id = curAvatarPartId;
            PrintStepDatas();
            curAvatarTabs = m_Step.avatarTabs;
            ReloadDressData();
        }
        else if(temp.changeType == AvatarChangeType.Blender)
        {
            if(temp != null && temp.changeType == AvatarChangeType.Blender)
            {
                ChangeBlender(temp.dressID);
                id = temp.dressID;
            }
            else
            {
                ChangeBlender(stepData.undressID);
                id = stepData.undressID;
            }
        }
        else if(temp.changeType == AvatarChangeType.Texture)
        {
            if (temp != null && temp.changeType == AvatarChangeType.Texture)
            {
                ChangeTexture(temp.dressID);
                id = temp.dressID;
            }
            else
            {
                ChangeTexture(stepData.undressID);
                id = stepData.undressID;
            }
        }
        else if (temp.changeType == AvatarChangeType.MakeUp)
        {
            // Makeup redo applies the step's dressID, and id stays -1 for the list refresh.
            ConfMakeup makeup = ConfMakeup.Get(temp.dressID);
            ChangeMakeup(makeup);
        }

        PrintDressDic(null);

        setCurrentToggle(id, 0, isDirectSet: true);
        SetBtnBackState();
        SetBtnNextState();
        SetBtnSaveState();
    }

    /// <summary>
    /// Returns every tab of the current mode (face tabs or shop tabs) to its configured default.
    /// Tabs without a default are unloaded and set to 0. The changes are sent to role3D in one
    /// SetCharacter call, and the undo history is cleared. Only fields of the AvatarTabData objects
    /// change, never dictionary entries, so enumerating Keys stays valid.
    /// </summary>
    private void OnBtnResetClick(int a, object b)
    {
        var newDeletes = new List<string>();
        var newDressTabDatas = new List<AvatarTabData>();
        var reflashPartIDs = new HashSet<int>();
        
        List<ConfAvatarTabs> clothConfList = isEditorFaceMode ? faceTabList : shopTabList; 
        var localKeys = this.curDressDic.Keys; //通过检查装扮部位上是否放置了部位id
        
        foreach (var key in localKeys)
        {
            if (clothConfList.Any((o) => o.sn == key))// 匹配需还原的装扮部位id
            {
                reflashPartIDs.Add(curDressDic[key].avatarPartSn); // 如果装扮部位上放置了部位id，记录需还原的部件部件ID
                ConfAvatarTabs ctabs = ConfAvatarTabs.Get(key); // 取出部位配置信息
                if (ContainDefaultPartID(ctabs.sn)) // 如果该部位配置信息上配置了自己使用的模型
                {
                    int changeId = GetDefaultPartID(ctabs.sn); // 取出该部位使用的模型id
                    if (curDressDic[key].avatarPartSn != changeId)  // 如果与目标还原值不同，则替换
                    {
                        ConfAvatarParts partConf = ConfAvatarParts.Get(changeId); // 取出需还原的部件信息
                        int colorIndex = -1;
                        if (partConf != null)
                        {
                            if (ctabs.change_type == (int)AvatarChangeType.Model) // 如果该部件的类型为模型，则记录，等待下一步处理
                                newDeletes.Add(partConf.prefab_name); // 添加需删除模型的名字
                            if (ctabs.color_show > 0 && partConf.change_color.Length > 0) // 如果需更改颜色，则记录
                                colorIndex = partConf.change_color[0];
                        }

                        // colorIndex stays -1 when the tab has no color display or the part has no
                        // colors.
                        newDressTabDatas.Add(new AvatarTabData(key, changeId, colorIndex, -1)); //记录需要更改的信息

                        curDressDic[key].avatarPartSn =  changeId;
                    }
                }
                else
                {
                    UnloadPart(curDressDic[key].avatarPartSn);
                    curDressDic[key].avatarPartSn = 0;
                }
            }
        }

        // Parts worn before the reset can hide other parts through dis_part. Those hidden parts
        // are marked to show again, and tabs that held 0 give no config and are skipped.
        foreach (var item in reflashPartIDs)
        {
            ConfAvatarParts partConf = ConfAvatarParts.Get(item);
            if (partConf != null)
            {
                AddShowPartWhenLoad(partConf.dis_part.ToList());
            }
        }

        UI.role3D.SetCharacter(newDeletes, newDressTabDatas, -1);

        // History is cleared and the cursor reset, so both Back and Next become disabled.
        stepDatas.Clear();
        m_CurrentStep = 0;
        SetBtnNextState();
        SetBtnBackState();
        SetBtnSaveState();

        // The selection resyncs with whatever the current tab now holds, and the list highlight
        // moves with a tween.
        curAvatarPartId = curDressDic[curAvatarTabs].avatarPartSn;
        UpdateItemSelected(true);
    }

    /// <summary>
    /// Only alpha changes: 1 for enabled and 0.5 for disabled, while the RGB values are kept.
    /// </summary>
    private void SetSpriteColor(UIImage uIImage, bool isEnable)
    {
        Color uIColor = uIImage.color;
        uIColor.a = isEnable ? 1 : 0.5f;
        uIImage.color = uIColor;
    }

    private void SetBtnBackState()
    {
        // Back is possible whenever at least one step is applied.
        bool isEnable = m_CurrentStep > 0;
        UI.btn_Back.enabled = isEnable;
        SetSpriteColor(UI.sprite_Back, isEnable);
    }

    private void SetBtnNextState()
    {
        // Next needs steps past the cursor. For example, with 5 steps a cursor at 3 enables it,
        // while a cursor at 5 disables it.
        bool isEnable = stepDatas.Count > 0 && m_CurrentStep < stepDatas.Count;
        UI.btn_Next.enabled = isEnable;
        SetSpriteColor(UI.sprite_Next, isEnable);
    }

    #endregion

    #region 数据

    /// <summary>
    /// Writes dressId, or each tab's default when undressing, into every tab the part covers, and
    /// loads the new part over the old one. Missing tab entries are created first. An old sn
    /// without a config is replaced with 0 passed as the old part.
    /// </summary>
    private void SetDressDataById(int dressId,bool isDress)
    {
        ConfAvatarParts conf = ConfAvatarParts.Get(dressId);
        HashSet<int> set = new HashSet<int>();

        foreach (var id in conf.cloth_type)
        {
            if (!curDressDic.ContainsKey(id))
            {
                curDressDic[id] = new AvatarTabData(id, 0, 0, 1);
            }

            int before = curDressDic[id].avatarPartSn;
            curDressDic[id].avatarTabsSn  = id;
            curDressDic[id].avatarPartSn  = isDress ? dressId : GetDefaultPartID(id);

            // The parts being replaced are collected so that tabs they still occupy elsewhere can
            // be found below.
            if (before > 0)
                set.Add(before);

            if (ConfAvatarParts.Get(before) != null)
                LoadPart(curDressDic[id].avatarPartSn, before);
            else
            {
                LoadPart(curDressDic[id].avatarPartSn, 0);
            }
        }

        // Only for parts that cover a single tab: other tabs still holding a part just replaced,
        // such as a piece that spanned two tabs, are reverted. They get their original part when
        // it covers one tab, and otherwise their default.
        if (conf.cloth_type.Length == 1)
        {
            Dictionary<int, int> _dicChangeBackClothes = new Dictionary<int, int>();
            foreach (var item in curDressDic)
            {
                if (set.Contains(item.Value.avatarPartSn) && item.Key != conf.cloth_type[0])
                {
                    int outFit = -1;
                    foreach(var avatarTabData in orgAvatarTabsList)
                    {
                        if(avatarTabData.avatarTabsSn == item.Key)
                        {
                            ConfAvatarParts originPartConf = ConfAvatarParts.Get(avatarTabData.avatarPartSn);
                            if (originPartConf == null || originPartConf.cloth_type.Length != 1)
                                break;
                            outFit = avatarTabData.avatarPartSn;
                            break;
                        }
                    }
                    // outFit stays -1 when the tab is not in the original outfit or its original
                    // part spans several tabs. In those cases the tab's default is used.
                    _dicChangeBackClothes[item.Key] = outFit == -1 ? GetDefaultPartID(item.Key) : outFit;
                }
            }
            foreach (var item in _dicChangeBackClothes)
            {
                curDressDic[item.Key].avatarPartSn = item.Value;
                // The changes are collected first and applied in this second loop. Targets of 0 or
                // -1 load nothing, and only a positive sn without a config is logged.
                if ( ConfAvatarParts.Get(curDressDic[item.Key].avatarPartSn) != null)
                    LoadPart(curDressDic[item.Key].avatarPartSn , 0);
                else if (curDressDic[item.Key].avatarPartSn > 0)
                {
                    Debugger.LogError($"ConfAvatarParts {curDressDic[item.Key]} == null");
                }
            }
        }
    }

    /// <summary>
    /// The sign of curAvatarPartId picks the action. 0 removes the current tab's part, shows again
    /// the parts it hid, and ends loading with dressId. A positive value dresses that sn. A
    /// negative value undresses the absolute sn, so -57 undresses part 57 and sets its tabs to
    /// their defaults.
    /// </summary>
    private void ReloadDressData(int dressId = -1)
    {
        UI.u_Role3D.ResetRotate();
        if (curAvatarPartId == 0)
        {
            var delOldConfig = ConfAvatarParts.Get(curDressDic[curAvatarTabs].avatarPartSn);
            if (delOldConfig != null)
            {
                AddDelParts(delOldConfig.prefab_name);
                AddShowPartWhenLoad(delOldConfig.dis_part.ToList());
            }
            
            curDressDic[curAvatarTabs].avatarPartSn = 0;
            CloseLoadingMode(dressId);
            return;
        }

        bool isDress = curAvatarPartId > 0;
        var id = Math.Abs(curAvatarPartId);
        
        ConfAvatarParts partConf = ConfAvatarParts.Get(id);
        // For color-changeable parts, the color from the original outfit is kept when the part was
        // worn originally, and otherwise the part's first color is used. It is stored on
        // curAvatarTabs' entry.
        if (partConf.change_color.Length > 0)
        {
            var orgData = orgAvatarTabsList.Find((o) => o.avatarPartSn == id);
            int colorIndex = partConf.change_color[0];
            if (orgData != null)
            {
                colorIndex = orgData.colorID;
            }
            curDressDic[curAvatarTabs].colorID = colorIndex;
        }

        SetDressDataById(id, isDress);
    }

    #endregion

    #region list设置

    /// <summary>
    /// Updates the selected look of every list item. nonSelect passes -1 as the selected part. The
    /// default, empty and mutex flags depend only on the selected part, so every item gets the same
    /// ones. Nothing happens before m_Cmp is filled.
    /// </summary>
    private void SetToggleSelect(int index, bool nonSelect = false)
    {
        if (m_Cmp.Count < 1)
            return;

        List<object> trs_list = m_Cmp["bagTrs"] as List<object>;

        AvatarTabData mutexPart;
        int selectedPartId = nonSelect ? -1 : itemDataList[index].sn;
        foreach (Dictionary<string, object> subDic in trs_list)
        {
            bool subtypeMutex = IsSubtypeMutex(selectedPartId, out mutexPart);
            AvatarClothesItem.SetItemIsOn(subDic, index, CheckIsDefault(selectedPartId), IsEmptyPartId(selectedPartId), subtypeMutex);
        }
    }

    /// <summary>
    /// Sets curAvatarPartId = id as a side effect, which OnItemClick relies on. The default and
    /// empty flags come from itemDataList[index], so the list must not be empty. The mutex flag and
    /// new tag come from each item's own button value, and items whose value is out of range keep
    /// the flag false.
    /// </summary>
    void setCurrentToggle(int id, int index = 0, bool isDirectSet = false)
    {
        this.curAvatarPartId = id;

        List<object> trs_list = m_Cmp["bagTrs"] as List<object>;

        int selectedPartId = itemDataList[index].sn;//切换时点击的部位
        bool isDefaultPart = CheckIsDefault(selectedPartId);
        bool isNoneSuitKind = IsEmptyPartId(selectedPartId);
        foreach (Dictionary<string, object> subDic in trs_list)
        {
            var curIdx = (int)Tp<UIButton>.Get(subDic["btn"]).value;
            bool subtypeMutex = false;
            if (curIdx >= 0 && curIdx < itemDataList.Count)
            {
                AvatarTabData mutexPart;
                subtypeMutex = this.IsSubtypeMutex(itemDataList[curIdx].sn, out mutexPart);
                AvatarClothesItem.SetNewTag(subDic, index, itemDataList[curIdx].sn);
            }
            AvatarClothesItem.SetItemIsOn(subDic, index, isDefaultPart, isNoneSuitKind, subtypeMutex);
        }
    }

    private void UpdateItemSelected(bool doTween)
    {
        // Runs over every list item. The selected item is marked by button value and sn, not by
        // the index argument used elsewhere.
        foreach (Dictionary<string, object> dic in m_Cmp["bagTrs"] as List<object>)
        {
            GameObject root = dic["root"] as GameObject;
            Image backImage = dic["backimage"] as Image;

            // The item whose button value indexes the part curAvatarPartId is raised 8 units; all
            // others drop back to 0, tweened over 0.2s when doTween is set.
            var curIdx = (int)Tp<UIButton>.Get(dic["btn"]).value;
            if (curIdx >= 0 && curIdx < itemDataList.Count && itemDataList[curIdx].sn == curAvatarPartId)
            {
                if (doTween)
                {
                    root.transform.DOLocalMoveY(8f, 0.2f);
                    backImage.DOColor(AvatarClothesItem.selectedColor, .2f);
                }
                else
                {
                    // Without a tween only the y position changes, and the back image keeps its
                    // current color.
                    Vector3 localPos = root.transform.localPosition;
                    localPos.y = 8f;
                    root.transform.localPosition = localPos;
                }
            }
            else
            {
                if (doTween)
                {
                    root.transform.DOLocalMoveY(0f, 0.2f);
                    backImage.DOColor(AvatarClothesItem.normalColor, .2f);
                }
                else
                {
                    Vector3 localPos = root.transform.localPosition;
                    localPos.y = 0f;
                    root.transform.localPosition = localPos;
                }
            }
        }
    }

    #endregion
}
