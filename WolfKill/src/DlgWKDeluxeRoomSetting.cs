/*
 * Shows the settings panel of one deluxe room from a BaseInfo passed to Open, and keeps it
 * current. OnInit binds button events and caches widgets from the prefab's object array. OnShow
 * subscribes to event-manager messages, requests extended room data and draws everything through
 * RefreshView, which fills the header, star level, manager slots and role-dependent buttons. Later
 * messages replace _baseInfo, patch its score fields, toggle red dots or close the panel, and
 * OnHide removes the same subscriptions OnShow added. Most buttons forward to RoomMod,
 * DeluxeRoomMod or another dialog, and several then close this one.
 */
using System;
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using UnityEngine;
using UnityEngine.UI;
using WolfKill;

public class DlgWKDeluxeRoomSetting : DlgBase {
  /// <summary>
  /// Single shared instance that callers use to open the dialog.
  /// </summary>
  public static DlgWKDeluxeRoomSetting _ins = new DlgWKDeluxeRoomSetting();

  UIText _titleText;

  UIImage _headBgImage;

  UIText _roomNumBer;

  UIText _residentRoomText;

  GameObject _starGrade;

  DeluxeRoom_StarLevel starLevel;

  UISlider _integralSlider;

  UIText _integral;

  DeluxeRoom_Manager _roomOwner;

  /// <summary>
  /// Filled in OnInit in slot order one, two, three; RefreshRoomManagerInfo indexes 0 to 2 and
  /// relies on exactly these three entries. OnDestroy empties it.
  /// </summary>
  List<DeluxeRoom_Manager> managerList = new List<DeluxeRoom_Manager>();

  DeluxeRoom_Manager _roomManagerOne;

  DeluxeRoom_Manager _roomManagerTwo;

  DeluxeRoom_Manager _roomManagerThree;

  GameObject _applyToAddBtn;

  GameObject _followTheRoomBtn;

  ScrollRect _scrollRect;

  GameObject _exitTheRoomBtn;

  GameObject _changeRoom;

  GameObject _memberRedDot;

  GameObject _bottomBtnZone;

  GameObject _warehouseBtn;

  GameObject _renewRedDot;

  UIImage _honorBgImg;

  /// <summary>
  /// Set by the last UI_RefreshFollowRoomState message; the follow button acts only on 1 and 2, so
  /// with the initial 0 a click does nothing.
  /// </summary>
  int _followRoomState;

  /// <summary>
  /// Maps user id to name for the owner and the shown managers, so RequestPlayerInfo can pass a
  /// nickname; rebuilt on each manager refresh.
  /// </summary>
  Dictionary<int, string> playerNameDic = new Dictionary<int, string>();

  BaseInfo _baseInfo;

  /// <summary>
  /// A null param returns before LoadPrefab, so the dialog is not shown at all; any non-null param
  /// must be a BaseInfo or the cast throws.
  /// </summary>
  public override void Open (System.Action closeF, Transform trs, object param) {
    if (param == null) {
      return;
    }
    _baseInfo = (BaseInfo)param;
    LoadPrefab("DlgWKDeluxeRoomSetting", closeF, trs, "");
  }

  public override void OnInit(GameObject go) {
    InitUIEvent();
    InitUIObjs();
  }

  void InitUIEvent() {
    SetEvent(10, 100, OnCancelBtnClick);
    SetEvent(10, 200, OnConfigureBtnClick);
    SetEvent(10, 300, OnDonateClick);
    SetEvent(10, 400, OnQuickClick);
    SetEvent(10, 500, OnWarehouseClick);
    SetEvent(10, 600, OnHonorBtnClick);
    SetEvent(10, 700, OnChangeRoomBtnClick);
    SetEvent(10, 800, OnStarGradeDescBtnClick);
    SetEvent(10, 1200, OnRoomManagerBtnClick);
    SetEvent(10, 1600, OnMemberListBtnClick);
    SetEvent(10, 1700, OnApplyToAddBtnClick);
    SetEvent(10, 1800, OnFollowTheRoomBtnClick);
    SetEvent(10, 1900, OnExitTheRoomBtnClick);
    SetEvent(10, 1900, OnExitTheRoomBtnClick);
    SetEvent(10, 2000, OnRenewBtnClick);
    SetEvent(10, 2200, OnOfferRewardClick);
  }

