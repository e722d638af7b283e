/*
 * Connects a StageController for the song room to swipe input, a swipe guide and room UI, the same
 * way as the KTV stage module. It differs in GetAvatarUid, which chooses whose avatar stands on
 * stage. Update does work only between EnterStage and LeaveStage, and the controller lives until
 * Dispose.
 */
using SelveVia;
using IxsaRa;
using Selrevio.Const;

/// <summary>
/// 清唱室舞台模块
/// </summary>
public class TW_SongStageMod : IxsaRa.ModuleBase<TW_SongStageMod>, IStage
{
    private IStageController _StageController;
    private ISwipeInput _SwipeInput;
    private IStageGuide _Guide;
    private GmTimer _Timer;
    private SongRoomUISwipe _RoomUISwipe;
    private bool _IsEnter;

    public override void Init()
    {
        base.Init();
        _StageController = new StageController("Map_Song_Yuantai03", "Hall",
            () => { DlgSongRoom._ins.RefreshAgoraVolume(); },
            GetAvatarUid);
        _Guide = new StageGuide(_OnGuide);
        _RoomUISwipe = new SongRoomUISwipe();
    }

    /// <summary>
    /// Falls back from the singer to the room owner to the local user. With no singer and an owner
    /// lookup of -1, the local user's uid is returned, so StageController sees -1 only if that uid
    /// is -1 too.
    /// </summary>
    public int GetAvatarUid()
    {
        var uid = TW_RoomMod.Inst.GetSingerUid();
        if (uid == -1)
        {
            TW_RoomMod.Inst.GetSongRoomOwnerUidAndPos(out uid, out _);
        }

        if (uid == -1)
        {
            uid = Store.userData.uid;
        }

        return uid;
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
            // The timer removes itself after its first callback, and LeaveStage removes it if it
            // is still pending.
            _Timer = TimerManager.Instance.CreateTimer(TimerType.Loop, false, 5, () =>
            {
                _Guide?.FinishGuide();
                DlgSongRoom._ins.ActiveGuide(false);
                TimerManager.Instance.RemoveTimer(_Timer);
                _Timer = null;
            });
        }

        _IsEnter = true;
        _RoomUISwipe.EnterRoom();
    }

    private void _OnSwipeLeft()
    {
        _RoomUISwipe.SwipeLeft();
    }

    private void _OnSwipeRight()
    {
        _RoomUISwipe.SwipeRight();

        // A right swipe finishes the guide, which is stored in PlayerPrefs, so later entries skip
        // it.
        _Guide?.FinishGuide();
        DlgSongRoom._ins.ActiveGuide(false);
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

    public override void Update()
    {
        if (!_IsEnter)
        {
            return;
        }

        _StageController?.Update();

        // Swipes are ignored while DlgRoomRank_New is open.
        if (!DlgRoomRank_New._ins.m_OnOpen)
        {
            _SwipeInput?.Update();
        }
        _RoomUISwipe?.Update();
    }

    private void _OnGuide()
    {
        DlgSongRoom._ins.ActiveGuide(true);
    }
}
