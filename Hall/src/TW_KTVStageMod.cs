/*
 * Connects a StageController for the KTV room to swipe input, a swipe guide and room UI.
 * EnterStage starts the stage and creates the swipe input; if the guide has never been finished,
 * it is shown, and a timer callback later finishes and hides it. Update does work only between
 * EnterStage and LeaveStage, and it skips swipe input while DlgRoomRank_New is open; the
 * controller itself lives until Dispose.
 */
using SelveVia;
using Hall;

/// <summary>
/// KTV舞台模块
/// </summary>
public class TW_KTVStageMod : IxsaRa.ModuleBase<TW_KTVStageMod>, IStage
{
    private IStageController _StageController;
    private ISwipeInput _SwipeInput;
    private IStageGuide _Guide;
    private GmTimer _Timer;
    private KTVRoomUISwipe _RoomUISwipe;
    private bool _IsEnter;

    public override void Init()
    {
        base.Init();
        // Same stage and back scene names as the song room; the callbacks tie volume refresh and
        // the avatar uid to the KTV room.
        _StageController = new StageController("Map_Song_Yuantai03", "Hall",
            () => { DlgKTVRoom._ins.RefreshAgoraVolume(); },
            GetAvatarUid);
        _Guide = new StageGuide(_OnGuide);
        _RoomUISwipe = new KTVRoomUISwipe();
    }

    public override void Dispose()
    {
        base.Dispose();
        _StageController?.Clear();
        _StageController = null;
    }

    public void EnterStage()
    {
        _StageController?.EnterStage();
        _SwipeInput = new SwipeInput().SetThreshold(100, 1, 45).SetCallbacks(_OnSwipeLeft, _OnSwipeRight);
        if (_Guide.IsNeedGuide())
        {
            _Guide.Guide();
            // The timer removes itself in its first callback, and LeaveStage removes it if it is
            // still pending.
            _Timer = TimerManager.Instance.CreateTimer(TimerType.Loop, false, 5, () =>
            {
                _Guide?.FinishGuide();
                DlgKTVRoom._ins.ActiveGuide(false);
                TimerManager.Instance.RemoveTimer(_Timer);
                _Timer = null;
            });
        }

        _IsEnter = true;
        _RoomUISwipe.EnterRoom();
    }

    public void LeaveStage()
    {
        _StageController?.LeaveStage();
        _SwipeInput = null;
        if (_Timer != null)
        {
            TimerManager.Instance.RemoveTimer(_Timer);
            _Timer = null;
        }
        _IsEnter = false;
        _RoomUISwipe.LeaveRoom();
    }

    public void SetRealLeaveStage(bool clear)
    {
        _StageController?.SetRealLeaveStage(clear);
    }

    public void ChangeRole(int avatarUid)
    {
        _StageController?.ChangeRole(avatarUid);
    }

    private void _OnSwipeLeft()
    {
        _RoomUISwipe.SwipeLeft();
    }

    private void _OnSwipeRight()
    {
        _RoomUISwipe.SwipeRight();

        // A right swipe also finishes the guide, so later entries skip it.
        _Guide?.FinishGuide();
        DlgKTVRoom._ins.ActiveGuide(false);
    }

    public override void Update()
    {
        if (!_IsEnter)
        {
            return;
        }

        _StageController?.Update();

        if (!DlgRoomRank_New._ins.m_OnOpen)
        {
            _SwipeInput?.Update();
        }
        _RoomUISwipe?.Update();
    }

    public int GetAvatarUid()
    {
        return TW_KTVMod.Inst.GetAvatarUid();
    }

    private void _OnGuide()
    {
        DlgKTVRoom._ins.ActiveGuide(true);
    }
}