  void InitUIObjs() {
    // Every index below follows the order of the prefab's related objects; reordering that list
    // shifts every lookup.
    GameObject[] objs = m_Dlg.relatedGameObject;

    //标题
    _titleText = objs[0].GetComponent<UIText>();
    //头像
    _headBgImage = objs[1].GetComponent<UIImage>();
    //房间号
    _roomNumBer = objs[2].GetComponent<UIText>();
    //所属驻留厅
    _residentRoomText = objs[3].GetComponent<UIText>();
    //星星等级
    _starGrade = objs[4];
    // Same object as _starGrade: the component draws the level, and the GameObject is the one
    // whose layout gets rebuilt.
    starLevel = objs[4].GetComponent<DeluxeRoom_StarLevel>();
    //升级条
    _integralSlider = objs[5].GetComponent<UISlider>();
    //当前升级积分
    _integral = objs[6].GetComponent<UIText>();
    //房主
    _roomOwner = objs[8].GetComponent<DeluxeRoom_Manager>();
    //房管1
    _roomManagerOne = objs[9].GetComponent<DeluxeRoom_Manager>();
    //房管2
    _roomManagerTwo = objs[10].GetComponent<DeluxeRoom_Manager>();
    //房管3
    _roomManagerThree = objs[11].GetComponent<DeluxeRoom_Manager>();
    managerList.Add(_roomManagerOne);
    managerList.Add(_roomManagerTwo);
    managerList.Add(_roomManagerThree);

    //申请入驻按钮
    _applyToAddBtn = objs[12];
    //关注房间按钮
    _followTheRoomBtn = objs[13];
    _scrollRect = objs[14].GetComponent<ScrollRect>();
    //退出按钮
    _exitTheRoomBtn = objs[15];
    //切换房间按钮
    _changeRoom = objs[16];

    _memberRedDot = objs[17];
    _bottomBtnZone = objs[18];

    UIText title_desc = objs[19].GetComponent<UIText>();
    // Static caption, read once by id through WkStrHelper.
    title_desc.text = WkStrHelper.GetSafeStr(10190271);
    _renewRedDot = objs[20];

    _honorBgImg = objs[22].GetComponent<UIImage>();
    _warehouseBtn = objs[27];
  }

  public override void OnShow() {
    base.OnShow();
    InitUIEventListener();
    // Cleared here and again in RefreshRoomManagerInfo, so names from an earlier showing are not
    // reused.
    playerNameDic.Clear();
    RoomMod.Inst.GetSelectRoomExtend(false);
    RefreshView();
    // Child panels open after RefreshView, into child roots 0 and 1; the banner receives the
    // scroll rect as its parameter.
    DlgWkLuxuryRoom_PicWall._ins.Open(null, m_Dlg.relatedChildPanelRoots[0].transform, null);
    DlgWkLuxuryRoom_Banner._ins.Open(null, m_Dlg.relatedChildPanelRoots[1].transform, _scrollRect);
  }

  void InitUIEventListener() {
    // Each subscription here has a matching DelEvent in OnHide; adding or renaming one without the
    // other leaves the two out of step.
    LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshFollowRoomState", RefreshFollowRoomState);
    LE_Single<LE_Event_Mgr>.Get().AddEvent("NotifyExitDeluxeRoom", ExitDeluxeRoom);
    LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshExitDeluxeRoomState", RefreshExitDeluxeRoomState);
    LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshMemberRedDot", RefreshMemberRedDot);
    LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshBaseRoomInfo", RefreshBaseRoomInfo);
    LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_DeluxeUpGradeCoinChoose", RefreshDeluxeUpGradeCoinChoose);
    LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshPicWallHeightList", RefreshPicWallHeightList);
  }

  public override void OnHide(int Code) {
    base.OnHide(Code);
    LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_RefreshFollowRoomState", RefreshFollowRoomState);
    LE_Single<LE_Event_Mgr>.Get().DelEvent("NotifyExitDeluxeRoom", ExitDeluxeRoom);
    LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshExitDeluxeRoomState", RefreshExitDeluxeRoomState);
    LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshMemberRedDot", RefreshMemberRedDot);
    LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_RefreshBaseRoomInfo", RefreshBaseRoomInfo);
    LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_DeluxeUpGradeCoinChoose", RefreshDeluxeUpGradeCoinChoose);
    LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshPicWallHeightList", RefreshPicWallHeightList);
  }

