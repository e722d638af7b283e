/*
 * Room-settings editor dialog. Open stores the SelectRoomExtendInfo it is given, OnInit binds the
 * prefab's related objects by index, and OnShow fills the head image, room name, game-type
 * dropdown, notice and scene-theme toggles from that info. Each editor is enabled or greyed
 * according to codes found in the info's showOptions list. The edited values live in the input
 * texts and the two *Choose fields; IsModify compares them with the _original* values captured
 * during filling, and ConfirmModify packs them into a RoomSetChooseInfo for RoomMod.SetRoomInfo.
 * Every Close call in this dialog is preceded by ClearData, and head-image updates arrive through
 * an event subscribed in OnShow and removed in OnHide.
 */
using IxsaRa;

using System;
using System.Collections.Generic;
using System.Linq;
using GameCode.Scripts.Manager;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using WolfKill;

public class DlgCommonRoomConfig : DlgBase
{
    /// <summary>
    /// Shared instance through which other dialogs open this one; DlgCommonRoomSetting.OnRoomConfig
    /// opens it this way.
    /// </summary>
    public static DlgCommonRoomConfig _ins = new DlgCommonRoomConfig();

    /// <summary>
    /// Assigned only when Open receives a non-null parameter, so a null parameter reuses the
    /// previous info. RefreshRoomInfo dereferences it without a check.
    /// </summary>
    private SelectRoomExtendInfo _roomSetInfo;
    /// <summary>
    /// Codes copied from the room info. The presence of particular codes (1001, 1003, 1008, 1013)
    /// unlocks particular editors, and a null or empty list leaves the notice, theme and confirm
    /// buttons disabled.
    /// </summary>
    private List<int> _showOptions;
    private List<RoomRightsDesc> _roomRightsDescList;

    /// <summary>
    /// Currently chosen game type id. IsModify compares it with _originalGameType.
    /// </summary>
    private int _gameTypeChoose;
    /// <summary>
    /// Currently chosen background attachment id, not its list index. IsModify compares it with
    /// _originalRoomBgId.
    /// </summary>
    private int _roomSceneThemeBgIdChoose;

    private List<GameTypeBySelectRoomExtend> _gameTypes;
    private List<ImageAttachmentBySelectRoomExtend> _imageAttachments;

    private GameObject _headEdit;
    private GameObject _cancel;
    private GameObject _confirm;
    private GameObject _topScrollView;
    private GameObject _sceneThemeContent;
    private GameObject _sceneThemeBgItemPrefab;

    private UIInputField _roomRuleInputField;
    private GameObject btnThemeBg;

    /// <summary>
    /// The normal and gray colours share the same RGB and differ only in alpha: 0xFF is fully
    /// opaque, while 0xB2 (178/255) is about 70% opacity, which marks read-only text.
    /// </summary>
    private readonly Color32 kColorNormal = new Color32(0x66, 0x51, 0x1A, 0xFF);
    private readonly Color32 kColorGray = new Color32(0x66, 0x51, 0x1A, 0xB2);
    /// <summary>
    /// Row models for the game-type dropdown. The position of a row in this list is the item index
    /// that the dropdown passes back on click and on item update.
    /// </summary>
    private readonly List<RoomSettingDropdownData> _gameTypeDropdownData = new();

    /// <summary>
    /// Baselines captured while filling the view. IsModify checks edits against them, and ClearData
    /// resets them.
    /// </summary>
    private int _originalGameType;
    private int _originalRoomBgId;
    private string _originalRoomName;
    private string _originalRoomNotice;

    #region 初始化

    public override void Open(Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            _roomSetInfo = (SelectRoomExtendInfo)param;
        }

