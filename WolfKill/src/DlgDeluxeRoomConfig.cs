/*
 * Lets a user view and edit a room's settings: name, cover, game type, board-specific options,
 * per-game dropdowns, the owner seat setting, scene theme, voice-over mode and room notice. Open
 * stores the RoomSetInfo. OnInit wires event ids and caches prefab objects. OnShow subscribes to
 * manager events and calls RefreshRoomInfo, which fills each section and records an "original" and
 * a "choose" value for every setting. Click handlers change only the choose values and dropdown
 * data. IsModify compares them with the originals, and ConfirmModify packs them into a
 * RoomSetChooseInfo for RoomMod.Inst.SetRoomInfo; _showOptions decides which controls are
 * editable.
 */
using Const = Selrevio.Const;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using GameCode.Scripts.Manager;
using Newtonsoft.Json;
using Selrevio;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using WolfKill;
using WolfKill.Config;

// ReSharper disable InconsistentNaming
public class DlgDeluxeRoomConfig : DlgBase
{
    /// <summary>
    /// Shared instance through which the dialog is opened. Its fields outlive each showing, which
    /// is why OnHide and CancleFunc call ClearData before it is reused.
    /// </summary>
    public static DlgDeluxeRoomConfig _ins = new DlgDeluxeRoomConfig();

    GameObject _sceneThemeContent;
    GameObject _sceneThemeBgItemPrefab;
    GameObject _dubbingSettingContent;
    GameObject _audioModeItemPrefab;
    GameObject _headEdit;
    UIInputField _roomRuleInputField;
    GameObject _cancel;
    GameObject _confirm;
    GameObject _topScrollView;
    /// <summary>
    /// Handle of the voice-over preview coroutine, which runs on HttpLoad.inst. While it is
    /// non-null, PlaySpeakValue refuses to start another preview. PlayAudio clears it when the
    /// preview ends, and OnHide stops it and clears it.
    /// </summary>
    Coroutine _audioPlayCoroutine;
    UIText _heirText;
    GameObject _heirPersonBtn;
    /// <summary>
    /// Parent transform for the inheritance pop-ups opened by GetInheritMemberListData and
    /// RefreshCheckCanHeir.
    /// </summary>
    GameObject _childPopParent;
    /// <summary>
    /// Shown only when RoomMod reports a special background for the current board. Clicking it only
    /// shows THEME_TYPE_TOAST.
    /// </summary>
    GameObject btnThemeBg;
    /// <summary>
    /// Red dot on the game type selector. It is visible when the room rights list any red-point
    /// game type.
    /// </summary>
    GameObject imgGameTypeRed;

    /// <summary>
    /// Room snapshot passed to Open. It is the source of every original value, option list and
    /// permission for the session. OnInit aborts if it is missing.
    /// </summary>
    RoomSetInfo _roomSetInfo;

    /// <summary>
    /// Source sprites copied into game type options: the "new" sprite marks ids listed in
    /// _gameTypeReds, the "none" sprite marks all others.
    /// </summary>
    UIImage imgRedNewSprite;
    UIImage imgRedNoneSprite;
    /// <summary>
    /// Both colours share one RGB. The light one is fully opaque and marks editable text; the dark
    /// one has alpha 178 (about 70%) and marks read-only text.
    /// </summary>
    readonly Color colorLight = new Color32(0x66, 0x51, 0x1A, 0xFF);
    readonly Color colorDark = new Color32(0x66, 0x51, 0x1A, 178);

    /// <summary>
    /// Set by SetBoardInfo for the board of the chosen game type. IsModify compares background
    /// priority, BGM, banned roles and game mode only when the matching flag is true, so edits in a
    /// hidden group are ignored.
    /// </summary>
    bool showBgSet;
    bool showBGM;
    bool showRoleBan;
    bool showGameMode;
    bool showOwner;

    #region 面板配置属性

    /// <summary>
    /// Codes of the settings the user may edit, taken from the room info: ShowOptions values plus
    /// raw codes such as 1001, 1003 and 1013. When the list is null or empty, the init methods lock
    /// the controls they set up, and InitConfirmButton hides the cancel and confirm buttons.
    /// </summary>
    List<int> _showOptions = new List<int>();
    /// <summary>
    /// Game type ids that get the red-point sprite in the game type options.
    /// </summary>
    List<int> _gameTypeReds = new List<int>();

    /// <summary>
    /// Permission descriptions. SetOneDropDown looks up the entry whose rightCode equals a locked
    /// option and shows its rightToast.
    /// </summary>
    List<RoomRightsDesc> _roomRightsDescList = new List<RoomRightsDesc>();

    #endregion

    #region 房间名称设置属性

    /// <summary>
    /// 本局界面原始房间名称
    /// </summary>
    string _originalRoomName = "";

    #endregion

    #region 游戏模式类型属性

    /// <summary>
    /// 游戏攻模式文件类型名称集合，在dlg初始化时被获取
    /// </summary>
    List<GameType> _gameTypes = new List<GameType>();

    /// <summary>
    /// 本局游戏模式类型
    /// </summary>
    int _originalGameType = 0;//休闲组队房间、排位模式 没有

    /// <summary>
    /// 本局选择游戏模式类型
    /// </summary>
    int _gameTypeChoose = 0;

    /// <summary>
    /// Returned for dropdown id 100 by GetDropdownDataList. The game type selector itself is a
    /// Unity Dropdown filled from _gameTypes.
    /// </summary>
    readonly List<RoomSettingDropdownData> _gameTypeDropdownData = new List<RoomSettingDropdownData>();

    #endregion

    #region 游戏背景图优先模式属性

    /// <summary>
    /// Like every "Choose" field below, this holds the Id of the selected dropdown entry, not its
    /// list index. IsModify compares it with the matching original value.
    /// </summary>
    int _bgPriorityChoose = 0;

    /// <summary>
    /// Server list in the same order as _bgPriorityDropdownData. A clicked row index therefore
    /// addresses both lists, and HandleDropdownItemClick reads lock data from this one.
    /// </summary>
    List<RoomSetRightDic> _bgPriorityList = new List<RoomSetRightDic>();
    readonly List<RoomSettingDropdownData> _bgPriorityDropdownData = new List<RoomSettingDropdownData>();
    int _originalBgPriority = 0;
    #endregion

    #region 游戏背景音乐属性

    int _bgmOptionChoose = 0;

    List<RoomSetBgmOption> _bgmOptions = new List<RoomSetBgmOption>();
    readonly List<RoomSettingDropdownData> _bgmOptionDropdownData = new List<RoomSettingDropdownData>();
    int _originalBgmOption = 0;
    #endregion

    #region 角色选择设置属性

    /// <summary>
    /// 禁用角色列表
    /// </summary>
    List<RoomSettingDropdownData> _disableRoleDropdownData = new List<RoomSettingDropdownData>();
    /// <summary>
    /// Ids of the roles currently chosen for banning. The click handler allows at most two.
    /// InitDisableRoleDropdown replaces this reference rather than only refilling it.
    /// </summary>
    List<int> _disableRolesChoose = new List<int>();
    /// <summary>
    /// Row handles of the open role-ban popup, kept in the same order as _disableRoleDropdownData.
    /// UpdateDisableRoleUI repaints these rows in place after each click, so the popup does not
    /// have to close.
    /// </summary>
    List<Dictionary<string, object>> _disableRolesDropDownItemTrans = new List<Dictionary<string, object>>();
    /// <summary>
    /// Copy of the room's disabled role ids taken at load. Because it is a separate list, later
    /// edits to _disableRolesChoose leave it intact for IsModify.
    /// </summary>
    List<int> _originalDisableRoles = new List<int>();

    #endregion

    #region 游戏模式相关属性

    int _gameModeChoose = 0;
    List<RoomSetGameMode> _gameModes = new List<RoomSetGameMode>();
    readonly List<RoomSettingDropdownData> _gameModeDropdownData = new List<RoomSettingDropdownData>();
    int _originalGameMode = 0;

    #endregion

    #region 金币房间设置属性

    /// <summary>
    /// 需要金币下拉框数据
    /// </summary>
    readonly List<RoomSettingDropdownData> _coinDeskDropdownData = new List<RoomSettingDropdownData>();
    /// <summary>
    /// Id of the chosen NeedCoinsLimit entry. OnCoinDeskDropDownItemClick treats id 0 as a normal
    /// room and any other id as a coin room.
    /// </summary>
    int _coinDeskChoose = 0;
    List<NeedCoinsLimit> _needCoinsLimits = new List<NeedCoinsLimit>();

    /// <summary>
    /// 本局房间是否是金币房间 (0:普通房间,1:金币场)(默认值为0)
    /// 这个字段不在Dlg中显示， 值只随着选择修改的金币桌设置而修改
    /// </summary>
    int _coinsRoom = 0;
    /// <summary>
    /// Loaded from needCoins, not from coinsRoom, so it is compared with the entry id held in
    /// _coinDeskChoose.
    /// </summary>
    int _originalCoinRoom = 0;

    #endregion

    #region 段位限制设置属性

    int _gameRatingChoose = 0;

    readonly List<RoomSettingDropdownData> _gameRatingDropdownData = new List<RoomSettingDropdownData>();
    List<GameRating> _gameRatings = new List<GameRating>();
    int _originalGameRating = 0;

    #endregion

    #region 每日白天发言设置属性

    /// <summary>
    /// Holds the SpeakDuration's numeric value, not its Id. OnDaySpeakTimeDropDownItemClick parses
    /// it from the entry's value string.
    /// </summary>
    int _daySpeakTimeChoose = 0;

    readonly List<RoomSettingDropdownData> _daySpeakTimeDropdownData = new List<RoomSettingDropdownData>();
    List<SpeakDuration> _speakDurations = new List<SpeakDuration>();
    int _originalDaySpeakDuration = 0;

    #endregion

    #region 狼人夜晚发言设置属性

    int _wolfChannelStateChoose = 0;
    readonly List<RoomSettingDropdownData> _wolfChannelStateDropdownData = new List<RoomSettingDropdownData>();
    /// <summary>
    /// Game type ids that support the wolf night channel. A nonzero channel state can be chosen
    /// only for these types, and the state is reset to 0 when switching to a type that is not
    /// listed.
    /// </summary>
    List<int> _wolfChannelLimits = new List<int>();
    int _originalWolfChannelState = 0;
    const string WOLF_CHANNEL_NOT_SUPPORTED_TOAST = "所选板子不支持";

    #endregion

    #region 抢身份设置属性

    int _grabRoleChoose = 0;

    readonly List<RoomSettingDropdownData> _grabRoleDropdownData = new List<RoomSettingDropdownData>();
    List<GrabRole> _grabRoles = new List<GrabRole>();
    int _originalGrabIdentity = 0;

    #endregion

    #region 首页匹配设置属性

    int _homePageMatchChoose = 0;

    readonly List<RoomSettingDropdownData> _homePageMatchDropdownData = new List<RoomSettingDropdownData>();
    List<HomePageMatch> _homePageMatch = new List<HomePageMatch>();
    int _originalHomePageMatch = 0;

    #endregion

    #region 匹配类型设置属性
    /// <summary>
    /// Both ids equal the row index (0 or 1) of the two fixed entries built in
    /// InitMatchPatternDropDown.
    /// </summary>
    int _matchPatternChoose = 0;
    readonly List<RoomSettingDropdownData> _matchPatternDropdownData = new List<RoomSettingDropdownData>();
    List<string> _matchPatternValues = new List<string>();
    int _originalMatchPattern = 0;
    #endregion

    #region 房主设置属性

    int _ownerWheatChoose = 0;

    readonly List<RoomSettingDropdownData> _ownerWheatDropdownData = new List<RoomSettingDropdownData>();
    List<OwnerWheat> _ownerWheatList = new List<OwnerWheat>();
    int _originalOwnerWheat = 0;
    /// <summary>
    /// Panel for the owner seat setting. It is shown only when the current user is the room owner.
    /// </summary>
    GameObject panelOwnner;

    #endregion

    #region 自定义背景设置属性

    /// <summary>
    /// Id of the chosen ImageAttachment, set from the toggle index in OnSceneThemeImgBgToggleClick.
    /// </summary>
    int _roomSceneThemeBgIdChoose;
    List<ImageAttachment> _imageAttachments = new List<ImageAttachment>();

    int _originalRoomBgId = 0;

    #endregion

    #region 配音设置属性

    /// <summary>
    /// Id of the chosen AudioMode, set from the toggle index in OnAudioToggleClick.
    /// </summary>
    int _audioModeIdChoose = 0;
    List<AudioMode> _audioModes = new List<AudioMode>();
    int _originalAudioModeId = 0;

    #endregion