  public override void OnDestroy() {
    base.OnDestroy();
    managerList.Clear();
  }

  /// <summary>
  /// Replaces the whole room snapshot and redraws; a null message is ignored and the old snapshot
  /// stays.
  /// </summary>
  void RefreshBaseRoomInfo(object b = null) {
    if (b == null) {
      return;
    }
    _baseInfo = (BaseInfo)b;
    RefreshView();
  }

  /// <summary>
  /// Same two red-dot toggles as the start of RefreshView, without redrawing the rest.
  /// </summary>
  void RefreshMemberRedDot(object b = null) {
    _memberRedDot.SetActive(RoomMod.Inst.IsHasMemberRedDot);
    _renewRedDot.SetActive(RoomMod.Inst.HavaRenewRedDot);
  }

  void RefreshFollowRoomState(object b = null) {
    if (b == null) {
      return;
    }
    // The button label uses one text when the state is 1 and the other for any other value.
    _followRoomState = Convert.ToInt32(b);
    Debugger.Log("RefreshFollowRoomState:" + _followRoomState.ToString());
    _followTheRoomBtn.transform.Find("UIText").GetComponent<UIText>().SetText(_followRoomState == 1 ? "取消关注" : "关注房间");
  }

  /// <summary>
  /// Quits membership directly, unlike the exit button, which asks for confirmation first.
  /// </summary>
  void ExitDeluxeRoom(object b = null) {
    DeluxeRoomMod.Inst.QuitFromPermanentMembers();
  }

  void RefreshExitDeluxeRoomState(object b = null) {
    // Requests base info again with true, then closes this panel.
    RoomMod.Inst.GetBaseInfo(true);
    Close();
  }

  /// <summary>
  /// Does nothing until a BaseInfo has been set.
  /// </summary>
  void RefreshView() {
    if (_baseInfo == null) {
      return;
    }

    _memberRedDot.SetActive(RoomMod.Inst.IsHasMemberRedDot);
    _renewRedDot.SetActive(RoomMod.Inst.HavaRenewRedDot);

    //房间名
    _titleText.SetText(_baseInfo.roomName);

    //头像
    HttpLoad.inst.LoadGif(_baseInfo.roomAvatar, this._headBgImage, null, false);


    //房间号
    _roomNumBer.SetText("房号:" + _baseInfo.roomId.ToString());

    //精选驻留厅
    char[] delimiterChars = { '｜', '丨' };
    // Splits on two different full-width bar characters and drops empty pieces; with two or more
    // pieces only the second is shown, e.g. "X｜Y｜Z" shows "Y", otherwise the whole chatName is
    // used.
    string[] ss = _baseInfo.chatName.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
    if (ss.Length >= 2) {
      _residentRoomText.SetText("驻厅:" + ss[1]);
    } else {
      _residentRoomText.SetText("驻厅:" + _baseInfo.chatName);
    }
    // Unconstrained turns off height fitting, so the text no longer drives its own height.
    _residentRoomText.GetComponent<ContentSizeFitter>().verticalFit = ContentSizeFitter.FitMode.Unconstrained;

    RefrshRoomUpGrade();
    RefreshRoomManagerInfo();
    // The current user's own role picks the buttons: a member sees the warehouse but not apply or
    // follow; role type 0 (the role shown in the owner slot) gets change-room with the bottom zone
    // hidden, any other role gets exit and the bottom zone. A non-member gets apply, follow and
    // the bottom zone, and _changeRoom is left as it was.
    PermanentRoomRole SelfInfo = _baseInfo.permanentRoomRoles.Find(a => a.userId == WolfKillGame.Instance.GetUserID());
    if (SelfInfo != null) {
      _warehouseBtn.SetActive(true);
      _applyToAddBtn.SetActive(false);
      _followTheRoomBtn.SetActive(false);
      _exitTheRoomBtn.SetActive(SelfInfo.roleType != 0);
      _changeRoom.SetActive(SelfInfo.roleType == 0);
      _bottomBtnZone.SetActive(SelfInfo.roleType != 0);
    } else {
      _warehouseBtn.SetActive(false);
      _bottomBtnZone.SetActive(true);
      _applyToAddBtn.SetActive(true);
      _followTheRoomBtn.SetActive(true);
      _exitTheRoomBtn.SetActive(false);
    }
    // Badge comes from the first achievement with type 2, rank index at most 7 and homeShow 1;
    // ranks above 4 share sprite 4, e.g. rank 6 gives "room_honor_4", rank 2 gives "room_honor_2".
    // Without DeluxeRoomMod base info the badge keeps its previous state.
    if (DeluxeRoomMod.Inst.BaseInfo != null) {
      Achievement achievement = DeluxeRoomMod.Inst.BaseInfo.achievements.Find(o => o.type == 2 && o.rankIndex <= 7 && o.homeShow == 1);
      if (achievement != null) {
        _honorBgImg.gameObject.SetActive(true);
        int honorIndex = achievement.rankIndex;
        if (honorIndex >= 4) {
          honorIndex = 4;
        }
        string spriteName = "room_honor_" + honorIndex.ToString();
        _honorBgImg.SetSprite(spriteName);
      } else {
        _honorBgImg.gameObject.SetActive(false);
      }
    }
  }

