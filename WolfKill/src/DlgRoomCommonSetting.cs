/*
 * Drives the in-room settings popup: effect and music volume, speaking mode, the low-memory simple
 * mode switch, and shortcuts to battle records, feedback, repair, tutorials, restart, surrender
 * and a crowd page. OnInit binds related objects by index and registers handlers. OnShow loads
 * volumes and speak type from PlayerPrefs into the controls, decides which restart and surrender
 * buttons appear and asks RoomMod for crowd info; OnHide writes the values back, saves and
 * broadcasts the speak type. Volume changes reach AgoraManager at once, while prefs are written
 * only on hide. Simple-mode changes travel through the OnSimpleModChage event, which this dialog
 * both dispatches and listens to.
 */
using UnityEngine;
using System;
using System.Net;
using WolfKill;

public class DlgRoomCommonSetting : DlgBase
{
    public static DlgRoomCommonSetting _ins = new DlgRoomCommonSetting();

    private UISlider _soundEffectSlider;
    private UISlider _musicSlider;
    private UIToggle _clickSpeakToggle;
    private UIToggle _holdPressSpeakToggle;
    private UIToggle _autoSpeakToggle;//新增全时说话方式

    private int _effectSoundVolume;
    private int _musicVolume;
    /// <summary>
    /// Speak type as mapped in OnShow: 0 selects click-to-speak, 1 hold-to-speak, any other value
    /// the auto toggle.
    /// </summary>
    private int _speakType;
    private int _initSpeakType;
    private GameObject _popWindow;

    private GameObject _restartGameGo;
    private GameObject _surrenderGo;
    private GameObject _joincrowd;
    private RectTransform _bgRt;
    private UIImage _blackBg;

    /// <summary>
    /// Filled by SetCrowdInfo and read by OnCrowd when building the crowd page URL.
    /// </summary>
    WKCrowd crowdData;

    /// <summary>
    /// The toggle pair mirrors AppConst.isLowMemMode: tgJiJinKai is switched on when it is true,
    /// tgJiJinGuan when false.
    /// </summary>
    private UIToggle tgJiJinKai;
    private UIToggle tgJiJinGuan;

    public override void Open(System.Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgRoomCommonSetting", closeF, trs);
    }

    public override void OnInit(GameObject go)
    {
        var relateObjects = m_Dlg.relatedGameObject;
        _soundEffectSlider = relateObjects[0].GetComponent<UISlider>();
        _musicSlider = relateObjects[1].GetComponent<UISlider>();
        _clickSpeakToggle = relateObjects[2].GetComponent<UIToggle>();
        _holdPressSpeakToggle = relateObjects[3].GetComponent<UIToggle>();
        _popWindow = relateObjects[4];
        _bgRt = relateObjects[4].GetComponent<RectTransform>();
        _blackBg = relateObjects[5].GetComponent<UIImage>();
        _autoSpeakToggle = relateObjects[6].GetComponent<UIToggle>();

        tgJiJinKai = relateObjects[9].GetComponent<UIToggle>();
        tgJiJinGuan = relateObjects[10].GetComponent<UIToggle>();

        _restartGameGo = relateObjects[11];
        _surrenderGo = relateObjects[12];
        _joincrowd=relateObjects[13];

        // The handlers at 100 and 200 both go through the pop-close animation rather than closing
        // directly.
        SetEvent(10, 100, OnCancelBtnClick);
        SetEvent(10, 200, OnCancelBtnClick);
        SetEvent(31, 300, OnSoundEffectSliderDrag);
        SetEvent(31, 400, OnMusicSliderDrag);
        SetEvent(22, 500, OnSpeakToggleClick);
        SetEvent(10, 600, OnBattleRecord);
        SetEvent(10, 601, OnUploadQuestion); //上传反馈
        SetEvent(10, 602, OnRepair);
        SetEvent(10, 700, OnTeacher);
        SetEvent(10, 800, OnRestartGame);
        SetEvent(10, 900, OnSurrender);
        SetEvent(10, 1001, OnCrowd);

        // Tap handlers that map a pointer position on a bar to a volume, two ids per slider.
        SetEvent(16, 10, OnMusicSliderBtnClick);
        SetEvent(16, 20, OnMusicSliderBtnClick);

        SetEvent(16, 30, OnEffectSliderBtnClick);

        SetEvent(16, 40, OnEffectSliderBtnClick);
        CommonUIUtils.DoPopShowAnimation(_popWindow, _blackBg, null);

        SetEvent(22, 999, this.OnSimpleModClick);
	    // The simple-mode toggles start from the current global flag, before any change event
	    // arrives.
	    if (AppConst.isLowMemMode)
        {
            tgJiJinKai.isOn = true;
        } else
        {
            tgJiJinGuan.isOn = true;
        }

        // Registered here and removed in OnHide; the handler updates the toggles whenever the
        // event fires, including from this dialog's own confirm and cancel callbacks.
        LE_Single<LE_Event_Mgr>.Get().AddEvent("OnSimpleModChage", this.OnSimpleModChage);
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("OnSimpleModChage", this.OnSimpleModChage);

        // Values changed while the dialog was open are persisted only here, then flushed with
        // PlayerPrefs.Save.
        PlayerPrefs.SetInt(RoomSettingConst.EffectSoundVolume, _effectSoundVolume);
        PlayerPrefs.SetInt(RoomSettingConst.MusicVolume, _musicVolume);
        PlayerPrefs.SetInt(RoomSettingConst.SpeakType, _speakType);
	    PlayerPrefs.Save();

        // Broadcasts the final speak type so listeners can refresh their speaking state.
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshSpeakTypeState", _speakType);
    }

