using System;
using UnityEngine;

/// <summary>The list of private chats (the messages tab); ClearRed marks one chat read.</summary>
public class DlgMessageUserList : DlgBase
{
    public static DlgMessageUserList _ins = new DlgMessageUserList();

    public override void Open(Action closeF, Transform trs, object param)
    {
        DlgBottom._ins.SetCurrentType(BottomComponent.HallPageType.Message);
        LoadPrefab("DlgMessageUserList", closeF, trs);
    }

    /// <summary>The chat with uid has nothing unread any more, here and at the IM server.</summary>
    public void ClearRed(int uid)
    {
        var nim = IxsaRa.Singleton<TW_NimMod>.Inst;
        if (nim.mContacts != null && nim.mContacts.TryGetValue(uid.ToString(), out var contact))
        {
            contact.unreadCount = 0;
        }
        nim.SetSessionUnreadCountZero(NIM.Session.NIMSessionType.kNIMSessionTypeP2P, uid.ToString(), null);
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshTotalMessageRedDot", nim.RealUnReadCount);
    }
}
