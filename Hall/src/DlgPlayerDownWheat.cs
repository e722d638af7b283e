/*
 * Shows a panel that slides up on init and down before closing, offering a down-wheat action. Open
 * takes either an int user id, which allows the action, or an object array holding an id, an allow
 * flag and an optional callback. Both close paths animate the content back down, call Close, and
 * pop this dialog's name from UINameStack only if it is on top.
 */
using UnityEngine;
using DG.Tweening;
using System;
using Selrevio.Proto;

public class DlgPlayerDownWheat
: DlgBase
{
    public override void Open(System.Action closeF, Transform trs, object param)
    {
        // Any param type other than int or object[] leaves the fields as the previous Open set
        // them, since the one shared instance is reused.
        if (param is int)
        {
            _uid = Convert.ToInt32(param);
            canDownWheat = true;
            downWheatAct = null;
        }
        else if (param is object[])
        {
            var p = param as object[];
            _uid = Convert.ToInt32(p[0]);
            canDownWheat = (bool)p[1];
            if (p.Length >= 3)
            {
                downWheatAct = (Action)p[2];
            }
            else
            {
                downWheatAct = null;
            }
        }
        LoadPrefab("DlgPlayerDownWheat", closeF, trs, "");
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void Clear()
    {
        base.Clear();
        _uid = 0;
    }

    public override void OnInit(GameObject Go)
    {
        var objs = m_Dlg.relatedGameObject;
        _content = objs[1].transform;
        _btnDownWheat = objs[1].GetComponent<UIButton>();

        // Content starts at m_EndY (-50) and moves to m_StartY (150) in 0.25 seconds; closing
        // moves it back to -50.
        _content.localPosition = new Vector3(0, m_EndY, 0);
        _content.DOLocalMoveY(m_StartY, 0.25f).SetEase(Ease.InBack);
        SetEvent((int)AreaEventID.UI_Click, (int)UIEventID.Close, OnCloseButtonClick);
        SetEvent((int)AreaEventID.UI_Click, (int)UIEventID.TW_DownWheat, OnDownWheatClick);
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
    }

    public override void OnShow()
    {

    }

    private void OnDownWheatClick(int a, object b)
    {
        // When allowed, DownWheat runs and the slide-out starts. downWheatAct is invoked at once,
        // before the animation ends and Close runs. When not allowed, a toast shows and the dialog
        // stays open.
        if (canDownWheat)
        {
            IxsaRa.Singleton<TW_RoomMod>.Inst.DownWheat();
            Sequence s = DOTween.Sequence();
            Ease ease = Ease.OutBack;
            s.Append(_content.DOLocalMoveY(m_EndY, 0.25f).SetEase(ease))
            .AppendCallback(() =>
            {
                Close();
                // The pop happens only when this dialog's name is on top, so another dialog's
                // entry is never removed; TopUIName then follows the new top if one is left.
                if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
                {
                    UINameStack.Pop();
                    if (UINameStack.Count > 0)
                    {
                        TopUIName = UINameStack.Peek();
                    }
                }
            }).Play();
            downWheatAct?.Invoke();
        }
        else
        {
            UIHallUtils.ShowToast("服务老板后再离开哦~");
        }
        
    }
    private void OnCloseButtonClick(int a, object b)
    {
        Sequence s = DOTween.Sequence();
        Ease ease = Ease.OutBack;
        s.Append(_content.DOLocalMoveY(m_EndY, 0.25f).SetEase(ease))
         .AppendCallback(() =>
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
         }).Play();
    }

    public override void NativeBackBtnEvent(System.Object b)
    {
        // The back button acts only while this dialog is on top.
        if (TopUIName == mz_Name)
        {
            OnCloseButtonClick(0, null);
        }
    }

    private Transform _content;
    private UIButton _btnDownWheat;
    private float m_EndY = -50f;
    private float m_StartY = 150f;
    private int _uid;
    private UserInfoResponsedData m_UserInfo;
    /// <summary>
    /// Open sets this flag; when it is false, the down-wheat click only shows a toast.
    /// </summary>
    bool canDownWheat = true;
    System.Action downWheatAct;
    public static DlgPlayerDownWheat _ins = new DlgPlayerDownWheat();
}