    public override void OnShow()
    {
        base.OnShow();

        // With nothing stored, both volumes default to 100 and the speak type to 0.
        _effectSoundVolume = PlayerPrefs.GetInt(RoomSettingConst.EffectSoundVolume, 100);
        _musicVolume = PlayerPrefs.GetInt(RoomSettingConst.MusicVolume, 100);
        _speakType = PlayerPrefs.GetInt(RoomSettingConst.SpeakType, 0);
        _initSpeakType = _speakType;

        _soundEffectSlider.value = _effectSoundVolume;
        _musicSlider.value = _musicVolume;
        if (_speakType == 0)
        {
            _clickSpeakToggle.isOn = true;
        } else if (_speakType == 1)
        {
            _holdPressSpeakToggle.isOn = true;
        } else
        {
            _autoSpeakToggle.isOn = true;
        }

        CheckShowRestartBtns();

        // RoomMod hands the crowd data to SetCrowdInfo, which stores it and sets the join button.
        IxsaRa.Singleton<RoomMod>.Inst.OnJoinCrowd(this.SetCrowdInfo);

    }

    void SetCrowdInfo(WKCrowd data)
    {
        this.crowdData = data;
        // The data is stored regardless, but the button is touched only while the dialog is open.
        if (m_OnOpen)
        {
            // The join button appears only when both pic and title are non-empty.
            if (!string.IsNullOrEmpty(data.pic) && !string.IsNullOrEmpty(data.title))
            {
                this._joincrowd.SetActive(true);
            }
            else
            {
                _joincrowd.SetActive(false);
            }
        }
    }
    

    private void OnSoundEffectSliderDrag(int a, object b)
    {
        // Casting truncates the slider value, e.g. 57.8 becomes 57.
        _effectSoundVolume = (int)_soundEffectSlider.value;
        AgoraManager.inst.SetEffectVolume(_effectSoundVolume);

        Debugger.Log("OnSoundEffectSliderDrag:" + _soundEffectSlider.value);
    }

    private void OnMusicSliderDrag(int a, object b)
    {
        _musicVolume = (int)_musicSlider.value;
        AgoraManager.inst.SetMusicVolume(_musicVolume);

        Debugger.Log("nMusicSliderDrag:" + _musicSlider.value);
    }

    private void OnSpeakToggleClick(int a, object b)
    {
        // The toggle index is used directly as the speak type and saved when the dialog hides.
        int index = Convert.ToInt32(b);
        _speakType = index;
    }

    private void OnBattleRecord(int a, object b)
    {
        Close();
        IxsaRa.Singleton<WkRecordMod>.Inst.SendCsBattleRecordInfoRequest(true);
    }