    #region 房间规则设置属性

    string _originalRoomNotice = "";

    const string MAX_DISABLE_ROLES_TOAST = "最多可以禁用2个角色";
    const string THEME_LOCKED_TOAST = "该背景";
    const string THEME_TYPE_TOAST = "当前游戏类型仅支持专属主题";
    /// <summary>
    /// Board panel and its four groups, toggled by SetBoardInfo. content is the layout root rebuilt
    /// after they change.
    /// </summary>
    GameObject panelBoard;
    GameObject groupBg;
    GameObject groupMusic;
    GameObject groupRoleBan;
    GameObject groupMode;
    GameObject content;


    #endregion

    #region 显示和初始化

    /// <summary>
    /// Stores the room info and loads the prefab. A null param keeps any RoomSetInfo from a
    /// previous Open.
    /// </summary>
    public override void Open(Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            // The cast throws if param is anything other than a RoomSetInfo.
            _roomSetInfo = (RoomSetInfo)param;
        }
        LoadPrefab("DlgDeluxeRoomConfig", closeF, trs);
    }

    /// <summary>
    /// Without room info, neither events nor cached objects are set up, and later calls would hit
    /// unassigned fields.
    /// </summary>
    public override void OnInit(GameObject Go)
    {
        if (_roomSetInfo == null)
        {
            Debugger.LogError("_roomSetInfo is null in OnInit");
            return;
        }
        // Handlers are registered by prefab tag and id before the objects are cached. The listener
        // on the game type Dropdown is added last, inside InitUIObjs.
        InitUIEvent();
        InitUIObjs();
    }

    #endregion

    #region 事件注册

    /// <summary>
    /// Tag 10 entries are click handlers and tag 22 entries are toggle handlers. The value carried
    /// by the clicked item becomes the handler's second argument.
    /// </summary>
    private void InitUIEvent()
    {
        // Id -1 is the back button, which asks to save when something changed.
        SetEvent(/*prefab tag*/10, /*id*/-1, OnGoBackClick);

        SetEvent(10, 2, OnDissolutionClick);

        SetEvent(10, 3, OnEditHeadClick);

        SetEvent(10, 4, OnClickBtnThemeBg);

        // Lock-tip buttons and selection toggles on theme items both carry the item index,
        // assigned in InitSceneThemeView.
        SetEvent(10, 800, OnSceneThemeImgBgLockTipClick);
        SetEvent(22, 900, OnSceneThemeImgBgToggleClick);

        // On voice-over items, the mask button only previews, while the toggle selects and
        // previews. Both receive the item index.
        SetEvent(10, 1000, OnAudioMaskClick);
        SetEvent(22, 1100, OnAudioToggleClick);

        // 注册所有下拉框事件
        RegisterDropdownEvents(200, OnCoinDeskDropDownItemClick);
        // Each call registers popup open (tag 150), row update (tag 151) and item click (tag 10,
        // base id + 1). The BGM dropdown's clicks therefore use 2101 and do not collide with the
        // heir button's tag 10 id 2100.
        RegisterDropdownEvents(300, OnDaySpeakTimeDropDownItemClick);
        RegisterDropdownEvents(400, OnGrabRoleDropDownItemClick);
        RegisterDropdownEvents(500, OnGameRatingDropDownItemClick);
        RegisterDropdownEvents(600, OnHomePageMatchDropDownItemClick);
        RegisterDropdownEvents(700, OnOwnerWheatDropDownItemClick);
        RegisterDropdownEvents(1500, OnWolfChannelStateDropDownItemClick);
        RegisterDropdownEvents(1600, OnMatchPatternDropDownItemClick);
        RegisterDropdownEvents(1800, OnDisableRoleDropdownItemClick);
        RegisterDropdownEvents(1900, OnBgPriorityeDropdownItemClick);
        RegisterDropdownEvents(2000, OnGameModeDropDownItemClick);
        RegisterDropdownEvents(2100, OnBgmOptionDropDownItemClick);

        SetEvent(10, 1200, OnCancelButtonClick);

        SetEvent(10, 1700, OnMatchPatternDesc);

        SetEvent(10, 2100, OnHeirMemberClick);

        SetEvent(10, 9000, OnConfirmModifyRoomSetting);
    }

    /// <summary>
    /// Indices into relatedGameObject must match the prefab's object order. Dropdowns go into m_Cmp
    /// under names that later code looks up through Tp&lt;T&gt;.Get.
    /// </summary>
    private void InitUIObjs()
    {
        var relatedGam = m_Dlg.relatedGameObject;
        var cmp = m_Cmp;

        cmp["RoleHead"] = relatedGam[0].GetComponent<UIImage>();
        cmp["RoomNameInputField"] = relatedGam[1].GetComponent<UIInputField>();
        imgGameTypeRed = relatedGam[2];
        cmp["CoinDeskDropdown"] = relatedGam[3].GetComponent<UIPopMenu>();
        cmp["DaySpeakTimeDropdown"] = relatedGam[4].GetComponent<UIPopMenu>();
        cmp["GrabIdentityDropdown"] = relatedGam[5].GetComponent<UIPopMenu>();
        cmp["EnterRoomDanDropdown"] = relatedGam[6].GetComponent<UIPopMenu>();
        cmp["HomePageMatchingDropdown"] = relatedGam[7].GetComponent<UIPopMenu>();
        cmp["OwnerWheatDropdown"] = relatedGam[8].GetComponent<UIPopMenu>();
        _sceneThemeContent = relatedGam[9];
        _sceneThemeBgItemPrefab = relatedGam[10];
        _dubbingSettingContent = relatedGam[11];
        _audioModeItemPrefab = relatedGam[12];
        _headEdit = relatedGam[13];
        _roomRuleInputField = relatedGam[14].GetComponent<UIInputField>();
        _cancel = relatedGam[15];
        _confirm = relatedGam[16];
        _topScrollView = relatedGam[17];
        _childPopParent = relatedGam[18];
        _heirPersonBtn = relatedGam[19];
        _heirText = relatedGam[20].GetComponent<UIText>();
        cmp["WolfChannelStateDropdown"] = relatedGam[21].GetComponent<UIPopMenu>();
        cmp["MatchPatternDropdown"] = relatedGam[22].GetComponent<UIPopMenu>();
        cmp["DisableRoleDropdown"] = relatedGam[23].GetComponent<UIPopMenu>();
        cmp["BgPriorityDropdown"] = relatedGam[24].GetComponent<UIPopMenu>();
        btnThemeBg = relatedGam[25];
        cmp["GameModeDropdown"] = relatedGam[26].GetComponent<UIPopMenu>();
        cmp["dropdownGameType"] = relatedGam[27].GetComponent<Dropdown>();
        cmp["BgmOptionDropdown"] = relatedGam[28].GetComponent<UIPopMenu>();
        imgRedNewSprite = relatedGam[29].GetComponent<UIImage>();
        imgRedNoneSprite = relatedGam[30].GetComponent<UIImage>();
        panelBoard = relatedGam[31];
        groupBg = relatedGam[32];
        groupMusic = relatedGam[33];
        groupRoleBan = relatedGam[34];
        groupMode = relatedGam[35];
        content = relatedGam[36];
        panelOwnner = relatedGam[37];
        
        // Unity's onValueChanged passes the new option index, which equals the position in
        // _gameTypes because GetGameTypeOptions builds options in that order.
        Tp<Dropdown>.Get(cmp["dropdownGameType"]).onValueChanged.AddListener(OnGameTypeDropdownValueChanged);
    }

    /// <summary>
    /// Sets the 60-character limit on the notice, subscribes to the three manager events, then
    /// fills every section. OnHide removes the same handlers so they do not fire while the dialog
    /// is hidden.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        _roomRuleInputField.characterLimit = 60;
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshRoomSettingRoleHead", RefreshRoleHead);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("GetInheritMemberListData", GetInheritMemberListData);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshCheckCanHeir", RefreshCheckCanHeir);
        RefreshRoomInfo();
    }


    #endregion

    /// <summary>
    /// Unsubscribes, resets all state, and stops a running preview on HttpLoad.inst, the object it
    /// was started on, so PlayAudio does not touch destroyed items later.
    /// </summary>
    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_RefreshRoomSettingRoleHead", RefreshRoleHead);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("GetInheritMemberListData", GetInheritMemberListData);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshCheckCanHeir", RefreshCheckCanHeir);
        ClearData();
        if (_audioPlayCoroutine != null)
        {
            if (HttpLoad.inst != null)
            {
                HttpLoad.inst.StopCoroutine(_audioPlayCoroutine);
            }
            _audioPlayCoroutine = null;
        }
    }

    public override void Clear()
    {
        base.Clear();
    }
    
    /// <summary>
    /// A locked type shows its lockDesc and puts the selector back on the current choice with
    /// SetValueWithoutNotify, which avoids re-entering this handler. Otherwise the role ban is
    /// reset and rebuilt for the new type, the game mode is rebuilt, and both popups are cleared so
    /// they repopulate on next open. InitGameModeDropDown sets _gameModeChoose back to the room's
    /// original mode after the zeroing here. The wolf channel is then checked, and the board groups
    /// are re-evaluated with reset set.
    /// </summary>
    void OnGameTypeDropdownValueChanged(int selectedIndex)
    {
        if (_gameTypes[selectedIndex].@lock == 1)
        {
            CommonUIUtils.ShowToast(_gameTypes[selectedIndex].lockDesc);
            Tp<Dropdown>.Get(m_Cmp["dropdownGameType"]).SetValueWithoutNotify(_gameTypes.FindIndex(value => value.id == _gameTypeChoose));
            return;
        }
        _gameTypeChoose = _gameTypes[selectedIndex].id;
        InitDisableRoleDropdown();
        Tp<UIPopMenu>.Get(m_Cmp["DisableRoleDropdown"]).ClearOptions();
        _gameModeChoose = 0;
        InitGameModeDropDown();
        Tp<UIPopMenu>.Get(m_Cmp["GameModeDropdown"]).ClearOptions();
        HandleWolfChannelState(_gameTypeChoose);
        SetBoardInfo(true);
    }

    /// <summary>
    /// Example: the supported list is [10, 12], gid is 11 and the chosen state is 2. The state
    /// becomes 0, and the entry with Id 0 is marked and shown as the text. Supported types or an
    /// already-zero state leave everything unchanged.
    /// </summary>
    private void HandleWolfChannelState(int gid)
    {
        if (_wolfChannelLimits.FindIndex(value => value == gid) == -1 && _wolfChannelStateChoose != 0)
        {
            _wolfChannelStateChoose = 0;
            var item = _wolfChannelStateDropdownData.Find(a => a.Id == _wolfChannelStateChoose);
            if (item != null)
            {
                item.IsChoose = true;
                Tp<UIPopMenu>.Get(m_Cmp["WolfChannelStateDropdown"]).SetText(item.Value);
            }
        }
    }

    /// <summary>
    /// The event payload is the new cover URL. Null or empty payloads leave the head image
    /// unchanged.
    /// </summary>
    void RefreshRoleHead(object b)
    {
        if (b == null)
        {
            return;
        }
        string imgCover = (string)b;

        if (!string.IsNullOrEmpty(imgCover))
        {
            HttpLoad.inst.LoadGif(imgCover, Tp<UIImage>.Get(m_Cmp["RoleHead"]), null);
        }
    }

    /// <summary>
    /// The owner gets the member-selection dialog for this room. Anyone else sees the
    /// inherit-person pop-up, shown only when the manager's fetched data carries a non-empty
    /// message.
    /// </summary>
    void GetInheritMemberListData(object b)
    {
        if (Const.Store.userData.uid == DeluxeRoomMod.Inst.BaseInfo.ownerId)
        {      
            EnterInheritMemberData data = new EnterInheritMemberData
            {
                IsShowTopInfoOnExit = false,
                RoomId = _roomSetInfo.roomId
            };
            DlgWkRoomInheritMember._ins.Open(null,null,data);
            return;
        }
        if (!string.IsNullOrEmpty(DeluxeRoomMod.Inst.InheritMembersGetData.message))
        {
            DlgWkRoomInheritPerson._ins.Open(null, _childPopParent.transform, null);
        }
    }

    /// <summary>
    /// Passes the event payload straight to the inheritance confirmation dialog. A null payload
    /// opens nothing.
    /// </summary>
    void RefreshCheckCanHeir(object b = null)
    {
        if (b == null)
        {
            return;
        }

        DlgWkRoomInheritConfirm._ins.Open(null, _childPopParent.transform, b);

    }
    #region 数据清理
    /// <summary>
    /// Resets every original and chosen value to 0 or empty and empties the dropdown data lists.
    /// Several init methods append to these lists without clearing them first, so skipping this
    /// would duplicate options the next time the dialog opens.
    /// </summary>
    void ClearData()
    {
        _originalRoomName = "";

        _originalGameType = 0;
        _gameTypeChoose = 0;

        _originalCoinRoom = 0;
        _coinDeskChoose = 0;

        _originalDaySpeakDuration = 0;
        _daySpeakTimeChoose = 0;

        _originalGrabIdentity = 0;
        _grabRoleChoose = 0;

        _originalGameRating = 0;
        _gameRatingChoose = 0;

        _originalHomePageMatch = 0;
        _homePageMatchChoose = 0;

        _ownerWheatChoose = 0;
        _originalOwnerWheat = 0;

        _originalRoomBgId = 0;
        _bgPriorityChoose = 0;
        _originalBgPriority = 0;
        _roomSceneThemeBgIdChoose = 0;

        _originalAudioModeId = 0;
        _audioModeIdChoose = 0;

        _originalWolfChannelState = 0;
        _wolfChannelStateChoose = 0;

        _matchPatternChoose = 0;

        _originalRoomNotice = "";
        _coinsRoom = 0;
        _gameModeChoose = 0;
        _originalGameMode = 0;
        _bgmOptionChoose = 0;
        _originalBgmOption = 0;

        _gameTypeDropdownData.Clear();
        _coinDeskDropdownData.Clear();
        _daySpeakTimeDropdownData.Clear();
        _grabRoleDropdownData.Clear();
        _gameRatingDropdownData.Clear();
        _homePageMatchDropdownData.Clear();
        _ownerWheatDropdownData.Clear();
        _wolfChannelStateDropdownData.Clear();
        _matchPatternDropdownData.Clear();

        _disableRolesChoose.Clear();
        _originalDisableRoles.Clear();
        _disableRoleDropdownData.Clear();
        _disableRolesDropDownItemTrans.Clear();

        _bgPriorityDropdownData.Clear();
        _gameModeDropdownData.Clear();
        _bgmOptionDropdownData.Clear();
    }

    #endregion
    #region 数据刷新
    /// <summary>
    /// Order matters: _showOptions and the other permission lists are assigned before any init
    /// method reads them, and SetTopSetInfo sets _gameTypeChoose before SetBoardInfo looks up the
    /// board for it.
    /// </summary>
    void RefreshRoomInfo()
    {
        _topScrollView.SetActive(true);

        btnThemeBg.SetActive(RoomMod.Inst.IsCurBoardSpecailBg());

        _showOptions = _roomSetInfo.showOptions;
        _gameTypeReds = _roomSetInfo.roomRight.gameTypeRedPoints;
        _roomRightsDescList = _roomSetInfo.roomRightsDesc;//规则

        // Publishes the current cover to RoomMod.
        RoomMod.Inst.ImgCover = _roomSetInfo.imgCover;

        SetTopSetInfo();

        SetBoardInfo();

        SetGameSetInfo();

        InitOwnerWheatDropDown();

        InitSceneThemeView();

        InitAudioSettingView();

        InitRoomRule();

        InitConfirmButton();
    }

    /// <summary>
    /// Fills the head, the name, the game type selector and the heir button.
    /// </summary>
    void SetTopSetInfo()
    {
        InitRoleHead();
        InitRoomName();
        InitGameTypeDropDown();
        InitHeir();
    }

