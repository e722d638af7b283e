/*
 * Runs a shop purchase pop-up for a single item. Open stores the item data and pushes the dialog
 * name onto UINameStack. OnInit binds prefab children and click handlers, and OnShow subscribes to
 * the buy-success and refresh events before ShowView fills the panel from _itemList. The currency,
 * preview, buttons and remaining-time text depend on the item's type, payType and state. Button
 * handlers hand copies of the item data to the exchange, give, coin-charge and success dialogs.
 * OnHide and the cancel path undo the event subscriptions and the stack entry.
 */
using System;
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using LitJson;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using IxsaRa;
using Selrevio;
using UnityEngine;
using UnityEngine.Serialization;


/// <summary>
/// Used through the static _ins instance, so field values persist between openings of the pop-up.
/// </summary>
public class DlgBuyPopUpWindow : DlgBase
{
    public static DlgBuyPopUpWindow _ins = new DlgBuyPopUpWindow();
    
    /// <summary>
    /// A null param leaves the previous _itemList in place, so reopening without data shows the
    /// last item again. Pushing mz_Name makes this dialog the top UI, which NativeBackBtnEvent
    /// checks before it closes anything.
    /// </summary>
    public override void Open(Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            _itemList = (DlgBuyPopUpWindowData)param;
        }
        base.LoadPrefab("DlgBuyPopUpWindow", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }
    public int index = 0;
    /// <summary>
    /// Item currently shown. It is set by Open or replaced by RefreshView, and every handler reads
    /// it without a null check.
    /// </summary>
    private DlgBuyPopUpWindowData _itemList;
    /// <summary>
    /// Price option currently selected. ShowView sets it to the first moneyList entry and
    /// OnPaySelect changes it; the confirm and success paths read it.
    /// </summary>
    public MoneyList ChooseMoneyListByType;

    /// <summary>
    /// Relies on the prefab's relatedGameObject order. Index 0 must be the head image, through
    /// index 21 for the disabled activity text, so reordering the prefab children silently rebinds
    /// these fields.
    /// </summary>
    public override void OnInit(GameObject go)
    {

        var RelatedGo = m_Dlg.relatedGameObject;

        m_Cmp["Head"] = RelatedGo[0].GetComponent<UIImage>();
        m_Cmp["Svga"] = RelatedGo[1].GetComponent<SvgaComponent>();
        m_Cmp["BlessingText"] = RelatedGo[2].GetComponent<UIText>();
        m_Cmp["Title"] = RelatedGo[3].GetComponent<UIText>();
        m_Cmp["Currency"] = RelatedGo[4].GetComponent<UIItem>();
        m_Cmp["ToggleGroup"] = RelatedGo[5].GetComponent<UIItem>();
        m_Cmp["ChooseText"] = RelatedGo[6].GetComponent<UIText>();
        m_Cmp["RemainTime"] = RelatedGo[7].GetComponent<UIText>();
        m_Cmp["Amount"] = RelatedGo[8].GetComponent<UIText>();
        m_Cmp["ButtonText"] = RelatedGo[9].GetComponent<UIText>();
        m_Cmp["UseState"] = RelatedGo[10];
        m_Cmp["ActivityGet"] = RelatedGo[11];
        _confirmButton = RelatedGo[12];
        _giveButton = RelatedGo[13];
        _headMask = RelatedGo[14];
        _mountImage = RelatedGo[15];
        _mountImg = RelatedGo[16];
        _currencyBg = RelatedGo[17];
        _add = RelatedGo[18];
        _exchangeMount = RelatedGo[19];
        _useButton = RelatedGo[20];
        _activityTextDisable = RelatedGo[21];
        // Binds the handlers to the numeric event ids that the prefab's controls raise; an id must
        // match the one configured on its control.
        SetEvent(10, 1, OnConfirmBuy);
        SetEvent(10, 2, OnGiveBtnClick);
        SetEvent(10, 100 , OnCancelBtnClick);
        SetEvent(22, 200 , OnPaySelect);
        SetEvent(15, 300, OnActivityButtonClick);
        SetEvent(10, 500 , OnBuyCoin);
        SetEvent(10, 1100 , OnUseButtonClick);
        SetEvent(15, 600, OnSvgaPlayClick);
        SetEvent(10, 700, OnUseCancelClick);
    }

