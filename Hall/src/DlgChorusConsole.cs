/*
 * Runs the chorus volume dialog: OnShow puts the stored background volume on the slider and its
 * label. Each slider event applies the new volume to the music player, updates the label and
 * writes the value back to TW_ChorusMod's local data. Both close events close the shared instance.
 */
using System;
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;

public class DlgChorusConsole : DlgBase
{
    private UISlider _VolumeSlider;
    private UIText _Txt;

    public override void Open(System.Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgChorusConsole", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void OnInit(GameObject Go)
    {
        base.OnInit(Go);
        var objs = m_Dlg.relatedGameObject;
        this._VolumeSlider = objs[0].GetComponent<UISlider>();
        this._Txt = objs[1].GetComponent<UIText>();

        SetEvent((int)EventId.EVT_Category_UI, (int)EventId.Close_Event_UI, this._OnClickCloseEvt);
        SetEvent((int)EventId.EVT_Category_UI, (int)EventId.CLick_Close_MicSetWin, this._OnClickCloseEvt);
        SetEvent((int)EventId.EVT_Category_Slider, 102, this._OnVolumeSliderDrag);
    }

    public override void Clear()
    {
        base.Clear();
    }


    public override void OnShow()
    {
        base.OnShow();
        float volume = TW_ChorusMod.Inst.LocalRecordData.BGMVolume;
        _VolumeSlider.value = volume;
        // The label shows the volume as a truncated percentage; for example, 0.755 gives 75.
        _Txt.SetText(((int)(volume * 100)).ToString());
    }


    public override void OnHide(int Code)
    {
        base.OnHide(Code);
    }

    public void SetUIState(UIState state)
    {
        if (m_Dlg != null)
        {
            m_Dlg.uiState = state;
        }
    }

    private void _OnClickCloseEvt(int arg1, object arg2)
    {
        _ins.Close();
    }

    private void _OnVolumeSliderDrag(int obj1, object obj2)
    {
        TW_MusicPlayerMod.Inst.AdjustVolume(_VolumeSlider.value);
        _Txt.SetText(((int)(_VolumeSlider.value * 100)).ToString());
        TW_ChorusMod.Inst.LocalRecordData.BGMVolume = _VolumeSlider.value;
        // Saves on every slider event, so the value is stored while the user is still dragging.
        TW_ChorusMod.Inst.SaveLocalData();
    }
    public static DlgChorusConsole _ins = new DlgChorusConsole();
}
