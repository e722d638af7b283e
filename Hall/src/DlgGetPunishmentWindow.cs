/*
 * Shows a dialog that plays an SVGA or video effect described by a TotalRoomGiftData. Open stores
 * the data, loads the prefab and pushes the dialog's name onto UINameStack. OnInit binds four
 * widgets, and OnShow registers for SVGA_END, starts playback and arms a timer. The dialog closes
 * when SVGA_END arrives, when the timer fires or on a native back press while it is topmost, and
 * OnHide removes the listener and the timer.
 */
using System;
using Common.Config;
using Newtonsoft.Json;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.UI;

public class DlgGetPunishmentWindow : DlgBase
{
    public static DlgGetPunishmentWindow _ins = new DlgGetPunishmentWindow();
    TotalRoomGiftData _totalRoomGiftData;

    UIImage _headImage;
    SvgaComponent _headIcon;
    UIText _name;
    UIText _desc;
    
    private GmTimer _gmTimer;


    public override void Open(Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            // A param of another type leaves the field null, and a null param keeps the data from
            // the previous open.
            _totalRoomGiftData = param as TotalRoomGiftData;
        }
        LoadPrefab("DlgGetPunishmentWindow", closeF, trs);

        // Pushing the name here lets NativeBackBtnEvent and OnPlayFinish check whether this dialog
        // is on top.
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void OnInit( GameObject Go )
    {
        GameObject[] aGameObjs = m_Dlg.relatedGameObject;
        _headImage = aGameObjs[0].GetComponent<UIImage>();
        _headIcon = aGameObjs[1].GetComponent<SvgaComponent>();
        _name = aGameObjs[2].GetComponent<UIText>();
        _desc = aGameObjs[3].GetComponent<UIText>();
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        // This removal pairs with the add in OnShow, so repeated show and hide cycles never stack
        // up listeners.
        AMessageProcess.DelMessageListenerStr((int)Message.SVGA_END, OnPlayFinish);
        if (_gmTimer != null)
        {
            // Dropping the timer stops a 10-second Close from firing after the dialog has already
            // been hidden.
            TimerManager.Instance.RemoveTimer(_gmTimer);
            _gmTimer = null;
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        AMessageProcess.AddMessageListenerStr((int)Message.SVGA_END, OnPlayFinish);
        TotalRoomGiftData data = _totalRoomGiftData;
        // teacherid is passed as a string and attr is serialized to JSON before going to the
        // player.
        RALBETOR.PlaySvga(data.svga_app, data.pathpic, data.teacherid.ToString(),JsonConvert.SerializeObject(data.attr),true, 0, true, data.video_app_url, data.video_type, data.video_sound);
        // Acts as a fallback: the dialog closes 10 seconds after showing even if SVGA_END never
        // arrives.
        _gmTimer = TimerManager.Instance.CreateTimer(TimerType.PERMANENT, false, 10f, () =>
        {
            Close();
        });
    }
    
    private void OnPlayFinish(string response)
    {
        SDKBackData model = JsonConvert.DeserializeObject<SDKBackData>( response );
        Close();
        // The name is popped only when it is on top, so a dialog opened above this one stays on
        // the stack. When the stack becomes empty, TopUIName keeps its old value.
        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
    }

    /// <summary>
    /// Android掉SDK返回的时候，将关闭这个窗口
    /// </summary>
    /// <param name="aArg"></param>
    public override void NativeBackBtnEvent( System.Object aArg )
    {
        // Back presses are ignored unless this dialog is the recorded top UI.
        if (TopUIName == mz_Name)
        {
            Close();
            if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
            {
                UINameStack.Pop();
                if (UINameStack.Count > 0)
                {
                    TopUIName = UINameStack.Peek();
                }
            }
        }
    }
}