    private void OnUseCancelClick(int a, object b)
    {
        // Sends -2 where the use button sends 1, passing the same type and userPropId.
        TW_ShopMode.Inst.ShopWear(_itemList.type, _itemList.userPropId, -2);
    }

    private void OnSvgaPlayClick(int a, object b)
    {
        // The clicked control's payload is required here, but it is only logged; playback uses the
        // item's own svgaApp, icon and attributes.
        if (b==null)
        {
            return;
        }
        var url = (string) b;
        RALBETOR.PlaySvga(_itemList.svgaApp,_itemList.icon, TW_PlayerMod.Inst.m_IndexInfo.uid.ToString(),JsonConvert.SerializeObject(_itemList.attr), true,100, true);
        Debugger.Log("OnSvgaPlayClick:"+url);
    }
    /// <summary>
    /// The URL arrives as the click payload, such as the money_empty_url that ShowView assigns to
    /// the ActivityGet button. An empty or missing URL shows a toast instead of opening a web view.
    /// </summary>
    private void OnActivityButtonClick(int a, object b)
    {
        var url = Convert.ToString(b);
        if (!string.IsNullOrEmpty(url))
        {
            RALBETOR.OpenWebView(url);
        }
        else
        {
            UIHallUtils.ShowToast("打开webview 失败,url 不存在");
        }
    }
    /// <summary>
    /// b is the toggle value that ShowView set to the option's position in moneyList. Choosing the
    /// second toggle therefore gives index 1 and selects moneyList[1].
    /// </summary>
    private void OnPaySelect(int a, object b)
    {
        var index = Convert.ToInt32(b);
        Debugger.Log("OnPaySelect:"+index);
        var tmp=_itemList.moneyList[index];
        ChooseMoneyListByType = tmp;
        var currency = m_Cmp["Currency"] as UIItem;
        HttpLoad.inst.LoadGif(tmp.icon, currency.relatedGameObject[0].GetComponent<UIImage>());
        currency.relatedGameObject[1].GetComponent<UIText>().SetText(tmp.money.ToString());
        var rectTransform = currency.rectTransform();
        // Rebuilds the layout right after the price text changes so that the currency row resizes
        // to the new text width in the same frame.
        UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);
        var comps = rectTransform.GetComponentsInChildren<UnityEngine.UI.LayoutGroup>();
        if (comps!=null)
        {
            for (int i = 0; i < comps.Length; i++)
            {
                UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);
            }
        }
    }

    /// <summary>
    /// Raised through the UI_ShopBuySuccess event while the pop-up is shown. The content line joins
    /// title, "×" and the chosen option's num and unit, so num 7 with a day unit reads as title ×7
    /// followed by the unit.
    /// </summary>
    private void ShopBuySuccess(object b=null)
    {
        var BuySuccessParam = new BuySuccessParam();
        BuySuccessParam.avatar = TW_PlayerMod.Inst.m_SelfUserInfo.avatar;
        BuySuccessParam.isShowAvatar = true;
        BuySuccessParam.iconUrl = _itemList.icon;
        BuySuccessParam.content = $"{_itemList.title} ×{ChooseMoneyListByType.num}{ChooseMoneyListByType.unit}";
        DlgBuySuccess._ins.Open( null,null,BuySuccessParam);
    }
    /// <summary>
    /// Unsubscribes the two handlers added in OnShow so that a hidden pop-up no longer reacts to
    /// shop events, and stops any SVGA preview started from it.
    /// </summary>
    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_ShopBuySuccess", this.ShopBuySuccess);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_ShopRefreshBuyPopUp", this.RefreshView);
        RALBETOR.CloseSvga();
    }
    /// <summary>
    /// Handler for UI_ShopRefreshBuyPopUp. A null payload is ignored; otherwise the new data
    /// replaces the field, since the local variable shadows it, and the whole panel is redrawn.
    /// </summary>
    private void RefreshView(object b=null)
    {
        Debugger.Log("refreshview");
        if (b==null)
        {
            return;
        }
        var _itemList = (DlgBuyPopUpWindowData) b;
        this._itemList = _itemList;
        this.ShowView();
    }
    
    /// <summary>
    /// Only "wheat" and "car" types change the preview area; any other type leaves it as it was.
    /// Each payType branch below overwrites what an earlier call may have left, because the dialog
    /// instance is reused.
    /// </summary>
    private void ShowView()
    {

        if (_itemList != null)
        {
            var tmpengroup = m_Cmp["ToggleGroup"] as UIItem;
            // Wheat items play the item's SVGA over the player's own avatar. Car items instead
            // show a static image, and their button carries svgaApp as its url for
            // OnSvgaPlayClick.
            if (_itemList.type=="wheat")
            {
                Tp<SvgaComponent>.Get(m_Cmp["Svga"]).gameObject.SetActive(true);
                _headMask.SetActive(true);
                _mountImage.SetActive(false);
                Tp<SvgaComponent>.Get(m_Cmp["Svga"]).PlaySvga(_itemList.icon, null);
                if (TW_PlayerMod.Inst.m_SelfUserInfo!=null && TW_PlayerMod.Inst.m_SelfUserInfo.avatar!=null)
                {
                    HttpLoad.inst.LoadGif(TW_PlayerMod.Inst.m_SelfUserInfo.avatar, Tp<UIImage>.Get(m_Cmp["Head"]));
                }
                
            }
            else if (_itemList.type=="car")
            {
                Tp<SvgaComponent>.Get(m_Cmp["Svga"]).gameObject.SetActive(false);
                _headMask.SetActive(false);
                _mountImage.SetActive(true);
                _mountImage.GetComponent<UIButton>().url = _itemList.svgaApp;
                HttpLoad.inst.LoadGif(_itemList.icon, _mountImg.GetComponent<UIImage>());
            }

            // PayTypes 0, 1 and 2 are priced in coins, with the top-up button and duration toggles
            // visible. PayType 3 is priced in fragments, with the top-up and toggles hidden.
            if (_itemList.payType==1 || _itemList.payType==2 || _itemList.payType==0)
            {
                Tp<UIText>.Get(m_Cmp["Amount"]).SetText(DlgShoppingMall._ins.m_coinNum.ToString());
                _currencyBg.GetComponent<UIImage>().SetSprite("icon_coin");
                _add.gameObject.SetActive(true);
                tmpengroup.gameObject.SetActive(true);
            }else if (_itemList.payType == 3)
            {
                Debugger.Log("_itemList.payType 2");
                Tp<UIText>.Get(m_Cmp["Amount"]).SetText(DlgShoppingMall._ins.m_fragment.ToString());
                _currencyBg.GetComponent<UIImage>().SetSprite("icon_mount_fragment");
                _add.gameObject.SetActive(false);
                tmpengroup.gameObject.SetActive(false);
            }
            Tp<UIText>.Get(m_Cmp["Title"]).SetText(_itemList.title);
            var currency = m_Cmp["Currency"] as UIItem;
            // Preselects the first price option so that confirming without touching a toggle still
            // has a choice. With an empty moneyList, ChooseMoneyListByType keeps whatever it held
            // before.
            if (_itemList.moneyList.Count>0)
            {
                HttpLoad.inst.LoadGif(_itemList.moneyList[0].icon, currency.relatedGameObject[0].GetComponent<UIImage>());
                currency.relatedGameObject[1].GetComponent<UIText>().SetText(_itemList.moneyList[0].money.ToString());
                this.ChooseMoneyListByType = _itemList.moneyList[0];
                HttpLoad.inst.LoadGif(_itemList.moneyList[0].icon, _currencyBg.GetComponent<UIImage>());
            }
            
            if (_itemList.payType!=0)
            {
                Tp<GameObject>.Get(m_Cmp["ActivityGet"]).SetActive(false);
                if (_itemList.payType == 1 || _itemList.payType==2)
                {
                    // Fills one toggle per price option and stores i as its value, which
                    // OnPaySelect later uses as the list index. The toggle group needs at least as
                    // many children as moneyList has entries.
                    for (var i = 0; i < _itemList.moneyList.Count; i++)
                    {
                        tmpengroup.relatedGameObject[i].GetComponent<UIToggle>().value = i;
                        tmpengroup.relatedGameObject[i].transform.Find("LabelCheck").GetComponent<UIText>().SetText(_itemList.moneyList[i].num+_itemList.moneyList[i].unit);
                        tmpengroup.relatedGameObject[i].transform.Find("LabelUnCheck").GetComponent<UIText>().SetText(_itemList.moneyList[i].num+_itemList.moneyList[i].unit);
                    }
                }else if (_itemList.payType == 3)
                {
                    _exchangeMount.gameObject.SetActive(true);
                    // For fragment exchange the only offer is moneyList[0], shown as payTypeTitle,
                    // typeTitle, num and unit joined together.
                    _exchangeMount.GetComponent<UIText>().SetText(_itemList.payTypeTitle+_itemList.typeTitle+_itemList.moneyList[0].num+_itemList.moneyList[0].unit);
                }
            }
            else
            {
                // PayType 0 has no price to pay. It shows an activity link instead; when
                // money_empty_url is empty, a plain text with the same title replaces the link.
                tmpengroup.gameObject.SetActive(false);
                _activityTextDisable.gameObject.SetActive(false);
                Tp<GameObject>.Get(m_Cmp["ActivityGet"]).SetActive(true);
                Tp<GameObject>.Get(m_Cmp["ActivityGet"]).transform.Find("ActivityText").GetComponent<UIText>().SetText(_itemList.money_empty_title);
                Tp<GameObject>.Get(m_Cmp["ActivityGet"]).GetComponent<UIButton>().url = _itemList.money_empty_url;
                if (string.IsNullOrEmpty(_itemList.money_empty_url))
                {
                    Tp<GameObject>.Get(m_Cmp["ActivityGet"]).SetActive(false);
                    _activityTextDisable.gameObject.SetActive(true);
                    _activityTextDisable.GetComponent<UIText>().SetText(_itemList.money_empty_title);
                }
                Tp<UIText>.Get(m_Cmp["ButtonText"]).SetText("立即购买");
            }

            if (_itemList.payType==1 || _itemList.payType==2)
            {
                Tp<UIText>.Get(m_Cmp["ChooseText"]).gameObject.SetActive(true);
                Tp<UIText>.Get(m_Cmp["ChooseText"]).SetText("选择"+_itemList.payTypeTitle + "时长");
            }else if (_itemList.payType==3)
            {
                Tp<UIText>.Get(m_Cmp["ChooseText"]).gameObject.SetActive(false);
            }

            // Dims the confirm and give buttons and makes them non-interactable when payType is 0;
            // any other payType restores them to full white and interactable.
            if (_itemList.payType==0)
            {
                Tp<UIText>.Get(m_Cmp["ChooseText"]).gameObject.SetActive(false);
                Debugger.Log("int paytype 0");
                _confirmButton.GetComponent<UIImage>().color = new Color(1, 1, 1, 0.8f);
                _confirmButton.GetComponent<UIButton>().interactable = false;
                _giveButton.GetComponent<UIImage>().color = new Color(1, 1, 1, 0.6f);
                _giveButton.GetComponent<UIButton>().interactable = false;
            }
            else
            {
                _confirmButton.GetComponent<UIImage>().color = Color.white;
                _confirmButton.GetComponent<UIButton>().interactable = true;
                _giveButton.GetComponent<UIImage>().color = Color.white;
                _giveButton.GetComponent<UIButton>().interactable = true;
            }
            // Default text that states 0, 1 and 2 below overwrite; state -1 or any other value
            // keeps vipTitle.
            Tp<UIText>.Get(m_Cmp["RemainTime"]).SetText(_itemList.vipTitle);
            if (_itemList.payType!=0)
            {
                Tp<UIText>.Get(m_Cmp["ButtonText"]).SetText("立即"+_itemList.payTypeTitle);
            }

            // State -1 hides both the in-use marker and the use button. State 0 offers the use
            // button, state 1 shows the in-use marker, and state 2 shows the expired text.
            if (_itemList.state == -1)
            {
                Tp<GameObject>.Get(m_Cmp["UseState"]).SetActive(false);
                _useButton.gameObject.SetActive(false);
            }
            else if (_itemList.state == 0)
            {
                Tp<GameObject>.Get(m_Cmp["UseState"]).SetActive(false);
                _useButton.gameObject.SetActive(true);
                // When timelength is an integer count of seconds, 90061 splits into 1 day, 3661
                // remaining gives 1 hour, and 61 gives 1 minute; leftover seconds are dropped.
                var day = _itemList.timelength / 86400; 
                var secondsOnly = _itemList.timelength % 86400;
                var hour = secondsOnly / 3600;
                var minuteOnly = secondsOnly % 3600;
                var minute = minuteOnly / 60;
                Tp<UIText>.Get(m_Cmp["RemainTime"]).SetText("剩余时间: " +day+"天"+hour+"小时"+minute+"分");
            }
            else if (_itemList.state == 1)
            {
                Tp<GameObject>.Get(m_Cmp["UseState"]).SetActive(true);
                _useButton.gameObject.SetActive(false);
                Debugger.Log("Remain Time:" + _itemList.timelength);
                var day = _itemList.timelength / 86400; 
                var secondsOnly = _itemList.timelength % 86400;
                var hour = secondsOnly / 3600;
                var minuteOnly = secondsOnly % 3600;
                var minute = minuteOnly / 60;
                Tp<UIText>.Get(m_Cmp["RemainTime"]).SetText("剩余时间: " +day+"天"+hour+"小时"+minute+"分");
            }
            else if (_itemList.state == 2)
            {
                Tp<GameObject>.Get(m_Cmp["UseState"]).SetActive(false);
                _useButton.gameObject.SetActive(false);
                Tp<UIText>.Get(m_Cmp["RemainTime"]).SetText("已失效");
            }
            
            // An empty intro leaves the blessing text as it was, which may be the previous item's
            // text.
            if (!string.IsNullOrEmpty(_itemList.intro))
            {
                Tp<UIText>.Get(m_Cmp["BlessingText"]).SetText(_itemList.intro);
            }
        }
    }

    

    /// <summary>
    /// Subscribes before drawing so that a refresh or buy-success event raised while the pop-up is
    /// visible reaches it; OnHide removes both subscriptions.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        // 购买成功
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_ShopBuySuccess", this.ShopBuySuccess);
        // 刷新面板
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_ShopRefreshBuyPopUp", this.RefreshView);
        ShowView();
    }

    /// <summary>
    /// Hands the item and the currently selected price option to the exchange dialog, which carries
    /// the purchase itself.
    /// </summary>
    private void OnConfirmBuy(int a,object b)
    {
        var  exchangeData = new DlgExchangePopUpWindowData();
        exchangeData.id = _itemList.id;
        exchangeData.title=_itemList.title;
        exchangeData.type=_itemList.type;
        exchangeData.payType=_itemList.payType;
        exchangeData.typeTitle=_itemList.typeTitle;
        exchangeData.payTypeTitle = _itemList.payTypeTitle;
        exchangeData.ChooseMoneyListByType=this.ChooseMoneyListByType;
        DlgExchangePopUpWindow._ins.Open(null, null, exchangeData);
    }

    private  GameObject _confirmButton;
    private  GameObject _giveButton;

    private void OnGiveBtnClick(int a,object b)
    {
        var ShopGiveData = new DlgShopGiveData();
        ShopGiveData.icon = _itemList.icon;
        ShopGiveData.id = _itemList.id;
        ShopGiveData.title=_itemList.title;
        ShopGiveData.type=_itemList.type;
        ShopGiveData.payType=_itemList.payType;
        ShopGiveData.typeTitle=_itemList.typeTitle;
        DlgShopGive._ins.Open(null, null, ShopGiveData);
        
    }
    
    /// <summary>
    /// Pops the stack only when this dialog is on top, so a dialog opened above it keeps its entry.
    /// TopUIName then moves to the new top, unless the stack is empty.
    /// </summary>
    private void OnCancelBtnClick(int a, object b)
    {
        Close();
        if (UINameStack.Count > 0 && UINameStack.Peek() == this.mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
    }
    
    /// <summary>
    /// Reacts to the device back button only while this dialog is the top UI, so back presses meant
    /// for a dialog opened over it are ignored.
    /// </summary>
    public override void NativeBackBtnEvent(object b )
    {
        if(TopUIName==this.mz_Name)
        {
            this.OnCancelBtnClick(0, null);
        }
    }

    private GameObject _headMask;
    private GameObject _mountImage;
    private GameObject _mountImg;
    private GameObject _currencyBg;
    private GameObject _add;
    private GameObject _exchangeMount;
    private GameObject _useButton;
    private GameObject _activityTextDisable;
    /// <summary>
    /// 兑换金币
    /// </summary>
    private void OnBuyCoin(int a,object b)
    {
        // Fragment-priced items hide the top-up button, and this guard also ignores the click for
        // them.
        if(_itemList.payType==3)
            return;

        DlgCoinCharge._ins.Open(null, null, null);
    }
    private void OnUseButtonClick(int a, object b)
    {
        // Sends 1 where the cancel handler sends -2, with the same type and userPropId.
        TW_ShopMode.Inst.ShopWear(_itemList.type,_itemList.userPropId,1);
    }
}
