using DG.Tweening;
using GameCode.Scripts.Manager;
using IxsaRa;
using System;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.UI;

public class DlgInviteWindow : DlgBase
{
    /// <summary>
    /// Codes passed to onResult are -1 for closed, 0 for refused and 1 for accepted.
    /// </summary>
    public class InviteWindowAction
    {
        public Action<int, InviteMsg> onResult;
    }
    /// <summary>The codes onResult gets.</summary>
    public enum inviteType
    {
        close = -1,
        refuse = 0,
        accept = 1,
    }
    public static DlgInviteWindow _ins = new DlgInviteWindow();
    private InviteWindowAction resultAction;
    private InviteMsg curInviteMsg;

    #region UI
    private UIImage head;
    private GameObject maleIcon;
    private GameObject femaleIcon;
    private UIText nickname;
    private UIText content;
    #endregion

    public override void Open(Action closeF, Transform trs, object param)
    {
        base.Open(closeF, trs, param);
        LoadPrefab("DlgInviteWindow");
        // A null param keeps the previous result handler.
        if (param != null)
        {
            resultAction = (InviteWindowAction)param;
        }
    }
    public override void OnInit(GameObject Go)
    {
        base.OnInit(Go);
        var ges = m_Dlg.relatedGameObject;
        head = ges[0].GetComponent<UIImage>();
        maleIcon = ges[1];
        femaleIcon = ges[2];
        nickname = ges[3].GetComponent<UIText>();
        content = ges[4].GetComponent<UIText>();

        SetEvent(10, -1, (a, b) => { OnClick(-1); }); //关闭
        SetEvent(10, 1000, (a, b) => { OnClick(0); }); //拒绝
        SetEvent(10, 1001, (a, b) => { OnClick(1); }); //确认
    }

    public override void OnShow()
    {
        base.OnShow();
        GetNextMsg();
    }

    public void GetNextMsg()
    {
        // If no invite is waiting, the handler gets -1 with a null message and the window closes
        // at once.
        curInviteMsg = TW_RoomMod.Inst.GetInviteMsg();
        if (curInviteMsg == null)
        {
            OnClick(-1);
        }
        else
        {
            UpdateInviteMsg();
        }
    }

    private void UpdateInviteMsg()
    {
        HttpLoad.inst.LoadGifForAvatar(curInviteMsg.avatar, head);
        // A sex value other than 1 or 2 shows neither icon.
        maleIcon.SetActive(curInviteMsg.sex == 1);
        femaleIcon.SetActive(curInviteMsg.sex == 2);
        nickname.text = curInviteMsg.nickname;
        content.text = curInviteMsg.msg;
        // Rebuilt after toggling the icons and setting the nickname so the row lays out around
        // whichever icon is visible.
        LayoutRebuilder.ForceRebuildLayoutImmediate(maleIcon.transform.parent.rectTransform());
    }

    private void OnClick(int i)
    {
        // Invoked before Close so the handler can still read CurrentInviteMsg.
        resultAction?.onResult?.Invoke(i, curInviteMsg);
        Close();
    }

    public InviteMsg CurrentInviteMsg()
    {
        return curInviteMsg;
    }
}