  void RefreshDeluxeUpGradeCoinChoose(object b) {
    // Expects a ContributionInfo and an already set _baseInfo; only the three score fields are
    // patched and only the upgrade area is redrawn.
    ContributionInfo contributionInfo = (ContributionInfo)b;
    _baseInfo.roomLevel = contributionInfo.roomLevel;
    _baseInfo.roomScore = contributionInfo.curScore;
    _baseInfo.curLevelMaxScore = contributionInfo.curLevelMaxScore;
    RefrshRoomUpGrade();
  }

  void RefrshRoomUpGrade() {
    // The star container's layout is rebuilt right after SetStarInfo changes its stars.
    starLevel.SetStarInfo(_baseInfo.roomLevel, _baseInfo.tempStarLevel);
    CommonUIUtils.ForceRebuildLayoutImmediate(_starGrade.transform);
    _integralSlider.maxValue = _baseInfo.curLevelMaxScore;
    _integralSlider.value = _baseInfo.roomScore;
    // Shows score and max with the slash and max tinted, e.g. score 30 of 100 shows 30 followed by
    // a tinted "/100"; the slider uses the same two numbers.
    _integral.SetText(_baseInfo.roomScore + "<color='#75612Bb2'>/" + _baseInfo.curLevelMaxScore + "</color>");
  }

  bool GetShowConfigRed() {
    // Reads DeluxeRoomMod's base info, not _baseInfo; returns true only for a listed user with
    // role type 0 or 1 whose saved flag is still 0, which is also the default when the key was
    // never saved.
    List<PermanentRoomRole> list = DeluxeRoomMod.Inst.BaseInfo.permanentRoomRoles;
    if (list == null || list.Count == 0) {
      return false;
    }
    PermanentRoomRole info = list.Find(a => a.userId == Selrevio.Const.Store.userData.uid);
    if (info == null) {
      return false;
    }
    if (info.roleType != 0 && info.roleType != 1) {
      return false;
    }
    return PlayerPrefs.GetInt("RoomConfig_MatchPattern_Show", 0) == 0;
  }

