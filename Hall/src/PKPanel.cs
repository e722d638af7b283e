/*
 * Drives the team PK screen, which shows matchmaking and then the two teams facing off. Init must
 * run once first: it finds the child objects, wires the three buttons and subscribes PlayerChanged
 * to the "RefrenshPlayerInfo" event. Show activates the panel, and OnRefresh reads the room's
 * TeamStage to choose the matching or VS state, builds the left (and in VS the right) player items
 * and starts a countdown timer. Clear removes the event subscription and drops the player
 * dictionaries.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class PKPanel : MonoBehaviour
{
    protected enum PKState
    {
        Matching = 2,  //匹配中
        VS = 3,            //队伍VS页面
    }

    [SerializeField] protected Transform leftRoot;
    [SerializeField] protected Transform rightRoot;
    [SerializeField] private GameObject bg3V3;
    [SerializeField] private GameObject bg5V5;
    [SerializeField] private RectTransform bottom;
    /// <summary>
    /// Set only by Show; it picks the 3V3 or 5V5 layout and how many player slots are built.
    /// </summary>
    public int teamPlayerCount { get; private set; } //每队人数：3V3 5V5

    private Transform left3V3;
    private Transform left5V5;
    private Transform right3V3;
    private Transform right5V5;

    private Transform leftPlayerRoot;
    private Transform rightPlayerRoot;

    private GameObject vsStateObj;
    private GameObject matchStateObj;
    private RectTransform matchingTextRectTrans;

    private UIText waitTimeText;
    private UIText closeMatchBtnText;
    private UIText startBtnText;

    private UIButton leaveBtn;
    private UIButton startBtn;
    private UIButton closeMatchBtn;

    /// <summary>
    /// Keyed by slot number: left slots count up from 2, right slots from 10.
    /// </summary>
    protected Dictionary<int, PlayerItem> rightPlayers = new Dictionary<int, PlayerItem>();
    protected Dictionary<int, PlayerItem> leftPlayers = new Dictionary<int, PlayerItem>();

    protected int waitTotalTime = 60;
    protected int curTime = 0;
    private GmTimer timer;

    protected PKState pkState = PKState.Matching;


    public void Init()
    {
        vsStateObj = transform.Find("State/VS").gameObject;
        matchStateObj = transform.Find("State/Match").gameObject;

        waitTimeText = bottom.Find("WaitTimeText").GetComponent<UIText>();
        closeMatchBtnText = bottom.Find("CloseMatchBtn/TimeText").GetComponent<UIText>();
        startBtnText = bottom.Find("StartBtn/TimeText").GetComponent<UIText>();

        leaveBtn = bottom.Find("LeaveBtn").GetComponent<UIButton>();
        startBtn = bottom.Find("StartBtn").GetComponent<UIButton>();
        closeMatchBtn = bottom.Find("CloseMatchBtn").GetComponent<UIButton>();

        left3V3 = leftRoot.Find("3V3");
        left5V5 = leftRoot.Find("5V5");

        right3V3 = rightRoot.Find("3V3");
        right5V5 = rightRoot.Find("5V5");

        matchingTextRectTrans = rightRoot.Find("MatchingText").transform as RectTransform;

        leaveBtn.onClick.AddListener(OnLeaveBtnClick);
        startBtn.onClick.AddListener(OnStartBtnClick);
        closeMatchBtn.onClick.AddListener(OnCloseMatchBtnClick);

        LE_Single<LE_Event_Mgr>.Get().AddEvent("RefrenshPlayerInfo", PlayerChanged);
    }

    public void Show(int playerCount)
    {
        //目前转队写死5v5测试用
        teamPlayerCount = 5;

        // playerCount is used only in this log; the layout follows the fixed teamPlayerCount set
        // just above.
        Debugger.Log(string.Format("打开{0}V{1}面板", playerCount, playerCount));

        gameObject?.SetActive(true);

        OnRefresh();
    }

    public void Hide()
    {
        gameObject?.SetActive(false);
    }

    protected virtual void OnRefresh()
    {
        // Stops any timer from an earlier Show before a new one is created at the end, so repeated
        // refreshes do not stack countdowns.
        CloseTimer();

        if (IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.TeamStage == 2)
        {
            pkState = PKState.Matching;
        }
        else
        {
            pkState = PKState.VS;
        }

        // Any count up to 3 uses the 3V3 roots; anything larger uses 5V5.
        if (teamPlayerCount <= 3)
        {
            leftPlayerRoot = left3V3;
            rightPlayerRoot = right3V3;
        }
        else
        {
            leftPlayerRoot = left5V5;
            rightPlayerRoot = right5V5;
        }
        InitLeftPlayers();
        ResetLeftPlayerItems();

        RefreshUIs();

        waitTotalTime = IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.TeamCountDown;
        // The countdown starts from the room's TeamCountDown, so the first tick displays one
        // second less.
        curTime = waitTotalTime;

        timer = TimerManager.Instance.CreateTimer(TimerType.OneSecond, true, 1f, TimerUpdate);
    }

    private void SetAnchoredY(RectTransform trans, float y)
    {
        // anchoredPosition returns a copy of the Vector2, so y is changed on a local and written
        // back.
        Vector2 temp = trans.anchoredPosition;
        temp.y = y;
        trans.anchoredPosition = temp;
    }
    
    private void RefreshUIs()
    {
        // Only counts of exactly 3 or 5 switch backgrounds and layout offsets; other counts leave
        // them as they were.
        if (teamPlayerCount == 3)
        {
            bg3V3.SetActive(true);
            bg5V5.SetActive(false);

            left3V3.gameObject.SetActive(true);
            left5V5.gameObject.SetActive(false);

            SetAnchoredY(bottom,-480);
            SetAnchoredY(matchingTextRectTrans, 20);
        }
        else if (teamPlayerCount == 5)
        {
            bg5V5.SetActive(true);
            bg3V3.SetActive(false);

            left5V5.gameObject.SetActive(true);
            left3V3.gameObject.SetActive(false);

            SetAnchoredY(bottom, -520);
            SetAnchoredY(matchingTextRectTrans, 0);
        }

        // Blank until the first timer tick; non-captains see the countdown here, while the captain
        // sees it on the close-match or start button.
        waitTimeText.text = "";
        waitTimeText.gameObject.SetActive(!IsCaptain());

        if (pkState == PKState.Matching)
        {
            closeMatchBtn.gameObject.SetActive(IsCaptain());
            leaveBtn.gameObject.SetActive(false);
            startBtn.gameObject.SetActive(false);

            matchStateObj.SetActive(true);
            vsStateObj.SetActive(false);

            matchingTextRectTrans.gameObject.SetActive(true);
            rightPlayerRoot.gameObject.SetActive(false);
        }
        else if (pkState == PKState.VS)
        {
            closeMatchBtn.gameObject.SetActive(false);
            leaveBtn.gameObject.SetActive(IsCaptain());
            startBtn.gameObject.SetActive(IsCaptain());

            vsStateObj.SetActive(true);
            matchStateObj.SetActive(false);

            matchingTextRectTrans.gameObject.SetActive(false);
            rightPlayerRoot.gameObject.SetActive(true);

            InitRightPlayers();
            ResetRightPlayerItems();
        }
    }

    private void TimerUpdate()
    {
        // Each tick takes one second off; once it would drop below zero it is held at 0 and the
        // timer is removed, though the labels are still updated in this call.
        curTime -= 1;
        if(curTime < 0)
        {
            curTime = 0;
            CloseTimer();
        }

        if(pkState == PKState.Matching)
        {
            closeMatchBtnText.text = CommonUtils.SecondsToClock(curTime);
            if (!IsCaptain())
            {
                waitTimeText.text = CommonUtils.SecondsToClock(curTime);
            }
        }
        else if (pkState == PKState.VS)
        {
            startBtnText.text = CommonUtils.SecondsToClock(curTime);
            if (!IsCaptain())
            {
                waitTimeText.text = CommonUtils.SecondsToClock(curTime);
            }
        }
    }

    protected void OnLeaveBtnClick()
    {
        // The leave and close-match buttons open the same confirmation, whose callback cancels
        // matching through UnMatch.
        UIHallUtils.ShowDynamicMessageBox("温馨提示", "强行离开会影响匹配时间，您确定要离开吗？", null, "取消", () =>
        {
            IxsaRa.Singleton<TW_BattleTeamMod>.Inst.UnMatch();
        }, "确定退出");
    }

    protected void OnStartBtnClick()
    {
        IxsaRa.Singleton<TW_BattleTeamMod>.Inst.StartGame();
    }

    protected void OnCloseMatchBtnClick()
    {
        UIHallUtils.ShowDynamicMessageBox("温馨提示", "强行离开会影响匹配时间，您确定要离开吗？", null, "取消", () =>
        {
            IxsaRa.Singleton<TW_BattleTeamMod>.Inst.UnMatch();
        }, "确定退出");
    }

    protected bool IsCaptain()
    {
        // Team position 1 is the captain; the captain-only buttons and labels depend on this
        // check.
        return IxsaRa.Singleton<TW_PlayerMod>.Inst.m_TeamPos == 1;
    }

    protected virtual void InitLeftPlayers()
    {
        leftPlayers.Clear();

        for (int i = 0; i < teamPlayerCount; i++)
        {
            var playerItem = GetPlayerItemOfLeft(i);
            playerItem.InitFleetRoom();
            // Slot keys start at 2, so with five players the left keys are 2 to 6.
            leftPlayers[i + 2] = playerItem;
        }
    }
    
    protected virtual void InitRightPlayers()
    {
        rightPlayers.Clear();

        for (int i = 0; i < teamPlayerCount; i++)
        {
            var playerItem = GetPlayerItemOfRight(i);
            playerItem.InitFleetRoom();
            // Right keys start at 10, so five players take 10 to 14.
            rightPlayers[10 + i] = playerItem;
        }
    }

    protected virtual void ResetLeftPlayerItems()
    {
        foreach (var pair in leftPlayers)
        {
            if(pair.Key == 2)
            {
                pair.Value.SetFleetItem(pair.Key, false, 0);
            }
            else
            {
                pair.Value.SetFleetItem(pair.Key, false, 8);
            }
        }
    }
    
    protected virtual void ResetRightPlayerItems()
    {
        foreach (var pair in rightPlayers)
        {
            if(pair.Key == 2)
            {
                pair.Value.SetFleetItem(pair.Key, false, 0);
            }
            else
            {
                pair.Value.SetFleetItem(pair.Key, false, 8);
            }
        }
    }

    protected PlayerItem GetPlayerItemOfLeft(int index)
    {
        // Out-of-range indexes return null instead of throwing.
        if(index < 0 || index >= teamPlayerCount)
        {
            return null;
        }
        // The chosen root must have at least teamPlayerCount children for GetChild(index) to
        // succeed.
        return leftPlayerRoot.GetChild(index).GetOrAddComponent<PlayerItem>();
    }

    protected PlayerItem GetPlayerItemOfRight(int index)
    {
        if (index < 0 || index >= teamPlayerCount)
        {
            return null;
        }

        return rightPlayerRoot.GetChild(index).GetOrAddComponent<PlayerItem>();
    }

    private void PlayerChanged(System.Object obj)
    {
        // Returns early if the event arrives after the panel's GameObject has been destroyed.
        if (this.gameObject == null) return;

        //匹配期间不接受此协议
        if (IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.TeamStage != 2 &&
            IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.TeamStage != 3)
        {
            return;
        }

        // Both sides are refreshed even while matching, when the right root is hidden and
        // rightPlayers may still be empty before the first VS refresh.
        ResetLeftPlayerItems();
        ResetRightPlayerItems();
    }

    protected void CloseTimer()
    {
        if (timer != null)
        {
            TimerManager.Instance.RemoveTimer(timer);
            timer = null;
        }
    }

    protected void OnDisable()
    {
        // Hide deactivates the object, which calls this, so the countdown does not keep running
        // after the panel is hidden.
        CloseTimer();
    }

    public void Clear()
    {
        // Unsubscribing comes before nulling the dictionaries, so no later event reaches
        // PlayerChanged while they are null.
        LE_Single<LE_Event_Mgr>.Get().DelEvent("RefrenshPlayerInfo", PlayerChanged);

        leftPlayers.Clear();
        leftPlayers = null;
        rightPlayers.Clear();
        rightPlayers = null;
    }
}
