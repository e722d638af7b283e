/*
 * Shows a small menu of room actions: report, exit, cancel and an optional mini-game button. Open
 * accepts null, an Action, or object[] { Action, bool }; the Action replaces the default exit
 * behaviour and the bool decides whether OnShow shows the mini-game button. Cancel and the native
 * back button reset the GoToComplaint flags on both room dialogs and pop this dialog from the
 * shared UI name stack.
 */
using System;
using GameCode.Scripts.Manager;
using IxsaRa;
using Selrevio.Const;
using UnityEngine;
using UnityEngine.UI;

public class DlgMessageComplaint : DlgBase
{
    public static DlgMessageComplaint _ins = new DlgMessageComplaint();
    private bool showMiniGameBtn;
    private GameObject miniGameBtn;

    /// <summary>
    /// Runs once on exit in place of leaving the room, then is cleared.
    /// </summary>
    private Action _LeaveAction;
    public override void Open(Action closeF, Transform trs, object param)
    {
        if (param != null)
        {

            _LeaveAction = param as Action;
            // An object[] carries the action at index 0 and the mini-game flag at index 1, which
            // must be a bool.
            if (param is Array)
            {
                var data = (object[])param;
                _LeaveAction = data[0] as Action;
                showMiniGameBtn = (bool)data[1];
            }
            else
            {
                _LeaveAction = param as Action;
            }
        }
        else
        {
            showMiniGameBtn = false;
            _LeaveAction = null;
        }
        LoadPrefab("DlgMessageComplaint", closeF, trs);
        DlgBase.UINameStack.Push(mz_Name);
        DlgBase.TopUIName = DlgBase.UINameStack.Peek();
    }

    public override void OnInit(GameObject go)
    {
        miniGameBtn = m_Dlg.relatedGameObject[0];

        SetEvent(10, -1, OnCancelBtnClick);

        SetEvent(10, 0, OnComplaintBtnClick);
        SetEvent(10, 1, OnExitRoomBtnClick);
        SetEvent(10, 2, OnCancelBtnClick);
        SetEvent(10, 3, OnMiniGameBtnClick);
    }

    public override void OnShow()
    {
        Debugger.Log("DlgMessageComplaint------OnShow");
        base.OnShow();
        miniGameBtn.SetActive(showMiniGameBtn);
    }
    private void OnComplaintBtnClick(int a, object b)
    {
        // Passes no parameter, so DlgComplaint reports the current room rather than a user.
        DlgComplaint._ins.Open(null, null);
    }
    private void OnExitRoomBtnClick(int a, object b)
    {
        // A supplied leave action runs instead of the room teardown and is then cleared, so a
        // second exit click takes the default path.
        if (_LeaveAction != null)
        {
            _LeaveAction.Invoke();
            _LeaveAction = null;
            Close();
            return;
        }
        // Default path: drop the floating window's data and close it, clear both rooms' complaint
        // flags, then leave the room and return to the previous page.
        DlgFloat._ins.floatdata = null;
        DlgFloat._ins.Close();
        DlgChatRoom._ins.GoToComplaint = false;
        DlgSongRoom._ins.GoToComplaint = false;
        Singleton<TW_RoomMod>.Inst.LeaveRoom();
        Singleton<TW_RoomMod>.Inst.CloseChatroomAndOpenLastPage();
        Close();
    }

    private void OnCancelBtnClick(int a, object b)
    {
        DlgChatRoom._ins.GoToComplaint = false;
        DlgSongRoom._ins.GoToComplaint = false;
        Close();
        if (DlgBase.UINameStack.Count > 0 && DlgBase.UINameStack.Peek() == mz_Name)
        {
            DlgBase.UINameStack.Pop();
            if (DlgBase.UINameStack.Count > 0)
            {
                DlgBase.TopUIName = DlgBase.UINameStack.Peek();
            }
        }
    }
    private void OnMiniGameBtnClick(int a, object b)
    {
        DlgMiniGame._ins.Open();
        Close();
    }

    public override void NativeBackBtnEvent(object b = null)
    {
        if (DlgBase.TopUIName == mz_Name)
            OnCancelBtnClick(0, null);
    }
}
