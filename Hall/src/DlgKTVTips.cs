/*
 * Hosts two sub-panels in one KTV tips dialog, an upcoming-singer prompt and a finished-song
 * result card, and forwards calls from the rest of the game to them. OnInit builds both panels
 * from the prefab's related objects, links them to each other and starts with both hidden. While
 * the dialog is shown it listens for song download progress and passes each update to the prompt
 * panel. SetSongData keeps the prompt hidden while the result card is up, because closing the card
 * brings the prompt back through TryShow.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using GameCode.Scripts.Manager;
using Selrevio.Rtc;
using IxsaRa;

public class DlgKTVTips : DlgBase
{
    public static DlgKTVTips _ins = new DlgKTVTips();

    private SubPanelBeginSingTips _SubPanelBeginSingTips;
    private SubPanelFinishSingUI _SubPanelFinishSingUI;

    public override void Open(Action closeF, Transform trs, System.Object param)
    {
        base.LoadPrefab("DlgKTVTips", closeF, trs);
        // The dialog name goes onto the shared UI name stack, and TopUIName is then read back from
        // the stack's top.
        DlgBase.UINameStack.Push(mz_Name);
        DlgBase.TopUIName = DlgBase.UINameStack.Peek();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override void OnInit(GameObject Go)
    {
        // Slot 0 must be the prompt panel and slot 1 the result card; swapping them in the
        // prefab's related list would bind the wrong child paths.
        var objs = m_Dlg.relatedGameObject;
        _SubPanelBeginSingTips = new SubPanelBeginSingTips(objs[0]);
        _SubPanelFinishSingUI = new SubPanelFinishSingUI(objs[1]);
        // The prompt checks whether the card is active before auto-starting, and the card calls
        // TryShow on the prompt when it closes, so both links are needed.
        _SubPanelBeginSingTips.SetSubUIPanel(_SubPanelFinishSingUI);
        _SubPanelFinishSingUI.SetSubUIPanel(_SubPanelBeginSingTips);

        _SubPanelBeginSingTips.SetActive(false);
        _SubPanelFinishSingUI.SetActive(false);
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        LE_Event_Mgr.Get().DelEvent("SONG_DOWN_LOAD_PROGRESS", _OnSongDownLoadProgress);
    }

    public override void OnShow()
    {
        base.OnShow();
        // Subscribed on show and removed in OnHide, so progress events reach the panel only while
        // the dialog is visible.
        LE_Event_Mgr.Get().AddEvent("SONG_DOWN_LOAD_PROGRESS", _OnSongDownLoadProgress);
    }

    private void _OnSongDownLoadProgress(System.Object data)
    {
        MediaLyricData lyricData = data as MediaLyricData;
        _SubPanelBeginSingTips?.SetProgress(lyricData);
    }

    public void SetSongData(Selrevio.SongInfo songInfo)
    {
        if (songInfo == null)
        {
            _SubPanelBeginSingTips?.SetActive(false);
        }
        else
        {
            // If the result card is still showing, the prompt stays hidden for now; the card's
            // close later calls TryShow to reveal it.
            if (_SubPanelFinishSingUI.IsActive()) _SubPanelBeginSingTips?.SetActive(false);
            else _SubPanelBeginSingTips?.SetActive(true);
        }
        
        // Called even for a null song, which clears the prompt's stored song and re-enables its
        // Next button.
        _SubPanelBeginSingTips?.SetSongData(songInfo);
    }

    public void SetBeginSingTipsActive(bool active)
    {
        _SubPanelBeginSingTips?.SetActive(active);
    }

    public void SetBeginSingAutoPlay()
    {
        _SubPanelBeginSingTips?.AutoPlay();
    }

    public void SetBeginSingLoad2Close()
    {
        _SubPanelBeginSingTips?.LoadAnd2Close();
    }

    public void SetFinishSingUIActive(bool active)
    {
        _SubPanelFinishSingUI?.SetActive(active);
    }

    public void SetMsg117Stage(Selrevio.Msg117Stage msg)
    {
        _SubPanelFinishSingUI?.SetMsg117Stage(msg);
    }

    public void SetUIState(UIState state)
    {
        if (m_Dlg != null)
        {
            m_Dlg.uiState = state;
        }
    }
}