  void RefreshPicWallHeightList(object b) {
    // Width stays 1080 and only child panel 0's height changes; the scroll content is then rebuilt
    // so its size follows.
    int y = Convert.ToInt16(b);
    m_Dlg.relatedChildPanelRoots[0].GetComponent<RectTransform>().sizeDelta = new Vector2(1080, y);
    LayoutRebuilder.ForceRebuildLayoutImmediate(_scrollRect.transform.Find("Viewport/Content").GetComponent<RectTransform>());
  }
  /// <summary>
  /// Fills the three slots in order: temporary managers (type 5), formal managers (type 1), empty
  /// temporary places, empty formal places, then locked slots, stopping once the index reaches 3.
  /// Example: one type-5 role with 2 allowed and one type-1 role with 2 allowed gives slot 0
  /// temporary, slot 1 formal, slot 2 an empty temporary place; manIndex is then 3, so the empty
  /// formal place is never shown.
  /// </summary>
  void RefreshRoomManagerInfo() {
    playerNameDic.Clear();
    // A missing owner is only logged; the owner slot keeps what it showed before.
    PermanentRoomRole info = _baseInfo.permanentRoomRoles.Find(a => a.roleType == 0);
    if (info == null) {
      Debugger.LogError("=====房主信息不能为空======");
    } else {
      //所有者
      _roomOwner.SetPlayerInfo(info);
      // Dictionary.Add throws on a repeated key, so a user id may appear only once among the owner
      // and the shown managers.
      playerNameDic.Add(info.userId, info.userName);
    }
    int manIndex = 0;//房管的坐下标
    //临时房管_roleType=5            
    List<PermanentRoomRole> lList_tmp = _baseInfo.permanentRoomRoles.FindAll(a => a.roleType == 5);
    int tmpNum = _baseInfo.memberLimits.currentLevelSecondOwnerSize;
    int tmpEmptyNum = 0;
    // The empty count goes negative when more temporary managers exist than the level allows; the
    // later check for more than 0 then skips those placeholders.
    if (lList_tmp != null) {
      //占位空位
      tmpEmptyNum = tmpNum - lList_tmp.Count;
      manIndex += lList_tmp.Count;
      // At most 3 are shown, but manIndex counts all of them, so extras push it past 3 and the
      // formal loop starts beyond the last slot.
      for (int i = 0, max = Math.Min(lList_tmp.Count, 3); i < max; i++) {
        PermanentRoomRole info1 = lList_tmp[i];
        managerList[i].SetPlayerInfo(info1);
        playerNameDic.Add(info1.userId, info1.userName);
      }
    }

    //房管(正式房管)_roleType=1
    List<PermanentRoomRole> lList = _baseInfo.permanentRoomRoles.FindAll(a => a.roleType == 1);
    int num = _baseInfo.memberLimits.currentLevelManagerSize;
    int EmptyNum = 0;
    if (lList != null) {
      int t = 0;
      // Formal managers continue from the slot after the temporary ones, while t walks lList from
      // its start.
      for (int i = manIndex, max = Math.Min(lList.Count + manIndex, 3); i < max; i++) {
        PermanentRoomRole info1 = lList[t];
        managerList[i].SetPlayerInfo(info1);
        playerNameDic.Add(info1.userId, info1.userName);
        t++;
      }
      manIndex += lList.Count;
      EmptyNum = num - lList.Count;
    }
    if (manIndex >= 3) {
      return;
    }
    //设置临时房管
    if (tmpEmptyNum > 0) {
      for (int i = manIndex, max = Math.Min(tmpEmptyNum + manIndex, 3); i < max; i++) {
        managerList[i].SetDefaultInfo(5);
      }
      manIndex += tmpEmptyNum;
    }
    if (manIndex >= 3) {
      return;
    }
    //设置空缺房管
    if (EmptyNum > 0) {
      for (int i = manIndex, max = Math.Min(EmptyNum + manIndex, 3); i < max; i++) {
        managerList[i].SetDefaultInfo(1);
      }
      manIndex += EmptyNum;
    }
    if (manIndex >= 3) {
      return;
    }
    //设置占位的房管
    for (int i = manIndex; i < 3; i++) {
      // Each remaining slot shows the lock state and is given its own index.
      managerList[i].SetLockInfo(i);
    }
  }

  void OnApplyToAddBtnClick(int a, object b) {
    DeluxeRoomMod.Inst.ApplyToPermanentMembers();
  }

  void OnFollowTheRoomBtnClick(int a, object b) {
    // State 1 sends 2 and state 2 sends 1.
    if (_followRoomState == 1) {
      DeluxeRoomMod.Inst.FollowTheRoom(2);
    } else if (_followRoomState == 2) {
      DeluxeRoomMod.Inst.FollowTheRoom(1);
    }
  }

