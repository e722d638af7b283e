/*
 * Runs the PK room dialog, whose layout and buttons depend on the stage value in teamStage. Open
 * reads that stage from room info, and ChangeTeamStage replaces it later. RefreshView is the main
 * path: it stops the match countdown, clears the cached saibao match id, hides the optional
 * buttons and windows, then shows either the PK panel (stage 2 or 3) or the head area. When room
 * Live is 15 it also queries saibao game status and bind status, and those answers decide which
 * buttons appear. A repeating one-second timer counts the match cooldown down. While the dialog is
 * shown, resuming the app re-queries the bind state.
 */
using Common;
using DG.Tweening;
using S.Utility;
using SimpleJSON;
using System;
using System.Net.Sockets;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DlgPkRoom : DlgFleetRoom, IApplicationPause
{
    private Transform teamArea;
    private Transform headArea;
    private RectTransform mid;
    /// <summary>
    /// Stage 1 enables the VIP button and can show the match button; stages 2 and 3 switch to the
    /// PK panel layout.
    /// </summary>
    private int teamStage;
    private PKPanel pkPanel;
    private GameObject bindBtn;
    private GameObject changeBindBtn;
    private GameObject matchBtn;
    private GameObject roomBtn;
    private GameObject matchTimeDisplayer;
    private UIText matchTimeText;
    private FixedH5Window saibaoRoomWindow;
    /// <summary>
    /// Match id from the last saibao status query. Null or empty means no match: the match button
    /// can only appear when it is empty, and the room button only when it is set.
    /// </summary>
    private string saibao_childId;
    private int matchTotalCD;
    /// <summary>
    /// Seconds left on the match cooldown, starting from matchTotalCD and lowered once per timer
    /// tick.
    /// </summary>
    private int curMatchCD;
    /// <summary>
    /// Null whenever no countdown runs; CloseMatchCDTimer removes the timer and resets this to
    /// null.
    /// </summary>
    private GmTimer matchCDTimer;

    public override void Open(Action closeF, Transform trs, object param)
    {
        teamStage = IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.TeamStage;
        LoadPrefab("DlgPkRoom", closeF, trs, "");
        // Pushing the dialog name makes TopUIName point at this dialog.
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void OnInit(GameObject Go)
    {
        // Slots 8, 14, 35, 36 and 37 are read by position, so the order of relatedGameObject must
        // match these indices; the four buttons are children of slot 8, found by name.
        GameObject[] relatedGameObject = m_Dlg.relatedGameObject;
        teamArea = relatedGameObject[35].transform;
        headArea = relatedGameObject[36].transform;
        bindBtn = relatedGameObject[8].transform.Find("T_Btn_Bind").gameObject;
        changeBindBtn = relatedGameObject[8].transform.Find("T_Btn_ChangeBind").gameObject;
        matchBtn = relatedGameObject[8].transform.Find("T_Btn_Match").gameObject;
        matchTimeDisplayer = matchBtn.transform.Find("TimeDisplayer").gameObject;
        matchTimeText = matchTimeDisplayer.transform.Find("UIText").GetComponent<UIText>();
        roomBtn = relatedGameObject[8].transform.Find("T_Btn_Room").gameObject;
        saibaoRoomWindow = relatedGameObject[37].GetComponent<FixedH5Window>();
        mid = relatedGameObject[14].transform as RectTransform;
        pkPanel = teamArea.GetComponent<PKPanel>();
        
        pkPanel.Init();
        
        // Each negative event id is bound to one button handler.
        SetEvent(10, -666, OnMatchBtnClick);
        SetEvent(10,-777,OnBindBtnClick);
        SetEvent(10,-888,OnChangeBtnClick);
        SetEvent(10,-1111,OnRoomBtnClick);
        
        // Tapping the saibao room window only hides it; the room button brings it back through
        // TryShowSaiBaoRoom.
        saibaoRoomWindow.GetComponent<UIButton>().onClick.AddListener(()=>
        {
            saibaoRoomWindow.gameObject.SetActive(false);
        });

        base.OnInit(Go);
    }
    public override void OnShow()
    {
        base.OnShow();
        ((IApplicationPause)this).SetApplicationPauseActive(true);
        RefreshView();
    }

    public override void OnDestroy()
    {
        // pkPanel is still null if OnInit never ran.
        pkPanel?.Clear();
        base.OnDestroy();
    }

    protected override void OnPlayerInfoChanged(object b = null)
    {
        // With Live 15 in stage 2 or 3, player info changes are ignored completely, including the
        // base handling.
        if(IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Live==15)
        {
            if (teamStage == 2 || teamStage == 3)
            {
                return;
            }
        }
        base.OnPlayerInfoChanged(b);
        // The match button gets a fresh countdown only in stage 1, with no saibao match and team
        // position 1; closing the old timer first keeps at most one timer running.
        if (teamStage == 1 && string.IsNullOrEmpty(saibao_childId) && IxsaRa.Singleton<TW_PlayerMod>.Inst.m_TeamPos == 1)
        {
            CloseMatchCDTimer();
            ShowMatchBtn();
        }
        else
        {
            matchBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Starts a new repeating timer on each call. Both callers stop any earlier timer before
    /// calling this. A zero or negative cooldown shows the button with no countdown.
    /// </summary>
    private void ShowMatchBtn()
    {
        matchBtn.SetActive(true);
        // If the cooldown is zero or negative, no timer is created and no countdown is shown.
        matchTotalCD = IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.TeamCDCountDown;
        curMatchCD = matchTotalCD;
        if (matchTotalCD > 0)
        {
            matchTimeText.text = CommonUtils.SecondsToClock(curMatchCD);
            matchTimeDisplayer.SetActive(true);
            matchCDTimer = TimerManager.Instance.CreateTimer(TimerType.Unity_Timer, true, 1f, UpdateMatchCD);
        }
    }
    
    protected override void OnTeamListClick(int a,object b)
    {
        // Only stage 2 blocks leaving through the team list; stage 3 passes on to the base
        // handler.
        if (teamStage == 2)
        {
            UIHallUtils.ShowToast("匹配过程中，不能离开");

            return;
        }
        base.OnTeamListClick(a,b);
    }

    protected virtual void OnMatchBtnClick(int a, object b)
    {
        // Match returns its JSON result directly; any nonzero error shows error_msg as a toast.
        JSONNode res = IxsaRa.Singleton<TW_BattleTeamMod>.Inst.Match(IxsaRa.Singleton<TW_RoomMod>.Inst.Cid);
        if (res["error"] != 0)
        {
            UIHallUtils.ShowToast((string)res["error_msg"]);
            if (res["error"] == 3)
            {
                var cdTime= (int)res["data"]["team_cd_countdown"];
            }
        }
    }

    protected virtual void OnBindBtnClick(int a ,object b)
    {
        IxsaRa.Singleton<TW_BattleTeamMod>.Inst.OpenSaiBaoBindPanel();
    }

    protected virtual void OnChangeBtnClick(int a, object b)
    {
        // Nothing is unbound until the user confirms. On success the buttons switch to the unbound
        // state and the bind panel opens; on failure only a toast shows and the buttons stay as
        // they were.
        UIHallUtils.ShowDynamicMessageBox("提示", "点击确定会立即解绑，必须再次绑定才能匹配，确定要换绑吗？", () =>
        {
            IxsaRa.Singleton<TW_BattleTeamMod>.Inst.UnBind(node =>
            {
                if (node["error"] == 0)
                {
                    SetSaiBaoBindState(false);
                    IxsaRa.Singleton<TW_BattleTeamMod>.Inst.OpenSaiBaoBindPanel(); 
                }
                else
                {
                    UIHallUtils.ShowToast((string)node["error_msg"]);
                }
            });
        }, "确定", null, "取消");
    }
    
    protected virtual void OnRoomBtnClick(int a, object b)
    {
        TryShowSaiBaoRoom();
    }

    public void ChangeTeamStage(int teamStage)
    {
        // CID is re-read from the room module before the view is rebuilt.
        CID = IxsaRa.Singleton<TW_RoomMod>.Inst.Cid;
        Debugger.Log($"【DlgPKRoom 阶段改变为】：{teamStage}");
        this.teamStage = teamStage;
        RefreshView();
    }

    private void RefreshView()
    {
        // ShowMatchBtn may start a timer below, so the old one is stopped first.
        CloseMatchCDTimer();
        
        //每次刷新先认为没有赛宝对局
        saibao_childId = null;
        
        vipBtn.gameObject.SetActive(teamStage == 1);
        // The battle button depends only on Live, not on the stage.
        battleBtn.SetActive(IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Live==15);
        
        // Every optional element is hidden here, so only the branches below decide what is
        // visible.
        matchBtn.SetActive(false);
        roomBtn.SetActive(false);
        battleTeamH5Window.gameObject.SetActive(false);
        saibaoRoomWindow.gameObject.SetActive(false);
        
        if (teamStage == 2 || teamStage==3)
        {
            // The PK panel is sized by the mic list count; a team of 3 leaves mid's top offset at
            // -680, any other size uses -720.
            pkPanel.Show(IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList.Count);
            if (pkPanel.teamPlayerCount == 3)
            {
                mid.offsetMax=new Vector2(0, -680);
            }
            else
            {
                mid.offsetMax=new Vector2(0, -720);
            }

            headArea.gameObject.SetActive(false);
        }
        else
        {
            mid.offsetMax=new Vector2(0, -680);
            if (IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Live == 15)
            {
                //尝试显示赛宝房间
                TryShowSaiBaoRoom();
                
                // TryShowSaiBaoRoom must run first, because it sets saibao_childId when a match
                // exists; the room button is then shown exactly when the match button is ruled out
                // by that id.
                if (string.IsNullOrEmpty(saibao_childId) && IxsaRa.Singleton<TW_PlayerMod>.Inst.m_TeamPos==1)
                {
                    ShowMatchBtn();
                }
                roomBtn.SetActive(!string.IsNullOrEmpty(saibao_childId));
                
                //检查绑定状态
                JSONNode node = IxsaRa.Singleton<TW_BattleTeamMod>.Inst.CheckSaiBaoBind();
                // The bind buttons change only when the query succeeds; on error they keep their
                // previous state.
                TryUseJsonNode(node, ()=>
                {
                    SetSaiBaoBindState(node["data"]["is_bind"]);
                });
                
            }

            headArea.gameObject.SetActive(true);
            pkPanel.Hide();
        }
    }

    /// <summary>
    /// Example: with a cooldown of 3, ticks show 2, 1, 0; the fourth tick drops to -1, clamps to 0,
    /// hides the display and stops the timer.
    /// </summary>
    private void UpdateMatchCD()
    {
        curMatchCD--;
        if (curMatchCD < 0)
        {
            curMatchCD = 0;
            matchTimeDisplayer.SetActive(false);
            CloseMatchCDTimer();
        }
        matchTimeText.text = CommonUtils.SecondsToClock(curMatchCD);
    }
    
    private void CloseMatchCDTimer()
    {
        if (matchCDTimer != null)
        {
            TimerManager.Instance.RemoveTimer(matchCDTimer);
            matchCDTimer = null;
        }
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        ((IApplicationPause)this).SetApplicationPauseActive(false);
        // Stops the countdown so no tick updates the hidden dialog.
        CloseMatchCDTimer();
    }

    private void TryShowSaiBaoRoom()
    {
        // With no cached id, the status query decides: a saibaoMatchId in the data is cached and
        // its panel opened, otherwise nothing opens. With an id cached, the panel reopens without
        // a query.
        if(string.IsNullOrEmpty(saibao_childId))
        {
            JSONNode statusNode = IxsaRa.Singleton<TW_BattleTeamMod>.Inst.GetSaiBaoGameStatus();
            TryUseJsonNode(statusNode, () =>
            {
                JSONNode dataNode = statusNode["data"];
                if (dataNode != null && dataNode["saibaoMatchId"] != null)
                {
                    saibao_childId = dataNode["saibaoMatchId"];
                    IxsaRa.Singleton<TW_BattleTeamMod>.Inst.OpenSaiBaoRoomPanel(saibao_childId,saibaoRoomWindow);
                }
            });
        }
        else
        {
            IxsaRa.Singleton<TW_BattleTeamMod>.Inst.OpenSaiBaoRoomPanel(saibao_childId,saibaoRoomWindow);
        }
    }
    
    private void TryUseJsonNode(JSONNode node, Action opAct)
    {
        // A nonzero error shows error_msg and skips the action; only error 0 runs opAct.
        if (node["error"] != 0)
        {
            UIHallUtils.ShowToast((string)node["error_msg"]);
        }
        else
        {
            opAct?.Invoke();
        }
    }

    private void SetSaiBaoBindState(bool isBind)
    {
        // Exactly one of the bind and change-bind buttons is visible.
        bindBtn.SetActive(!isBind);
        changeBindBtn.SetActive(isBind);
    }

    public void OnApplicationPause(bool pauseStatus)
    {
        Debugger.Log("OnApplicationPause:"+ pauseStatus);
        // Only resuming (pauseStatus false) triggers the bind-state refresh.
        if (!pauseStatus)
        {
            //尝试刷新
            JSONNode node = 
                IxsaRa.Singleton<TW_BattleTeamMod>.Inst.CheckSaiBaoBind();
            
            TryUseJsonNode(node, () =>
            {
                SetSaiBaoBindState(node["data"]["is_bind"]);
            });
        }
    }

    /// <summary>
    /// One eagerly created instance serves every opening of this dialog.
    /// </summary>
    public static DlgPkRoom _ins = new DlgPkRoom();
}
