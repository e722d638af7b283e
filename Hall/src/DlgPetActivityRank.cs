/*
 * A pet-activity ranking dialog with two pages: the full ranking and the player's own ranking.
 * Open keeps any preloaded ranking data and pushes the dialog name onto the shared UI name stack.
 * OnInit binds prefab children and routes control events to handlers. OnShow subscribes to refresh
 * events and moves the page view to index 0. Page changes fill pages from cached data or ask
 * TW_PetMod for the player's list, and refresh events replace the cache and refill. Scrolling
 * lists call back once per visible row with its index and transform.
 */
using System;
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;

public class DlgPetActivityRank : DlgBase
{
    /// <summary>
    /// Shared instance that callers open the dialog through, the same way this class opens
    /// DlgPetRankReward._ins.
    /// </summary>
    public static DlgPetActivityRank _ins = new();

    private Transform _toggleContent;

    private PageMgr _pageView;

    private GameObject _rankPage;
    private GameObject _myRankPage;

    /// <summary>
    /// Set by Open or PetRefreshRank. FillRankPage and OnBoxBtnClick read it without a null check,
    /// so it must hold data before the rank page is shown or a box is clicked.
    /// </summary>
    private GetPetRankList _getPetRankList;
    /// <summary>
    /// Stays null until the first UI_PetRefreshMyRank event; OnPageChange treats null as "not yet
    /// requested".
    /// </summary>
    private GetPetMyRankList _getPetMyRankList;

    private List<RankList> _rankLists;

    /// <summary>
    /// Placeholder rows on the my-rank page; this class only hides them, once that list has
    /// entries.
    /// </summary>
    private GameObject _preserveItem1;
    private GameObject _preserveItem2;
    private GameObject _preserveItem3;

    public override void Open(Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            // The as cast yields null for any other parameter type, which leaves the field unset.
            _getPetRankList = param as GetPetRankList;
        }

        LoadPrefab("DlgPetActivityRank", closeF, trs, "");
        // TopUIName follows the top of the stack; NativeBackBtnEvent compares against it to decide
        // whether this dialog owns the back press.
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void OnInit(GameObject go)
    {
        var obj = (UIMod)m_Dlg;
        var array = obj.relatedGameObject;
        // The indexes follow the order of relatedGameObject in the prefab, so reordering the
        // prefab's list breaks these bindings.
        _pageView = array[0].GetComponent<PageMgr>();
        _toggleContent = array[1].transform;
        _rankPage = array[2];
        _myRankPage = array[3];
        _preserveItem1 = array[4];
        _preserveItem2 = array[5];
        _preserveItem3 = array[6];

        // The second argument is a control id. 1100 and 1200 are the ids FillRankPage and
        // FillMyRankPage give their scrolling lists, so each list's 180 and 181 events reach the
        // matching handlers.
        SetEvent(10, 100, OnCloseBtnClick);
        SetEvent(160, 101, OnPageChange);
        SetEvent(22, 200, OnTypeToggleClick);
        SetEvent(10, 700, OnBoxBtnClick);
        SetEvent(180, 1100, OnRankItemChange);
        SetEvent(180, 1200, OnMyRankItemChange);
        SetEvent(181, 1100, OnRankPageUpdate);
        SetEvent(181, 1200, OnMyRankPageUpdate);
    }

    private void OnTypeToggleClick(int a, object b)
    {
        // The toggle's value is used directly as the page index, so toggle order must match the
        // page order.
        var val = Convert.ToInt32(b);
        Debugger.Log("OnTypeToggleClick:" + val);
        _pageView.Page2Index(val, true);
    }

    private void OnRankPageUpdate(int a, object b)
    {
        // Type 1 is the full ranking and type 2 the player's own list, matching OnPageChange,
        // which asks for 2 when my-rank data is missing.
        IxsaRa.Singleton<TW_PetMod>.Inst.PetGetRankList(1, false);
    }

    private void OnMyRankPageUpdate(int a, object b)
    {
        IxsaRa.Singleton<TW_PetMod>.Inst.PetGetRankList(2, false);
    }


    private void OnCloseBtnClick(int a, object b)
    {
        // The stack is popped only when this dialog's name is on top, so other dialogs' entries
        // stay. If the stack becomes empty, TopUIName keeps the old name.
        Close();
        if (DlgBase.UINameStack.Count > 0)
        {
            var name = DlgBase.UINameStack.Peek();
            if (name == mz_Name)
            {
                DlgBase.UINameStack.Pop();
                if (DlgBase.UINameStack.Count > 0)
                {
                    DlgBase.TopUIName = DlgBase.UINameStack.Peek();
                }
            }
        }
    }