  void OnExitTheRoomBtnClick(int a, object b) {
    // The quit request is sent only from the confirm callback.
    CommonUIUtils.ShowDialogCommon("是否确认从豪华房" + _baseInfo.roomName + "的成员中退出？", 10180002, 10180001, delegate () { DeluxeRoomMod.Inst.QuitFromPermanentMembers(); }, null);
  }

  void OnMemberListBtnClick(int a, object b) {
    EnterMemerPageData data = new EnterMemerPageData();
    data.IsShowTopInfoOnExit = true;
    // Uses RoomMod's current room id, not _baseInfo.roomId.
    data.RoomId = RoomMod.Inst.RoomID;
    DlgMember._ins.Open(null, null, data);
  }

  void OnRoomManagerBtnClick(int a, object b) {
    RequestPlayerInfo(b);
  }

  /// <summary>
  /// b is the user id carried by the manager button; null or ids below 1 are ignored. The nickname
  /// is filled only if RefreshRoomManagerInfo recorded that id.
  /// </summary>
  void RequestPlayerInfo(object b) {
    if (b == null) {
      return;
    }
    int uid = Convert.ToInt32(b);
    if (uid < 1) {
      return;
    }
    PersonalInfo info = new PersonalInfo();
    info.uid = uid;
    if (playerNameDic.TryGetValue(uid, out string name)) {
      info.NickName = name;
    }
    RoomMod.Inst.OpenPlayerInfo(info);
  }

  void OnMatchActivityDescBtnClick(int a, object b) {
    CommonUIUtils.ShowToast(10190027);
  }

  void OnMatchActivityBtnClick(int a, object b) {
    // An empty URL shows a toast instead of opening the web view.
    if (string.IsNullOrEmpty(_baseInfo.roomCompetitionMatchUrl)) {
      CommonUIUtils.ShowToast(10190027);
      return;
    }
    Debugger.LogError(_baseInfo.roomCompetitionMatchUrl);
    RALBETOR.OpenWebView(_baseInfo.roomCompetitionMatchUrl, "", 1);
  }

  void OnRankBtnClick(int a, object b) {
  }

  void OnStarGradeDescBtnClick(int a, object b) {
    DlgWKDeluxeStarGradeDesc._ins.Open(null, null, null);
    Close();
  }

  void OnChangeRoomBtnClick(int a, object b) {
    DeluxeRoomMod.Inst.GetChangeHallList_all();
    Close();
  }

  void OnHonorBtnClick(int a, object b) {
    PermanentRoomRole SelfInfo = _baseInfo.permanentRoomRoles.Find(e => e.userId == WolfKillGame.Instance.GetUserID());
    // More buttons are offered only to role types 0 and 1; the honor dialog receives the room id
    // and 1 or 0.
    bool isShowMoreBtn = (SelfInfo != null && (SelfInfo.roleType == 0 || SelfInfo.roleType == 1));
    DlgWkRoomHonor._ins.Open(null, null, new int[] { _baseInfo.roomId, isShowMoreBtn ? 1 : 0 });
  }

  void OnDonateClick(int a, object b) {
    if (_baseInfo == null) {
      return;
    }
    DlgDeluxeUpgrade._ins.Open(null, null, _baseInfo);
  }

  void OnQuickClick(int a, object b) {
    RoomMod.Inst.GetQuickMatchingCost(null);
  }

  void OnWarehouseClick(int a, object b) {
    // Relies on the user being in the role list; RefreshView shows this button only in that case.
    PermanentRoomRole info = _baseInfo.permanentRoomRoles.Find(d => d.userId == WolfKillGame.Instance.GetUserID());
    LuxuryRoomMod.Inst.ShowPrivilegeStore(_baseInfo.roomId, info.roleType);
  }

  void OnConfigureBtnClick(int a, object b) {
    // Room-set info is requested with 0 here and with 2 from the offer-reward button; both close
    // this panel afterwards.
    RoomMod.Inst.GetRoomSetInfo(0);
    Close();
  }

  void OnCancelBtnClick(int a, object b) {
    Close();
  }

  void OnRenewBtnClick(int a, object b) {
    RoomMod.Inst.GetRenewInfo();
    Close();
  }

  void OnOfferRewardClick(int a, object b) {
    RoomMod.Inst.GetRoomSetInfo(2);
    Close();
  }
}