    //上传反馈
    void OnUploadQuestion(int a, object b)
    {
        Close();
        DlgWkQuestionFeedback._ins.Open(null, null, null);
    }

    void OnRepair(int a, object b)
    {
        // Only the confirm callback runs the repair; cancel is null and does nothing.
        CommonUIUtils.ShowDialogCommon("确认修复并重新启动游戏?", 10180002, 10180001, () =>
        {
            IxsaRa.Singleton<WK_ErrorLogMod>.Inst.Repair();
        }, null);
    }

    void OnTeacher(int a, object b)
    {
        // For the Bct game type a fixed video web view opens; otherwise the room's extend info
        // decides the target.
        if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct())
        {
            RALBETOR.OpenWebView("https://video.example/wolf_video?full_screen=1", "", 1);
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_ANSWER_ONOPEN", null);
        }
        else
        {
            IxsaRa.Singleton<RoomMod>.Inst.GetSelectRoomExtend((SelectRoomExtendInfo data) =>
            {
                // A passed course, or being in the GAME state, opens the tutorial with {1, 1,
                // helpGameType}; otherwise the answer web page opens and UI_ANSWER_ONOPEN is
                // dispatched.
                if (data.coursePassData != null && data.coursePassData.passState == 1)
                {
                    DlgWkTutorialMain._ins.Open(null, null, new int[] { 1, 1, (int)data.helpGameType });
                }
                else if (GameState.CurrentState.State == EWKStates.GAME)
                {
                    DlgWkTutorialMain._ins.Open(null, null, new int[] { 1, 1, (int)data.helpGameType });
                }
                else
                {
                    RALBETOR.OpenWebView(LE_API_WolfKill.AnswerWebUrl, "", 1);
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_ANSWER_ONOPEN", null);
                }
            });

        }
    }

    private void OnMusicSliderBtnClick(int a, object b)
    {
        if (b == null) { return; }

        var data = (UnityEngine.EventSystems.PointerEventData)b;

        Vector2 localPoint;
        // Converts the pointer's screen position into the slider's local space using the press
        // camera.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(this._musicSlider.rectTransform(), data.position, data.pressEventCamera, out localPoint);

        // Local x over width times 100 gives the value, e.g. local x 150 on width 300 yields 50.
        this._musicSlider.value = (localPoint.x / this._musicSlider.rectTransform().sizeDelta.x) * 100;

        this._musicVolume = (int)this._musicSlider.value;
        AgoraManager.inst.SetMusicVolume(_musicVolume);

    }


    private void OnEffectSliderBtnClick(int a, object b)
    {
        if (b == null) { return; }

        var data = (UnityEngine.EventSystems.PointerEventData)b;

        Vector2 localPoint;
        // Converts the pointer into the effect slider's space, scales local x to a 0 to 100 value
        // and sends the truncated result to AgoraManager.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(this._soundEffectSlider.rectTransform(), data.position, data.pressEventCamera, out localPoint);

        this._soundEffectSlider.value = (localPoint.x / this._musicSlider.rectTransform().sizeDelta.x) * 100;

        this._effectSoundVolume = (int)this._soundEffectSlider.value;
        AgoraManager.inst.SetEffectVolume(_effectSoundVolume);

    }

    void OnCrowd(int a, object b)
    {
        // Pic and title are URL-encoded before being formatted into JoinCrowdUrl.
        var pic = WebUtility.UrlEncode(this.crowdData.pic);
        var title = WebUtility.UrlEncode(this.crowdData.title);
        RALBETOR.OpenWebView(string.Format(LE_API_WolfKill.JoinCrowdUrl, pic, title), "", 1);
        Close();
    }

    private void OnCancelBtnClick(int a, object b)
    {
        // Close runs as the callback once the close animation has finished.
        CommonUIUtils.DoPopCloseAnimation(_popWindow, _blackBg, Close);
    }

    private void OnSimpleModClick(int a, object b)
    {
        // The value 1 means the user switched simple mode on; the cast throws if b is not a boxed
        // int.
        if ((int)b == 1)
        {

            //提示
            CommonUIUtils.ShowDialogCommon(WkStrHelper.GetSafeStr(10190307), 10180002, 10180001, () =>
            {
                // On confirm the flag is stored as the bool's ToString text, saved, a message
                // chosen by whether a game is running is shown, and the change is dispatched.
                AppConst.isLowMemMode = true;
                PlayerPrefs.SetString("WolfKillIsSimpleMod", AppConst.isLowMemMode.ToString());
                PlayerPrefs.Save();
                if (GameState.CurrentState.State == EWKStates.GAME)
                {
                    DlgWkMessage._ins.Open(null, null, WkStrHelper.GetSafeStr(10190304));
                }
                else
                {
                    DlgWkMessage._ins.Open(null, null, WkStrHelper.GetSafeStr(10190302));
                }

                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnSimpleModChage", 1);
            }, () =>
            {
                // On cancel the current flag is dispatched again so the toggle the user just
                // clicked returns to match AppConst.isLowMemMode.
                if (AppConst.isLowMemMode)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnSimpleModChage", 1);
                }
                else
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnSimpleModChage", 0);
                }

            });
        }
        else
        {
            // Switching off mirrors the on path with the flag set to false and different message
            // ids.
            CommonUIUtils.ShowDialogCommon(WkStrHelper.GetSafeStr(10190307), 10180002, 10180001, () =>
            {
                AppConst.isLowMemMode = false;
                PlayerPrefs.SetString("WolfKillIsSimpleMod", AppConst.isLowMemMode.ToString());
                PlayerPrefs.Save();
                if (GameState.CurrentState.State == EWKStates.GAME)
                {
                    DlgWkMessage._ins.Open(null, null, WkStrHelper.GetSafeStr(10190305));
                }
                else
                {
                    DlgWkMessage._ins.Open(null, null, WkStrHelper.GetSafeStr(10190303));
                }

                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnSimpleModChage", 0);
            }, () =>
            {
                if (AppConst.isLowMemMode)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnSimpleModChage", 1);
                }
                else
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnSimpleModChage", 0);
                }

            });
        }
    }

    void OnSimpleModChage(object O)
    {
        // A value of 1 turns on tgJiJinKai; any other value turns on tgJiJinGuan.
        int op = (int)O;
        if(op == 1)
        {
            tgJiJinKai.isOn = true;
        }
        else
        {
            tgJiJinGuan.isOn = true;
        }
    }


    void OnRestartGame(int a, object b)
    {
        Close();
        IxsaRa.Singleton<RestartGameMod>.Inst.ShowConfirmDlg();
    }

    void OnSurrender(int a, object b)
    {
        Close();
        IxsaRa.Singleton<SurrenderMod>.Inst.ShowConfirmDlg();
    }

    void CheckShowRestartBtns()
    {
        // Both buttons stay hidden unless the state is GAME and the local player is in the room
        // and not an audience member.
        bool showRestart = false;
        bool showSurrender = false;

        //是否有再来一局机会
        if (GameState.CurrentState.State == EWKStates.GAME)
        {
            bool isInRoomMem = false;
            var selfInfo = IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf();
            if (selfInfo != null && !selfInfo.IsAudience())
            {
                isInRoomMem = true;
            }

            if (isInRoomMem)
            {
                bool isOwner = false;
                bool isMatching = IxsaRa.Singleton<RoomMod>.Inst.IsMatching();

                var id = selfInfo.PlayerUID;
                if (id == IxsaRa.Singleton<TablePlayerMod>.Inst.GameOwnerID)
                {
                    isOwner = true;
                }

                // Restart needs a restartable board, ownership of the game and no matching in
                // progress; surrender does not need ownership.
                if (IxsaRa.Singleton<RestartGameMod>.Inst.IsBoardCanRestart() && isOwner && !isMatching)
                {
                    showRestart = true;
                }

                if (IxsaRa.Singleton<SurrenderMod>.Inst.IsBoardCanSurrender() && !isMatching)
                {
                    showSurrender = true;
                }
            }
        }

        // SafeActive applies the computed visibility to both buttons.
        Utils.SafeActive(_restartGameGo, showRestart);
        Utils.SafeActive(_surrenderGo, showSurrender);
    }

}
