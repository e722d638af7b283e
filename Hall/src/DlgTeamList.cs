/*
 * Shows a sliding panel that lists joinable teams for the current room, using team data that
 * TW_RoomMod fetches over HTTP. OnInit takes widgets and a row template from the prefab's related
 * objects, wires the UI events and slides the panel up. OnShow subscribes to the team-list update
 * events and calls ReloadPage, whose callback runs UpdateTeamList to filter
 * TW_RoomMod.m_TeamInfoList into curShowList and pass the new count to the recycling scroll list.
 * The scroll list raises ON_ITEM_UPDATE per row, and OnItemUpdate binds that row through
 * SetWKTeamItem in WK rooms or SetTeamItem otherwise, remembering which team each row shows so
 * single-team updates can redraw it. Join clicks read the row index stored on the button, and
 * closing slides the panel down before popping it from UINameStack.
 */
using DG.Tweening;
using GameCode.Scripts.Manager;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Dialog reached through the static _ins; whether TW_RoomMod reports a WK room selects the row
/// template, the list filter, the row binder and the join path.
/// </summary>
public class DlgTeamList : DlgBase
{
    public DlgTeamList() { }
    public static DlgTeamList _ins = new DlgTeamList();
    private GameObject _teamItemTemplate;
    private UIImage _titleIcon;
    private UIImage _titleBg;

    private RectTransform _rootTrf;
    /// <summary>
    /// Holds whichever slide tween ran last, the slide-in from OnInit or the slide-out from
    /// DoTweenOutAndClose, so it can be killed before another starts or when hiding.
    /// </summary>
    private Tweener _showTweener;
    private GameObject _UIButton_Bottom;
    private GameObject bg;
    /// <summary>
    /// Duration of the slide-out only; the slide-in in OnInit uses its own 0.5 second literal.
    /// </summary>
    private float _doTweenTime = 0.5f;
    /// <summary>
    /// Maps each pooled row GameObject to the fid string of the team it currently shows; rows are
    /// reused, so OnItemUpdate overwrites the entry on every rebind.
    /// </summary>
    private Dictionary<GameObject, string> m_teamObjDic = new Dictionary<GameObject, string>();
    /// <summary>
    /// True while the slide-in runs; OnItemUpdate keeps the bottom button hidden meanwhile.
    /// </summary>
    private bool animating = false;
    /// <summary>
    /// Teams left after filtering, in display order; row indexes and join button values index into
    /// this list.
    /// </summary>
    private List<ChatRoomTeamData> curShowList = new List<ChatRoomTeamData>();
    private UIUpdateableScrollingList _scrollingList;
    /// <summary>
    /// Set to the fid of the team joined from a WK room.
    /// </summary>
    private string curRoomID = "";

