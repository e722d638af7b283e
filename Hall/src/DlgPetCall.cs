/*
 * Drives the pet call dialog. OnShow builds one toggle per pet from the PetChangeGetListResponse
 * given to Open, and RefreshView fills the detail area for the chosen pet: the crowd-pay slider,
 * the buy or donate button, one level toggle per source entry and the animation of the level being
 * shown. Toggle selections come back through OnCallPetItemClick and OnLevelItemClick, which re-run
 * RefreshView or RefreshShowAnimView. Purchases, crowd payments and wearing a level are sent to
 * TW_PetMod, and its replies arrive as LE_Event_Mgr events that are subscribed only between OnShow
 * and OnHide. The _current* fields cache the selected pet so those later handlers can act on it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Sirenix.Utilities;
using IxsaRa;
using GameCode.Scripts.Manager;
using Hall;

public class DlgPetCall : DlgBase
{
    /// <summary>
    /// Single shared instance whose fields survive between openings, so a later Open with a null
    /// param shows the list from the previous one.
    /// </summary>
    public static DlgPetCall _ins = new DlgPetCall();

    /// <summary>
    /// Data from Open or the UI_RefreshPetCall event; every pet row and handler reads from it.
    /// </summary>
    PetChangeGetListResponse _petChangeGetList;
    
    
    UIImage _callBg;
    GameObject _levelTogglePrefab;
    GameObject _levelToggleGroup;
    UIImage    _levelLabel;
    UIImage    _showState;
    GameObject _petAnimSvga;
    UISlider _crowdPaySlider;
    UIImage _crowPayOrBuy;
    
    GameObject _listContent;
    GameObject _callPetItemPrefab;

    /// <summary>
    /// Source entries of the selected pet, searched by level in OnLevelItemClick.
    /// </summary>
    List<Source> _currentSelectSource;
    int _currentPetId;
    int _currentPetMoney;
    /// <summary>
    /// Level entry being displayed; OnSetShowClick reads its buttonStatus and level.
    /// </summary>
    Source _currentSelectSourceItem;
    /// <summary>
    /// Amount already raised for the selected pet, subtracted from _currentPetMoney to get what is
    /// left to pay.
    /// </summary>
    int _currentDonateMoney;
    string _currentMoneyType;
    List<int>   _currentMoneyList;
    string _currentMoneyIcon;
    PlayVapVideo _petVideo;
    
    /// <summary>
    /// Clone of _petAnimSvga currently under _bg; destroyed before a new SVGA animation is created.
    /// </summary>
    GameObject _currentSvgaGo;

    Transform _bg;

    /// <summary>
    /// Position in the SVGA URL list, reset by ShowPetAnim and advanced by the completion callbacks
    /// of LoopPlaySvgaAnimArray.
    /// </summary>
    int _playSvgaIndex;

    /// <summary>
    /// Selected pet, whose money PetRefreshCrowdPay divides by.
    /// </summary>
    PetList _currentPetItem;

    /// <summary>
    /// Latest crowd-pay total pushed through UI_RefreshCrowdPay. 0 means none has arrived yet, so
    /// the server's crowdMoney is shown instead. It is reset in OnHide and when another pet is
    /// selected.
    /// </summary>
    int _notifyCrowMoney;
    public override void Open(Action closeF, Transform trs, object param)
    {
        // Only a non-null param replaces the list; a param of another type becomes null through
        // the as cast, and OnShow then closes the dialog.
        if (param != null)
        {
            _petChangeGetList = param as PetChangeGetListResponse;
        }
        LoadPrefab(this.GetType().Name, closeF, trs);
        // Pushing the dialog name makes it the top UI, which NativeBackBtnEvent checks before
        // closing.
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void OnInit(GameObject go)
    {
        var obj = m_Dlg.relatedGameObject;

        // The relatedGameObject slots must match the prefab order: slot 0 background, 1 and 2
        // level toggle group and template, 8 and 9 pet list and item template, 10 video player, 11
        // parent for SVGA clones.
        _callBg = obj[0].GetComponent<UIImage>();
        _levelToggleGroup = obj[1];
        _levelTogglePrefab = obj[2];
        _levelLabel = obj[3].GetComponent<UIImage>();
        _showState = obj[4].GetComponent<UIImage>();
        _petAnimSvga = obj[5];
        _crowdPaySlider = obj[6].GetComponent<UISlider>();
        _crowPayOrBuy = obj[7].GetComponent<UIImage>();
        _listContent = obj[8];
        _callPetItemPrefab = obj[9];
        _petVideo = obj[10].GetComponent<PlayVapVideo>();
        _bg = obj[11].transform;
        
        SetEvent(UIEventType.Click, 100, OnCloseBtnClick);
        SetEvent(UIEventType.Click, 200, OnRuleClick);
        SetEvent(UIEventType.Click, 300, OnSetShowClick);
        SetEvent(UIEventType.Click, 400, OnBuyOrDonateClick);
        // Select events carry the toggle's value, which OnShow sets to the pet id and RefreshView
        // sets to the level.
        SetEvent(UIEventType.Select, 500, OnCallPetItemClick);
        SetEvent(UIEventType.Select, 600, OnLevelItemClick);
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        // Removes the four listeners added in OnShow so pushed results are not handled while the
        // dialog is hidden.
        LE_Event_Mgr.Get().DelEvent("UI_PetConfirmPay",PetPayConfirm);
        LE_Event_Mgr.Get().DelEvent("UI_RefreshPetCall",RefreshPetCall);
        LE_Event_Mgr.Get().DelEvent("UI_PetConfirmCrowPay",PetPayCrowdConfirm);
        LE_Event_Mgr.Get().DelEvent("UI_RefreshCrowdPay",PetRefreshCrowdPay);
        _notifyCrowMoney = 0;
    }

    public override void OnShow()
    {
        base.OnShow();
        // UI_RefreshPetView is sent before this dialog's own listeners are added.
        LE_Event_Mgr.Get().DispatchEvent("UI_RefreshPetView",null);
        LE_Event_Mgr.Get().AddEvent("UI_PetConfirmPay",PetPayConfirm);
        LE_Event_Mgr.Get().AddEvent("UI_RefreshPetCall",RefreshPetCall);
        LE_Event_Mgr.Get().AddEvent("UI_PetConfirmCrowPay",PetPayCrowdConfirm);
        LE_Event_Mgr.Get().AddEvent("UI_RefreshCrowdPay",PetRefreshCrowdPay);
        // Without data there is nothing to build, so the dialog closes at once.
        if (_petChangeGetList == null)
        {
            Close();
            return;
        }
        
        // Removes rows from an earlier showing before one row per pet is instantiated from the
        // hidden template.
        Utils.ClearChild(_listContent.transform);
        foreach (var item in _petChangeGetList.petList)
        {
            var go = GameObject.Instantiate(_callPetItemPrefab, _listContent.transform, false);
            go.SetActive(true);
            var uiItem = go.GetComponent<UIItem>();
            var icon = uiItem.relatedGameObject[0].GetComponent<UIImage>();
            var label = uiItem.relatedGameObject[1].GetComponent<UIText>();
            var buy = uiItem.relatedGameObject[3];
            var owned = uiItem.relatedGameObject[4];

            // A pick of zero or more marks the pet as owned; a negative pick shows the buy badge
            // with its price and currency icon instead.
            if (item.pick >= 0)
            {
                buy.SetActive(false);
                owned.SetActive(true);
            }
            else
            {
                buy.SetActive(true);
                owned.SetActive(false);
                var buyText = uiItem.relatedGameObject[2].GetComponent<UIText>();
                var buyIcon = uiItem.relatedGameObject[5].GetComponent<UIImage>();
                buyText.SetText(item.money.ToString());
                HttpLoad.inst.LoadGif(item.moneyIcon, buyIcon);
            }
            
            HttpLoad.inst.LoadGif(item.icon,icon);
            label.SetText(item.name);
            // The pet id stored as the toggle value comes back as the Select payload in
            // OnCallPetItemClick.
            go.GetComponent<UIToggle>().value = item.id;
        }

        // Turns on only the first row, matching the RefreshView call below, which needs petList to
        // have at least one entry.
        for (var i = 0; i < _listContent.transform.childCount; i++)
        {
            var go = _listContent.transform.GetChild(i);
            go.GetComponent<UIToggle>().isOn = i == 0;
        }
        
        RefreshView(_petChangeGetList.petList[0]);
    }

    void RefreshView(PetList item)
    {
        // A pushed crowd-pay total belongs to one pet, so it is dropped when a different pet is
        // selected; refreshing the same pet keeps it.
        if (item.id != _currentPetId)
            _notifyCrowMoney = 0;
        _currentPetId = item.id;
        _currentPetMoney = item.money;
        _currentDonateMoney = item.crowdMoney;
        _currentMoneyType = item.moneyType;
        _currentMoneyList = item.moneyList;
        _currentMoneyIcon = item.moneyIcon;

        _currentPetItem = item;
        
        // Pick -1 is the unowned state with a crowd-pay slider and an action button; 0 and 1 hide
        // both, and any other value leaves them as they were.
        switch (item.pick)
        {
            case -1:
                _crowdPaySlider.gameObject.SetActive(true);
                _crowPayOrBuy.gameObject.SetActive(true);
                // Example: crowdMoney 30 and money 120 give a slider value of 0.25 and the text
                // 30/120.
                _crowdPaySlider.value = (float)item.crowdMoney / item.money;
                var sliderText = _crowdPaySlider.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIText>();
                sliderText.SetText($"{item.crowdMoney}/{item.money}");
                // A total from UI_RefreshCrowdPay overrides the server value, e.g. 45 gives 0.375
                // and 45/120.
                if (_notifyCrowMoney > 0)
                {
                    _crowdPaySlider.value = (float)_notifyCrowMoney / item.money;
                    sliderText.SetText($"{_notifyCrowMoney}/{item.money}");
                }
                // The button value and sprite both follow checkPetChangePower, the same flag
                // OnBuyOrDonateClick uses to choose between buying and donating.
                _crowPayOrBuy.GetComponent<UIButton>().value = _petChangeGetList.checkPetChangePower ? 1 : 0;
                if (_petChangeGetList.checkPetChangePower)
                {
                    _crowPayOrBuy.SetSprite("pet_buy");
                }
                else
                {
                    _crowPayOrBuy.SetSprite("give_bt_bg");
                }
                break;
            case 0:
                _crowdPaySlider.gameObject.SetActive(false);
                _crowPayOrBuy.gameObject.SetActive(false);
                break;
            case 1:
                _crowdPaySlider.gameObject.SetActive(false);
                _crowPayOrBuy.gameObject.SetActive(false);
                break;
        }
        
        

        // One level toggle per source entry, rebuilt on every refresh.
        Utils.ClearChild(_levelToggleGroup.transform);
        for (var i = 0; i < item.source.Count; i++)
        {
            var go = GameObject.Instantiate(_levelTogglePrefab, _levelToggleGroup.transform, false);
            go.SetActive(true);
        }

        // Child i gets source[max_level - 1 - i], so the order is reversed: with max_level 3 and
        // three entries, child 0 shows source[2] and child 2 shows source[0]. The index reaches
        // down to max_level - childCount, so source must hold at least max_level entries.
        for (var i = _levelToggleGroup.transform.childCount - 1 ; i>=0;i--)
        {
            var go = _levelToggleGroup.transform.GetChild(i);
            var label = go.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIText>();
            var level = item.source[item.max_level-(i + 1)].level;
            label.SetText($"{level}");
            go.GetComponent<UIToggle>().value = item.source[item.max_level-(i + 1)].level;
            
        }

        // Only the toggle whose level equals petShowLevel is turned on.
        for (var i = 0; i < _levelToggleGroup.transform.childCount; i++)
        {
            var go = _levelToggleGroup.transform.GetChild(i);
            
            if (go.GetComponent<UIToggle>().value == item.petShowLevel)
            {
                go.GetComponent<UIToggle>().isOn = true;
            }
            else
            {
                go.GetComponent<UIToggle>().isOn = false;
            }
        }

        // Levels 1 through petUnlockLevel hide the overlay in slot 1, and levels above that up to
        // max_level show it; with petUnlockLevel 2 and max_level 4, levels 3 and 4 keep the
        // overlay.
        for (var i = 1;i<= item.petUnlockLevel; i++)
        {
            for (var j = 0; j < _levelToggleGroup.transform.childCount; j++)
            {
                var go = _levelToggleGroup.transform.GetChild(j);
                if (go.GetComponent<UIToggle>().value == i)
                {
                    go.GetComponent<UIItem>().relatedGameObject[1].SetActive(false);
                }
            }
            
        }
        
        for (var k = item.petUnlockLevel + 1;k<= item.max_level; k++)
        {
            for (var j = 0; j < _levelToggleGroup.transform.childCount; j++)
            {
                var go = _levelToggleGroup.transform.GetChild(j);
                if (go.GetComponent<UIToggle>().value == k)
                {
                    go.GetComponent<UIItem>().relatedGameObject[1].SetActive(true);
                }
            }
        }
        
        
        HttpLoad.inst.LoadGif(item.quality_icon,_levelLabel);
        HttpLoad.inst.LoadGif(item.bgImg,_callBg);
        
        // The displayed level starts as petShowLevel; the source list is kept so later level
        // clicks can look entries up.
        var source = item.source.Find(a => a.level == item.petShowLevel);
        _currentSelectSource = item.source;
        RefreshShowAnimView(source);

    }

    void RefreshShowAnimView(Source source)
    {
        _currentSelectSourceItem = source;
        
        // Status 0 hides the state button, 1 and 2 show a non-interactive sprite, and only 3 makes
        // it clickable; OnSetShowClick checks for 3 again.
        switch (source.buttonStatus)
        {
            case 0:
                _showState.gameObject.SetActive(false);
                break;
            case 1:
                _showState.gameObject.SetActive(true);
                _showState.SetSprite("pet_unlock");
                _showState.GetComponent<UIButton>().interactable = false;
                break;
            case 2:
                _showState.gameObject.SetActive(true);
                _showState.SetSprite("pet_current_show_1");
                _showState.GetComponent<UIButton>().interactable = false;
                break;
            case 3:
                _showState.gameObject.SetActive(true);
                _showState.SetSprite("pet_set_show_1");
                _showState.GetComponent<UIButton>().interactable = true;
                break;
        }

        ShowPetAnim(source);
    }

    void ShowPetAnim(Source source)
    {
        // A null or empty URL list leaves the previous animation in place.
        var animUrls = source.petAnimation;
        if (animUrls is { Count: > 0 })
        {
            var urlArray = animUrls;
            if (_currentSvgaGo != null)
            {
                GameObject.Destroy(_currentSvgaGo);
                _currentSvgaGo = null;
            }
            
            // The first URL decides the player for the whole list: an .svga suffix uses a fresh
            // clone of _petAnimSvga and hides the video, while anything else plays only that first
            // URL through the VAP player with petAnimationVap.
            if (urlArray[0].EndsWith(".svga"))
            {
                _petVideo.gameObject.SetActive(false);
                _currentSvgaGo = GameObject.Instantiate(_petAnimSvga, _bg, false);
                _currentSvgaGo.gameObject.SetActive(true);
                
                _playSvgaIndex = 0;
                // More than one URL cycles through them all; a single URL is played through
                // LoopPlaySvgaAnimOnce.
                if (urlArray.Count > 1)
                {
                    LoopPlaySvgaAnimArray(urlArray,_currentSvgaGo);
                }
                else
                {
                    LoopPlaySvgaAnimOnce(urlArray,_currentSvgaGo);
                }
            }
            else
            {
                var url = urlArray[0];
                Debugger.Log("ShowChatRoomPet url:" + url);
                _petVideo.gameObject.SetActive(true);
                _petVideo.Play(url,source.petAnimationVap);
            }

        }
    }

    void LoopPlaySvgaAnimArray(List<string> animUrls,GameObject svga)
    {
        Debugger.Log("LoopPlaySvgaAnimArray:" + _playSvgaIndex);
        // The chain stops once svga has been destroyed, which ShowPetAnim does when it replaces
        // the clone.
        if (!svga.SafeIsUnityNull())
        {
            var animComponent = svga.GetComponent<SvgaComponent>();
            if (_playSvgaIndex < animUrls.Count)
            {
                animComponent.PlaySvga(animUrls[_playSvgaIndex], null,1, () =>
                {
                    // Each completion plays the next URL and wraps after the last: with three URLs
                    // the index goes 0, 1, 2, 0, 1 and so on.
                    if ((_playSvgaIndex + 1) % animUrls.Count == 0)
                    {
                        _playSvgaIndex = 0;
                        LoopPlaySvgaAnimArray(animUrls,svga);
                    }
                    else
                    {
                        _playSvgaIndex++;
                        LoopPlaySvgaAnimArray(animUrls,svga);
                    }
                    
                });
            }
        }
        
    }
    
    void LoopPlaySvgaAnimOnce(List<string> animUrls,GameObject svga)
    {
        Debugger.Log("LoopPlaySvgaAnimArray:" + _playSvgaIndex);
        if (!svga.SafeIsUnityNull())
        {
            var animComponent = svga.GetComponent<SvgaComponent>();

            // _playSvgaIndex is 0 here because ShowPetAnim resets it just before, so the first URL
            // plays with the component's default arguments.
            animComponent.PlaySvga(animUrls[_playSvgaIndex], null);
        }
    }
    void OnCloseBtnClick(int a, object b)
    {
        Close();
        // Pops only when this dialog is on top, then moves TopUIName to the new top; an emptied
        // stack leaves TopUIName unchanged.
        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
    }

    public override void NativeBackBtnEvent(object b)
    {
        // The back key closes this dialog only when it is the top UI.
        if (TopUIName == mz_Name)
            OnCloseBtnClick(0, null);
    }

    void OnRuleClick(int a, object b)
    {
        IxsaRa.Singleton<TW_PetMod>.Inst.PetGetCallRule(2);
    }

    void OnSetShowClick(int a, object b)
    {
        // Only a level in status 3 can be worn; the request sends the pet id and that level.
        if (_currentSelectSourceItem.buttonStatus == 3)
        {
            IxsaRa.Singleton<TW_PetMod>.Inst.PetWear(_currentPetId,_currentSelectSourceItem.level);
        }
        
    }

    void OnBuyOrDonateClick(int a, object b)
    {
        // With checkPetChangePower the remaining price is checked, e.g. 120 - 30 = 90. Otherwise a
        // donation dialog opens with one option per _currentMoneyList amount, each Value being its
        // index.
        if (_petChangeGetList.checkPetChangePower)
        {
            IxsaRa.Singleton<TW_PetMod>.Inst.PetEditCheck(_currentPetId,_currentMoneyType,_currentPetMoney - _currentDonateMoney);
            
        }
        else
        {
            var list = new List<PetDonateDropdpwnData>();
            for (var i = 0; i < _currentMoneyList.Count; i++)
            {
                var data = new PetDonateDropdpwnData()
                {
                    CoinCount = _currentMoneyList[i],
                    CoinUrl = _currentMoneyIcon,
                    Value = i
                };
                list.Add(data);
            }

            DlgPetDonate._ins.Open(null,null,list);
        }
    }

    void OnCallPetItemClick(int a, object b)
    {
        if (b == null)
            return;
        // The payload is the pet id set as the toggle value in OnShow or RefreshPetCall.
        var id = Convert.ToInt32(b);
        var item = _petChangeGetList.petList.Find(c => c.id == id);
        RefreshView(item);
    }
    
    void OnLevelItemClick(int a, object b)
    {
        if (b == null)
            return;
        var level = Convert.ToInt32(b);
        // Looks the level up in the pet last shown by RefreshView and switches only the animation
        // and state button, not the level toggles.
        var item = _currentSelectSource.Find(c => c.level == level);
        
        RefreshShowAnimView(item);
        

    }

    void PetPayConfirm(object b)
    {
        // Handles UI_PetConfirmPay by paying the same remaining amount that OnBuyOrDonateClick
        // checked.
        IxsaRa.Singleton<TW_PetMod>.Inst.PetBuyPay(_currentPetId,_currentMoneyType,_currentPetMoney - _currentDonateMoney);

    }

    void PetPayCrowdConfirm(object b)
    {
        Debugger.Log($"PetPayCrowdConfirm:{b}");
        if (b == null)
            return;
        
        // Expects an object array holding the coin count and a notice flag, both converted to int;
        // any other payload is ignored.
        var param = b as object[];
        if (param != null)
        {
            var coinNum = Convert.ToInt32(param[0]);
            var isNotice = Convert.ToInt32(param[1]);
            Debugger.Log($"PetPayCrowdConfirm coinum:{coinNum} isNotice:{isNotice}");
            IxsaRa.Singleton<TW_PetMod>.Inst.PetCrowdPay(_currentPetId,_currentMoneyType, coinNum,isNotice);
        }
    }

   /// <summary>
   /// Updates only the slider. The stored total also keeps RefreshView showing it until the dialog
   /// hides or another pet is selected.
   /// </summary>
   void PetRefreshCrowdPay(object b)
    {
        if (b == null)
            return;

        var noticeCrowMoney = Convert.ToInt32(b);
        _notifyCrowMoney = noticeCrowMoney;
        // _currentPetItem comes from the last RefreshView, so the total is shown against that
        // pet's price.
        _crowdPaySlider.value = (float)_notifyCrowMoney / _currentPetItem.money;
        var sliderText = _crowdPaySlider.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIText>();
        sliderText.SetText($"{_notifyCrowMoney}/{_currentPetItem.money}");
    }
   
    void RefreshPetCall(object b)
    {
        if (b == null)
            return;

        // A pushed list replaces the current one, and the rows are rebuilt as in OnShow.
        _petChangeGetList = b as PetChangeGetListResponse;
        
        Utils.ClearChild(_listContent.transform);
        foreach (var item in _petChangeGetList.petList)
        {
            var go = GameObject.Instantiate(_callPetItemPrefab, _listContent.transform, false);
            go.SetActive(true);
            var uiItem = go.GetComponent<UIItem>();
            var icon = uiItem.relatedGameObject[0].GetComponent<UIImage>();
            var label = uiItem.relatedGameObject[1].GetComponent<UIText>();
            var buy = uiItem.relatedGameObject[3];
            var owned = uiItem.relatedGameObject[4];

            if (item.pick >= 0)
            {
                buy.SetActive(false);
                owned.SetActive(true);
            }
            else
            {
                buy.SetActive(true);
                owned.SetActive(false);
                var buyText = uiItem.relatedGameObject[2].GetComponent<UIText>();
                var buyIcon = uiItem.relatedGameObject[5].GetComponent<UIImage>();
                buyText.SetText(item.money.ToString());
                HttpLoad.inst.LoadGif(item.moneyIcon, buyIcon);
            }
            
            HttpLoad.inst.LoadGif(item.icon,icon);
            label.SetText(item.name);
            go.GetComponent<UIToggle>().value = item.id;
        }

        // Unlike OnShow, the row matching _currentPetId stays selected and that pet is refreshed,
        // so the same-pet branch of RefreshView keeps any crowd-pay total.
        for (var i = 0; i < _listContent.transform.childCount; i++)
        {
            var go = _listContent.transform.GetChild(i);
            go.GetComponent<UIToggle>().isOn = go.GetComponent<UIToggle>().value == _currentPetId;
        }

        var petItem = _petChangeGetList.petList.Find(c => c.id == _currentPetId);
        RefreshView(petItem);
        
    }

    
}
