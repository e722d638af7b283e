/*
 * Runs a two-page room activity dialog and a popup that shows the rewards for one rank band. One
 * page lists daily tasks whose rewards the room owner can claim. The other ranks rooms by activity
 * and pins the player's own room at the bottom. The main dialog reads data cached on
 * DeluxeRoomMod; when that cache is empty it shows a loading state, requests the data, and fills
 * the page when the refresh events registered in OnShow fire. OnHide removes those listeners and
 * clears both caches, so the next showing fetches fresh data. The popup is given a type index and
 * a rank through Open, then picks the data source and the matching reward band in OnShow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameCode;
using GameCode.Scripts.Manager;
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using WolfKill;
using Button = UnityEngine.UI.Button;
using Random = UnityEngine.Random;
using UnityEngine.Networking;

public class DlgRoomActivity : DlgBase
{
    /// <summary>
    /// Shared instance that other dialogs use to open this one.
    /// </summary>
    public static DlgRoomActivity _ins = new DlgRoomActivity();

    private GameObject _toggleContent;
    private PageMgr _pageView;
    private GameObject _roomHostRewardPage;
    private GameObject _roomActivityRankPage;

    private List<ActivityDailyTask> _activityDailyTasks;

    private List<RankList> _rankLists;

    private UIText _bottomDesc;
    private GameObject _bottomBtn;
    private GameObject _redDot;
    private GameObject _rankRedDot;

    /// <summary>
    /// Reads through to the module on every access; it is null until rank data is cached, and
    /// OnHide sets it back to null.
    /// </summary>
    private PermanentOwnerHomeData homeData => DeluxeRoomMod.Inst.PermanentOwnerHomeData;
    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgRoomActivity", closeF, trs);
    }

    public override void OnInit(GameObject go)
    {
        base.OnInit(go);
        InitUIEvent();
        InitUIObjs();
    }

    /// <summary>
    /// Slots 0 to 7 of the prefab's relatedGameObject array are bound by position, so this order
    /// must match the prefab.
    /// </summary>
    void InitUIObjs()
    {
        var relatedGo = m_Dlg.relatedGameObject;
        _pageView = relatedGo[0].GetComponent<PageMgr>();
        _toggleContent = relatedGo[1];
        _roomHostRewardPage = relatedGo[2];
        _roomActivityRankPage = relatedGo[3];
        _redDot = relatedGo[4];
        _rankRedDot = relatedGo[5];
        _bottomDesc = relatedGo[6].GetComponent<UIText>();
        _bottomBtn = relatedGo[7];
    }

    void InitUIEvent()
    {
        //头部返回
        SetEvent(10, 10, OnGoBackClick);
        //领取按钮点击事件
        SetEvent(10, 20, OnGetRewardClick);
        //修改按钮点击事件
        SetEvent(10, 30, OnChangeRewardClick);

        // Handlers are keyed by a pair of numbers. The ids 1100 and 1200 match the controlID that
        // FillDailyTaskPage and FillRankPage give their scrolling lists, so each list's rows reach
        // their own handlers.
        SetEvent(22, 100, OnTypeToggleClick);
        SetEvent(160, 101, OnPageChange);
        SetEvent(180, 1100, OnItemChange);
        SetEvent(181, 1100, OnPageUpdate);
        SetEvent(183, 1100, OnPageUpdate);
        SetEvent(180, 1200, OnRankItemChange);
        SetEvent(181, 1200, OnRankPageUpdate);
        SetEvent(183, 1200, OnRankPageUpdate);
        SetEvent(10, 600, OnBoxReceiveBtnClick);
        SetEvent(10, 700, OnSelfReceiveBtnClick);
        SetEvent(10, 800, OnRankItemBtnClick);
        SetEvent(10, 900, OnSelfRoomBtnClick);
    }

    public override void OnShow()
    {
        base.OnShow();
        InitEventListener();
        // Returns to the first page, the daily task page, on every showing.
        _pageView.Page2Index(0);
        if (RoomMod.Inst.SCPermanentRoomScore != null)
        {
            _redDot.SetActive(RoomMod.Inst.SCPermanentRoomScore.RedDot);
        }
        
        // When no rank data is cached, the rank red dot is not set here and is left to
        // FillRankPage once the data is filled.
        if (homeData == null)
        {
            DeluxeRoomMod.Inst.GetPermanentOwnerHomeData();
        }
        else
        {
            _rankRedDot.SetActive(homeData.redDot);
        }
    }

    /// <summary>
    /// Registered on every showing and removed in OnHide with the same method groups; the two sets
    /// must stay paired or a handler would run twice or after the dialog hides.
    /// </summary>
    private void InitEventListener()
    {
        LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshDailyTaskRewards", RefreshDailyTaskRewards);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshRoomActivityRank", RefreshHomeActivityRank);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshRoomActivity", RefreshRoomActivity);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("OpenDeluxuRoomInfo", OpenDeluxuRoomInfo);
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshDailyTaskRewards", RefreshDailyTaskRewards);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshRoomActivityRank", RefreshHomeActivityRank);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshRoomActivity", RefreshRoomActivity);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("OpenDeluxuRoomInfo", OpenDeluxuRoomInfo);
        // _activityDailyTasks and _rankLists point to the module's own lists (assigned in the Fill
        // methods), so Clear empties those lists too before the module references are set to null.
        _activityDailyTasks?.Clear();
        DeluxeRoomMod.Inst.DailyTaskRewardsData = null;
        _rankLists?.Clear();
        DeluxeRoomMod.Inst.PermanentOwnerHomeData = null;
    }

    private void RefreshRoomActivity(object b = null)
    {
        // The payload is expected to be an SCPermanentRoomScore; a null payload is ignored.
        if (b == null)
        {
            return;
        }

        SCPermanentRoomScore info = (SCPermanentRoomScore)b;
        _redDot.SetActive(info.RedDot);
    }

    private void OpenDeluxuRoomInfo(object b = null)
    {
        if (b == null)
        {
            return;
        }

        // The room info dialog takes an object array whose first element is a false flag, followed
        // by the received payload.
        object[] param = { false, b };
        DlgWKDeluxeRoomInfo._ins.Open(null, null, param);
        
    }

    private void OnGoBackClick(int id, object data)
    {
        Close();
    }

    //普通任务领取点击
    void OnGetRewardClick(int id, object data)
    {
        // data is the row index, used to index the same module list the rows were built from. Only
        // the owner sends a claim request; anyone else gets a message box instead.
        if (data == null) return;
        var idx = Convert.ToInt32(data);
        var task = DeluxeRoomMod.Inst.DailyTaskRewardsData.activityDailyTasks[idx];
        if (DeluxeRoomMod.Inst.DailyTaskRewardsData.owner)
        {
            DeluxeRoomMod.Inst.TakeTaskRewards(task.taskId);
        }
        else
        {
            DlgWkMessage._ins.Open(null, null, "您不是桌长，不能领取");
        }
    }
    
    //修改奖励图片按钮点击事件
    void OnChangeRewardClick(int id, object data)
    {
        DlgChangeReward._ins.Open(null, null, null);
    }

    void OnBoxReceiveBtnClick(int id, object data)
    {
        // data is a room id, and the row is found by matching roomId.
        int roomId = Convert.ToInt32(data);
        var rank = homeData.rankList.Find(item => item.roomId == roomId );
        
        // Only the player's own row, viewed by an owner, can lead to a claim request. Every other
        // row opens the reward detail for that row's rank.
        if (rank.ownerId == homeData.selfRank.ownerId)
        {
            if (DeluxeRoomMod.Inst.DailyTaskRewardsData.owner)
            {
                // claimed is nullable, and null counts as not yet claimed.
                bool claimed = false;
                if (homeData.claimed != null)
                {
                    claimed = (bool)homeData.claimed;
                }
                if (claimed)
                {
                    // Type 1 tells the detail popup to read its rank description and reward bands
                    // from PermanentOwnerHomeData.
                    object[] objs = { 1, rank.rank };
                    DlgRoomActivityRankRewardDetail._ins.Open(null, null, objs);
                }
                else
                {
                    // Status 0 with the red dot set sends a claim and returns. Status 0 without it
                    // shows a toast naming homeData.limit. Status 1 shows the detail. Any other
                    // status does nothing.
                    switch (homeData.status)
                    {
                        case 0:
                            if (homeData.redDot)
                            {
                                DeluxeRoomMod.Inst.TakeRankRewards();
                                return;
                            }

                            CommonUIUtils.ShowToast($"您的活跃值不足{homeData.limit}，无法领取奖励");
                            break;
                        case 1:
                            object[] objs = { 1, rank.rank };
                            DlgRoomActivityRankRewardDetail._ins.Open(null, null, objs);
                            break;
                    }
                }
            }
            else
            {
                object[] objs = { 1, rank.rank };
                DlgRoomActivityRankRewardDetail._ins.Open(null, null, objs);
            }
        }
        else
        {
            object[] objs = { 1, rank.rank };
            DlgRoomActivityRankRewardDetail._ins.Open(null, null, objs);
        }
    }
    
    void OnRankItemBtnClick(int id, object data)
    {
        // Sends a room info request for the clicked row's room id; this handler opens nothing
        // directly.
        var roomId = Convert.ToInt32(data);
        Debugger.Log("OnRankItemBtnClick:" + roomId);
        RoomMod.Inst.RequestGetDeluxeRoomInfo(roomId);
    }
    
    void OnSelfRoomBtnClick(int id, object data)
    {
        // Same request as a rank row click, but for the room pinned in the bottom bar.
        RoomMod.Inst.RequestGetDeluxeRoomInfo(homeData.selfRank.roomId);
    }

    void OnSelfReceiveBtnClick(int id, object data)
    {
        // Uses the same decision as the own-row branch of OnBoxReceiveBtnClick, driven by the
        // pinned selfRank instead of a looked-up row.
        SelfRank rank = homeData.selfRank;
        if (rank.ownerId == homeData.selfRank.ownerId && DeluxeRoomMod.Inst.DailyTaskRewardsData.owner)
        {
            bool claimed = false;
            if (homeData.claimed != null)
            {
                claimed = (bool)homeData.claimed;
            }
            if (claimed)
            {
                object[] objs = { 1, rank.rank };
                DlgRoomActivityRankRewardDetail._ins.Open(null, null, objs);
            }
            else
            {
                switch (homeData.status)
                {
                    case 0:
                        if (homeData.redDot)
                        {
                            DeluxeRoomMod.Inst.TakeRankRewards();
                            return;
                        }

                        CommonUIUtils.ShowToast($"您的活跃值不足{homeData.limit}，无法领取奖励");
                        break;
                    case 1:
                    {
                        object[] objs = { 1, rank.rank };
                        DlgRoomActivityRankRewardDetail._ins.Open(null, null, objs);
                        break;
                    }
                }
            }
        }
        else
        {
            object[] objs = { 1, rank.rank };
            DlgRoomActivityRankRewardDetail._ins.Open(null, null, objs);
        }
    }

    void OnTypeToggleClick(int id, object data)
    {
        // data is the toggle index, which doubles as the page index.
        var idx = Convert.ToInt32(data);
        Debugger.Log("OnTypeToggleClick:" + idx);
        _pageView.Page2Index(idx);
    }

    void OnPageChange(int id, object data)
    {
        if (data == null) return;
        // The page component passes an object array with the new page index in slot 0.
        var idx = (int)((object[])data)[0];
        var type = (RoomActivityRewardPageType)idx;
        // Toggle children are found by the page index, so the toggles must be ordered the same way
        // as the pages.
        _toggleContent.transform.GetChild(idx).Find("UIToggle").GetComponent<UIToggle>().isOn = true;
        
            // Each page is filled at once from cached data. Without cached data, its list shows a
            // loading state and a fetch is sent; filling then waits for the matching refresh
            // event.
            switch (type)
            {
                case RoomActivityRewardPageType.RoomHostRewardPage:
                    if (DeluxeRoomMod.Inst.DailyTaskRewardsData != null)
                    {
                        FillDailyTaskPage();
                    }
                    else
                    {
                        _roomHostRewardPage.GetComponent<UIItem>()
                            .relatedGameObject[0].GetComponent<UIUpdateableScrollingList>().UpdateLoadingState(true);
                        DeluxeRoomMod.Inst.GetDailyTaskRewards(-1);
                    }

                    break;
                case RoomActivityRewardPageType.RoomActivityRankPage:
                    if (homeData != null)
                    {
                        FillRankPage();
                    }
                    else
                    {
                        _roomActivityRankPage.GetComponent<UIItem>()
                            .relatedGameObject[0].GetComponent<UIUpdateableScrollingList>().UpdateLoadingState(true);
                        DeluxeRoomMod.Inst.GetPermanentOwnerHomeData();
                    }

                    break;
            }
    }

    private void OnItemChange(int _, object go)
    {
        // The scrolling list passes the row index and the row's transform in an object array.
        var param = (object[])go;
        var idx = (int)param[0];
        var tfm = (Transform)param[1];
        ActivityDailyTask task = null;
        // An index outside the task list hides the row instead of throwing. For example, if the
        // list still lays out 5 rows after a refresh that returned 3 tasks, rows 3 and 4 are
        // hidden.
        if (_activityDailyTasks != null && idx >= 0 && idx < _activityDailyTasks.Count)
        {
            task = _activityDailyTasks[idx];
        }

        if (task != null)
        {
            RoomActivityDailyTaskItem.SetItem(RoomActivityDailyTaskItem.Make(tfm), task, idx,
                DeluxeRoomMod.Inst.DailyTaskRewardsData.owner);
        }
        else
        {
            tfm.gameObject.SetActive(false);
        }
    }

    private void OnRankItemChange(int _, object go)
    {
        var param = (object[])go;
        var idx = (int)param[0];
        var tfm = (Transform)param[1];
        RankList rank = null;
        if (_rankLists != null && idx >= 0 && idx < _rankLists.Count)
        {
            rank = _rankLists[idx];
        }

        if (rank != null)
        {
            // The last argument marks a row as claimable only when homeData.redDot is set, the row
            // matches both the self rank and the self room id, and the player is the owner.
            RoomActivityRankItem.SetItem(RoomActivityRankItem.Make(tfm), rank, idx,homeData.redDot && (rank.rank == homeData.selfRank.rank &&  rank.roomId == homeData.selfRank.roomId && DeluxeRoomMod.Inst.DailyTaskRewardsData.owner));
        }
        else
        {
            tfm.gameObject.SetActive(false);
        }

       

    }
    /// <summary>
    /// Both update events for the task list refetch the whole data set; the page is redrawn by
    /// RefreshDailyTaskRewards.
    /// </summary>
    private void OnPageUpdate(int _, object __)
    {
        DeluxeRoomMod.Inst.GetDailyTaskRewards(-1);
    }

    private void OnRankPageUpdate(int _, object __)
    {
        // Update events for the rank list refetch the rank data; the page is redrawn by
        // RefreshHomeActivityRank.
        DeluxeRoomMod.Inst.GetPermanentOwnerHomeData();
    }

    private void RefreshDailyTaskRewards(object _ = null)
    {
        FillDailyTaskPage();
    }

    private void RefreshHomeActivityRank(object _ = null)
    {
        FillRankPage();
    }
    
    /// <summary>
    /// Requires DeluxeRoomMod.Inst.DailyTaskRewardsData to be non-null. It is called from
    /// OnPageChange only after that check, and otherwise from the refresh event.
    /// </summary>
    private void FillDailyTaskPage()
    {
        var scrollControllerPopView = _roomHostRewardPage.GetComponent<UIItem>()
            .relatedGameObject[0].GetComponent<UIUpdateableScrollingList>();
        // The controlID is set before the reset, so the rows it creates route to OnItemChange
        // through id 1100.
        scrollControllerPopView.controlID = 1100;
        var data = DeluxeRoomMod.Inst.DailyTaskRewardsData;
        _activityDailyTasks = data.activityDailyTasks;
        _bottomDesc.SetText(data.activityDesc);
        // The bottom button appears only when the player is both captain and owner.
        _bottomBtn.SetActive(data.captain && data.owner);
        // Resets the list to the task count; rows are then built lazily through OnItemChange.
        scrollControllerPopView.ResetContentInViewList(true, _activityDailyTasks.Count);
    }

    /// <summary>
    /// Requires homeData to be non-null; it rebuilds the description, the pinned self row and the
    /// list size.
    /// </summary>
    private void FillRankPage()
    {
        Debugger.Log("FillRankPage");
        var detailPage = _roomActivityRankPage.GetComponent<UIItem>();
        GameObject[] relatedGo = detailPage.relatedGameObject;
        var scrollControllerPopView = relatedGo[0].GetComponent<UIUpdateableScrollingList>();
        // Routes the rank list's row callbacks to the handlers registered under id 1200.
        scrollControllerPopView.controlID = 1200;
       
        _rankRedDot.SetActive(homeData.redDot);
        _rankLists = homeData.rankList;
        var status = homeData.status;
        
        var str = "";
        UIItem roomActivityRankItem;
        // Status 0 shows the description alone when nextTime is 0; otherwise it appends a
        // countdown to nextTime, given in milliseconds. Status 1 counts down to endTime. Any other
        // status leaves the text empty. For example, 1 day, 3 hours and 20 minutes remaining
        // appends 1, 3 and 20, each with its day, hour or minute unit.
        switch (status)
        {
            case 0:
                if (homeData.nextTime == 0)
                {
                    str = homeData.activityDesc;
                }
                else
                {
                    var timeSpan = TimeUtil.FormatTimeFuture(TimeUtil.FromTimeTagByMilliSecond(homeData.nextTime, true));
                    var days = timeSpan.Days;
                    var hours = timeSpan.Hours;
                    var miniutes = timeSpan.Minutes;
                    str = $"{homeData.activityDesc}{days}天{hours}小时{miniutes}分钟";
                }
                break;
            case 1:
                var timeSpanStart = TimeUtil.FormatTimeFuture(TimeUtil.FromTimeTagByMilliSecond(homeData.endTime, true));
                str = $"{homeData.activityDesc}{timeSpanStart.Days}天{timeSpanStart.Hours}小时{timeSpanStart.Minutes}分钟";
                break;
        }
       
        roomActivityRankItem = relatedGo[3].GetComponent<UIItem>();
        // Fills the pinned self row before the list is reset.
        ShowBottomZone(roomActivityRankItem);
        var descText = relatedGo[1].GetComponent<UIText>();
        descText.SetText(str);
        
        scrollControllerPopView.ResetContentInViewList(true, _rankLists.Count);
    }

    /// <summary>
    /// Fills the pinned row for the player's own room: avatar, scrolling name, rank text, a medal
    /// for ranks 1 to 3, score, and the reward box for the rank band.
    /// </summary>
    private void ShowBottomZone(UIItem roomActivityRankItem)
    {
        SelfRank self = homeData.selfRank;
        var selfRankItemRelatedGo = roomActivityRankItem.relatedGameObject;
        HttpLoad.inst.LoadGif(self.roomAvatar,
            selfRankItemRelatedGo[0].GetComponent<UIImage>());
        selfRankItemRelatedGo[7].GetComponent<UIWkCarouselText>().SetTextStr(self.roomName);
        selfRankItemRelatedGo[2].GetComponent<UIText>().SetText(self.rank);
        Debugger.Log("ShowBottomZone:" + self.rank);
        var rankIcon = selfRankItemRelatedGo[3].GetComponent<UIImage>();
        // selfRank.rank is a string, so the medal is chosen by exact text; any other text,
        // including non-numeric ranks, hides the medal.
        switch (self.rank)
        {
            case "1":
                rankIcon.gameObject.SetActive(true);
                rankIcon.SetSprite("room_activity_first_rank");
                break;
            case "2":
                rankIcon.gameObject.SetActive(true);
                rankIcon.SetSprite("room_activity_second_rank");
                break;
            case "3":
                rankIcon.gameObject.SetActive(true);
                rankIcon.SetSprite("room_activity_third_rank");
                break;
            default:
                rankIcon.gameObject.SetActive(false);
                break;
        }

        selfRankItemRelatedGo[4].GetComponent<UIText>().SetText(self.score.ToString());
         // For example, rank "7" with bands 1–3 and 4–10 matches the 4–10 band. That band's closed
         // box icon is loaded into slot 5, and slot 6 follows homeData.redDot.
         if (int.TryParse(self.rank, out var rank))
         {
             var rewardsList = homeData.rewardsList.FirstOrDefault(item => rank >= item.startRank && rank <= item.endRank);
                 if (rewardsList != null)
                 {
                     selfRankItemRelatedGo[5].SetActive(true);
                     HttpLoad.inst.LoadGif(rewardsList.closedMinBoxIcon,
                         selfRankItemRelatedGo[5].GetComponent<UIImage>());
                     selfRankItemRelatedGo[6].SetActive(homeData.redDot);
                     return;
                 }
         }
         // Reached when the rank does not parse or no band contains it; only the box slot is
         // hidden.
         selfRankItemRelatedGo[5].SetActive(false);
    }
}

public class DlgRoomActivityRankRewardDetail : DlgBase
{
    public static DlgRoomActivityRankRewardDetail _ins = new DlgRoomActivityRankRewardDetail();

    /// <summary>
    /// _rank and typeIdx are set in Open before the prefab loads and read in OnShow. If Open gets
    /// no array of at least two entries, the previous values stay.
    /// </summary>
    private int _rank;
    private int typeIdx;
    private UIText _title;
    private UIText _rankTips;
    private UIImage _rewardBox;
    private GameObject _lighting;
    private GameObject _rewardListContent;
    private GameObject _roomHostRewardItem;
    Spine.AnimationState.TrackEntryDelegate _skeletonGraphicCompleteCallback;
    public override void Open(Action closeF, Transform trs, object obj)
    {
        var param = (object[])obj;
        if (param != null && param.Length > 1)
        {
            typeIdx = Convert.ToInt32(param[0]);
            _rank = Convert.ToInt32(param[1]);
        }

        LoadPrefab("DlgRoomActivityRankRewardDetail", closeF, trs);
    }

    public override void OnInit(GameObject go)
    {
        var relatedGo = m_Dlg.relatedGameObject;
        _title = relatedGo[0].GetComponent<UIText>();
        _rewardListContent = relatedGo[1];
        _rankTips = relatedGo[2].GetComponent<UIText>();
        _rewardBox = relatedGo[3].GetComponent<UIImage>();
        _roomHostRewardItem = relatedGo[5];
        _lighting = relatedGo[6];
        // Both controls, 100 and 500, close the popup.
        SetEvent(10, 100, OnCancelBtnClick);
        SetEvent(10, 500, OnCancelBtnClick);
    }

    public override void OnShow()
    {
        base.OnShow();
        _title.SetText($"第{_rank}名奖励");
        string rankDesc = string.Empty;
        List<RewardsList> rewardsLists = new List<RewardsList>();
        // typeIdx picks the data source: 1 for the owner activity rank, 2 for star rise, 3 for
        // room power. Any other value leaves the description empty and the band list empty, so no
        // rewards are shown.
        switch (typeIdx)
        {
            case 1:
                var data = DeluxeRoomMod.Inst.PermanentOwnerHomeData;
                rankDesc = data.rankDesc;
                rewardsLists = data.rewardsList;
                break;
            case 2:
                var starRiseData = DeluxeRoomMod.Inst.starRiseRankData;
                rankDesc = starRiseData.rankDesc;    
                rewardsLists = starRiseData.rewardsList;
                break;
            case 3:
                var deluxeRankRoomPowerData = DeluxeRoomMod.Inst.RoomPowerData;
                rankDesc = deluxeRankRoomPowerData.rankDesc;    
                rewardsLists = deluxeRankRoomPowerData.rewardsList;
                break;
        }
        _rankTips.SetText(rankDesc);
        // Takes the first band whose inclusive range contains the rank; for example, rank 5
        // matches a 4–10 band. A null result makes SetBoxDetailInfo return before any row or
        // animation.
        var rewardItem = rewardsLists.FirstOrDefault(item => _rank >= item.startRank && _rank <= item.endRank);
        SetBoxDetailInfo(rewardItem);
    }

    private void SetBoxDetailInfo(RewardsList rewardItem)
    {
        if (rewardItem == null)
        {
            return;
        }
        HttpLoad.inst.LoadGif(rewardItem.closedMinBoxIcon, _rewardBox);
        // One row is cloned from the template under the content object for each reward in the
        // band.
        foreach (var rewardsData in rewardItem.rewards)
        {
             var go = UnityEngine.Object.Instantiate(_roomHostRewardItem, _rewardListContent.transform, false);
             var goItem = go.GetComponent<UIItem>();
            var btn = goItem.relatedGameObject[0].GetComponent<Button>();
            // Old listeners are cleared before the tip handler is bound. The lambda captures this
            // iteration's rewardsData, because a foreach variable is fresh on each pass.
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(() =>
            {
                ItemTipsInfo itemTipsInfo = new ItemTipsInfo
                {
                    itemId = rewardsData.id,
                    itemType = rewardsData.type,
                    iconPath = rewardsData.icon,
                    itemName = rewardsData.title,
                    propType = rewardsData.propType,
                    goodsType = rewardsData.goodTypeName,
                    itemNumber = rewardsData.num.ToString(),
                    itemDescription = rewardsData.goodDesc
                };
                DlgWKItemTips.Ins.Open(null, null, itemTipsInfo);
            });
            Debugger.Log("DlgRoomActivityRankRewardDetail:" + rewardsData.minIcon);
            // Icons ending in .svga play through the SvgaComponent in slot 3 and hide image slot
            // 1. Other icons load into slot 1 and are resized once loaded.
            if (rewardsData.minIcon.EndsWith(".svga"))
            {
                var icon = goItem.relatedGameObject[3].GetComponent<SvgaComponent>();
                icon.gameObject.SetActive(true);
                goItem.relatedGameObject[1].SetActive(false);
                icon.PlaySvga(rewardsData.minIcon);
            }
            else
            {
                HttpLoad.inst.LoadGif(rewardsData.minIcon, goItem.relatedGameObject[1].GetComponent<UIImage>(), () =>
                {
                    AdjustImageSize(goItem);
                });
            }
            goItem.relatedGameObject[2].GetComponent<UIText>().SetText(rewardsData.num.ToString());
        }
        
        
        // Plays "boom" once. On its completion the callback switches to a looping "idle" and
        // removes itself, so it runs only once; the delegate is kept in a field so that the same
        // instance can be removed.
        Spine.AnimationState spine = _lighting.GetComponent<Spine.Unity.SkeletonGraphic>().AnimationState;
        spine.SetAnimation(0, "boom", false);
        _skeletonGraphicCompleteCallback = (entry) =>
        {
            spine.SetAnimation(0, "idle", true);
            spine.Complete -= _skeletonGraphicCompleteCallback;
            _skeletonGraphicCompleteCallback = null;
        };
        spine.Complete += _skeletonGraphicCompleteCallback;
    }

    private void OnCancelBtnClick(int id, object data)
    {
        Close();
    }
    private System.Collections.IEnumerator LoadGif(UIItem goItem, string url)
    {
        UnityWebRequest request = UnityEngine.Networking.UnityWebRequest.Head(url);
        yield return request.SendWebRequest();
 
        if (request.result == UnityWebRequest.Result.Success)
        {
            if (request.url != url)
            {
                // 重定向发生
                Debug.Log("重定向后的 URL: " + request.url);
                HttpLoad.inst.LoadGif(request.url, goItem.relatedGameObject[1].GetComponent<UIImage>(), () =>
                {
                    AdjustImageSize(goItem);
                });
            }
            else
            {
                HttpLoad.inst.LoadGif(url, goItem.relatedGameObject[1].GetComponent<UIImage>(), () =>
                {
                    AdjustImageSize(goItem);
                });
                // 没有发生重定向
                Debug.Log("没有发生重定向的url:" + url);
            }
        }
        else
        {
            HttpLoad.inst.LoadGif(url, goItem.relatedGameObject[1].GetComponent<UIImage>(), () =>
            {
                AdjustImageSize(goItem);
            });
            Debugger.LogError("请求失败: " + request.error);
        }
    }
    
    /// <summary>
    /// Runs from the image load callback, which may arrive after the popup closes, so it does
    /// nothing while m_OnOpen is false.
    /// </summary>
    private void AdjustImageSize(UIItem goItem)
    {
        if (!m_OnOpen)
        {
            return;
        }
        var img = goItem.GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIImage>();
        var contentSizeFitter = goItem.GetComponent<UIItem>().relatedGameObject[1].GetComponent<ContentSizeFitter>();
        // 强制刷新布局
        LayoutRebuilder.ForceRebuildLayoutImmediate(img.rectTransform);

        // 重新刷新父级布局
        LayoutGroup[] parentLayouts = img.rectTransform.GetComponentsInChildren<LayoutGroup>();
        if (parentLayouts != null)
        {
            for (int i = 0; i < parentLayouts.Length; i++)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(img.rectTransform);
            }
        }

        Debugger.Log("SetPackItemDetailData===:" + img.rectTransform.sizeDelta);
        // The fitter is set unconstrained so it does not overwrite the size set below.
        contentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
        contentSizeFitter.verticalFit = ContentSizeFitter.FitMode.Unconstrained;
        var size = img.rectTransform.sizeDelta;
        // Scales the image to width 97 while keeping its aspect ratio; for example, a 200×100
        // image becomes 97×48.5.
        var heightFactor = size.y / size.x * 97f;
        size = new Vector2(97f, heightFactor);
        img.rectTransform.sizeDelta = size;
    }
}

/// <summary>
/// Plain data holder: a type, an index, a reward, a screen point and task detail, with no behaviour
/// of its own.
/// </summary>
public class RoomActivityRewardDescData
{
    public int Type;
    public int Index;
    public Reward Reward;
    public Vector2 ScreenPoint;
    public DailyTaskDetailData DailyTaskDetailData;
}