    /// <summary>
    /// Loads the prefab and pushes this dialog's name onto UINameStack, making it the TopUIName
    /// that NativeBackBtnEvent compares against.
    /// </summary>
    public override void Open(Action closeF, Transform trs, System.Object param)
    {
        Debugger.Log($"[lin] DlgTeamList open");
        base.LoadPrefab("DlgTeamList", closeF, trs);

        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    /// <summary>
    /// Drops the row-to-team mappings before the base teardown.
    /// </summary>
    public override void Clear()
    {
        Debugger.Log($"[lin] DlgTeamList Clear");
        ClearItems();
        base.Clear();
    }

    public override void Close()
    {
        base.Close();
    }

    public override void OnInit(GameObject Go)
    {
        Debugger.Log($"[lin] DlgTeamList OnInit");

        // Zero offsets stretch the dialog to fill its parent.
        RectTransform goRectTransform = Go.transform.rectTransform();
        goRectTransform.offsetMin = new Vector2(0, 0); goRectTransform.offsetMax = new Vector2(0, 0);

        GameObject[] relatedGameObject = m_Dlg.relatedGameObject;

        // WK rooms use the row template at index 11, other rooms the one at index 3; the chosen
        // template becomes the scroll list's item.
        if (IxsaRa.Singleton<TW_RoomMod>.Inst.isWKRoom())
        {
            _teamItemTemplate = relatedGameObject[11];
        }
        else
        {
            _teamItemTemplate = relatedGameObject[3];
        }

        _titleIcon = relatedGameObject[0].GetComponent<UIImage>();

        _rootTrf = relatedGameObject[4].transform.GetComponent<RectTransform>();
        _titleBg = relatedGameObject[5].GetComponent<UIImage>();
        _UIButton_Bottom = relatedGameObject[7];
        bg = relatedGameObject[12];
        bg.SetActive(true);
        
        _scrollingList = relatedGameObject[13].GetComponent<UIUpdateableScrollingList>();
        _scrollingList.item = _teamItemTemplate.transform;

        // 后台配的图片
        if (IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Gameid != 18 && !string.IsNullOrEmpty( IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.FleetListImg))
        {
            // When the room config supplies a list image and the game id is not 18, that image
            // replaces the title background and the default title icon is hidden.
            HttpLoad.inst.LoadImage(IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.FleetListImg, _titleBg);
            _titleIcon.gameObject.SetActive(false); 
        }
        
        // Back and close both run the animated close; join, top and create go to their handlers,
        // and the two list item-update events either rebind one row or refetch the whole page.
        SetEvent((int)Enum_Type.UIROOM, (int)Enum_Event.ON_BACK, OnCloseButtonClick);
        SetEvent((int)Enum_Type.UIROOM, (int)Enum_Event.ON_CLOSE, OnCloseButtonClick);

        SetEvent((int)Enum_Type.UIROOM, (int)Enum_Event.ON_JOIN_ROOM, OnJoinTeamClick);
        SetEvent((int)Enum_Type.UIROOM, (int)Enum_Event.ON_TOP_TEAM, OnTopClick);
        SetEvent((int)Enum_Type.UIROOM, (int)Enum_Event.ON_QUAD_ROOM, OnCreateClick);
        
        SetEvent((int)Enum_Type.UIROOM_List, (int)Enum_Event.ON_ITEM_UPDATE, OnItemUpdate);
        SetEvent((int)Enum_Type.UIROOM_List_Top, (int)Enum_Event.ON_ITEM_UPDATE, OnReloadPage);

        // The panel starts one panel height below its resting place and slides to 0 over 0.5
        // seconds; animating stays true until the tween completes.
        _rootTrf.anchoredPosition = new Vector2(0, -_rootTrf.rect.height);
        animating = true;
        _showTweener = _rootTrf.DOAnchorPosY(0, 0.5f).OnComplete(() => {
            animating = false;
        });
    }

    /// <summary>
    /// An item update from the top list triggers a full refetch of team data.
    /// </summary>
    private void OnReloadPage(int arg1, object arg2)
    {
        ReloadPage();
    }

    /// <summary>
    /// b is an object array holding the row index and the row Transform. The bottom button shows
    /// only with more than 6 teams, a virtual position past 300 and the slide-in finished; for
    /// example 10 teams at 450 shows it, while 5 teams never do.
    /// </summary>
    private void OnItemUpdate(int a, object b)
    {
        _UIButton_Bottom.SetActive(curShowList.Count > 6 && _scrollingList.virtualPos > 300 && !animating);

        object[] objs = b as object[];
        int index = (int)objs[0];
        Transform itemTrf = (Transform)objs[1];
        // An index outside curShowList leaves from null.
        ChatRoomTeamData from = null;
        if (curShowList != null && index >= 0 && index < curShowList.Count)
        {
            from = curShowList[index];
        }

        // Records which team this pooled row now shows, replacing the entry from its previous use.
        if (m_teamObjDic.ContainsKey(itemTrf.gameObject))
        {
            m_teamObjDic[itemTrf.gameObject] = from.fid.ToString();
        }
        else
        {
            m_teamObjDic.Add(itemTrf.gameObject, from.fid.ToString());
        }

        if (IxsaRa.Singleton<TW_RoomMod>.Inst.isWKRoom())
        {
            SetWKTeamItem(itemTrf.gameObject, from, index);
        }
        else
        {
            SetTeamItem(itemTrf.gameObject, from, index);
        }
    }

    /// <summary>
    /// Rebuilds from the cached team data with reset false, so UpdatePage is used rather than
    /// ResetContentInViewList.
    /// </summary>
    private void OnUpdateTeamList(object b = null)
    {
        UpdateTeamList(false);
    }

    /// <summary>
    /// Redraws only the rows currently mapped to the given team's fid, comparing fids as strings,
    /// so rows not bound to that team are untouched. No index is passed, so the binders leave the
    /// button values set at the last full bind.
    /// </summary>
    private void OnUpdateTeamListOne(object b = null)
    {
        ChatRoomTeamData data = b as ChatRoomTeamData;
        foreach (var item in m_teamObjDic)
        {
            GameObject go = item.Key;
            if (item.Value == data.fid.ToString())
            {
                if (IxsaRa.Singleton<TW_RoomMod>.Inst.isWKRoom())
                {
                    SetWKTeamItem(go, data);
                }
                else
                {
                    SetTeamItem(go, data);
                }
            }
        }
    }

    /// <summary>
    /// Subscribes to the full-list and single-team update events, then fetches fresh data; OnHide
    /// removes the same two handlers.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        Debugger.Log($"[lin] DlgTeamList OnShow");
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_CHAT_UPDATE_TEAMLIST", OnUpdateTeamList);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_CHAT_UPDATE_TEAMLISTONE", OnUpdateTeamListOne);

