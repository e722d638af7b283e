/*
 * Runs the shop dialog for giving an item to another user: pick a friend or searched user, pick a
 * price option, then confirm in an exchange popup. Open stores the item and pushes the dialog's
 * name on the UI stack, and OnShow subscribes to four shop events and asks TW_ShopMode for the
 * friend list. Friend-list and search responses rebuild the user rows, select the first user and
 * request that user's price info. The price response then fills the toggles, currency and summary
 * text. OnConfirmGive hands the chosen user and price on, and OnHide unsubscribes the four events.
 */
using System;
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using LitJson;
using IxsaRa;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Hall;

public class DlgShopGive : DlgBase
{
    /// <summary>
    /// Shared instance that other code opens this dialog through.
    /// </summary>
    public static DlgShopGive _ins = new DlgShopGive();
    private UIMod Mod => m_Dlg;
    /// <summary>
    /// Maps a user's uid to the child index of that user's row under the scroll content. Rows start
    /// at child 1 because child 0 is kept, so the index minus one is the user's position in
    /// _userInfos.
    /// </summary>
    private Dictionary<int, int> _userToUserItemToggleIndex = new Dictionary<int, int>();
    public int index = 0;
    private DlgShopGiveData _itemList;
    public MoneyList ChooseMoneyListByType;
    private GameObject _confirmButton = null;
    private GameObject _giveButton = null;
    private GameObject _headMask;
    private GameObject _mountImage;
    private GameObject _mountImg;
    private GameObject _currencyBg;
    private GameObject _add;
    private GameObject _exchangeMount;
    private GameObject _userItemPrefab;
    private GameObject _scrollViewContent;
    private UIText _title;
    private UIInputField _searchInputField;
    private UIText _contentText;
    private GameObject _dayToggleGroup;
    private UIItem _currency;
    private UIText _exchangeText;
    private GameObject _noResult;
    /// <summary>
    /// Child index of the row whose selection marker is currently shown, so the next selection can
    /// hide it.
    /// </summary>
    private int _selectUserItemIndex;
    /// <summary>
    /// Latest price info from the UI_ShopGetInfoV2 event, read by ShowGiveView, OnPaySelect and
    /// OnConfirmGive.
    /// </summary>
    private ShopIndexByTypeV2 _currentShopIndexByTypeV2;
    private List<UserInfo> _userInfos;
    private UserInfo _chooseUserInfo;
    private GameObject _searchClick;
    public override void Open(Action closeF, Transform trs, object param)
    {
        // With a null param the item from the previous Open is kept.
        if (param != null)
        {
            _itemList = (DlgShopGiveData)param;
        }
        LoadPrefab("DlgShopGive", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }
    public override void OnInit(GameObject go)
    {
        // Related objects are read by fixed position, so their order on the prefab must match
        // these indices.
        GameObject[] _children = Mod.relatedGameObject;
        _userItemPrefab = _children[0];//用户item预制体
        _scrollViewContent = _children[1];//scrollViewContent
        _title = _children[2].GetComponent<UIText>();
        _searchInputField = _children[3].GetComponent<UIInputField>();
        _contentText = _children[4].GetComponent<UIText>();
        _dayToggleGroup = _children[5];
        _currency = _children[6].GetComponent<UIItem>();
        _exchangeText = _children[7].GetComponent<UIText>();
        _noResult = _children[8];
        _searchClick = _children[9];
        SetEvent(10, 1, OnConfirmGive);
        SetEvent(10, 2, OnCancelBtnClick);
        SetEvent(10, 3, OnCancelBtnClick);
        SetEvent(22, 100, OnUserSelect);
        SetEvent(22, 200, OnPaySelect);
        SetEvent(15, 300, OnActivityButtonClick);
        SetEvent(10, 500, OnBuyCoin);
        SetEvent(61, 600, OnInputFieldEndEdit);
        SetEvent(10, 700, OnSearchCancelClick);

        AddInputNameClickEvent();
    }

    /// <summary>
    /// Clears the search box and reloads the friend list, which arrives again through
    /// GetFriendList. The box is set to a single space, not an empty string.
    /// </summary>
    private void OnSearchCancelClick(int index, object param)
    {
        _searchInputField.text = " ";
        _searchClick.SetActive(false);
        TW_ShopMode.Inst.ShopGetFriendList();
    }

    private void AddInputNameClickEvent()
    {
        var eventTrigger = _searchInputField.gameObject.GetOrAddComponent<EventTrigger>();
        UnityAction<BaseEventData> call = OnInputFieldClicked;
        EventTrigger.Entry entry = new EventTrigger.Entry
        {
            eventID = EventTriggerType.PointerClick
        };
        entry.callback.AddListener(call);
        eventTrigger.triggers.Add(entry);
    }

    private void OnInputFieldClicked(BaseEventData data)
    {
        Debugger.Log("OnInputFieldClicked");
    }

    /// <summary>
    /// Only non-empty text starts a search. The result comes back through the
    /// UI_ShopSearchUserByType event to RefreshSearchUI, and the clear button is shown meanwhile.
    /// </summary>
    private void OnInputFieldEndEdit(int index, object param)
    {
        Debugger.Log("OnInputFieldEndEdit");
        string searchIpfStr = _searchInputField.text;
        if (!string.IsNullOrEmpty(searchIpfStr))
        {
            _searchClick.SetActive(true);
            TW_ShopMode.Inst.SearchUserByType(searchIpfStr);
        }
    }

    private void OnActivityButtonClick(int index, object param)
    {
        // A null param converts to an empty string, which shows the failure toast.
        string url = System.Convert.ToString(param);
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
    /// Moves the selection marker (related object 2) from the old row to the row of the clicked
    /// uid, then requests that user's price info. For uids 7, 9, 12 listed in that order, clicking
    /// 12 selects child 3 and _userInfos[2]. The uid must be in the map built by RefreshUserUI.
    /// </summary>
    private void OnUserSelect(int index, object param)
    {
        if (param == null)
        {
            return;
        }
        int uid = System.Convert.ToInt32(param);
        _scrollViewContent.transform.GetChild(_selectUserItemIndex).GetComponent<UIItem>().relatedGameObject[2].SetActive(false);
        _scrollViewContent.transform.GetChild(_userToUserItemToggleIndex[uid]).GetComponent<UIItem>().relatedGameObject[2]
            .SetActive(true);
        _chooseUserInfo = _userInfos[_userToUserItemToggleIndex[uid] - 1];
        _selectUserItemIndex = _userToUserItemToggleIndex[uid];
        TW_ShopMode.Inst.ShopGetInfoV2(_itemList.type, _itemList.id, uid);
    }

    private void OnPaySelect(int index, object param)
    {
        // The param is the toggle's value, which ShowGiveView sets to the option's index in
        // moneyList.
        var paySelectIndex = System.Convert.ToInt32(param);
        Debugger.Log("OnPaySelect:" + paySelectIndex);
        MoneyList moneyListByType = _currentShopIndexByTypeV2.moneyList[paySelectIndex];
        ChooseMoneyListByType = moneyListByType;
        UIItem currencyUiitem = _currency.GetComponent<UIItem>();
        HttpLoad.inst.LoadGif(moneyListByType.icon, currencyUiitem.relatedGameObject[0].GetComponent<UIImage>());
        currencyUiitem.relatedGameObject[1].GetComponent<UIText>().SetText(moneyListByType.money.ToString());
        // Summary line showing the title, type title, the chosen option's count and unit.
        _contentText.GetComponent<UIText>().SetText("您将赠送TA " + _currentShopIndexByTypeV2.title + _currentShopIndexByTypeV2.typeTitle + " ×" + _currentShopIndexByTypeV2.moneyList[paySelectIndex].num + _currentShopIndexByTypeV2.moneyList[paySelectIndex].unit);
        RectTransform rectTransform = currencyUiitem.rectTransform();
        // The root is rebuilt once here and then once more for each LayoutGroup beneath it. With
        // two nested groups that makes three rebuilds.
        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);

        LayoutGroup[] groupComponents = rectTransform.GetComponentsInChildren<LayoutGroup>();
        if (groupComponents != null)
        {
            for (var i = 0; i < groupComponents.Length; i++)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);
            }
        }
    }

    /// <summary>
    /// Handler for UI_ShopBuySuccess. It opens the success dialog with the recipient's avatar and a
    /// label such as "Crown ×7d", built from the item title and the chosen option's num and unit.
    /// </summary>
    private void ShopBuySuccess(object b = null)
    {
        BuySuccessParam param = new BuySuccessParam()
        {
            avatar = _chooseUserInfo.avatar,
            isShowAvatar = true,
            iconUrl = _itemList.icon,
            content = $"{_itemList.title} ×{ChooseMoneyListByType.num}{ChooseMoneyListByType.unit}",
            isGive=true,
        };
        DlgBuySuccess._ins.Open(null, null, param);
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        // These removals must match the handlers added in OnShow, or a hidden dialog would still
        // react to shop responses.
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_ShopGetFriendList", GetFriendList);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_ShopGetInfoV2", RefreshGiveUI);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_ShopSearchUserByType", RefreshSearchUI);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_ShopBuySuccess",ShopBuySuccess);
    }

    private void RefreshView(object b = null)
    {
        Debugger.Log("refreshview");
        ShowGiveView();
    }

    public override void OnShow()
    {
        base.OnShow();
        // Handlers are added before the friend-list request so its response is caught. Stale uid
        // mappings are dropped before new rows are built.
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_ShopGetFriendList", GetFriendList);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_ShopGetInfoV2", RefreshGiveUI);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_ShopSearchUserByType", RefreshSearchUI);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_ShopBuySuccess",ShopBuySuccess);
        _userToUserItemToggleIndex.Clear();
        TW_ShopMode.Inst.ShopGetFriendList();
        _title.SetText("赠送" + _itemList.typeTitle);
    }

    //获取好友列表回调，设置用户列表相关的UI
    private void GetFriendList(object b = null)
    {
        // A null, missing or empty list only shows the no-result marker and leaves the existing
        // rows in place.
        if (b == null)
        {
            _noResult.SetActive(true);
            return;
        }

        ShopGetFriendListResponse response = (ShopGetFriendListResponse)b;
        if (response.data == null)
        {
            _noResult.SetActive(true);
            return;
        }

        if (response.data.Count == 0)
        {
            _noResult.SetActive(true);
            return;
        }

        _noResult.SetActive(false);
        var userInfoList = new List<UserInfo>();
        for (var i = 0; i < response.data.Count; i++)
        {
            UserInfo userInfo = new UserInfo();
            userInfo.uid = response.data[i].uid;
            userInfo.nickName = response.data[i].nickname;
            userInfo.avatar = response.data[i].avatar;
            userInfoList.Add(userInfo);
        }

        _userInfos = userInfoList;
        // The first user becomes the default recipient, matching the row that RefreshUserUI marks
        // as selected.
        _chooseUserInfo = _userInfos[0];
        RefreshUserUI(userInfoList);
        TW_ShopMode.Inst.ShopGetInfoV2(_itemList.type, _itemList.id, userInfoList[0].uid);
    }

    private void RefreshUserUI(List<UserInfo> userInfoList)
    {
        _userToUserItemToggleIndex.Clear();
        // Walks backwards and keeps child 0. Each old row is detached before Destroy because Unity
        // destroys objects at the end of the frame, and the new rows must already get child
        // indices starting at 1.
        for (var i = _scrollViewContent.transform.childCount - 1; i >= 0; i--)
        {
            if (i != 0)
            {
                GameObject oldRow = _scrollViewContent.transform.GetChild(i).gameObject;
                oldRow.transform.SetParent(null, false);
                UnityEngine.Object.Destroy(oldRow);
            }
        }

        for (var i = 0; i < userInfoList.Count; i++)
        {
            GameObject itemObj = UnityEngine.Object.Instantiate(_userItemPrefab, _scrollViewContent.transform, false);
            itemObj.SetActive(true);
            itemObj.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIToggle>().value = userInfoList[i].uid;
            // Stores the child index, which is i + 1 because the kept child 0 comes first. If two
            // users share a uid, the later row's index is kept.
            _userToUserItemToggleIndex[userInfoList[i].uid] = i + 1;
            SetUserItemData(itemObj.GetComponent<UIItem>(), userInfoList[i]);
        }

        // Turns on the toggle and marker only for the first user row (child 1) and turns off all
        // the others.
        for (var i = 1; i < _scrollViewContent.transform.childCount; i++)
        {
            var uiItem = _scrollViewContent.transform.GetChild(i).GetComponent<UIItem>();
            if (i == 1)
            {
                uiItem.relatedGameObject[0].GetComponent<UIToggle>().isOn = true;
                uiItem.relatedGameObject[2].GetComponent<UIImage>().gameObject.SetActive(true);
                _selectUserItemIndex = i;
            }
            else
            {
                uiItem.relatedGameObject[0].GetComponent<UIToggle>().isOn = false;
                uiItem.relatedGameObject[2].GetComponent<UIImage>().gameObject.SetActive(false);
            }
        }
    }

    private void SetUserItemData(UIItem uiItem, UserInfo userInfo)
    {
        // The avatar goes into the "Head" child of related object 1. Both name texts get the same
        // value.
        HttpLoad.inst.LoadGif(userInfo.avatar, uiItem.relatedGameObject[1].transform.Find("Head").GetComponent<UIImage>());
        if (userInfo.nickName != null)
        {
            // Names longer than 7 places, as StringUtil measures them, are cut to 7. A null name
            // leaves the prefab's text as it is.
            if (StringUtil.CalculatePlaces(userInfo.nickName) > 7)
            {
                uiItem.relatedGameObject[3].GetComponent<UIText>()
                    .SetText(StringUtil.InterceptPlaces(userInfo.nickName, 7));
                uiItem.relatedGameObject[4].GetComponent<UIText>()
                    .SetText(StringUtil.InterceptPlaces(userInfo.nickName, 7));
            }
            else
            {
                uiItem.relatedGameObject[3].GetComponent<UIText>().SetText(userInfo.nickName);
                uiItem.relatedGameObject[4].GetComponent<UIText>().SetText(userInfo.nickName);
            }
        }
    }

    //获取赠送基本类型数据回调，获取信息，设置赠送Item相关的UI
    private void RefreshGiveUI(object b = null)
    {
        if (b == null)
        {
            return;
        }

        // A null payload keeps the previous price info, so the view is not redrawn.
        _currentShopIndexByTypeV2 = (ShopIndexByTypeV2)b;

        ShowGiveView();
    }

    private void RefreshSearchUI(object b = null)
    {
        if (b == null)
        {
            _noResult.SetActive(true);
            return;
        }

        SearchUserByTypeResponse result = (SearchUserByTypeResponse)b;

        if (result.data == null)
        {
            _noResult.SetActive(true);
            return;
        }

        if (result.data.users == null)
        {
            _noResult.SetActive(true);
            return;
        }

        if (result.data.users.Count == 0)
        {
            _noResult.SetActive(true);
            return;
        }

        _noResult.SetActive(false);
        var userInfoList = new List<UserInfo>();
        for (var i = 0; i < result.data.users.Count; i++)
        {
            UserInfo userInfo = new UserInfo();
            userInfo.avatar = result.data.users[i].avatar;
            // Search results take the uid from teacherid, not from a uid field.
            userInfo.uid = result.data.users[i].teacherid;
            userInfo.nickName = result.data.users[i].nickname;
            userInfoList.Add(userInfo);
        }

        _userInfos = userInfoList;
        // Like GetFriendList, the first result becomes the selected recipient and its price info
        // is requested.
        _chooseUserInfo = _userInfos[0];
        RefreshUserUI(userInfoList);
        TW_ShopMode.Inst.ShopGetInfoV2(_itemList.type, _itemList.id, userInfoList[0].uid);
    }

    //显示赠送Item，设置Toggle按钮信息，数量信息
    private void ShowGiveView()
    {
        // Does nothing until the first UI_ShopGetInfoV2 response has arrived.
        if (_currentShopIndexByTypeV2 == null)
        {
            return;
        }

        _dayToggleGroup.SetActive(true);
        UIItem measureToggleGroupUiitem = _dayToggleGroup.GetComponent<UIItem>();
        // Pay types 0, 1 and 2 show the option toggles with the first one on. Type 3 hides them,
        // and any other value leaves them as they were.
        if (_currentShopIndexByTypeV2.payType == 1 || _currentShopIndexByTypeV2.payType == 2 || _currentShopIndexByTypeV2.payType==0)
        {
            measureToggleGroupUiitem.gameObject.SetActive(true);
            measureToggleGroupUiitem.relatedGameObject[0].GetComponent<UIToggle>().isOn = true;
        }
        else if (_currentShopIndexByTypeV2.payType == 3)
        {
            measureToggleGroupUiitem.gameObject.SetActive(false);
        }

        UIItem currencyUiitem = _currency.GetComponent<UIItem>();
        if (_currentShopIndexByTypeV2.moneyList.Count > 0)
        {
            HttpLoad.inst.LoadGif(_currentShopIndexByTypeV2.moneyList[0].icon,
                currencyUiitem.relatedGameObject[0].GetComponent<UIImage>());
            currencyUiitem.relatedGameObject[1].GetComponent<UIText>()
                .SetText(_currentShopIndexByTypeV2.moneyList[0].money.ToString());
            // Resets the chosen price to the first option each time the view is redrawn, matching
            // the toggle that was turned on.
            ChooseMoneyListByType = _currentShopIndexByTypeV2.moneyList[0];
        }

        RectTransform rectTransform = currencyUiitem.rectTransform();
        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);

        LayoutGroup[] groupComponents = rectTransform.GetComponentsInChildren<LayoutGroup>();
        if (groupComponents != null)
        {
            for (var i = 0; i < groupComponents.Length; i++)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);
            }
        }

        if (_currentShopIndexByTypeV2.payType != 0)
        {
            if (_currentShopIndexByTypeV2.payType == 1 || _currentShopIndexByTypeV2.payType == 2)
            {
                // Needs at least as many related objects on the toggle group as there are options.
                // Each toggle shows "num + unit" in its checked and unchecked labels.
                for (int i = 0; i < _currentShopIndexByTypeV2.moneyList.Count; i++)
                {
                    measureToggleGroupUiitem.relatedGameObject[i].GetComponent<UIToggle>().value = i;
                    measureToggleGroupUiitem.relatedGameObject[i].transform.Find("LabelCheck").GetComponent<UIText>().SetText(_currentShopIndexByTypeV2.moneyList[i].num + _currentShopIndexByTypeV2.moneyList[i].unit);
                    measureToggleGroupUiitem.relatedGameObject[i].transform.Find("LabelUnCheck").GetComponent<UIText>().SetText(_currentShopIndexByTypeV2.moneyList[i].num + _currentShopIndexByTypeV2.moneyList[i].unit);
                }
            }
            else if (_itemList.payType == 3 && _currentShopIndexByTypeV2.moneyList.Count > 0)
            {
                _exchangeText.gameObject.SetActive(true);
                _exchangeText.GetComponent<UIText>().SetText(_currentShopIndexByTypeV2.payTypeTitle + _currentShopIndexByTypeV2.typeTitle + _currentShopIndexByTypeV2.moneyList[0].num + _currentShopIndexByTypeV2.moneyList[0].unit);
            }
        }
        if (_currentShopIndexByTypeV2.moneyList.Count > 0)
        {
            _contentText.GetComponent<UIText>().SetText("您将赠送TA " + _currentShopIndexByTypeV2.title + _currentShopIndexByTypeV2.typeTitle + " ×" + _currentShopIndexByTypeV2.moneyList[0].num + _currentShopIndexByTypeV2.moneyList[0].unit);
        }
    }

    /// <summary>
    /// Needs both a price response and a chosen user to be present. It copies the shop info, the
    /// chosen price and the recipient into the popup data, and isGive marks it as a gift.
    /// </summary>
    private void OnConfirmGive(int index, object param)
    {
        //点击兑换按钮后
        DlgExchangePopUpWindowData dlgDynamicExchangeData = new DlgExchangePopUpWindowData();
        dlgDynamicExchangeData.id = _currentShopIndexByTypeV2.id;
        dlgDynamicExchangeData.title = _currentShopIndexByTypeV2.title;
        dlgDynamicExchangeData.type = _currentShopIndexByTypeV2.type;
        dlgDynamicExchangeData.payType = _currentShopIndexByTypeV2.payType;
        dlgDynamicExchangeData.typeTitle = _currentShopIndexByTypeV2.typeTitle;
        dlgDynamicExchangeData.payTypeTitle = _currentShopIndexByTypeV2.payTypeTitle;
        dlgDynamicExchangeData.ChooseMoneyListByType = ChooseMoneyListByType;
        dlgDynamicExchangeData.isGive = true;
        dlgDynamicExchangeData.uid = _chooseUserInfo.uid;
        dlgDynamicExchangeData.nickName = _chooseUserInfo.nickName;
        DlgExchangePopUpWindow._ins.Open(null, null, dlgDynamicExchangeData);
    }

    /// <summary>
    /// Pops the stack only if this dialog is on top, then points TopUIName at the new top if any
    /// remains.
    /// </summary>
    private void OnCancelBtnClick(int a, object b)
    {
        Close();
        if (UINameStack.Count>0&&UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
    }

    private void OnBuyCoin(int a, object b)
    {
        DlgCoinCharge._ins.Open(null, null, null);
    }

    /// <summary>
    /// The device back button closes the dialog only while it is the top UI.
    /// </summary>
    public override void NativeBackBtnEvent(object param)
    {
        if (TopUIName == mz_Name)
        {
            OnCancelBtnClick(0, null);
        }
    }
}