    public override void NativeBackBtnEvent(object b)
    {
        if (DlgBase.TopUIName == this.mz_Name)
        {
            OnCloseBtnClick(0, null);
        }
    }

    private void OnBoxBtnClick(int a, object b)
    {
        // b is the cid that ShowRankBottomZone stores in the box button's value.
        if (b == null)
        {
            return;
        }

        var cid = Convert.ToInt32(b);
        // An unknown cid makes Find return null, and the click then does nothing.
        var rank = _getPetRankList.rankList.Find(P => P.cid == cid);
        Debugger.Log("OnBoxBtnClick:" + cid);
        if (rank != null)
        {
            // An unclaimed reward sends a claim request. A claimed one only opens the reward
            // preview with the same awards.
            if (!rank.received)
            {
                IxsaRa.Singleton<TW_PetMod>.Inst.PetGetChatroomRankAward(rank.awards);
            }
            else
            {
                DlgPetRankReward._ins.Open(null, null, rank.awards);
            }
        }
    }

    private void OnPageChange(int a, object b)
    {
        Debugger.Log("OnPageChange:" + b);
        // values[0] must be a boxed int; any other boxed type throws on the cast below.
        if (b is not object[] values)
        {
            return;
        }

        var pageIndex = (int)values[0];
        var pageType = (PetActivityRankPageType)pageIndex;
        (_toggleContent.GetChild(pageIndex).Find("UIToggle").GetComponent<UIToggle>()).isOn = true;
        switch (pageType)
        {
            case PetActivityRankPageType.RankPage:
                // Besides filling, the rank page requests my-rank data while it is still null, so
                // a later switch to MyRankPage can fill from the cache.
                FillRankPage();
                if (_getPetMyRankList == null)
                {
                    IxsaRa.Singleton<TW_PetMod>.Inst.PetGetRankList(2,true);
                }

                break;
            case PetActivityRankPageType.MyRankPage:
                if (_getPetMyRankList != null)
                {
                    FillMyRankPage();
                }
                else
                {
                    IxsaRa.Singleton<TW_PetMod>.Inst.PetGetRankList(2,true);
                }

                break;
        }
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        // Undoes the subscriptions made in OnShow, so refresh events stop refilling pages while
        // the dialog is hidden.
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_PetRefreshMyRank", PetRefreshMyRank);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_PetRefreshRank", PetRefreshRank);
    }

    public override void OnShow()
    {
        base.OnShow();
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshPetView", null);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_PetRefreshMyRank", PetRefreshMyRank);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_PetRefreshRank", PetRefreshRank);
        _pageView.Page2Index(0, true);
    }

    private void PetRefreshMyRank(object b)
    {
        if (b == null)
        {
            return;
        }

        _getPetMyRankList = b as GetPetMyRankList;
        FillMyRankPage();
    }

    private void PetRefreshRank(object b)
    {
        if (b == null)
        {
            return;
        }

        _getPetRankList = b as GetPetRankList;
        FillRankPage();
    }

    private void FillRankPage()
    {
        Debugger.Log("FillRankPage:");

        var array = _rankPage.GetComponent<UIItem>().relatedGameObject;

        var uilist = array[0].GetComponent<UIUpdateableScrollingList>();
        uilist.controlID = 1100;
        var lbTime = array[2].GetComponent<UIText>();

        // Days, hours and minutes come from TimeSpan and seconds are dropped. For example, 90061
        // seconds shows 1 day, 1 hour, 1 minute. On a rank day, a countdown of 0 or less switches
        // to the settling text.
        if (_getPetRankList.isRankDay)
        {
            if (_getPetRankList.countdown > 0)
            {
                var ts = TimeSpan.FromSeconds(_getPetRankList.countdown);
                var timeText = $"榜单结算倒计时:{ts.Days}天{ts.Hours}小时{ts.Minutes}分钟";
                lbTime.SetText(timeText);
            }
            else
            {
                string countdownText = "榜单结算中";
                lbTime.SetText(countdownText);
            }
        }
        else
        {
            Debugger.Log("");
            var ts = TimeSpan.FromSeconds(_getPetRankList.countdown);
            var timeText = $"榜单开启倒计时:{ts.Days}天{ts.Hours}小时{ts.Minutes}分钟";
            lbTime.SetText(timeText);
        }

        var myRoomObj = array[3];
        ShowRankBottomZone(myRoomObj);
        // The row count equals the list size; the list then calls OnRankItemChange for each
        // visible row.
        uilist.ResetContentInViewList(true, _getPetRankList.rankList.Count);
    }

    private void FillMyRankPage()
    {
        Debugger.Log("FillMyRankPage:");
        var array = _myRankPage.GetComponent<UIItem>().relatedGameObject;
        var uilist = array[0].GetComponent<UIUpdateableScrollingList>();
        uilist.controlID = 1200;

        // An empty list leaves the placeholder rows as they were.
        if (_getPetMyRankList.rankList.Count != 0)
        {
            _preserveItem1.SetActive(false);
            _preserveItem2.SetActive(false);
            _preserveItem3.SetActive(false);
        }

        var myRoomObj = array[1];

        ShowMyRankBottomZone(myRoomObj);
        uilist.ResetContentInViewList(true, _getPetMyRankList.rankList.Count);
        var bg = array[2];
        // array[2] is hidden on every fill.
        bg.gameObject.SetActive(false);
    }

    private void OnRankItemChange(int a, object b)
    {
        var values = b as object[];
        var ins = (int)values[0];
        var trs = (Transform)values[1];
        RankList rankList = null;
        // Out-of-range indexes hide the row instead of throwing. With 3 entries, index 3 is
        // hidden.
        if (_getPetRankList.rankList != null && ins >= 0 &&
            ins < _getPetRankList.rankList.Count)
        {
            rankList = _getPetRankList.rankList[ins];
        }

        if (rankList!=null)
        {
            PetActivityRankItem.SetItem(PetActivityRankItem.Make(trs), rankList, ins);
        }
        else
        {
            trs.gameObject.SetActive(false);
        }
    }

    private void OnMyRankItemChange(int a, object b)
    {
        var values = b as object[];
        var ins = (int)values[0];
        var trs = (Transform)values[1];
        MyRankData myRankList = null;
        if (_getPetMyRankList.rankList != null && ins >= 0 &&
            ins < _getPetMyRankList.rankList.Count)
        {
            myRankList = _getPetMyRankList.rankList[ins];
        }

        if (myRankList!=null)
        {
            PetActivityMyRankItem.SetItem(PetActivityMyRankItem.Make(trs), myRankList, ins);
        }
        else
        {
            trs.gameObject.SetActive(false);
        }
    }

    private void ShowMyRankBottomZone(GameObject myRoomRank)
    {
        var data = _getPetMyRankList.selfData;
        var array = myRoomRank.GetComponent<UIItem>().relatedGameObject;
        var picImage = array[0].GetComponent<UIImage>();
        HttpLoad.inst.LoadGif(data.avatar, picImage);
        var name = array[1].GetComponent<UIText>();
        var rankTxt = array[2].GetComponent<UIText>();
        var vitalityTxt = array[3].GetComponent<UIText>();

        name.SetText(data.nickname);
        vitalityTxt.SetText($"活力值：{data.vitality}");
        
        // Rank 0 means the player is unranked, so the not-ranked text replaces a number.
        if (data.rank == 0)
        {
            rankTxt.SetText("未上榜");
        }
        else
        {
            rankTxt.SetText($"{data.rank}");
        }
    }

    private void ShowRankBottomZone(GameObject myRoomRank)
    {
        var data = _getPetRankList.selfData;
        var array = myRoomRank.GetComponent<UIItem>().relatedGameObject;
        var picImage = array[0].GetComponent<UIImage>();
        HttpLoad.inst.LoadGif(data.pic, picImage);
        var name = array[1].GetComponent<UIText>();
        var rankTxt = array[2].GetComponent<UIText>();
        var vitalityTxt = array[3].GetComponent<UIText>();
        var button = array[4].GetComponent<UIButton>();
        var redGo = array[5];
        
        name.SetText(data.name);
        vitalityTxt.SetText($"活力值：{data.vitality}");
        
        // Unranked players get no reward button, and the red dot is left untouched. Ranked players
        // get the button carrying cid.
        if (data.rank == 0)
        {
            rankTxt.SetText("未上榜");
            button.gameObject.SetActive(false);
        }
        else
        {
            redGo.SetActive(false);
            rankTxt.SetText($"{data.rank}");
            button.gameObject.SetActive(true);

            // The red dot shows only when the box is not open and the reward is not received. An
            // open box keeps the dot hidden from the line above and swaps to the open-box sprite.
            if (!data.isOpen)
            {
                if (data.received)
                {
                    button.value = Convert.ToInt32(data.cid);
                    redGo.SetActive(false);
                }
                else
                {
                    button.value = Convert.ToInt32(data.cid);
                    redGo.SetActive(true);
                }
            }
            else
            {
                button.value = Convert.ToInt32(data.cid);
                button.gameObject.GetComponent<UIImage>().SetSprite("pet_activity_reward_box_open");
            }
        }
    }
}