        ReloadPage();
    }

    /// <summary>
    /// Clears the row mappings, kills any slide tween and parks the panel one height below view
    /// before the base hide, then unsubscribes the events added in OnShow.
    /// </summary>
    public override void OnHide(int Code)
    {
        ClearItems();
        if (_showTweener != null)
        {
            DOTween.Kill(_showTweener, true);
        }
        _rootTrf.anchoredPosition = new Vector2(0, -_rootTrf.rect.height);
        base.OnHide(Code);

        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_CHAT_UPDATE_TEAMLIST", OnUpdateTeamList);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_CHAT_UPDATE_TEAMLISTONE", OnUpdateTeamListOne);
    }

    /// <summary>
    /// Starts the slide-out close, then dispatches UI_OnShowLoveTreeWebView.
    /// </summary>
    private void OnCloseButtonClick(int a, object b)
    {
        DoTweenOutAndClose();
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_OnShowLoveTreeWebView");
    }

    /// <summary>
    /// The native back button closes the dialog only when this dialog is the TopUIName recorded
    /// from UINameStack.
    /// </summary>
    public override void NativeBackBtnEvent(object b)
    {
        if (TopUIName == mz_Name)
        {
            OnCloseButtonClick(0, null);
        }
    }

    /// <summary>
    /// Does nothing unless the dialog is open. Hides the background at once, replaces any running
    /// tween with an InCubic slide down by one panel height over _doTweenTime, and on completion
    /// closes the dialog, pops its name only if it is still on top, and sets TopUIName to the next
    /// name if one remains.
    /// </summary>
    private void DoTweenOutAndClose()
    {
        if (!m_OnOpen)
            return;
        if (bg!=null)
        {
            bg.SetActive(false);
        }
        if (_showTweener != null)
        {
            DOTween.Kill(_showTweener, true);
        }
        var customCurve = Ease.InCubic;
        _showTweener = _rootTrf.DOAnchorPosY(-_rootTrf.rect.height, _doTweenTime).
            SetEase(customCurve).OnComplete(() =>
            {
                Close();
                if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
                {
                    UINameStack.Pop();
                    if (UINameStack.Count > 0)
                    {
                        TopUIName = UINameStack.Peek();
                    }
                }
            });
    }

    /// <summary>
    /// Requests team creation and closes at once, without the slide-out or the name-stack pop that
    /// DoTweenOutAndClose performs.
    /// </summary>
    private void OnCreateClick(int a, object b)
    {
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("CreateTeam");
        Close();
    }

    /// <summary>
    /// Hides the bottom button and resets the scroll list with the current team count.
    /// </summary>
    private void OnTopClick(int a, object b)
    {
        _UIButton_Bottom.SetActive(false);
        _scrollingList.ResetContentInViewList(true, curShowList.Count, false, false);
    }

    void QuestionAnswer()
    {
        RALBETOR.OpenWebView("https://www.baidu.com/", "", 0);
    }
    /// <summary>
    /// b is the row index that the row binders stored in the join button's value.
    /// </summary>
    private void OnJoinTeamClick(int a, object b)
    {
        int index = Convert.ToInt32(b);
        // WK rooms ignore an index past the end of the list. The team's desk type is written to
        // the game parameters before joining; rooms with Live 10 join through MeteRoomByTeam with
        // the user's uid and the team player uid from DlgGroupRoom, and the others go through
        // GetWKCanJoin.
        if(IxsaRa.Singleton<TW_RoomMod>.Inst.isWKRoom())
        {
            if (index < curShowList.Count)
            {
                var data = curShowList[index];
                curRoomID = data.fid.ToString();
                AppConst._gameParamInfo["deskType"] = data.deskType;
                if (IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Live == 10) // 爱情树
                {
                    IxsaRa.Singleton<TW_RoomMod>.Inst.MeteRoomByTeam(data.fid.ToString(), Selrevio.Const.Store.userData.uid, DlgGroupRoom._ins.GetTeamPlayerUid());
                    return;
                }
                IxsaRa.Singleton<TW_RoomMod>.Inst.GetWKCanJoin(data.fid.ToString());// 阵容狼人杀
            }
            return;
        }
        // Other rooms treat a stale index, negative or past the end, as a reason to refetch team
        // data instead of joining.
        int listType = IxsaRa.Singleton<TW_RoomMod>.Inst.GetRoomPListType();
        //检测房间
        if (index < 0 || index >= curShowList.Count)
        {
            IxsaRa.Singleton<TW_RoomMod>.Inst.GetTeamDataByHttpRequeset();
            return;
        }

        var _teamdata = curShowList[index];
        // TryJoinTeam receives the list type, the enter-room type and a callback that slides the
        // dialog out.
        IxsaRa.Singleton<TW_RoomMod>.Inst.TryJoinTeam(_teamdata, listType, () => { DoTweenOutAndClose(); }, IxsaRa.Singleton<TW_RoomMod>.Inst.enterRoomType);

    }
    /// <summary>
    /// 刷新列表
    /// </summary>
    private void ReloadPage()
    {
        // Shows the list's loading state, then requests team data; the callback rebuilds the list
        // with reset true.
        _scrollingList.UpdateLoadingState(true);
        IxsaRa.Singleton<TW_RoomMod>.Inst.GetTeamDataByHttpRequesetAsync(async () =>
        {
            UpdateTeamList(true);
        });
    }

    /// <summary>
    /// CreateTeamDic runs first, so the InTeamDic checks that SetTeamItem makes while binding rows
    /// use the data it builds. WK rooms drop teams whose deskType is style1, and other rooms drop
    /// teams with a null fid. With reset true the list is rebuilt through ResetContentInViewList,
    /// otherwise through UpdatePage; both receive the filtered count.
    /// </summary>
    public async void UpdateTeamList(bool reset)
    {
        IxsaRa.Singleton<TW_RoomMod>.Inst.CreateTeamDic();

        curShowList.Clear();
        if (IxsaRa.Singleton<TW_RoomMod>.Inst.isWKRoom())
        {
            int teamCnt = IxsaRa.Singleton<TW_RoomMod>.Inst.m_TeamInfoList.Count;
            for (int i = 0; i < teamCnt; i++)
            {
                // v1 先临时隐藏迷你版
                if (IxsaRa.Singleton<TW_RoomMod>.Inst.m_TeamInfoList[i].deskType == "style1")
                    continue;
                else
                {
                    curShowList.Add(IxsaRa.Singleton<TW_RoomMod>.Inst.m_TeamInfoList[i]);
                }
            }
        }
        else
        {
            int teamCnt = IxsaRa.Singleton<TW_RoomMod>.Inst.m_TeamInfoList.Count;
            for (int i = 0; i < teamCnt; i++)
            {
                if (IxsaRa.Singleton<TW_RoomMod>.Inst.m_TeamInfoList[i].fid != null)
                {
                    curShowList.Add(IxsaRa.Singleton<TW_RoomMod>.Inst.m_TeamInfoList[i]);
                }
            }
        }

        if (reset)
            _scrollingList.ResetContentInViewList(true, curShowList.Count, false, false);
        else
            _scrollingList.UpdatePage(true, curShowList.Count, false, false);
    }


    /// <summary>
    /// Splits level into groups of five: the remainder, 0 to 4, turns on that many of the first
    /// four markers, and any full group turns on object 4. Level 13 gives lv 2 and xinCount 3, so
    /// markers 0 to 2 and object 4 show; level 5 shows no markers but does show object 4.
    /// </summary>
    public void SetRoomLevel(GameObject itemObj, int level)
    {
        GameObject[] relatedGameObject = itemObj.GetComponent<UIItem>().relatedGameObject;
        int lv = level / 5;
        int xinCount = level % 5;
        for (int i = 0; i < 4; i++)
        {
            relatedGameObject[i].SetActive(xinCount > i);
        }
        relatedGameObject[4].SetActive(lv > 0);
    }

    /// <summary>
    /// Binds a WK room row. Desk types quick_join, hour_match and style1 get the match layout with
    /// an area number and a timer; any other desk type gets the seat count, room level, background
    /// image and coin banner. index defaults to -1 for single-team redraws, which leaves the button
    /// values unchanged.
    /// </summary>
    private void SetWKTeamItem(GameObject itemObj, ChatRoomTeamData teamData, int index = -1)
    {
        int listType = IxsaRa.Singleton<TW_RoomMod>.Inst.GetRoomPListType();
        bool enterGameIng = IxsaRa.Singleton<TW_RoomMod>.Inst.IsGameRoom(IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Cid);//是否是约战房间
        bool isEntertaining = (teamData.game_type == GameType.PLAY) && listType != 2;//是否是娱乐游戏
        bool isGaming = teamData.state == 1;//队伍是否全部加入
        UIItem uIItem = itemObj.GetComponent<UIItem>();
        var avatar = uIItem.relatedGameObject[0].GetComponent<UIImage>();
        var nickTxt = uIItem.relatedGameObject[1].GetComponent<UIText>();
        var tagImg = uIItem.relatedGameObject[2].transform;
        var roomName = uIItem.relatedGameObject[3].GetComponent<UITextMeshPro>();//文字房名
        var areaNum = uIItem.relatedGameObject[4].GetComponent<UIText>();//区服号
        var levelerBg = uIItem.relatedGameObject[12].GetComponent<UIImage>();//段位图片
        var zuorenPic = uIItem.relatedGameObject[13].GetComponent<UIImage>();//坐人图片
        var levelerTxt = uIItem.relatedGameObject[14].GetComponent<UIText>();//房间数
        var vipBg = uIItem.relatedGameObject[15].GetComponent<UIImage>();//vip
        var picRoomName = uIItem.relatedGameObject[16].GetComponent<UITextMeshPro>();//图片房名
        var bottomText = uIItem.relatedGameObject[7].GetComponent<UIText>();//底部文字
        var roomTypeDes = uIItem.relatedGameObject[17].GetComponent<UIText>();//房间描述
        var normalBg = uIItem.relatedGameObject[18];//标准背景
        var roomLevel = uIItem.relatedGameObject[19];//房间等级
        var levelBg = uIItem.relatedGameObject[20].GetComponent<UIImage>();//级别底框
        var roomlevel_info = uIItem.relatedGameObject[21];//级别信息
        var matchBg = uIItem.relatedGameObject[8].GetComponent<UIImage>();
        var needCoinsBg = uIItem.relatedGameObject[22];//匡啷作响底图
        var needCoinsTxt = uIItem.relatedGameObject[23].GetComponent<UIText>();//匡啷作响文本
        var match_time = uIItem.relatedGameObject[25].GetComponent<UIText>();
        var time_desc = uIItem.relatedGameObject[24].GetComponent<UIText>();
        //准备数据
        HttpLoad.inst.LoadGif(teamData.pic, avatar);
        tagImg.gameObject.SetActive(false);
        roomTypeDes.SetText(teamData.roomTypeDesc);
        roomName.gameObject.SetActive(true);
        roomName.text = teamData.roomDesc;
        picRoomName.gameObject.SetActive(false);
        // 临时隐藏 标签入口
        vipBg.gameObject.SetActive(false);
        // Seat layout shows num over total, for example 3/8.
        if (teamData.deskType != "quick_join" && teamData.deskType != "hour_match" && teamData.deskType != "style1")
        {
            areaNum.gameObject.SetActive(false);
            levelerBg.gameObject.SetActive(false);
            zuorenPic.gameObject.SetActive(true);
            levelerTxt.gameObject.SetActive(true);
            levelerTxt.SetText($"{teamData.num}/{teamData.total.ToString()}");
            matchBg.gameObject.SetActive(false);
            time_desc.gameObject.SetActive(false);
            match_time.gameObject.SetActive(false);
            // A configured list background is loaded into the level frame image; without one the
            // frame is hidden.
            if (!string.IsNullOrEmpty(teamData.roomListBgUrl))
            {
                levelBg.gameObject.SetActive(true);
                HttpLoad.inst.LoadImage(teamData.roomListBgUrl, levelBg.GetComponent<UIImage>());
            }
            else
            {
                levelBg.gameObject.SetActive(false);
            }
            RoomLevelInfo roomInfo = null;
            int level = 0;
            int starLevel = 0;
            // roomLevelInfo is turned into text and parsed as RoomLevelInfo; missing info or a
            // level of 0 shows the normal background instead of the level frame.
            if (teamData.roomLevelInfo!=null && !string.IsNullOrEmpty(teamData.roomLevelInfo.ToString()))
            {
                roomInfo = JsonConvert.DeserializeObject<RoomLevelInfo>(teamData.roomLevelInfo.ToString());
                level = Convert.ToInt32(roomInfo.roomLevel);
                starLevel = Convert.ToInt32(roomInfo.tempStarLevel);
            } 
            if (roomInfo != null && level > 0)
            {
                roomLevel.SetActive(true);
                normalBg.SetActive(false);
                roomLevel.GetComponent<UIImage>().SetSprite("wolf_fleet_quickLevelBG");
                roomlevel_info.SetActive(true);
                WolfKillRoomLevelHelper.SetRoomLevel(roomlevel_info, level, starLevel);
            }
            else
            {
                roomLevel.SetActive(false);
                normalBg.SetActive(true);
                roomlevel_info.SetActive(false);
            }

            // A reward above 0 takes precedence over a coins room. Either one hides the room name
            // and shows the coin banner, which is laid out again horizontally so its width follows
            // the new text.
            if (teamData.roomRewardCosts > 0)
            {
                needCoinsBg.SetActive(true);
                roomName.gameObject.SetActive(false);
                needCoinsTxt.SetText("奖金 "+teamData.roomRewardCostsStr);
                if (needCoinsBg.GetComponent<ContentSizeFitter>() != null)
                {
                    needCoinsBg.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
                }
            }
            else if(teamData.coinsRoom == 1)
            {
                needCoinsBg.SetActive(true);
                roomName.gameObject.SetActive(false);
                needCoinsTxt.SetText(teamData.needCoinsStr);
                if (needCoinsBg.GetComponent<ContentSizeFitter>() != null)
                {
                    needCoinsBg.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
                }
            }
            else
            {
                needCoinsBg.SetActive(false);
                roomName.gameObject.SetActive(true);
            }
        }
        else
        {
            // Match layout: hour_match gets the hour sprite with a subtitle and timer, while
            // quick_join gets the quick-match sprite with neither.
            matchBg.gameObject.SetActive(false);
            needCoinsBg.SetActive(false);
            roomlevel_info.SetActive(false);
            areaNum.gameObject.SetActive(true);
            levelerBg.gameObject.SetActive(true);
            zuorenPic.gameObject.SetActive(false);
            levelerTxt.gameObject.SetActive(false);
            areaNum.SetText(teamData.areaNum ?? "");
            roomLevel.SetActive(true);
            normalBg.SetActive(false);
            roomLevel.GetComponent<UIImage>().SetSprite(teamData.deskType != "quick_join" ? "wk_hour_match" : "wolf_fleet_quickMatchBG");
            time_desc.gameObject.SetActive(teamData.deskType != "quick_join");
            time_desc.SetText("(" + teamData.subTitle + ")");
            // The timer runs only when both the start and end times are positive.
            if (teamData.deskType != "quick_join" && teamData.startTime > 0 && teamData.endTime > 0)
            {
                SetTime(match_time, teamData.startTime, teamData.endTime);
            }
            else
            {
                match_time.gameObject.SetActive(false);
            }
        }
        UIButton join_btn = uIItem.relatedGameObject[5].GetComponent<UIButton>();
        UIButton noNewJoin_btn = uIItem.relatedGameObject[11].GetComponent<UIButton>();
        // Button values are set only for a real row index, so single-team redraws keep the stored
        // index.
        if (index >= 0)
        {
            join_btn.value = index;
            noNewJoin_btn.value = index;
        }

        UIText state_Txt = uIItem.relatedGameObject[6].GetComponent<UIText>();
        UIImage sex_Img = uIItem.relatedGameObject[9].GetComponent<UIImage>();
        GameObject gaming_icon = uIItem.relatedGameObject[10];
        // Index 11 serves as both the no-new-join button and the joined icon.
        GameObject joined_icon = uIItem.relatedGameObject[11];

        // The join button hides only when the team is full (state 1) in an entertainment game
        // outside list type 2, and the joined icon takes its place.
        bool JoinBtnActive = !(isGaming && isEntertaining);
        join_btn.gameObject.SetActive(JoinBtnActive);
        // The owner icon shows only on teams the current user created.
        sex_Img.gameObject.SetActive((teamData.createUserId == Selrevio.Const.Store.userData.uid));
        if (teamData.createUserId == Selrevio.Const.Store.userData.uid)
        {
            sex_Img.SetSprite("icon_teamlist_my");
        }
        gaming_icon.SetActive(false);
        joined_icon.SetActive(!JoinBtnActive);
        state_Txt.SetText("加入");
        nickTxt.SetText(teamData.desc);
        bottomText.SetText((isEntertaining) ? teamData.tag : teamData.area);//area头像上的区服字段，tag房间名下方说明区域
    }
    //设置时间显示效果
    private void SetTime(UIText text, long start, long end)
    {
        // Current Unix time in whole seconds, compared with start and end in the same unit. Before
        // start, the text counts down to start and calls SetTime again when done, which switches
        // to the remaining-time countdown; before end, it counts down and hides at zero; after
        // end, it is blanked. With now 1000, start 1060 and end 1660 it shows 01:00 until start,
        // then 10:00 remaining.
        DateTime now = DateTime.UtcNow;
        TimeSpan timeSpan = now.Subtract(new DateTime(1970, 1, 1));
        long timeSecond = (long)timeSpan.TotalMilliseconds / 1000;

        if (timeSecond < start)
        {
            text.gameObject.SetActive(true);
            long startGapTime = start - timeSecond;
            string time = GetTime(startGapTime);
            text.SetText("即将开始:" + time);
            text.GetComponent<UITimeSecondCountDown>().SetTimer(startGapTime,
                "即将开始:", () =>
                {
                    SetTime(text, start, end);
                });
        }
        else if (timeSecond < end)
        {
            text.gameObject.SetActive(true);
            long startGapTime = end - timeSecond;
            string time = GetTime(startGapTime);
            text.SetText("剩余时间:" + time);
            text.GetComponent<UITimeSecondCountDown>().SetTimer(startGapTime,
                "剩余时间:", () =>
                {
                    text.gameObject.SetActive(false);
                });
        }
        else
        {
            text.text = "";
            text.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Formats seconds as minutes:seconds, zero-padding each part below 10; 125 gives 02:05, and
    /// 6000 gives 100:00 because minutes are not capped.
    /// </summary>
    private string GetTime(long time)
    {
        string minute = "";
        string sec = "";
        long m = time / 60;
        if (m < (long)10)
        {
            minute = string.Format("0{0}", m);
        }
        else
        {
            minute = m.ToString();
        }
        long s = time  % 60;
        if (s < (long)10)
        {
            sec = string.Format("0{0}", s);
        }
        else
        {
            sec = s.ToString();
        }
        return minute + ":" + sec;
    }

    /// <summary>
    /// Binds a non-WK row. A non-empty nickname selects the highlighted layout with seat count, VIP
    /// frame, picture name and area label; otherwise the plain layout shows the room description
    /// and puts num in the area field. Label precedence is mode, then VIP, then a full team in a
    /// game room.
    /// </summary>
    private void SetTeamItem(GameObject itemObj, ChatRoomTeamData teamData, int index = -1)
    {
        bool isWKRoom = IxsaRa.Singleton<TW_RoomMod>.Inst.isWKRoom();
        int listType = IxsaRa.Singleton<TW_RoomMod>.Inst.GetRoomPListType();                                                //目前只有狼人房中获取到，1代表派对房，2代表约局，3代表娱乐，4代表新手见面，其他房间为0
        bool enterGameIng = IxsaRa.Singleton<TW_RoomMod>.Inst.IsGameRoom(IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Cid);   //是否是约战房间
        bool isEntertaining = (teamData.game_type == GameType.PLAY) && listType != 2;                     //是否是娱乐游戏
        bool isGaming = teamData.state == 1;                                                                              //队伍是否全部加入
        UIItem uIItem = itemObj.GetComponent<UIItem>();
        var avatar = uIItem.relatedGameObject[0].GetComponent<UIImage>();
        var nickTxt = uIItem.relatedGameObject[1].GetComponent<UIText>();
        var tagImg = uIItem.relatedGameObject[2].transform;
        var roomName = uIItem.relatedGameObject[3].GetComponent<UITextMeshPro>();
        var areaNum = uIItem.relatedGameObject[4].GetComponent<UIText>();
        var levelerBg = uIItem.relatedGameObject[12].GetComponent<UIImage>();
        var zuorenPic = uIItem.relatedGameObject[13].GetComponent<UIImage>();
        var levelerTxt = uIItem.relatedGameObject[14].GetComponent<UIText>();

        var vipBg = uIItem.relatedGameObject[15].GetComponent<UIImage>();
        var picRoomName = uIItem.relatedGameObject[16].GetComponent<UITextMeshPro>();
        var roomTypeDes = uIItem.relatedGameObject[17].GetComponent<UIText>();        

        var bottomText = uIItem.relatedGameObject[7].GetComponent<UIText>();
        var guiwu = uIItem.relatedGameObject[18];
        var vip_bg = uIItem.relatedGameObject[19];

        HttpLoad.inst.LoadGif(teamData.avatar, avatar);

        /*------------------------------房间等级---------------------------------*/
        RoomLevelInfo roomLevelInfoJson = null;
        // When room level info parses and has an image URL, the VIP backdrop shows the sprite
        // loaded from it; otherwise the backdrop is hidden.
        if (teamData.roomLevelInfo != null && !string.IsNullOrEmpty(teamData.roomLevelInfo.ToString()))
        {
            roomLevelInfoJson = JsonConvert.DeserializeObject<RoomLevelInfo>(teamData.roomLevelInfo.ToString());
        }
        if (roomLevelInfoJson != null && !string.IsNullOrEmpty(roomLevelInfoJson.imageurl))
        {
            vip_bg.SetActive(true);
            HotUtils.LoadSprite(roomLevelInfoJson.imageurl, (Sprite sprite) => { vip_bg.GetComponent<UIImage>().sprite = sprite; });
        }
        else
            vip_bg.SetActive(false);
        /*------------------------------房间等级---------------------------------*/
        #region 娱乐局和派对房信息
        if (!string.IsNullOrEmpty(teamData.nickname))
        {
            levelerBg.gameObject.SetActive(false);
            areaNum.gameObject.SetActive(false);
            zuorenPic.gameObject.SetActive(true);
            levelerTxt.gameObject.SetActive(true);
            levelerTxt.SetText($"{teamData.num}/{teamData.total.ToString()}");
        }
        else
        {
            levelerBg.gameObject.SetActive(true);
            areaNum.gameObject.SetActive(true);
            zuorenPic.gameObject.SetActive(false);
            levelerTxt.gameObject.SetActive(false);
            areaNum.SetText($"{teamData.num}");
        }
        if (!string.IsNullOrEmpty(teamData.nickname))
        {
            roomName.gameObject.SetActive(false);
            vipBg.gameObject.SetActive(true);//显示vip背景框
            HttpLoad.inst.LoadGif(teamData.vipicon, vipBg);
            picRoomName.gameObject.SetActive(true);
            picRoomName.SetText(teamData.nickname);
            
            roomTypeDes.transform.parent.gameObject.SetActive(true);//高亮情况下，是否显示蔷薇标签

            roomTypeDes.SetText(teamData.area);
        }
        else
        {
            roomName.gameObject.SetActive(true);
            roomName.SetText(teamData.room_desc);
            vipBg.gameObject.SetActive(false);//隐藏vip背景框
            picRoomName.gameObject.SetActive(false);
            roomTypeDes.transform.parent.gameObject.SetActive(false);//隐藏蔷薇标签
        }
        
        #endregion

        /*------------------------------按钮---------------------------------*/
        UIButton btn = uIItem.relatedGameObject[5].GetComponent<UIButton>();
        // The optional NewJoinBtn child starts hidden and shows only when mode is above 0.
        UIButton newJoin_btn = btn.transform.Find("NewJoinBtn")?.GetComponent<UIButton>();
        Utils.SafeActive(newJoin_btn, false);
        var btnTxt = uIItem.relatedGameObject[6].GetComponent<UIText>();
        var sex_icon = uIItem.relatedGameObject[8].GetComponent<UIImage>();
        var label_icon = uIItem.relatedGameObject[9].GetComponent<UIImage>();
        GameObject gaming_icon = uIItem.relatedGameObject[10];
        GameObject joined_icon = uIItem.relatedGameObject[11];
        UIButton joinedBtn = uIItem.relatedGameObject[11].GetComponent<UIButton>();
        // A negative index, as passed by single-team redraws, logs an error and keeps the earlier
        // values.
        if (index >= 0)
        {
            btn.value = index;
            joinedBtn.value = index;
            if (newJoin_btn != null)
            {
                newJoin_btn.value = index;
            }
        }
        else
        {
            Debugger.LogError($"加入按钮设置Value出现问题： 新Value={index} 小于0，所以还保持原来的Value = {btn.value}");
        }

        var joinedTxt = joined_icon.GetComponentInChildren<UIText>();
        bool JoinBtnActive = !(isGaming && isEntertaining);
        btn.gameObject.SetActive(JoinBtnActive);

        /***********N麦显示红色N***********/
        bool labelActive = false;
        // A positive mode hides the counters and VIP frame set above and shows the new-join button
        // with the welcome label.
        if (teamData.mode > 0)
        {
            levelerBg.gameObject.SetActive(false);
            areaNum.gameObject.SetActive(false);
            zuorenPic.gameObject.SetActive(false);
            levelerTxt.gameObject.SetActive(false);
            vipBg.gameObject.SetActive(false);
            Utils.SafeActive(newJoin_btn, true);
            labelActive = true;
            label_icon.SetSprite("icon_teamlist_yingxin");
        }
        else if(teamData.vip == 1)
        {
            labelActive = true;
            label_icon.SetSprite("icon_teamlist_vip");
        }
		else if (isGaming) {
			// A full team gets the gaming or sing label only when the current room's Cid is a game
			// room.
			if (enterGameIng) {
                labelActive = true;
                label_icon.SetSprite(isEntertaining ? "icon_teamlist_gaming" : "icon_teamlist_sing");
			}

            
        }

		label_icon.gameObject.SetActive (labelActive);

        /***********N麦显示红色N***********/
        gaming_icon.SetActive(isGaming && enterGameIng);
        // When the join button is hidden, the joined icon reads 游戏中; the in-team check below can
        // override that text.
        joined_icon.SetActive(!JoinBtnActive);
        if (!JoinBtnActive)
        {
            joinedTxt.SetText("游戏中");
        }
        /*------------------------------按钮---------------------------------*/
        btnTxt.SetText("加入");
        nickTxt.SetText(teamData.desc);
        bottomText.SetText((isEntertaining) ? teamData.tag : teamData.area);//area头像上的区服字段，tag房间名下方说明区域
        #region 选喜欢性别
        // Only sex 1 sets the sprite; other values leave the sprite the row already had.
        if (teamData.sex == 1) sex_icon.SetSprite("icon_boy");
        #endregion

        ///***********已加入***********/
        //根据已经加入过的组别在加入房间
        if (!isGaming && IxsaRa.Singleton<TW_RoomMod>.Inst.InTeamDic(Convert.ToInt32(teamData.fid), Selrevio.Const.Store.userData.uid))
        {
            // For teams that are not full and that the user already belongs to, per InTeamDic on
            // the numeric fid and the user's uid, the join button is replaced with 已加入.
            btn.gameObject.SetActive(false);
            joined_icon.SetActive(true);
            joinedTxt.SetText("已加入");
        }
    }

    /// <summary>
    /// 清除item信息
    /// </summary>
    private void ClearItems()
    {
        // Forgets only the row-to-team mappings; rows and list data stay as they are.
        m_teamObjDic.Clear();
    }
}