#region TopSetInfo相关初始化
    /// <summary>
    /// The edit icon stays visible only when option code 1013 is present.
    /// </summary>
    void InitRoleHead()
    {
        HttpLoad.inst.LoadGif(_roomSetInfo.imgCover, Tp<UIImage>.Get(m_Cmp["RoleHead"]), null);
        if (_showOptions == null || !_showOptions.Contains(1013))
        {
            _headEdit.SetActive(false);
        }
    }

    /// <summary>
    /// The name field stays editable only when option code 1001 is present. Otherwise it is made
    /// non-interactable and dimmed.
    /// </summary>
    void InitRoomName()
    {
        //设置本局初始房间名字
        _originalRoomName = _roomSetInfo.roomName;
        UIInputField roomNameInputField = Tp<UIInputField>.Get(m_Cmp["RoomNameInputField"]).GetComponent<UIInputField>();
        roomNameInputField.text = _originalRoomName;

        if (_showOptions != null)
        {
            if (_showOptions.Contains(1001)) return;
        }

        roomNameInputField.interactable = false;
        roomNameInputField.textComponent.color = colorDark;
    }

    /// <summary>
    /// The selector shows the room's current type by its position in _gameTypes. _gameTypeChoose
    /// starts equal to the original, so IsModify reports no change until a new type is picked.
    /// </summary>
    void InitGameTypeDropDown()
    {
        //设置下拉框属性
        List<GameType> gameType = _roomSetInfo.roomRight.gameTypes;

        // 记录游戏类型等用于最终确认修改游戏设置TYPE情况
        _gameTypes = gameType;
        _originalGameType = _roomSetInfo.gameType;
        
        // 设置选项数据
        List<Dropdown.OptionData> dropdownOptions = GetGameTypeOptions();

        Dropdown gameTypeDropdown = Tp<Dropdown>.Get(m_Cmp["dropdownGameType"]);
        if (dropdownOptions.Count > 0)
        {
            gameTypeDropdown.options = dropdownOptions;
            int index = _gameTypes.FindIndex(value => value.id == _originalGameType);
            gameTypeDropdown.value = index;
        }
        _gameTypeChoose = _originalGameType;

        var dpTrans = gameTypeDropdown.transform;
        // Without option code 1003 the label is dimmed and the arrow hidden, but the selector
        // stays interactable. Only a null or empty _showOptions disables it below.
        gameTypeDropdown.interactable = true;

        if (!_showOptions.Contains(1003))
        {
            dpTrans.Find("Label").GetComponent<Text>().color = colorDark;
            dpTrans.Find("Arrow").gameObject.SetActive(false);
        }


        // Any red-point id makes the dot visible, whether or not that type is current.
        imgGameTypeRed.SetActive(_gameTypeReds.Count > 0);

        if (_showOptions != null && _showOptions.Count > 0) return;

        dpTrans.Find("Label").GetComponent<Text>().color = colorDark;
        gameTypeDropdown.interactable = false;
        dpTrans.Find("Arrow").gameObject.SetActive(false);
    }
    /// <summary>
    /// Builds one option per game type, in list order. Example: name "A" with lockDesc "B" gives
    /// "A(B)", and an empty lockDesc gives just "A". The sprite is the red one when the id is in
    /// _gameTypeReds.
    /// </summary>
    private List<Dropdown.OptionData> GetGameTypeOptions()
    {
        List<Dropdown.OptionData> options = new List<Dropdown.OptionData>();

        for (int i = 0; i < _gameTypes.Count; i++)
        {
            GameType gameType = _gameTypes[i];
            Sprite redImage = _gameTypeReds.Contains(gameType.id) ? imgRedNewSprite.sprite : imgRedNoneSprite.sprite;

            Dropdown.OptionData option = new Dropdown.OptionData
            {
                text = gameType.name + (string.IsNullOrEmpty(gameType.lockDesc) ? "" : "(" + gameType.lockDesc + ")"),
                image = redImage
            };

            options.Add(option);
        }

        return options;
    }

    /// <summary>
    /// Type 1 and type 2 show the heir button with different labels, and any other value hides it.
    /// A null BaseInfo leaves the button as the prefab set it.
    /// </summary>
    void InitHeir()
    {
        if (DeluxeRoomMod.Inst.BaseInfo != null)
        {
            int hType = DeluxeRoomMod.Inst.BaseInfo.showHeirBtnType;
            _heirPersonBtn.SetActive(hType == 2 || hType == 1);
            if (hType == 1)
            {
                _heirText.SetText("继承人");
            }
            else if (hType == 2)
            {
                _heirText.SetText("继承");
            }
        }
    }
    #endregion
    /// <summary>
    /// Re-evaluates the board groups for the chosen game type. A missing board config hides the
    /// whole panel. Each TrySetup call returns 1 when its group is shown. Example: background and
    /// role ban shown, music and mode hidden gives a count of 2, so the panel stays visible and
    /// only those two groups are compared in IsModify. The layout is rebuilt so the content fits
    /// the toggled groups.
    /// </summary>
    void SetBoardInfo(bool reset = false)
    {
        ConfTableBoardBase conf = ConfTableBoardBase.Get(_gameTypeChoose);
        if(conf == null)
        {
            panelBoard.SetActive(false);
            return;
        }
        int cnt = 0;
        // 玩法背景
        int bgCnt = TrySetupBackgroundGroup(conf);
        // 背景音乐
        int musicCnt = TrySetupMusicGroup(conf);
        // 禁用角色
        int roleBanCnt = TrySetupRoleBanGroup(conf, reset);
        // 游戏模式
        int gameStyleCnt = TrySetupGameStyleGroup(conf);

        showBgSet = bgCnt > 0;
        showBGM = musicCnt > 0;
        showRoleBan = roleBanCnt > 0;
        showGameMode = gameStyleCnt > 0;

        cnt += bgCnt;
        cnt += musicCnt;
        cnt += roleBanCnt;
        cnt += gameStyleCnt;

        panelBoard.SetActive(cnt > 0);
        CommonUIUtils.ForceRebuildLayout(content);
    }
    /// <summary>
    /// Shown only when the board allows background change (flag 0) and its parameter is positive.
    /// </summary>
    int TrySetupBackgroundGroup(ConfTableBoardBase conf)
    {
        bool can = conf.specifiedBackgroundChange == 0;
        bool willshow = conf.specifiedBackgroundParam > 0;
        groupBg.SetActive(can && willshow);

        if (can && willshow)
        {
            InitBgPriorityDropDown();
            return 1;
        }

        return 0;
    }
    int TrySetupMusicGroup(ConfTableBoardBase conf)
    {
        bool willshow = conf.canSetBgm > 0;
        groupMusic.SetActive(willshow);

        if (willshow)
        {
            InitBgmOptionDropDown();
            return 1;
        }
        return 0;
    }
    /// <summary>
    /// reset=false on first load restores the room's current bans. reset=true after a type change
    /// clears them.
    /// </summary>
    int TrySetupRoleBanGroup(ConfTableBoardBase conf, bool reset)
    {
        bool can = conf.canBanRoles > 0;
        groupRoleBan.SetActive(can);

        if (can)
        {
            InitDisableRoleDropdown(reset);
            return 1;
        }

        return 0;
    }
    int TrySetupGameStyleGroup(ConfTableBoardBase conf)
    {
        bool can = conf.canSetGameStyle > 0;
        groupMode.SetActive(can);

        if (can)
        {
            InitGameModeDropDown();
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Clears its list first because it is re-run whenever the game type changes.
    /// </summary>
    void InitBgPriorityDropDown()
    {
        _bgPriorityList = _roomSetInfo.roomRight.bgPriorityShows;
        _originalBgPriority = _roomSetInfo.bgPriority;
        _bgPriorityDropdownData.Clear();
        foreach (var item in _bgPriorityList.Select(item => new RoomSettingDropdownData()
        {
            Value = item.name + (string.IsNullOrEmpty(item.lockDesc) ? "" : "(" + item.lockDesc + ")"),
            IsChoose = false,
            Id = item.id
        }))
        {
            _bgPriorityDropdownData.Add(item);
        }
        InitOneDropDown(_bgPriorityDropdownData, "BgPriorityDropdown", ShowOptions.BgPriority,
            _originalBgPriority, ref _bgPriorityChoose);
    }
    /// <summary>
    /// Rebuilt on every board refresh. With no options, a fixed label is shown and the control is
    /// locked. Otherwise the entry matching the room's BGM id is marked and shown. Editing needs
    /// both the BgmOption code and at least one option. HandleDropdownAccessibility then locks it
    /// anyway when _showOptions is empty.
    /// </summary>
    void InitBgmOptionDropDown()
    {
        _bgmOptions = _roomSetInfo.roomRight.bgmOptionShows;
        _originalBgmOption = _roomSetInfo.bgmOption;
        _bgmOptionDropdownData.Clear();
        bool has = false;
        foreach (var item in _bgmOptions)
        {
            _bgmOptionDropdownData.Add(new RoomSettingDropdownData()
            {
                Value = item.name + (string.IsNullOrEmpty(item.lockDesc) ? "" : "(" + item.lockDesc + ")"),
                IsChoose = false,
                Id = item.id
            });
            has = true;
        }

        _bgmOptionChoose = _originalBgmOption;

        // 为玩法背景音乐下拉框设置选项数据
        UIPopMenu pop = Tp<UIPopMenu>.Get(m_Cmp["BgmOptionDropdown"]);
        if (has == false)
        {
            pop.SetText("板子专属优先");
        }
        else
        {
            var chosen = _bgmOptionDropdownData.Find(a => a.Id == _originalBgmOption);
            if (chosen != null)
            {
                chosen.IsChoose = true;
                pop.SetText(chosen.Value);
            }
        }

        pop.isInit = false;
        bool findInShowOptions =
            _showOptions.Contains((int)ShowOptions.BgmOption) && _showOptions != null &&
            _showOptions.Count > 0;

        bool canEdit = findInShowOptions && has;

        var trans = pop.transform;
        var tag = trans.Find("Button").GetComponent<Button>();
        tag.interactable = canEdit;
        pop.m_Text.color = canEdit ? colorLight : colorDark;
        pop.Arrow.gameObject.SetActive(canEdit);
        HandleDropdownAccessibility(pop, tag, _showOptions);
    }



    /// <summary>
    /// 处理禁用角色下拉框数据初始化
    /// </summary>
    void InitDisableRoleDropdown(bool reset = true)
    {
        var pid = _gameTypeChoose;
        List<int> disableRolesChoose = new List<int>();

        if (reset)
        {
            _disableRolesChoose.Clear();
            // The local variable now refers to the same cleared field list, so the later
            // assignment leaves the field empty.
            disableRolesChoose = _disableRolesChoose;
        }
        else
        {
            //若为Null，则显示禁用为空
            if (_roomSetInfo.currDisableRoleIds == null)
            {
                return;
            }
            pid = _roomSetInfo.gameType;
            // A copy, so edits to the chosen list never alter the original that IsModify compares
            // against.
            _originalDisableRoles = new List<int>(_roomSetInfo.currDisableRoleIds);

            disableRolesChoose.Clear();
            for (int i = 0; i < _originalDisableRoles.Count; i++)
            {
                disableRolesChoose.Add(_originalDisableRoles[i]);
            }
        }

        if (_roomSetInfo.roomRight.optionRoleRight == null)
        {
            return;
        }

        _disableRolesChoose = disableRolesChoose;

        bool findGameType = false;

        // 设置选项数据
        _disableRoleDropdownData.Clear();

        _disableRoleDropdownData.Add(new RoomSettingDropdownData()
        {
            Id = 0,
            Value = "不禁用"
            ,
            IsChoose = _disableRolesChoose.Count == 0
        });

        OptionRoleRight optionRoleRight = new OptionRoleRight();
        for (int i = 0; i < _roomSetInfo.roomRight.optionRoleRight.Count; i++)
        {
            optionRoleRight = _roomSetInfo.roomRight.optionRoleRight[i];
            if (optionRoleRight.gameType == pid)
            {
                for (int j = 0; j < optionRoleRight.optionRoleIds.Count; j++)
                {
                    int roleId = optionRoleRight.optionRoleIds[j];
                    //先只添加本地如下角色禁用 ：板块里角色已经去除了几个身份
                    if (ConfTableRoleBase.Get(roleId) != null)
                    {
                        _disableRoleDropdownData.Add(new RoomSettingDropdownData()
                        {
                            Id = roleId,
                            Value = ConfTableRoleBase.Get(roleId).name,
                            IsChoose = _disableRolesChoose.Contains(roleId)
                        });
                    }
                }
                findGameType = true;
            }
        }

        //为禁用角色下拉框设置选项数据

        StringBuilder disableRoles = new StringBuilder();
        // Joins role names with a full-width comma. Example: ids [3, 7] give "name3，name7". Each
        // chosen id must exist in ConfTableRoleBase.
        for (int i = 0; i < _disableRolesChoose.Count; i++)
        {
            if (disableRoles.Length != 0) disableRoles.Append("，");
            disableRoles.Append(ConfTableRoleBase.Get(_disableRolesChoose[i]).name);//name正常情况不会为空
        }

        UIPopMenu pop = Tp<UIPopMenu>.Get(m_Cmp["DisableRoleDropdown"]);
        pop.SetText(_disableRolesChoose.Count == 0
            ? _disableRoleDropdownData[0].Value
            : disableRoles.ToString());
        pop.isInit = false;

        bool findInShowOptions =
            _showOptions.Contains((int)ShowOptions.DisableRole) && _showOptions != null &&
            _showOptions.Count > 0;

        bool findGameTypeShow = findGameType;
        // Editing needs both the DisableRole code and a role list for the type. With either
        // missing, the button is disabled and the text dimmed.
        bool canEdit = findInShowOptions && findGameTypeShow;

        var trans = pop.transform;

        var btn = trans.Find("Button").GetComponent<Button>();
        btn.interactable = canEdit;
        pop.Arrow.gameObject.SetActive(canEdit);
        pop.m_Text.color = canEdit ? colorLight : colorDark;
    }

    /// <summary>
    /// 处理游戏模式下拉框数据初始化
    /// </summary>
    void InitGameModeDropDown()
    {
        _gameModes = _roomSetInfo.roomRight.modeShows;
        _originalGameMode = _roomSetInfo.mode;
        _gameModeDropdownData.Clear();

        var hasSuchGameMode = false;
        foreach (var item in _gameModes)
        {
            if (item.gameTypeList != null && item.gameTypeList.Contains(_gameTypeChoose))
            {

                _gameModeDropdownData.Add(new RoomSettingDropdownData()
                {
                    Value = item.name + (string.IsNullOrEmpty(item.lockDesc) ? "" : "(" + item.lockDesc + ")"),
                    IsChoose = false,
                    Id = item.id
                });
                hasSuchGameMode = true;
            }
        }
        _gameModeChoose = _originalGameMode;

        UIPopMenu pop = Tp<UIPopMenu>.Get(m_Cmp["GameModeDropdown"]);
        if (hasSuchGameMode == false)
        {
            pop.SetText("正常模式");
        }
        else
        {
            var chosen = _gameModeDropdownData.Find(a => a.Id == _originalGameMode);
            if (chosen != null)
            {
                chosen.IsChoose = true;
                pop.SetText(chosen.Value);
            }
        }


        pop.isInit = false;

        bool findInShowOptions =
            _showOptions.Contains((int)ShowOptions.Mode) && _showOptions != null &&
            _showOptions.Count > 0;

        bool findGameTypeShow = hasSuchGameMode;
        bool canEdit = findInShowOptions && findGameTypeShow;

        var trans = pop.transform;
        var tag = trans.Find("Button").GetComponent<Button>();
        tag.interactable = canEdit;
        pop.m_Text.color = canEdit ? colorLight : colorDark;
        pop.Arrow.gameObject.SetActive(canEdit);
        HandleDropdownAccessibility(pop, tag, _showOptions);
    }

    /// <summary>
    /// The six per-game dropdowns share the InitOneDropDown pattern, except day speak time, which
    /// matches by value.
    /// </summary>
    void SetGameSetInfo()
    {
        InitCoinDeskSettingDropDown();
        InitEnterRoomDanDropDown();
        InitDaySpeakTimeDropDown();
        InitWolfChannelStateDropDown();
        InitGrabRoleDropDown();
        InitHomePageMatchDropDown();
    }

    /// <summary>
    /// Editability of this dropdown is gated by the ShowOptions.GameType code.
    /// </summary>
    void InitCoinDeskSettingDropDown()
    {
        _coinsRoom = _roomSetInfo.coinsRoom;
        _needCoinsLimits = _roomSetInfo.needCoinsLimits;
        _originalCoinRoom = _roomSetInfo.needCoins;
        foreach (var item in _needCoinsLimits.Select(item => new RoomSettingDropdownData()
        {
            Value = item.name + (string.IsNullOrEmpty(item.lockDesc) ? "" : "(" + item.lockDesc + ")"),
            IsChoose = false,
            Id = item.id
        }))
        {
            _coinDeskDropdownData.Add(item);
        }
        InitOneDropDown(_coinDeskDropdownData, "CoinDeskDropdown", ShowOptions.GameType, _originalCoinRoom,
            ref _coinDeskChoose);
    }

    /// <summary>
    /// limitRating may be null, which counts as rating id 0.
    /// </summary>
    void InitEnterRoomDanDropDown()
    {
        _gameRatings = _roomSetInfo.roomRight.gameRatings;
        _originalGameRating =
            _roomSetInfo.limitRating == null ? 0 : Convert.ToInt32(_roomSetInfo.limitRating);
        foreach (var item in _gameRatings.Select(item => new RoomSettingDropdownData()
        {
            Value = item.name + (string.IsNullOrEmpty(item.lockDesc) ? "" : "(" + item.lockDesc + ")"),
            IsChoose = false,
            Id = item.id
        }))
        {
            _gameRatingDropdownData.Add(item);
        }
        InitOneDropDown(_gameRatingDropdownData, "EnterRoomDanDropdown", ShowOptions.LimitRating,
            _originalGameRating, ref _gameRatingChoose);
    }

    /// <summary>
    /// Matches by value string, not Id. Example: an original duration of 60 finds the SpeakDuration
    /// whose value is "60" and marks the dropdown entry with that entry's id. With no match, the
    /// first entry is highlighted, but the chosen value stays the original number, so IsModify sees
    /// no change. The list must hold at least one entry.
    /// </summary>
    void InitDaySpeakTimeDropDown()
    {
        _speakDurations = _roomSetInfo.roomRight.speakDurations;
        _originalDaySpeakDuration = _roomSetInfo.daySpeakDuration;
        foreach (var item in _speakDurations.Select(item => new RoomSettingDropdownData()
        {
            Value = item.name + (string.IsNullOrEmpty(item.lockDesc) ? "" : "(" + item.lockDesc + ")"),
            IsChoose = false,
            Id = item.id
        }))
        {
            _daySpeakTimeDropdownData.Add(item);
        }

        UIPopMenu pop = Tp<UIPopMenu>.Get(m_Cmp["DaySpeakTimeDropdown"]);

        SpeakDuration chooseItem = _speakDurations.Find(a => a.value == _originalDaySpeakDuration.ToString());
        
        if (chooseItem != null)
        {
            var chosen = _daySpeakTimeDropdownData.Find(a => a.Id == chooseItem.id);
            chosen.IsChoose = true;
            pop.SetText(chosen.Value);
            _daySpeakTimeChoose = _originalDaySpeakDuration;
        }
        else
        {
            _daySpeakTimeDropdownData[0].IsChoose = true;
            pop.SetText(_daySpeakTimeDropdownData[0].Value);
            _daySpeakTimeChoose = _originalDaySpeakDuration;
        }

        var trans = pop.transform;
        Button tag = trans.Find("Button").GetComponent<Button>();
        tag.interactable = true;

        if (!_showOptions.Contains((int)ShowOptions.DaySpeakDuration))
        {
            pop.m_Text.color = colorDark;
            pop.Arrow.gameObject.SetActive(false);
        }

        if (_showOptions != null && _showOptions.Count > 0) return;

        pop.m_Text.color = colorDark;
        tag.interactable = false;
        pop.Arrow.gameObject.SetActive(false);
    }

    /// <summary>
    /// wolfChannelState may be null and then counts as 0. wolfChannelStateLimits must be present.
    /// Names here get no lockDesc suffix because the wolf channel click passes checkLock=false.
    /// </summary>
    void InitWolfChannelStateDropDown()
    {
        var stateValue = _roomSetInfo.wolfChannelState == null
            ? 0
            : Convert.ToInt32(_roomSetInfo.wolfChannelState);
        List<WolfChannelStateValue> values = _roomSetInfo.wolfChannelStateLimits.wolfChannelStateValues;
        List<int> gameTypes = _roomSetInfo.wolfChannelStateLimits.wolfChannelStateGameTypeList;
        _originalWolfChannelState = stateValue;
        _wolfChannelLimits = gameTypes;
        foreach (var item in values.Select(item => new RoomSettingDropdownData()
        {
            Value = item.name,
            IsChoose = false,
            Id = item.id
        }))
        {
            _wolfChannelStateDropdownData.Add(item);
        }
        InitOneDropDown(_wolfChannelStateDropdownData, "WolfChannelStateDropdown",
            ShowOptions.WolfChannelState, stateValue, ref _wolfChannelStateChoose);
    }

    void InitGrabRoleDropDown()
    {
        _grabRoles = _roomSetInfo.roomRight.grabRole;
        _originalGrabIdentity = _roomSetInfo.grabIdentity;
        foreach (var item in _grabRoles.Select(item => new RoomSettingDropdownData()
        {
            Value = item.name + (string.IsNullOrEmpty(item.lockDesc) ? "" : "(" + item.lockDesc + ")"),
            IsChoose = false,
            Id = item.id
        }))
        {
            _grabRoleDropdownData.Add(item);
        }
        InitOneDropDown(_grabRoleDropdownData, "GrabIdentityDropdown", ShowOptions.GrabIdentity,
            _originalGrabIdentity, ref _grabRoleChoose);
    }

    void InitHomePageMatchDropDown()
    {
        _homePageMatch = _roomSetInfo.roomRight.homePageMatch;
        _originalHomePageMatch =
            _roomSetInfo.homePageMatch == null ? 0 : Convert.ToInt32(_roomSetInfo.homePageMatch);
        foreach (var item in _homePageMatch.Select(item => new RoomSettingDropdownData()
        {
            Value = item.name + (string.IsNullOrEmpty(item.lockDesc) ? "" : "(" + item.lockDesc + ")"),
            IsChoose = false,
            Id = item.id
        }))
        {
            _homePageMatchDropdownData.Add(item);
        }
        InitOneDropDown(_homePageMatchDropdownData, "HomePageMatchingDropdown", ShowOptions.HomePageMatch,
            _originalHomePageMatch, ref _homePageMatchChoose);
    }

    /// <summary>
    /// Two fixed entries whose Ids equal their indices (0 and 1). The original is always 0.
    /// </summary>
    void InitMatchPatternDropDown()
    {
        _matchPatternValues = new List<string> { "常规模式", "新手模式" };
        _originalMatchPattern = 0; // 初始值：常规模式
        
        for (int i = 0; i < _matchPatternValues.Count; i++)
        {
            _matchPatternDropdownData.Add(new RoomSettingDropdownData
            {
                Id = i,
                Value = _matchPatternValues[i],
                IsChoose = false
            });
        }
        
        InitOneDropDown(_matchPatternDropdownData, "MatchPatternDropdown", ShowOptions.MatchingPattern,
            _originalMatchPattern, ref _matchPatternChoose);
    }

    /// <summary>
    /// Non-owners get a hidden panel and no data. Both the original and the chosen value stay at
    /// the 0 left by ClearData, so IsModify sees no change.
    /// </summary>
    void InitOwnerWheatDropDown()
    {
        bool isOwner = Const.Store.userData.uid == DeluxeRoomMod.Inst.BaseInfo.ownerId;
        panelOwnner.SetActive(isOwner);
        if (!isOwner) return;
        _ownerWheatList = _roomSetInfo.roomRight.ownerWheats;
        _originalOwnerWheat = _roomSetInfo.ownerWheat;
        foreach (var item in _ownerWheatList.Select(item => new RoomSettingDropdownData()
        {
            Value = item.name + (string.IsNullOrEmpty(item.lockDesc) ? "" : "(" + item.lockDesc + ")"),
            IsChoose = false,
            Id = item.id
        }))
        {
            _ownerWheatDropdownData.Add(item);
        }
        InitOneDropDown(_ownerWheatDropdownData, "OwnerWheatDropdown", ShowOptions.OwnerWheat,
            _originalOwnerWheat, ref _ownerWheatChoose);
    }

    //需要选择的下拉框初始化
    void InitOneDropDown(List<RoomSettingDropdownData> dropdownData, string dpName, ShowOptions dpType, int aimIdx,
        ref int targetIdx)
    {
        UIPopMenu pop = Tp<UIPopMenu>.Get(m_Cmp[dpName]);

        var chosen = dropdownData.Find(a => a.Id == aimIdx);
        if (chosen != null)
        {
            chosen.IsChoose = true;
            pop.SetText(chosen.Value);
        }

        targetIdx = aimIdx;

        var trans = pop.transform;
        Button tag = trans.Find("Button").GetComponent<Button>();
        tag.interactable = true;

        if (!_showOptions.Contains((int)dpType))
        {
            pop.m_Text.color = colorDark;
            pop.Arrow.gameObject.SetActive(false);
        }

        if (_showOptions != null && _showOptions.Count > 0) return;

        pop.m_Text.color = colorDark;
        tag.interactable = false;
        pop.Arrow.gameObject.SetActive(false);
    }

    /// <summary>
    /// Rebuilds the theme list from the room rights and marks the room's current background as
    /// chosen.
    /// </summary>
    void InitSceneThemeView()
    {
        _imageAttachments = _roomSetInfo.roomRight.imageAttachments;

        _roomSceneThemeBgIdChoose = _roomSetInfo.roomBgImg;
        _originalRoomBgId = _roomSceneThemeBgIdChoose;

        var content = _sceneThemeContent.transform;

        var childCount = content.childCount;
        if (childCount > 0)
        {
            for (var i = childCount - 1; i >= 0; i--)
            {
                // DestroyImmediate keeps childCount accurate for the loops below. A deferred
                // Destroy would leave old children counted and misalign child index with
                // attachment index.
                UnityEngine.Object.DestroyImmediate(content.GetChild(i).gameObject);
            }
        }

        for (int i = 0; i < _imageAttachments.Count; i++)
        {
            var itemGo = UnityEngine.Object.Instantiate(_sceneThemeBgItemPrefab, content, false);
            itemGo.SetActive(true);
            var itemObjs = itemGo.GetComponent<UIItem>().relatedGameObject;
            // fileName holds JSON deserialized into ImageDayBg, whose day field is the image URL
            // loaded into the item.
            ImageDayBg imageDayBg = JsonConvert.DeserializeObject<ImageDayBg>(_imageAttachments[i].fileName);
            Debugger.Log("InitSceneThemeView url:" + imageDayBg.day);
            HttpLoad.inst.LoadGif(imageDayBg.day, itemObjs[0].GetComponent<UIImage>(), null);

            itemObjs[0].GetComponent<UIToggle>().value = i;
            // lockStatus 0 marks a locked theme: the overlay and the lock-tip button (carrying the
            // index) are shown and lockDesc is written. Any other value hides them.
            if (_imageAttachments[i].lockStatus == 0)
            {
                itemObjs[1].SetActive(true);
                itemObjs[2].GetComponent<UIText>().SetText(_imageAttachments[i].lockDesc);
                itemObjs[3].SetActive(true);
                itemObjs[3].GetComponent<UIButton>().value = i;
            }
            else
            {
                itemObjs[1].SetActive(false);
                itemObjs[3].SetActive(false);
            }
        }

        // Child order equals attachment order, so the toggle whose attachment id equals the room's
        // background is switched on.
        for (var i = 0; i < content.childCount; i++)
        {
            if (_imageAttachments[i].id == _roomSceneThemeBgIdChoose)
            {
                var itemGo = content.GetChild(i).GetComponent<UIItem>();
                var itemObjs = itemGo.relatedGameObject;
                itemObjs[0].GetComponent<UIToggle>().isOn = true;
            }
        }

        // Without the Theme code, or with an empty option list, every toggle and lock-tip button
        // is disabled.
        if (_showOptions == null || _showOptions.Count == 0 || !_showOptions.Contains((int)ShowOptions.Theme))
        {
            for (var i = 0; i < content.childCount; i++)
            {
                var itemGo = content.GetChild(i).GetComponent<UIItem>();
                var itemObjs = itemGo.relatedGameObject;
                itemObjs[0].GetComponent<UIToggle>().interactable = false;
                itemObjs[3].GetComponent<UIButton>().interactable = false;
            }
        }
    }

    /// <summary>
    /// Rebuilds the voice-over items in the same way as the theme list. The toggle of the room's
    /// current mode is switched on.
    /// </summary>
    void InitAudioSettingView()
    {
        _audioModes = _roomSetInfo.roomRight.audioModes;
        _audioModeIdChoose = _roomSetInfo.audioModeId;
        _originalAudioModeId = _roomSetInfo.audioModeId;
        Debugger.Log("InitAudioSettingView count:" + _audioModes.Count);

        var content = _dubbingSettingContent.transform;

        var childCount = content.childCount;
        if (childCount > 0)
        {
            for (var i = childCount - 1; i >= 0; i--)
            {
                UnityEngine.Object.DestroyImmediate(content.GetChild(i).gameObject);
            }
        }

        for (int i = 0; i < _audioModes.Count; i++)
        {
            var itemGo = UnityEngine.Object.Instantiate(_audioModeItemPrefab, content, false);
            itemGo.SetActive(true);
            var itemObjs = itemGo.GetComponent<UIItem>().relatedGameObject;
            HttpLoad.inst.LoadGif(_audioModes[i].icon, itemObjs[1].GetComponent<UIImage>(),
                null);
            itemObjs[0].GetComponent<UIToggle>().value = i;
            itemObjs[2].GetComponent<UIText>().SetText(_audioModes[i].name);
            // With @lock 0, object 3 is shown with lockDesc in its text, and objects 5 and 6 are
            // hidden. Any other value hides object 3, shows lockDesc in object 5, and gives the
            // button in object 6 the index for preview clicks.
            if (_audioModes[i].@lock == 0)
            {
                itemObjs[4].GetComponent<UIText>().SetText(_audioModes[i].lockDesc);
                itemObjs[5].SetActive(false);
                itemObjs[6].SetActive(false);
                itemObjs[3].SetActive(true);
                // Forces layout right after activation so the newly set text is measured at once.
                // The loop repeats the same rebuild once per nested LayoutGroup.
                LayoutRebuilder.ForceRebuildLayoutImmediate(itemObjs[3].transform.rectTransform());
                var layoutGroups = itemObjs[3].GetComponentsInChildren<LayoutGroup>();
                if (layoutGroups != null)
                {
                    for (int j = 0; j < layoutGroups.Length; j++)
                    {
                        LayoutRebuilder.ForceRebuildLayoutImmediate(itemObjs[3].transform.rectTransform());
                    }
                }
            }
            else
            {
                itemObjs[3].SetActive(false);
                itemObjs[5].SetActive(true);
                itemObjs[5].GetComponent<UIText>().SetText(_audioModes[i].lockDesc);
                itemObjs[6].SetActive(true);
                itemObjs[6].GetComponent<UIButton>().value = i;
            }
        }

        var content1 = _dubbingSettingContent.transform;
        for (var i = 0; i < content1.childCount; i++)
        {
            if (_audioModes[i].id == _audioModeIdChoose)
            {
                UIItem itemGo = content1.GetChild(i).GetComponent<UIItem>();
                itemGo.relatedGameObject[0].GetComponent<UIToggle>().isOn = true;
            }
        }

        // Without the AudioMode code, or with an empty option list, toggles and preview buttons
        // are disabled.
        if (_showOptions == null || _showOptions.Count == 0 || !_showOptions.Contains((int)ShowOptions.AudioMode))
        {
            for (var i = 0; i < content1.childCount; i++)
            {
                UIItem itemGo = content1.GetChild(i).GetComponent<UIItem>();
                itemGo.relatedGameObject[0].GetComponent<UIToggle>().interactable = false;
                itemGo.relatedGameObject[6].GetComponent<UIButton>().interactable = false;
            }
        }
    }

    void InitRoomRule()
    {
        _originalRoomNotice = _roomSetInfo.roomNotice;
        _roomRuleInputField.text = _originalRoomNotice;

        if (_showOptions != null && _showOptions.Count > 0) return;

        _roomRuleInputField.interactable = false;
        _roomRuleInputField.textComponent.color = colorDark;
    }

    /// <summary>
    /// When nothing is editable, cancel and confirm are hidden, and leaving goes through the back
    /// button.
    /// </summary>
    void InitConfirmButton()
    {
        if (_showOptions != null && _showOptions.Count > 0) return;
        _cancel.SetActive(false);
        _confirm.SetActive(false);
    }

    #endregion
    #region 统一下拉框处理

    /// <summary>
    /// 注册下拉框事件
    /// </summary>
    /// <param name="dropdownId">下拉框ID</param>
    /// <param name="clickHandler">点击事件处理方法</param>
    private void RegisterDropdownEvents(int dropdownId, Action<int, object> clickHandler)
    {
        SetEvent(/*prefab tag*/150, dropdownId, OnDropDownPopInit);
        SetEvent(151, dropdownId, OnDropDownPopItemUpdate);
        SetEvent(10, dropdownId + 1, clickHandler);
    }

    /// <summary>
    /// 统一的下拉框初始化方法
    /// </summary>
    void OnDropDownPopInit(int a, object b)
    {
        UIPopMenuContent popmenu = (UIPopMenuContent)((object[])b)[0];
        // 根据不同的下拉框ID设置大小
        switch (a)
        {
            case 200: // 金币桌设置
                popmenu.ReSize(_coinDeskDropdownData.Count, 4);
                break;
            case 300: // 每日白天发言时间
                SetOneDropDown(popmenu, ShowOptions.DaySpeakDuration, "DaySpeakTimeDropdown", _daySpeakTimeDropdownData.Count, 4);
                break;
            case 400: // 抢身份
                SetOneDropDown(popmenu, ShowOptions.GrabIdentity, "GrabIdentityDropdown", _grabRoleDropdownData.Count, 4);
                break;
            case 500: // 段位限制
                SetOneDropDown(popmenu, ShowOptions.LimitRating, "EnterRoomDanDropdown", _gameRatingDropdownData.Count, 4);
                break;
            case 1500: // 狼人夜晚发言频道
                SetOneDropDown(popmenu, ShowOptions.WolfChannelState, "WolfChannelStateDropdown", _wolfChannelStateDropdownData.Count, 4);
                break;
            case 1600: // 半匹配玩法
                SetOneDropDown(popmenu, ShowOptions.MatchingPattern, "MatchPatternDropdown", _matchPatternDropdownData.Count, 4);
                break;
            case 600: // 首页匹配
                SetOneDropDown(popmenu, ShowOptions.HomePageMatch, "HomePageMatchingDropdown", _homePageMatchDropdownData.Count, 4);
                break;
            case 700: // 房主上麦
                SetOneDropDown(popmenu, ShowOptions.OwnerWheat, "OwnerWheatDropdown", _ownerWheatDropdownData.Count, 4);
                break;
            case 1800: // 角色禁用
                SetOneDropDown(popmenu, ShowOptions.DisableRole, "DisableRoleDropdown", _disableRoleDropdownData.Count, 4);
                break;
            case 1900: // 游戏背景图优先模式
                SetOneDropDown(popmenu, ShowOptions.BgPriority, "BgPriorityDropdown", _bgPriorityDropdownData.Count, 4);
                break;
            case 2000: // 游戏模式
                SetOneDropDown(popmenu, ShowOptions.Mode, "GameModeDropdown", _gameModeDropdownData.Count, 2);
                break;
            case 2100: // 游戏背景音乐
                SetOneDropDown(popmenu, ShowOptions.BgmOption, "BgmOptionDropdown", _bgmOptionDropdownData.Count, 2);
                break;
        }
    }

    /// <summary>
    /// When the option is not allowed, the arrow is flipped by negating its Y scale, the matching
    /// right's toast is shown and the dropdown object is closed. With no rights list, only the flip
    /// happens.
    /// </summary>
    void SetOneDropDown(UIPopMenuContent popmenu, ShowOptions optionType, string dropdownName, int num, int maxShowSize)
    {
        if (!_showOptions.Contains((int)optionType))
        {
            UIPopMenu pop = Tp<UIPopMenu>.Get(m_Cmp[dropdownName]);
            var m = pop.Arrow;
            Vector3 tmp = m.localScale;
            m.localScale = new Vector3(tmp.x, -tmp.y, tmp.z);
            if (_roomRightsDescList == null)
            {
                return;
            }

            CommonUIUtils.ShowToast(_roomRightsDescList.Find(a => a.rightCode == (int)optionType).rightToast);

            pop.isInit = false;
            pop.DropDown.gameObject.SetActive(false);
            return;
        }

        popmenu.ReSize(num, maxShowSize);
    }

    /// <summary>
    /// 统一的下拉框项更新方法
    /// </summary>
    void OnDropDownPopItemUpdate(int a, object b)
    {
        // 验证参数
        if (b == null)
        {
            Debugger.LogWarning("OnDropDownPopItemUpdate: b is null");
            return;
        }

        object[] param = (object[])b;
        if (param == null || param.Length < 3)
        {
            Debugger.LogWarning("OnDropDownPopItemUpdate: Invalid parameter array");
            return;
        }

        int index = (int)param[0];
        Transform trans = param[2] as Transform;
        if (trans == null)
        {
            Debugger.LogWarning("OnDropDownPopItemUpdate: Transform is null");
            return;
        }

        // 初始化项列表
        if (!m_Cmp.ContainsKey("bagTrs"))
            m_Cmp["bagTrs"] = MakeWrapContent.CreateList();

        // 查找或创建项
        var item = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs"], trans);
        if (item == null)
        {
            item = RoomSettingDropdownItem.Make(trans);
            MakeWrapContent.AddNewItem(m_Cmp["bagTrs"], item);
        }

        // 获取数据
        RoomSettingDropdownData data = null;
        var dropdownData = GetDropdownDataList(a);
        if (dropdownData != null && index < dropdownData.Count)
        {
            data = dropdownData[index];
        }

        // 设置项数据
        if (data != null)
        {
            RoomSettingDropdownItem.SetItem(item, index, data);
        }

        // 角色禁用下拉框特殊处理
        if (a == 1800) // DisableRole
        {
            HandleDisableRoleDropdownItem(index, item);
        }
    }

    /// <summary> 根据下拉框ID获取对应的数据列表 </summary>
    List<RoomSettingDropdownData> GetDropdownDataList(int id)
    {
        return id switch
        {
            100 => _gameTypeDropdownData,
            200 => _coinDeskDropdownData,
            300 => _daySpeakTimeDropdownData,
            400 => _grabRoleDropdownData,
            500 => _gameRatingDropdownData,
            600 => _homePageMatchDropdownData,
            700 => _ownerWheatDropdownData,
            1500 => _wolfChannelStateDropdownData,
            1600 => _matchPatternDropdownData,
            1800 => _disableRoleDropdownData,
            1900 => _bgPriorityDropdownData,
            2000 => _gameModeDropdownData,
            2100 => _bgmOptionDropdownData, 
            _ => null
        };
    }

    /// <summary> 处理角色禁用下拉框项 </summary>
    void HandleDisableRoleDropdownItem(int index, Dictionary<string, object> item)
    {
        if (index == 0)
        {
            _disableRolesDropDownItemTrans.Clear();
        }
        _disableRolesDropDownItemTrans.Add(item);
    }

    /// <summary>
    /// Locks a control when no options are allowed at all. A non-empty list leaves it as set.
    /// </summary>
    void HandleDropdownAccessibility(UIPopMenu popMenu, Button button, List<int> showOptions)
    {
        if (showOptions != null && showOptions.Count > 0) return;
        popMenu.m_Text.color = colorDark;
        button.interactable = false;
        popMenu.Arrow.gameObject.SetActive(false);
    }

    #endregion
    #region 按钮点击事件
    //返回按钮
    void OnGoBackClick(int a, object b)
    {
        DebugModifyLog();
        if (!IsModify())
        {
            CancleFunc();
            return;
        }

        CommonUIUtils.ShowDialogCommon(10190034, 10180002, 10180001, ConfirmModify, CancleFunc);
    }
    void DebugModifyLog()
    {
        Debugger.Log($"DebugModifyLog originalRoomName:{_originalRoomName} roomNameChoose:{Tp<UIInputField>.Get(m_Cmp["RoomNameInputField"]).GetComponent<UIInputField>().text} originalGameType:" +
                     $"{_originalGameType} _gameTypeChoose:{_gameTypeChoose} originalCoinDesk:{_originalCoinRoom} coinDeskChoose:{_coinDeskChoose} originalDaySpeak:" +
                     $"{_originalDaySpeakDuration} daySpeakDurationChoose:{_daySpeakTimeChoose} originalGrabIdentity:{_originalGrabIdentity} grabRoleChoose" +
                     $"{_grabRoleChoose}  originalRoomRating:{_originalGameRating}" +
                     $"  gameRatingChoose:{_gameRatingChoose} originalHomePage:" +
                     $"{_originalHomePageMatch}  homepageMatchChoose:{_homePageMatchChoose}  originalOwnerWheatChoose:" +
                     $"{_originalOwnerWheat}  ownerWheatChoose:{_ownerWheatChoose}  originalRoomBg:{_originalRoomBgId} roomBgIdChoose:" +
                     $"{_roomSceneThemeBgIdChoose}  originalAudioMode:{_originalAudioModeId} audioModeChoose:{_audioModeIdChoose} " +
                     $"originalRoomNotice:{_originalRoomNotice} roomNoticeChoose:{_roomRuleInputField.text} wolfChannelState:{_originalWolfChannelState} " +
                     $"originalGameMode:{_originalGameMode} gameModeChoose:{_gameModeChoose} bgmOptionChoose:{_bgmOptionChoose}");
    }

    /// <summary>
    /// The body is empty, so the labels IsModify passes here produce no output.
    /// </summary>
    void LogErr(string str)
    {
    }

    /// <summary>
    /// Returns true at the first difference found. The name and notice are compared with the live
    /// input text. Board settings count only when their group is shown: if the board hides music, a
    /// changed BGM choice is ignored.
    /// </summary>
    bool IsModify()
    {
        if (_originalRoomName != Tp<UIInputField>.Get(m_Cmp["RoomNameInputField"]).GetComponent<UIInputField>().text)
        {
            LogErr("房间名称修改");
            return true;
        }

        if (_originalGameType != _gameTypeChoose)
        {
            LogErr("房间类型修改");
            return true;
        }
        
        if ((showBgSet && _originalBgPriority != _bgPriorityChoose) || 
            (showBGM && _originalBgmOption != _bgmOptionChoose) || 
            (showGameMode && _originalGameMode != _gameModeChoose))
        {
            LogErr("板型设置修改");
            return true;
        }

        if (showRoleBan && !IsDisableRolesListEqual(_originalDisableRoles, _disableRolesChoose))
        {
            LogErr("禁用角色修改");
            return true;
        }

        if ((_originalCoinRoom != _coinDeskChoose) || (_originalGameRating != _gameRatingChoose) ||
            (_originalDaySpeakDuration != _daySpeakTimeChoose) ||
            (_originalWolfChannelState != _wolfChannelStateChoose) || (_originalGrabIdentity != _grabRoleChoose) ||
            (_originalHomePageMatch != _homePageMatchChoose))
        {
            string c1 = (_originalCoinRoom != _coinDeskChoose) ? "金币桌修改" : "";
            string c2 = (_originalGameRating != _gameRatingChoose) ? "段位修改" : "";
            string c3 = (_originalDaySpeakDuration != _daySpeakTimeChoose) ? "白天发言修改" : "";
            string c4 = (_originalWolfChannelState != _wolfChannelStateChoose) ? "狼人夜晚发言修改" : "";
            string c5 = (_originalGrabIdentity != _grabRoleChoose) ? "抢身份修改" : "";
            string c6 = (_originalHomePageMatch != _homePageMatchChoose) ? "首页匹配修改" : "";
            LogErr($"对局设置修改=={c1}=={c2}=={c3}=={c4}=={c5}=={c6}==");
            return true;
        }

        if (_originalOwnerWheat != _ownerWheatChoose)
        {
            LogErr("房主设置修改");
            return true;
        }

        if (_originalRoomBgId != _roomSceneThemeBgIdChoose)
        {
            LogErr("场景主题修改");
            return true;
        }

        if (_originalAudioModeId != _audioModeIdChoose)
        {
            LogErr("配音设置修改");
            return true;
        }

        if (_originalRoomNotice != _roomRuleInputField.text)
        {
            LogErr("房间规则修改");
            return true;
        }

        return false;
    }

    /// <summary>
    /// Order-insensitive comparison: equal counts and every original id present. Example: [3, 7]
    /// and [7, 3] are equal, while [3] and [3, 7] are not. Two null lists are equal, and exactly
    /// one null list is not.
    /// </summary>
    bool IsDisableRolesListEqual(List<int> originalList, List<int> currentList)
    {
        if (originalList == null && currentList == null)
        {
            return true;
        }

        if (originalList == null || currentList == null)
        {
            return false;
        }

        if (originalList.Count != currentList.Count)
        {
            return false;
        }

        foreach (var id in originalList)
        {
            if (!currentList.Contains(id))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Settings the dialog cannot change are copied from the room info, and edited ones come from
    /// the choose fields and inputs. A null freeWheat becomes 0. The reward tip is queued before
    /// the request is sent, then the dialog closes.
    /// </summary>
    void ConfirmModify()
    {
        DebugModifyLog();
        if (_roomSetInfo == null)
        {
            Debugger.LogError("_roomSetInfo is null in ConfirmModify");
            return;
        }

        RoomSetChooseInfo param = new RoomSetChooseInfo()
        {
            Cid = _roomSetInfo.cid.ToString(),
            RoomId = _roomSetInfo.roomId,
            RoomName = Tp<UIInputField>.Get(m_Cmp["RoomNameInputField"]).GetComponent<UIInputField>().text,
            RoomNotice = _roomRuleInputField.text,
            GameType = _gameTypeChoose,
            RoomTag = _roomSetInfo.roomTag,
            Naming = _roomSetInfo.naming,
            DaySpeakDuration = _daySpeakTimeChoose,
            GrabIdentity = _grabRoleChoose,
            ImgCover = _roomSetInfo.imgCover,
            ShowNaming = _roomSetInfo.showNaming,
            RoomBgImg = _roomSceneThemeBgIdChoose,
            AudioModeId = _audioModeIdChoose,
            KillWolf = _roomSetInfo.killWolf,
            BuildTypeId = _roomSetInfo.buildTypeId,
            LimitRating = _gameRatingChoose,
            HomePageMatch = _homePageMatchChoose,
            FreeWheat = _roomSetInfo.freeWheat == null ? 0 : Convert.ToInt32(_roomSetInfo.freeWheat),
            OwnerWheat = _ownerWheatChoose,
            CoinsRoom = _coinsRoom,
            needCoins = _coinDeskChoose,
            wolfChannelState = _wolfChannelStateChoose,
            disableRoleIds = ToStringByDisableRoleIds(_disableRolesChoose),
            bgPriority = _bgPriorityChoose,
            mode = _gameModeChoose,
            bgmOption = _bgmOptionChoose
        };

        CheckOfferRewardTips();
            
        // 确保RoomMod.Inst存在
        if (RoomMod.Inst == null)
        {
            Debugger.LogError("RoomMod.Inst is null in ConfirmModify");
            return;
        }

        RoomMod.Inst.SetRoomInfo(param);
        CancleFunc();
    }

    /// <summary>
    /// Reads the field _disableRolesChoose and joins ids with ASCII commas. Example: [3, 7] gives
    /// "3,7", and an empty list gives "".
    /// </summary>
    private string ToStringByDisableRoleIds(List<int> disableRolesChoose)
    {
        var disableRoles = new StringBuilder();

        for (int i = 0; i < _disableRolesChoose.Count; i++)
        {
            if (disableRoles.Length != 0) disableRoles.Append(",");
            disableRoles.Append(Convert.ToString(_disableRolesChoose[i]));
        }

        return disableRoles.ToString();
    }

    /// <summary>
    /// Shown when the room has a positive reward cost and the chosen board's number is 6 or less.
    /// The toast fires on a 1.5-second real-time timer, by which time CancleFunc has already closed
    /// the dialog.
    /// </summary>
    void CheckOfferRewardTips()
    {
        ConfTableBoardBase board = ConfTableBoardBase.Get(_gameTypeChoose);
        if (_roomSetInfo.roomRewardCosts != null && (long)_roomSetInfo.roomRewardCosts > 0 &&
            board != null && board.number <= 6)
        {
            TimerManager.Instance.CreateTimer(TimerType.RealTime, false, 1.5f,
                () => { CommonUIUtils.ShowToast(WkStrHelper.GetSafeStr(10180104)); });
        }
    }

    /// <summary>
    /// Clears state before closing so a reopen starts empty.
    /// </summary>
    void CancleFunc()
    {
        ClearData();
        Close();
    }

    /// <summary>
    /// Derives the coin-room flag from the chosen id after the shared handler runs. Example:
    /// choosing id 500 gives 1 and id 0 gives 0. A locked pick leaves the id unchanged, so the flag
    /// is recomputed from the old value.
    /// </summary>
    private void OnCoinDeskDropDownItemClick(int a, object b)
    {
        HandleDropdownItemClick<NeedCoinsLimit>(a, b, _needCoinsLimits, _coinDeskDropdownData, "CoinDeskDropdown", ref _coinDeskChoose);

        if (b != null && _coinDeskChoose >= 0)
        {
            _coinsRoom = (_coinDeskChoose == 0) ? 0 : 1;
        }
    }

    /// <summary>
    ///角色禁用点击事件处理方法
    /// </summary>
    private void OnDisableRoleDropdownItemClick(int a, object b)
    {
        if (b == null) return;

        int index = Convert.ToInt32(b);
        string disableRole = _disableRoleDropdownData[index].Value;
        int roleId = _disableRoleDropdownData[index].Id;

        if (index == 0)
        {
            _disableRolesChoose.Clear();

            for (int i = 0; i < _disableRoleDropdownData.Count; i++)
            {
                _disableRoleDropdownData[i].IsChoose = i == 0;
            }

            Tp<UIPopMenu>.Get(m_Cmp["DisableRoleDropdown"]).OnCloseClick();
        }
        else
        {
            _disableRoleDropdownData[0].IsChoose = false;

            if (!_disableRoleDropdownData[index].IsChoose)
            {
                if (_disableRolesChoose.Count >= 2)
                {
                    CommonUIUtils.ShowToast(MAX_DISABLE_ROLES_TOAST);
                    return;
                }

                _disableRoleDropdownData[index].IsChoose = true;
                _disableRolesChoose.Add(roleId);
            }
            else
            {
                _disableRoleDropdownData[index].IsChoose = false;
                _disableRolesChoose.Remove(roleId);

                if (_disableRolesChoose.Count == 0) _disableRoleDropdownData[0].IsChoose = true;
            }
        }

        UpdateDisableRoleUI();
    }

    /// <summary>
    /// 更新角色禁用选项UI
    /// </summary>
    private void UpdateDisableRoleUI()
    {
        if (_disableRoleDropdownData != null && _disableRolesDropDownItemTrans != null)
        {
            for (int i = 0; i < _disableRoleDropdownData.Count; i++)
            {
                if (i < _disableRolesDropDownItemTrans.Count)
                {
                    RoomSettingDropdownItem.SetItem(_disableRolesDropDownItemTrans[i], i, _disableRoleDropdownData[i]);
                }
            }
        }

        // 更新菜单文本
        StringBuilder disableRoles = new StringBuilder();
        if (_disableRolesChoose != null)
        {
            for (int i = 0; i < _disableRolesChoose.Count; i++)
            {
                var role = ConfTableRoleBase.Get(_disableRolesChoose[i]);
                if (role != null)
                {
                    if (disableRoles.Length != 0) disableRoles.Append("，");
                    disableRoles.Append(role.name);
                }
            }
        }

        UIPopMenu pop = Tp<UIPopMenu>.Get(m_Cmp["DisableRoleDropdown"]);
        if (pop != null && _disableRoleDropdownData != null && _disableRoleDropdownData.Count > 0)
        {
            pop.SetText(_disableRolesChoose == null || _disableRolesChoose.Count == 0
                ? _disableRoleDropdownData[0].Value
                : disableRoles.ToString());
        }
    }

    /// <summary>
    /// Row index addresses _speakDurations and the dropdown data alike. A locked entry only shows
    /// its lockDesc. The chosen value is the entry's numeric value string parsed to int, not its
    /// Id.
    /// </summary>
    private void OnDaySpeakTimeDropDownItemClick(int a, object b)
    {
        int index = Convert.ToInt32(b);

        if (_speakDurations[index].@lock == 1)
        {
            CommonUIUtils.ShowToast(_speakDurations[index].lockDesc);
            return;
        }

        string daySpeakTimeDropDown = _daySpeakTimeDropdownData[index].Value;
        int daySpeakTimeDropDownId = _daySpeakTimeDropdownData[index].Id;

        UIPopMenu pop = Tp<UIPopMenu>.Get(m_Cmp["DaySpeakTimeDropdown"]);

        pop.SetText(daySpeakTimeDropDown);
        pop.OnCloseClick();

        _daySpeakTimeChoose = Convert.ToInt32(_speakDurations[index].value);
        _daySpeakTimeDropdownData[index].IsChoose = true;

        for (var i = 0; i < _daySpeakTimeDropdownData.Count; i++)
        {
            if (i != index)
            {
                _daySpeakTimeDropdownData[i].IsChoose = false;
            }
        }

        pop.ClearOptions();
    }

    /// <summary>
    /// Stores the entry's Id and marks only the clicked row.
    /// </summary>
    private void OnGrabRoleDropDownItemClick(int a, object b)
    {
        int index = Convert.ToInt32(b);

        if (_grabRoles[index].@lock == 1)
        {
            CommonUIUtils.ShowToast(_grabRoles[index].lockDesc);
            return;
        }

        string grabRoleDropDown = _grabRoleDropdownData[index].Value;
        int grabRoleDropDownId = _grabRoleDropdownData[index].Id;

        UIPopMenu pop = Tp<UIPopMenu>.Get(m_Cmp["GrabIdentityDropdown"]);

        pop.SetText(grabRoleDropDown);
        pop.OnCloseClick();

        _grabRoleChoose = grabRoleDropDownId;
        _grabRoleDropdownData[index].IsChoose = true;

        for (var i = 0; i < _grabRoleDropdownData.Count; i++)
        {
            if (i != index)
            {
                _grabRoleDropdownData[i].IsChoose = false;
            }
        }

        pop.ClearOptions();
    }

    /// <summary>
    /// Records the PlayerPrefs flag "RoomConfig_MatchPattern_Show" = 1 whenever a pattern is
    /// picked.
    /// </summary>
    private void OnMatchPatternDropDownItemClick(int a, object b)
    {
        var index = Convert.ToInt32(b);
        Debugger.LogError($"OnMatchPatternDropDownItemClick index={index}");

        string matchPatternDropDown = _matchPatternDropdownData[index].Value;
        int matchPatternDropDownId = _matchPatternDropdownData[index].Id;

        UIPopMenu pop = Tp<UIPopMenu>.Get(m_Cmp["MatchPatternDropdown"]);

        pop.SetText(matchPatternDropDown);
        pop.OnCloseClick();
    
        UnityEngine.PlayerPrefs.SetInt("RoomConfig_MatchPattern_Show", 1);

        _matchPatternChoose = matchPatternDropDownId;
        _matchPatternDropdownData[index].IsChoose = true;

        for (var i = 0; i < _matchPatternDropdownData.Count; i++)
        {
            if (i != index)
            {
                _matchPatternDropdownData[i].IsChoose = false;
            }
        }

        pop.ClearOptions();
    }

    /// <summary>
    ///狼人夜晚发言频道点击事件
    /// </summary>
    private void OnWolfChannelStateDropDownItemClick(int a, object b)
    {
        if (b == null) return;
        if (Convert.ToInt32(b) == 0)
        {
            HandleDropdownItemClick<int>(a, b, _wolfChannelLimits, 
                _wolfChannelStateDropdownData, "WolfChannelStateDropdown", ref _wolfChannelStateChoose, false);
        }
        else
        {
            if (_wolfChannelLimits != null && _wolfChannelLimits.Count > 0)
            {
                if (_wolfChannelLimits.FindIndex(value => value == _gameTypeChoose) == -1)
                {
                    CommonUIUtils.ShowToast(WOLF_CHANNEL_NOT_SUPPORTED_TOAST);
                    return;
                }
            }
            HandleDropdownItemClick<int>(a, b, _wolfChannelLimits, 
                _wolfChannelStateDropdownData, "WolfChannelStateDropdown", ref _wolfChannelStateChoose, false);
        }
    }

    private void OnGameRatingDropDownItemClick(int a, object b)
    {
        HandleDropdownItemClick<GameRating>(a, b, _gameRatings, _gameRatingDropdownData, "EnterRoomDanDropdown", ref _gameRatingChoose);
    }

    private void OnHomePageMatchDropDownItemClick(int a, object b)
    {
        HandleDropdownItemClick<HomePageMatch>(a, b, _homePageMatch, _homePageMatchDropdownData, "HomePageMatchingDropdown", ref _homePageMatchChoose);
    }

    private void OnOwnerWheatDropDownItemClick(int a, object b)
    {
        HandleDropdownItemClick<OwnerWheat>(a, b, _ownerWheatList, _ownerWheatDropdownData, "OwnerWheatDropdown", ref _ownerWheatChoose);
    }

    /// <summary>
    /// 背景图优先模式下拉框点击事件
    /// </summary>
    /// <param name="a">事件参数</param>
    /// <param name="b">点击项的索引</param>
    private void OnBgPriorityeDropdownItemClick(int a, object b)
    {
        HandleDropdownItemClick<RoomSetRightDic>(a, b, _bgPriorityList, _bgPriorityDropdownData, "BgPriorityDropdown", ref _bgPriorityChoose);
    }

    /// <summary>
    /// 游戏模式下拉框点击事件
    /// </summary>
    /// <param name="a">事件参数</param>
    /// <param name="b">点击项的索引</param>
    private void OnGameModeDropDownItemClick(int a, object b)
    {
        HandleDropdownItemClick<RoomSetGameMode>(a, b, _gameModes, _gameModeDropdownData, "GameModeDropdown", ref _gameModeChoose);
    }
    
    private void OnBgmOptionDropDownItemClick(int a, object b)
    {
        HandleDropdownItemClick<RoomSetBgmOption>(a, b, _bgmOptions, _bgmOptionDropdownData, "BgmOptionDropdown", ref _bgmOptionChoose);
    }

    /// <summary>
    /// Opens the native picture chooser only when the Edit code is allowed.
    /// </summary>
    void OnEditHeadClick(int a, object b)
    {
        if (_showOptions != null && _showOptions.Contains((int)ShowOptions.Edit))
        {
            RoomMod.Inst.ChoosePictureFromNative();
        }
    }

    void OnClickBtnThemeBg(int a, object b)
    {
        CommonUIUtils.ShowToast(THEME_TYPE_TOAST);
    }

    /// <summary>
    /// Shows the theme lock prefix followed by the item's lockDesc. Out-of-range indices are only
    /// logged.
    /// </summary>
    void OnSceneThemeImgBgLockTipClick(int a, object b)
    {
        if (IsNullWithWarning(b, "OnSceneThemeImgBgLockTipClick parameter b") || IsNullWithWarning(_imageAttachments, "OnSceneThemeImgBgLockTipClick _imageAttachments"))
        {
            return;
        }

        try
        {
            int index = Convert.ToInt32(b);
            if (index >= 0 && index < _imageAttachments.Count)
            {
                CommonUIUtils.ShowToast(THEME_LOCKED_TOAST + _imageAttachments[index].lockDesc);
            }
            else
            {
                Debugger.LogWarning($"OnSceneThemeImgBgLockTipClick: Invalid index {index}");
            }
        }
        catch (Exception e)
        {
            Debugger.LogError($"Error in OnSceneThemeImgBgLockTipClick: {e.Message}");
        }
    }

    /// <summary>
    /// Maps the toggle index to an attachment id. IsNullWithWarning also rejects an empty
    /// attachment list.
    /// </summary>
    void OnSceneThemeImgBgToggleClick(int a, object b)
    {
        if (IsNullWithWarning(b, "OnSceneThemeImgBgToggleClick parameter b") || IsNullWithWarning(_imageAttachments, "OnSceneThemeImgBgToggleClick _imageAttachments"))
        {
            return;
        }

        try
        {
            int index = Convert.ToInt32(b);
            if (index >= 0 && index < _imageAttachments.Count)
            {
                _roomSceneThemeBgIdChoose =
                    _imageAttachments[index].id;
            }
            else
            {
                Debugger.LogWarning($"OnSceneThemeImgBgToggleClick: Invalid index {index}");
            }
        }
        catch (Exception e)
        {
            Debugger.LogError($"Error in OnSceneThemeImgBgToggleClick: {e.Message}");
        }
    }

    /// <summary>
    /// Previews the clicked voice-over without changing the selection.
    /// </summary>
    void OnAudioMaskClick(int a, object b)
    {
        if (IsNullWithWarning(b, "OnAudioMaskClick parameter b"))
        {
            return;
        }

        try
        {
            int index = Convert.ToInt32(b);
            Debugger.Log("OnAudioMaskClick:" + index);
            PlaySpeakValue(index);
        }
        catch (Exception e)
        {
            Debugger.LogError($"Error in OnAudioMaskClick: {e.Message}");
        }
    }

    /// <summary>
    /// Selects the mode by id and starts a preview.
    /// </summary>
    void OnAudioToggleClick(int a, object b)
    {
        if (IsNullWithWarning(b, "OnAudioToggleClick parameter b") || IsNullWithWarning(_audioModes, "OnAudioToggleClick _audioModes"))
        {
            return;
        }

        try
        {
            int index = Convert.ToInt32(b);
            if (index >= 0 && index < _audioModes.Count)
            {
                _audioModeIdChoose = _audioModes[index].id;

                Debugger.Log("OnAudioToggleClick:" + index);
                PlaySpeakValue(index);
            }
            else
            {
                Debugger.LogWarning($"OnAudioToggleClick: Invalid index {index}");
            }
        }
        catch (Exception e)
        {
            Debugger.LogError($"Error in OnAudioToggleClick: {e.Message}");
        }
    }

    /// <summary>
    /// After 3 seconds, the item's animation track 0 is cleared, the animation object is hidden and
    /// the icon restored. The handle is then cleared so another preview may start.
    /// </summary>
    IEnumerator PlayAudio(int index)
    {
        yield return new WaitForSeconds(3);
        UIItem itemGo = _dubbingSettingContent.transform.GetChild(index).GetComponent<UIItem>();
        if (itemGo != null)
        {
            itemGo.relatedGameObject[7].GetComponent<Spine.Unity.SkeletonGraphic>().AnimationState.ClearTrack(0);
            itemGo.relatedGameObject[7].SetActive(false);
            itemGo.relatedGameObject[8].SetActive(true);
        }

        _audioPlayCoroutine = null;
    }

    /// <summary>
    /// Only one preview runs at a time, and the index must fit both the item count and the mode
    /// count, with at least 9 related objects. The icon is swapped for a looping animation.
    /// NowRoomAudioType is set to the mapped number only while "night_comming" plays and is then
    /// restored, so the room's own voice type is unchanged.
    /// </summary>
    void PlaySpeakValue(int index)
    {
        // 验证参数有效性
        if (_audioPlayCoroutine != null || _dubbingSettingContent == null ||
            _audioModes == null || index < 0 ||
            index >= _dubbingSettingContent.transform.childCount || index >= _audioModes.Count)
        {
            return;
        }

        UIItem itemGo = _dubbingSettingContent.transform.GetChild(index).GetComponent<UIItem>();

        if (itemGo != null && itemGo.relatedGameObject != null && itemGo.relatedGameObject.Length > 8)
        {
            try
            {
                itemGo.relatedGameObject[8].SetActive(false);
                itemGo.relatedGameObject[7].SetActive(true);

                var skeletonGraphic = itemGo.relatedGameObject[7].GetComponent<Spine.Unity.SkeletonGraphic>();
                if (skeletonGraphic != null && skeletonGraphic.AnimationState != null)
                {
                    skeletonGraphic.AnimationState.SetAnimation(0, "animation", true);
                }

                int num = GetAudioPathIndex(_audioModes[index].id);

                if (WkAudioMod.Inst != null)
                {
                    var num2 = WkAudioMod.Inst.NowRoomAudioType;
                    WkAudioMod.Inst.NowRoomAudioType = num;
                    WkAudioMod.Inst.CheckAndPlayWkAudio("night_comming");
                    WkAudioMod.Inst.NowRoomAudioType = num2;
                }

                if (HttpLoad.inst != null)
                {
                    _audioPlayCoroutine = HttpLoad.inst.StartCoroutine(PlayAudio(index));
                }
            }
            catch (Exception e)
            {
                Debugger.LogError("Error playing audio: " + e.Message);
            }
        }
    }

    /// <summary>
    ///配音音频匹配数据
    /// </summary>
    int GetAudioPathIndex(int audioModeId)
    {
        switch (audioModeId)
        {
            case 0:
                return 1;
            case 2:
                return 2;
            case 3:
                return 3;
            case 4:
                return 4;
            case 5:
                return 5;
            default:
                Debugger.LogWarning($"GetAudioPathIndex: Unknown audioModeId {audioModeId}");
                return 1; // 默认值
        }
    }

    /// <summary>
    /// Only shows a toast by text id.
    /// </summary>
    void OnDissolutionClick(int a, object b)
    {
        CommonUIUtils.ShowToast(10171008);
    }

    /// <summary>
    /// Sends changes when any exist and otherwise just closes. Exceptions are logged, not rethrown.
    /// </summary>
    void OnConfirmModifyRoomSetting(int a, object b)
    {
        try
        {
            if (IsModify())
            {
                ConfirmModify();
            }
            else
            {
                CancleFunc();
            }
        }
        catch (Exception e)
        {
            Debugger.LogError($"Error in OnConfirmModifyRoomSetting: {e.Message}\n{e.StackTrace}");
        }
    }

    void OnCancelButtonClick(int a, object b)
    {
        try
        {
            CancleFunc();
        }
        catch (Exception e)
        {
            Debugger.LogError($"Error in OnCancelButtonClick: {e.Message}\n{e.StackTrace}");
        }
    }

    /// <summary>
    /// Type 2 asks the manager whether the room can be inherited, and type 1 requests the permanent
    /// room's heir info with false. Other types only log.
    /// </summary>
    private void OnHeirMemberClick(int a, object b)
    {
        Debugger.Log("OnHeirMemberClick");
        if (IsNullWithWarning(DeluxeRoomMod.Inst, "OnHeirMemberClick DeluxeRoomMod.Inst") ||
            IsNullWithWarning(DeluxeRoomMod.Inst.BaseInfo, "OnHeirMemberClick DeluxeRoomMod.Inst.BaseInfo") ||
            IsNullWithWarning(_roomSetInfo, "OnHeirMemberClick _roomSetInfo"))
        {
            return;
        }

        try
        {
            if (DeluxeRoomMod.Inst.BaseInfo.showHeirBtnType == 2)
            {
                //暗夜房间
                DeluxeRoomMod.Inst.CheckCanHeir(_roomSetInfo.roomId);
            }
            else if (DeluxeRoomMod.Inst.BaseInfo.showHeirBtnType == 1)
            {
                //永久房不需要dlg展示，等同于点击下载后获取继承人信息
                DeluxeRoomMod.Inst.GetPermanentRoomHeirInfo(_roomSetInfo.roomId, false);
            }
            else
            {
                Debugger.LogWarning(
                    $"OnHeirMemberClick: Unknown showHeirBtnType {DeluxeRoomMod.Inst.BaseInfo.showHeirBtnType}");
            }
        }
        catch (Exception e)
        {
            Debugger.LogError($"Error in OnHeirMemberClick: {e.Message}");
        }
    }

    /// <summary>
    /// Sets the same PlayerPrefs flag as a pattern pick, then opens the description dialog.
    /// </summary>
    private void OnMatchPatternDesc(int a, object b)
    {
        Debugger.Log("Click OnMatchPatternDesc");
        try
        {
            UnityEngine.PlayerPrefs.SetInt("RoomConfig_MatchPattern_Show", 1);
            if (IsNullWithWarning(DlgWkMatchPatternDesc._ins, "OnMatchPatternDesc DlgWkMatchPatternDesc._ins"))
            {
                return;
            }

            DlgWkMatchPatternDesc._ins.Open(null, null, null);
        }
        catch (Exception e)
        {
            Debugger.LogError($"Error in OnMatchPatternDesc: {e.Message}");
        }
    }

    /// <summary>
    /// 处理下拉框项点击的通用方法
    /// </summary>
    private void HandleDropdownItemClick<T>(int a, object b, List<T> limits, List<RoomSettingDropdownData> dropdownData,
        string dropdownName, ref int selectedValue, bool checkLock = true)
    {
        // 验证参数
        if (IsNullWithWarning(b, "HandleDropdownItemClick parameter b") ||
            IsNullWithWarning(dropdownData, "HandleDropdownItemClick dropdownData") ||
            !m_Cmp.ContainsKey(dropdownName))
        {
            return;
        }

        try
        {
            int index = Convert.ToInt32(b);
            if (index < 0 || index >= dropdownData.Count)
            {
                Debugger.LogWarning($"HandleDropdownItemClick: Invalid index {index} for {dropdownName}");
                return;
            }
            
            // 检查是否锁定
            if (checkLock && limits != null && index < limits.Count)
            {
                var limitItem = limits[index];
                var lockProperty = limitItem.GetType().GetProperty("lock");
                var lockDescProperty = limitItem.GetType().GetProperty("lockDesc");
                
                if (lockProperty != null && (int)lockProperty.GetValue(limitItem) == 1 && lockDescProperty != null)
                {
                    CommonUIUtils.ShowToast((string)lockDescProperty.GetValue(limitItem));
                    return;
                }
            }

            string selectedValueText = dropdownData[index].Value;
            int selectedValueId = dropdownData[index].Id;

            UIPopMenu pop = Tp<UIPopMenu>.Get(m_Cmp[dropdownName]);
            if (pop != null)
            {
                pop.SetText(selectedValueText);
                pop.OnCloseClick();
            }

            selectedValue = selectedValueId;

            for (int i = 0; i < dropdownData.Count; i++)
            {
                dropdownData[i].IsChoose = (i == index);
            }

            if (pop != null)
            {
                pop.ClearOptions();
            }
        }
        catch (Exception e)
        {
            Debugger.LogError($"Error in HandleDropdownItemClick for {dropdownName}: {e.Message}\n{e.StackTrace}");
        }
    }

    /// <summary>
    /// 安全检查对象并添加适当的日志记录
    /// </summary>
    private bool IsNullWithWarning(object obj, string objectName)
    {
        if (obj == null)
        {
            Debugger.LogWarning($"{objectName} is null");
            return true;
        }

        if (obj is System.Collections.ICollection collection && collection.Count == 0)
        {
            Debugger.LogWarning($"{objectName} is an empty collection");
            return true;
        }

        return false;
    }

    #endregion
}
