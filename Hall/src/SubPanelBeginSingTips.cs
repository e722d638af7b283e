/*
 * Runs the "about to sing" prompt: it shows the upcoming song and singer, tracks whether that
 * song's accompaniment has finished preloading, and then acts on it. For the local user's own
 * song, a finished load reports download completion to the server. For another user's song, it
 * applies a mode chosen earlier through AutoPlay or LoadAnd2Close. SetSongData takes the first
 * look at the preload state, and SetProgress handles later download events. Hiding the panel
 * resets the song, the loaded flag, the mode and any pending timer. SetSubUIPanel must run before
 * SetSongData or SetProgress, since both read the result card's active state.
 */
using GameCode.Scripts.Manager;
using IxsaRa;
using Selrevio;
using UnityEngine;
using Const = Selrevio.Const;

public class SubPanelBeginSingTips
{
    private readonly GameObject _Obj;
    private readonly UIImage _HeadIcon;
    private readonly UIText _TxtContent;
    private readonly UIText _SongName;
    private readonly UIButton _BtnBeginSing;
    private readonly UIButton _BtnNext;
    private Selrevio.SongInfo _SongInfo;
    private readonly UIText _BtnBeginSingTxt;
    /// <summary>
    /// Set when IsPreloaded returns 0 for the current song, or when a progress event reaches 100
    /// for that song's code.
    /// </summary>
    private bool _IsLoaded;
    /// <summary>
    /// The action still waiting for loading to finish; SetProgress applies it when the current song
    /// reaches 100.
    /// </summary>
    private BeginPanelState _State;
    /// <summary>
    /// Delayed auto-start created by TryShow; SetActive(false) removes it.
    /// </summary>
    private GmTimer _Timer;
    private SubPanelFinishSingUI _PanelFinishSingUI;

    public SubPanelBeginSingTips(GameObject go)
    {
        _Obj = go;
        _HeadIcon = go.transform.Find("Mask/head").GetComponent<UIImage>();
        _TxtContent = go.transform.Find("Content").GetComponent<UIText>();
        _SongName = go.transform.Find("SingName").GetComponent<UIText>();
        _BtnBeginSing = go.transform.Find("BtnBeginSing").GetComponent<UIButton>();
        _BtnNext = go.transform.Find("BtnNext").GetComponent<UIButton>();
        _BtnBeginSingTxt = _BtnBeginSing.transform.Find("UIText").GetComponent<UIText>();

        // Clearing listeners first leaves exactly one handler on each button.
        _BtnBeginSing.onClick.RemoveAllListeners();
        _BtnBeginSing.onClick.AddListener(_OnClickBtnBeginSingEvt);
        _BtnNext.onClick.RemoveAllListeners();
        _BtnNext.onClick.AddListener(_OnClickBtnNextEvt);
    }

    public void SetProgress(Selrevio.Rtc.MediaLyricData lyricData)
    {
        if (_SongInfo == null) return;
        if (lyricData.percent >= 100)
        {
            // Progress events carry a mapped song code, so the stored song code goes through the
            // same GetSongCode mapping before comparing.
            bool isCurrentSong = AgoraManager.inst.GetSongCode(_SongInfo.song_code, true) == lyricData.songCode;
            if (isCurrentSong) _IsLoaded = true;
            // 检测是否是自己演唱
            if (_SongInfo.uid.Equals(Const.Store.userData.uid.ToString()))
            {
                if (AgoraManager.inst.GetSongCode(_SongInfo.song_code, true) == lyricData.songCode)
                {
                    _BtnBeginSing.interactable = true;
                    _BtnBeginSingTxt.text = "开始演唱";
                    _BtnBeginSingTxt.color = Color.white;
                    // With no result card on screen the start is sent at once; otherwise the
                    // button stays enabled and the start waits for TryShow after the card closes.
                    if (!_PanelFinishSingUI.IsActive())
                    {
                        _BtnBeginSing.interactable = false;
                        _OnClickBtnBeginSingEvt();
                    }
                }
                else
                {
                    // The download that finished belongs to another song, so the singer keeps
                    // waiting for their own.
                    _BtnBeginSingTxt.text = "等待演唱中";
                    _BtnBeginSingTxt.color = Color.gray;
                }
            }
            else if (isCurrentSong)
            {
                if (_State == BeginPanelState.AutoPlay)
                {
                    _AutoPlay();
                }
                else if (_State == BeginPanelState.Load2Close)
                {
                    TW_MusicPlayerMod.Inst.StartPlaySongLyric(_SongInfo.song_code);
                    SetActive(false);
                }
            }
        }
        else
        {
            // Any progress under 100 disables the button and shows the loading text, whatever song
            // the event is for.
            _BtnBeginSing.interactable = false;
            _BtnBeginSingTxt.text = "伴奏加载中";
            _BtnBeginSingTxt.color = Color.gray;
        }
    }