        // Loads the prefab even when param is null, which is why _roomSetInfo must already hold
        // info from an earlier open in that case.
        LoadPrefab("DlgCommonRoomConfig", closeF, trs);
    }

    /// <summary>
    /// The relatedGameObject indices must match the prefab's ordering: 0 head image, 1 name input,
    /// 2 game-type menu, 3 theme container, 4 theme item template, 5 head-edit control, 6 notice
    /// input, 7 cancel, 8 confirm, 9 top scroll view, 10 theme-bg button.
    /// </summary>
    public override void OnInit(GameObject go)
    {
        InitUIEvent();
        var urlList = m_Dlg.relatedGameObject;
        m_Cmp["RoleHead"] = urlList[0].GetComponent<UIImage>();
        m_Cmp["RoomNameInputField"] = urlList[1].GetComponent<UIInputField>();
        m_Cmp["GameTypeDropdown"] = urlList[2].GetComponent<UIPopMenu>();
        _sceneThemeContent = urlList[3];
        _sceneThemeBgItemPrefab = urlList[4];

        _headEdit = urlList[5];
        _roomRuleInputField = urlList[6].GetComponent<UIInputField>();
        _cancel = urlList[7];
        _confirm = urlList[8];
        _topScrollView = urlList[9];
        btnThemeBg = urlList[10];
    }

    /// <summary>
    /// Each handler is keyed by the pair of values given to SetEvent. The ids also appear on the
    /// controls: 100 is the game-type dropdown id matched in OnDropDownPopInit, and 9000/9001 route
    /// to confirm and back.
    /// </summary>
    private void InitUIEvent()
    {
        SetEvent(150, 100, OnDropDownPopInit);
        SetEvent(151, 100, OnDropDownPopItemUpdate);
        SetEvent(10, 3, OnEditHeadClick);
        SetEvent(10, 101, OnGameTypeDropDownItemClick);
        SetEvent(10, 800, OnSceneThemeImgBgLockTipClick);
        SetEvent(22, 900, OnSceneThemeImgBgToggleClick);
        SetEvent(10, 1000, OnClickBtnThemeBg);
        SetEvent(10, 1200, OnCancelButtonClick);
        SetEvent(10, 9000, OnConfirmModifyRoomSetting);
        SetEvent(10, 9001, OnGoBackClick);
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        // Pairs with the AddEvent in OnShow, so the head refresh is only wired while the dialog is
        // visible.
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_RefreshRoomSettingRoleHead", RefreshRoleHead);
    }
    #endregion
    
    public override void OnShow()
    {
        base.OnShow();
        // Caps the room notice at 60 characters before the text is filled in.
        _roomRuleInputField.characterLimit = 60;
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshRoomSettingRoleHead", RefreshRoleHead);
        // Runs after the event subscription so that a head-image update raised during filling is
        // still handled.
        RefreshRoomInfo();
    }

    /// <summary>
    /// The event payload is expected to be the new image URL. A null or empty payload is ignored,
    /// and a non-string payload would fail the cast.
    /// </summary>
    private void RefreshRoleHead(object b)
    {
        if (b == null)
        {
            return;
        }

        var url = (string)b;
        if (string.IsNullOrEmpty(url))
        {
            return;
        }

        HttpLoad.inst.LoadGif(url, Tp<UIImage>.Get(m_Cmp["RoleHead"]), null);
    }

    /// <summary>
    /// 刷新房间信息
    /// </summary>
    private void RefreshRoomInfo()
    {
        _topScrollView.SetActive(true);
        _showOptions = _roomSetInfo.showOptions;
        // Publishes the current cover URL on the shared RoomMod before the head image loads.
        Singleton<RoomMod>.Inst.ImgCover = _roomSetInfo.imgCover;

        // 头像
        InitRoleHead(_roomSetInfo.imgCover);
        // 房间名字
        InitRoomName(_roomSetInfo.roomName);
        // 游戏类型下拉
        InitGameTypeDropDown(_roomSetInfo.gameType, _roomSetInfo.gameTypes);
        // 房间公告
        InitRoomRule(_roomSetInfo.roomNotice);
        // 场景主题
        InitSceneThemeView(_roomSetInfo.roomBgImg, _roomSetInfo.imageAttachments);
        // 取消确定按钮
        InitConfirmButton();

        // The theme-bg button is visible only when RoomMod reports a special background for the
        // current board. Its click only shows a toast.
        btnThemeBg.SetActive(Singleton<RoomMod>.Inst.IsCurBoardSpecailBg());
    }

    // 头像
    private void InitRoleHead(string url)
    {
        HttpLoad.inst.LoadGif(url, Tp<UIImage>.Get(m_Cmp["RoleHead"]), null);
        // The head-edit control is hidden when the options list is null or lacks 1013.
        // OnEditHeadClick performs the same check again.
        if (_showOptions == null || !_showOptions.Contains(1013))
        {
            _headEdit.SetActive(false);
        }
    }

    // 房间名字
    private void InitRoomName(string roomName)
    {
        _originalRoomName = roomName;
        var inputField = Tp<UIInputField>.Get(m_Cmp["RoomNameInputField"]).GetComponent<UIInputField>();
        // The name is editable only when the options contain 1001. A null list gives false through
        // the ?? fallback, so the field is greyed.
        inputField.text = roomName;
        // 根据权限决定是否可编辑
        SetInputFieldInteractable(inputField, _showOptions?.Contains(1001) ?? false);
    }

    // 公告
    private void InitRoomRule(string roomRule)
    {
        _originalRoomNotice = roomRule;
        _roomRuleInputField.text = roomRule;
        // 根据权限决定是否可编辑
        var canEdit = _showOptions is { Count: > 0 };
        // Unlike the other editors, the notice is unlocked by any non-empty options list,
        // regardless of which codes it contains.
        SetInputFieldInteractable(_roomRuleInputField, canEdit);
    }

    // 左上角确认按钮和取消按钮
    private void InitConfirmButton()
    {
        // With a null or empty options list nothing is editable, so confirm and cancel are both
        // hidden.
        if (_showOptions is { Count: > 0 })
        {
            return;
        }

        _cancel.SetActive(false);
        _confirm.SetActive(false);
    }

    #region 游戏类型下拉
    /// <summary>
    /// Rebuilds the dropdown rows from gameTypes, which must be non-null because LINQ Select throws
    /// on a null source. Every row starts unchosen.
    /// </summary>
    private void InitGameTypeDropDown(int currentGameType, List<GameTypeBySelectRoomExtend> gameTypes)
    {
        _gameTypes = gameTypes;
        _originalGameType = currentGameType;
        // 初始化下拉数据
        _gameTypeDropdownData.Clear();
        _gameTypeDropdownData.AddRange(
            gameTypes.Select(item => new RoomSettingDropdownData
            {
                Value = item.name,
                IsChoose = false,
                Id = item.id
            })
        );

        // 查找并设置当前选中的游戏类型
        var gameTypeDropdown = Tp<UIPopMenu>.Get(m_Cmp["GameTypeDropdown"]);
        // If currentGameType matches no row, no row is marked and the label keeps its previous
        // text. _gameTypeChoose still equals _originalGameType, so IsModify stays false.
        var selectedGameType = _gameTypeDropdownData.Find(a => a.Id == currentGameType);
        if (selectedGameType != null)
        {
            selectedGameType.IsChoose = true;
            gameTypeDropdown.SetText(selectedGameType.Value);
        }

        _gameTypeChoose = currentGameType;

        // 获取下拉按钮
        var gameTypeButton = gameTypeDropdown.transform.Find("Button").GetComponent<Button>();
        // Forces the button on first, then SetDropdownInteractable applies the final state
        // together with the colour and the arrow visibility.
        gameTypeButton.interactable = true;

        // 根据权限设置下拉控件的交互性和视觉效果
        var hasPermission = _showOptions?.Contains(1003) ?? false;
        SetDropdownInteractable(gameTypeDropdown, gameTypeButton, hasPermission);
    }

    /// <summary>
    /// b carries the popup content panel at index 0. Without code 1003, the arrow flip, toast,
    /// reset of isInit and hiding of the popup undo the open.
    /// </summary>
    private void OnDropDownPopInit(int a, object b)
    {
        var aPanel = (UIPopMenuContent)((object[])b)[0];
        Debugger.Log("OnDropDownPopInit: " + a);
        switch (a)
        {
            // 游戏类型
            case 100:
                if (!_showOptions.Contains(1003))
                {
                    var popMenu = Tp<UIPopMenu>.Get(m_Cmp["GameTypeDropdown"]);
                    // 方向取反
                    ReverseArrowDirection(popMenu.Arrow);
                    if (_roomRightsDescList == null)
                    {
                        return;
                    }
                    var desc = _roomRightsDescList.Find(r => r.rightCode == 1003);
                    CommonUIUtils.ShowToast(desc.rightToast);
                    popMenu.isInit = false;
                    popMenu.DropDown.gameObject.SetActive(false);
                    return;
                }
                // Sizes the popup list to one row per game type.
                aPanel.ReSize(_gameTypeDropdownData.Count, 8, 0);
                break;
        }
    }

    /// <summary>
    /// Fills or reuses a popup row for the game-type list through the shared generic helper.
    /// </summary>
    private void OnDropDownPopItemUpdate(int a, object b)
    {
        ProcessDropDownItemUpdate(a, b, _gameTypeDropdownData, RoomSettingDropdownItem.Make, RoomSettingDropdownItem.SetItem);
    }

    /// <summary>
    /// b is the clicked row index. For example, clicking row 2 sets the label to row 2's Value and
    /// stores row 2's Id in _gameTypeChoose, then marks only row 2 as chosen.
    /// </summary>
    private void OnGameTypeDropDownItemClick(int a, object b)
    {
        var dropdownIndex = Convert.ToInt32(b);
        var item = _gameTypeDropdownData[dropdownIndex];
        var gameTypeDropdown = Tp<UIPopMenu>.Get(m_Cmp["GameTypeDropdown"]);
        gameTypeDropdown.SetText(item.Value);
        gameTypeDropdown.OnCloseClick();
        _gameTypeChoose = item.Id;
        UpdateDropdownSelection(_gameTypeDropdownData, dropdownIndex);
        gameTypeDropdown.ClearOptions();
    }
    #endregion

    #region 场景主题

    /// <summary>
    /// Creates one theme item per attachment, then turns on the item matching currentRoomBgImg.
    /// Toggles and lock buttons are interactable only when the options contain 1008; the non-empty
    /// check comes first so a null list is never searched.
    /// </summary>
    private void InitSceneThemeView(int currentRoomBgImg, List<ImageAttachmentBySelectRoomExtend> imageAttachments)
    {
        _imageAttachments = imageAttachments;
        _roomSceneThemeBgIdChoose = currentRoomBgImg;
        _originalRoomBgId = currentRoomBgImg;

        for (var i = 0; i < imageAttachments.Count; i++)
        {
            var go = InstantiateSceneThemeBgItem(i);
            ConfigureSceneThemeBgItem(go, imageAttachments[i], i);
        }

        SetInitialSceneThemeSelection(currentRoomBgImg);
        var canEdit = _showOptions is { Count: > 0 } && _showOptions.Contains(1008);
        SetSceneThemeInteractable(canEdit);
    }

    private GameObject InstantiateSceneThemeBgItem(int index)
    {
        // Passing false keeps the template's local layout when the item is parented under the
        // theme container.
        var go = UnityEngine.Object.Instantiate(_sceneThemeBgItemPrefab, _sceneThemeContent.transform, false);
        go.SetActive(true);
        return go;
    }

    private void ConfigureSceneThemeBgItem(GameObject go, ImageAttachmentBySelectRoomExtend attachment, int index)
    {
        var relatedObjects = go.GetComponent<UIItem>().relatedGameObject;
        // An attachment's fileName holds JSON for an ImageDayBg, and its day field is the image
        // URL that gets loaded.
        var dayBg = JsonConvert.DeserializeObject<ImageDayBg>(attachment.fileName);
        Debugger.Log("InitSceneThemeView url:" + dayBg.day);

        HttpLoad.inst.LoadGif(dayBg.day, relatedObjects[0].GetComponent<UIImage>(), null);

        // The toggle's value is the item index, which is what OnSceneThemeImgBgToggleClick
        // receives back as b.
        relatedObjects[0].GetComponent<UIToggle>().value = index;

        // lockStatus 0 shows the lock overlay, description text and lock button. The button value
        // is the index, so the tip handler can look up lockDesc. Any other status hides the
        // overlay and the button.
        if (attachment.lockStatus == 0)
        {
            relatedObjects[1].SetActive(true);
            relatedObjects[2].GetComponent<UIText>().SetText(attachment.lockDesc);
            relatedObjects[3].SetActive(true);
            relatedObjects[3].GetComponent<UIButton>().value = index;
        }
        else
        {
            relatedObjects[1].SetActive(false);
            relatedObjects[3].SetActive(false);
        }
    }

    /// <summary>
    /// Assumes child i of the theme container was built from _imageAttachments[i], which matches
    /// the order of InitSceneThemeView's loop.
    /// </summary>
    private void SetInitialSceneThemeSelection(int currentRoomBgImg)
    {
        var themeContent = _sceneThemeContent.transform;
        for (var i = 0; i < themeContent.childCount; i++)
        {
            // Compares attachment ids, not indices. For example, current background id 7 turns on
            // the toggle of whichever attachment has id 7.
            if (_imageAttachments[i].id == currentRoomBgImg)
            {
                themeContent.GetChild(i).GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIToggle>().isOn = true;
            }
        }
    }

    private void SetSceneThemeInteractable(bool interactable)
    {
        var themeContent = _sceneThemeContent.transform;
        for (var i = 0; i < themeContent.childCount; i++)
        {
            var uiItem = themeContent.GetChild(i).GetComponent<UIItem>();
            uiItem.relatedGameObject[0].GetComponent<UIToggle>().interactable = interactable;
            // Disables the lock button along with the toggle, so a read-only user gets no lock tip
            // either.
            uiItem.relatedGameObject[3].GetComponent<UIButton>().interactable = interactable;
        }
    }

    /// <summary>
    /// 图片背景被关闭提示
    /// </summary>
    private void OnSceneThemeImgBgLockTipClick(int a, object b)
    {
        if (b == null)
        {
            return;
        }

        // b is the lock button's value, which is the attachment index set in
        // ConfigureSceneThemeBgItem. The toast prefixes lockDesc with fixed text.
        var index = Convert.ToInt32(b);
        CommonUIUtils.ShowToast("该背景" + _imageAttachments[index].lockDesc);
    }

    /// <summary>
    /// 图片背景开关
    /// </summary>
    private void OnSceneThemeImgBgToggleClick(int a, object b)
    {
        if (b == null)
        {
            return;
        }

        // Stores the attachment's id. For example, toggling index 1 whose id is 5 sets
        // _roomSceneThemeBgIdChoose to 5.
        var index = Convert.ToInt32(b);
        _roomSceneThemeBgIdChoose = _imageAttachments[index].id;
    }
    #endregion
    
    private void OnGoBackClick(int a, object b)
    {
        DebugModifyLog();
        // When there are unsaved edits, the common dialog's confirm action saves through
        // ConfirmModify, while its cancel action discards them through CancelFunc. Both paths
        // close the dialog.
        if (IsModify())
        {
            CommonUIUtils.ShowDialogCommon(10190034, 10180002, 10180001, ConfirmModify, CancelFunc);
            return;
        }
        ClearData();
        Close();
    }

    private void CancelFunc()
    {
        ClearData();
        Close();
    }

    #region 头像
    private void OnEditHeadClick(int a, object b)
    {
        // Checks code 1013 again, because the head-edit handler can fire even though InitRoleHead
        // normally hides the control.
        if (_showOptions != null && _showOptions.Contains(1013))
        {
            Singleton<RoomMod>.Inst.ChoosePictureFromNative();
        }
    }
    #endregion

    private void OnClickBtnThemeBg(int a, object b)
    {
        CommonUIUtils.ShowToast("当前游戏类型仅支持专属主题");
    }

    #region 房间修改

    /// <summary>
    /// 确认房间修改
    /// </summary>
    private void OnConfirmModifyRoomSetting(int a, object b)
    {
        // With no changes the dialog closes without sending anything.
        if (IsModify())
        {
            ConfirmModify();
        }
        else
        {
            ClearData();
            Close();
        }
    }

    /// <summary>
    /// 确认房间修改
    /// </summary>
    private void ConfirmModify()
    {
        DebugModifyLog();
        // Only the name, notice, game type and background come from edits. The cid is sent as a
        // string, and every other field is copied unchanged from _roomSetInfo.
        var roomInfo = new RoomSetChooseInfo
        {
            Cid = _roomSetInfo.cid.ToString(),
            RoomId = _roomSetInfo.roomId,
            RoomName = Tp<UIInputField>.Get(m_Cmp["RoomNameInputField"]).text,
            RoomNotice = _roomRuleInputField.text,
            GameType = _gameTypeChoose,
            RoomTag = _roomSetInfo.roomTag,
            Naming = _roomSetInfo.naming,
            ImgCover = _roomSetInfo.imgCover,
            ShowNaming = _roomSetInfo.showNaming,
            RoomBgImg = _roomSceneThemeBgIdChoose,
            BuildTypeId = _roomSetInfo.buildTypeId
        };

        // Sends the request through RoomMod, then clears the edit state before closing.
        Singleton<RoomMod>.Inst.SetRoomInfo(roomInfo, 0);
        // 清理数据
        ClearData();
        Close();
    }

    private void DebugModifyLog()
    {
        Debugger.Log(
            "DebugModifyLog originalRoomName:" + _originalRoomName + " roomNameChoose:" +
            Tp<UIInputField>.Get(m_Cmp["RoomNameInputField"]).GetComponent<UIInputField>().text + " originalGameType:" + _originalGameType +
            " _gameTypeChoose:" + _gameTypeChoose + "  originalRoomBg:" + _originalRoomBgId + " roomBgIdChoose:" +
             _roomSceneThemeBgIdChoose + " originalRoomNotice:" + _originalRoomNotice + " roomNoticeChoose:" + _roomRuleInputField.text);
    }

    /// <summary>
    /// 取消按钮
    /// </summary>
    private void OnCancelButtonClick(int a, object b)
    {
        ClearData();
        Close();
    }

    // 清理数据
    private void ClearData()
    {
        // Resets only the edit state and dropdown rows. _roomSetInfo and _showOptions remain, and
        // the next OnShow refills everything from them.
        _originalRoomName = "";
        _originalRoomNotice = "";
        _originalGameType = 0;
        _gameTypeChoose = 0;
        _originalRoomBgId = 0;
        _roomSceneThemeBgIdChoose = 0;
        _gameTypeDropdownData.Clear();
    }

    private bool IsModify()
    {
        var roomName = Tp<UIInputField>.Get(m_Cmp["RoomNameInputField"]);
        // Plain string and id comparisons, so any text change counts. For example, original name
        // "A" and input "A " is reported as modified.
        return _originalRoomName != roomName.text
               || _originalGameType != _gameTypeChoose
               || _originalRoomBgId != _roomSceneThemeBgIdChoose
               || _originalRoomNotice != _roomRuleInputField.text;
    }

    #endregion

    private void SetInputFieldInteractable(UIInputField inputField, bool interactable)
    {
        inputField.interactable = interactable;
        // Greys the text with the translucent colour whenever the field is read-only.
        inputField.textComponent.color = interactable ? kColorNormal : kColorGray;
    }

    private void SetDropdownInteractable(UIPopMenu dropdown, Button button, bool interactable)
    {
        dropdown.m_Text.color = interactable ? kColorNormal : kColorGray;
        // Hides the arrow when the dropdown is read-only, so only the greyed label shows.
        dropdown.Arrow.gameObject.SetActive(interactable);
        button.interactable = interactable;
    }
    
    /// <summary>
    /// 方向反转
    /// </summary>
    private void ReverseArrowDirection(Transform arrowTransform)
    {
        // Negates the y scale to mirror the arrow vertically. Applying it twice restores the
        // original orientation.
        var scale = arrowTransform.localScale;
        scale = new Vector3(scale.x, -scale.y, scale.z);
        arrowTransform.localScale = scale;
    }
    
    /// <summary>
    /// 处理下拉列表项更新
    /// </summary>
    private void ProcessDropDownItemUpdate<T>(int type, object param, List<T> dataList, Func<Transform, Dictionary<string, object>> makeFunc, Action<Dictionary<string, object>, int, T> setItemFunc)
    {
        // The param array holds the row index at slot 0 and the row transform at slot 2.
        var objects = (object[])param;
        var a = (int)objects[0];
        var b = (Transform)objects[2];
        // The row cache is created lazily under the "bagTrs" key and shared. A row view is made
        // with makeFunc only once per transform and found again on later updates.
        if (!m_Cmp.ContainsKey("bagTrs"))
        {
            m_Cmp["bagTrs"] = MakeWrapContent.CreateList();
        }
        var trs = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs"], b);
        if (trs == null)
        {
            trs = makeFunc(b);
            MakeWrapContent.AddNewItem(m_Cmp["bagTrs"], trs);
        }

        T data = default;
        // An index past the end leaves data as default. For a reference type like
        // RoomSettingDropdownData that is null, so setItemFunc is skipped for that row.
        if (dataList != null && a < dataList.Count)
        {
            data = dataList[a];
        }
        if (data != null)
        {
            setItemFunc(trs, a, data);
        }
    }

    /// <summary>
    /// 更新下拉列表选中状态
    /// </summary>
    private void UpdateDropdownSelection<T>(List<T> dropdownData, int selectedIndex) where T : RoomSettingDropdownData
    {
        // Leaves exactly one row chosen, or none when selectedIndex is outside the list.
        for (var i = 0; i < dropdownData.Count; i++)
        {
            dropdownData[i].IsChoose = (i == selectedIndex);
        }
    }
}