    private void _AutoPlay()
    {
        // Plays the song locally and starts scoring only when settings exist and ScoreSwitch is 1,
        // then hides the prompt.
        var ysddata = TW_KTVMod.Inst.SongInfo2YinsudaSongData(_SongInfo);
        TW_MusicPlayerMod.Inst.ClickPlay(ysddata);
        // 演唱者启动评分
        var songCode = AgoraManager.inst.GetSongCode(_SongInfo.song_code, true);
        if (TW_KTVMod.Inst.KTVSettingData != null && TW_KTVMod.Inst.KTVSettingData.ScoreSwitch == 1)
        {
            AgoraManager.inst.StartScore(songCode);
        }

        SetActive(false);
    }

    private void _OnClickBtnBeginSingEvt()
    {
        if (_SongInfo != null)
        {
            // The callback ignores the result and disables the button once the server replies.
            TW_KTVMod.Inst.C2SSongDownloadComplete(_SongInfo.song_code, (ret) => { _BtnBeginSing.interactable = false; });
        }
    }

    private void _OnClickBtnNextEvt()
    {
        // Kept disabled after the delete request so repeated clicks send no more requests, until
        // SetSongData or a hide re-enables it.
        _BtnNext.interactable = false;
        TW_KTVMod.Inst.DeleteSong(_SongInfo.order_id);
    }

    public void SetSongData(Selrevio.SongInfo songInfo)
    {
        _SongInfo = songInfo;
        _BtnNext.interactable = true;
        if (songInfo == null) return;
        _BtnBeginSing.interactable = false;
        HttpLoad.inst.LoadGif(songInfo.avatar, _HeadIcon);
        _SongName.text = $"《{songInfo.name}》";
        _TxtContent.text = $"即将由 {songInfo.nickname} 演唱";

        var nexSongInfo = TW_KTVMod.Inst.GetNextSongInfo();
        // Next is shown only when the queue has a song after this one.
        _BtnNext.gameObject.SetActive(nexSongInfo != null);

        bool mySong = songInfo.uid.Equals(Const.Store.userData.uid.ToString());
        var songCode = AgoraManager.inst.GetSongCode(songInfo.song_code, true);
        // A return value of 0 counts as loaded; every other value is treated as still loading.
        int preload = AgoraManager.inst.IsPreloaded(songCode);
        _IsLoaded = preload == 0;
        if (mySong)
        {
            if (preload == 0)
            {
                _BtnBeginSing.interactable = true;
                _BtnBeginSingTxt.text = "开始演唱";
                _BtnBeginSingTxt.color = Color.white;
                if (!_PanelFinishSingUI.IsActive())
                {
                    _BtnBeginSing.interactable = false;
                    _OnClickBtnBeginSingEvt();
                }
            }
            else
            {
                _BtnBeginSingTxt.text = "伴奏加载中";
                _BtnBeginSingTxt.color = Color.gray;
            }
        }
        else
        {
            // For other users' songs the button stays disabled, set above, and only shows the
            // loading text.
            _BtnBeginSingTxt.text = "伴奏加载中";
            _BtnBeginSingTxt.color = Color.gray;
        }
    }

    public void SetActive(bool active)
    {
        Debugger.Log($"SubPanelBeginSingTips active={active}");
        _Obj.SetActive(active);
        
        // Hiding clears all per-song state, so a later TryShow does nothing until new song data
        // arrives.
        if (!active)
        {
            _SongInfo = null;
            _IsLoaded = false;
            _BtnNext.interactable = true;
            _State = BeginPanelState.None;
            if (_Timer != null)
            {
                TimerManager.Instance.RemoveTimer(_Timer);
                _Timer = null;
            }
        }
    }

    public void TryShow()
    {
        if (_SongInfo == null)
        {
            return;
        }
        
        SetActive(true);
        
        if (_IsLoaded)
        {
            _BtnBeginSing.interactable = true;
            // Unscaled one-shot timer: if loaded, the start request goes out 2 seconds after the
            // prompt reappears, and the user may click before then.
            _Timer = TimerManager.Instance.CreateTimer(TimerType.NoScale, false, 2, () =>
            {
                _BtnBeginSing.interactable = false;
                _OnClickBtnBeginSingEvt();
            });
        }
    }

    public void AutoPlay()
    {
        // The mode is stored first, so if loading isn't done yet SetProgress applies it when the
        // event reaches 100.
        _State = BeginPanelState.AutoPlay;
        if (_IsLoaded)
        {
            _AutoPlay();
        }
    }

    public void LoadAnd2Close()
    {
        _State = BeginPanelState.Load2Close;
        if (_IsLoaded)
        {
            // Starts lyric playback for the current song instead of full auto-play, then closes
            // the prompt.
            TW_MusicPlayerMod.Inst.StartPlaySongLyric(_SongInfo.song_code);
            SetActive(false);
        }
    }

    public void SetSubUIPanel(SubPanelFinishSingUI subPanelFinishSingUI)
    {
        _PanelFinishSingUI = subPanelFinishSingUI;
    }

    /// <summary>
    /// The action SetProgress takes for another user's song once it finishes loading; None means no
    /// action.
    /// </summary>
    public enum BeginPanelState
    {
        None,
        AutoPlay,
        Load2Close,
    }
}
