/*
 * Shows the chat settings panel for one other user, whose uid arrives as the Open parameter, and
 * wires its toggles to follow, block and other per-user switches. Open pushes the dialog name onto
 * the shared UINameStack and GoBack pops it, so TopUIName names this dialog only while it is on
 * top. OnShow subscribes to the follow and block refresh events and requests the user's info,
 * filling the header when the callback arrives; OnHide removes the same two subscriptions. Each
 * toggle handler flips an integer value on one toggle of a pair, and the follow and block handlers
 * also send the change through TW_NimMod.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Selrevio.Proto;
using IxsaRa;
using GameCode.Scripts.Manager;

/// <summary>
/// 聊天室设置
/// </summary>

public class DlgChatSetting : DlgBase
{
    /// <summary>
    /// Target user id, unboxed from the Open parameter; it keys the Attend, UnAttend, SetBlack and
    /// report calls and filters incoming refresh events.
    /// </summary>
    private int uid;
    /// <summary>
    /// Set from the nickname in the OnShow callback, so a report opened before that callback
    /// carries the previous value, or null the first time.
    /// </summary>
    private string userName;
    private string teacherid = "";
    /// <summary>
    /// User info from the last OnShow callback; OnPlayerInfoClick treats null as not yet loaded.
    /// </summary>
    private UserInfoResponsedData mUserinfo;
    /// <summary>
    /// Single shared instance, so fields keep their values between openings.
    /// </summary>
    public static DlgChatSetting _ins = new DlgChatSetting();
    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgChatSetting", closeF, trs);
        // param must be a boxed int; any other type throws InvalidCastException here.
        uid = (int)param;
        DlgBase.UINameStack.Push(mz_Name);
        DlgBase.TopUIName = DlgBase.UINameStack.Peek();
    }
    public override void OnInit(GameObject go)
    {
        // The order of relatedGameObject in the prefab decides which component each key gets:
        // index 0 is the header item and 1–10 are five toggle pairs, with "Two" before "One".
        GameObject[] gos = m_Dlg.relatedGameObject;
        m_Cmp["PlayerInfo"] = gos[0].GetComponent<UIItem>();
        m_Cmp["OnTopUIToggleCheckTwo"] = gos[1].GetComponent<UIToggle>();
        m_Cmp["OnTopUIToggleCheckOne"] = gos[2].GetComponent<UIToggle>();
        m_Cmp["OnConcernUIToggleCheckTwo"] = gos[3].GetComponent<UIToggle>();
        m_Cmp["OnConcernUIToggleCheckOne"] = gos[4].GetComponent<UIToggle>();
        m_Cmp["OnMessageProhibitUIToggleCheckTwo"] = gos[5].GetComponent<UIToggle>();
        m_Cmp["OnMessageProhibitUIToggleCheckOne"] = gos[6].GetComponent<UIToggle>();
        m_Cmp["OnDoNotLikeUIToggleCheckTwo"] = gos[7].GetComponent<UIToggle>();
        m_Cmp["OnDoNotLikeUIToggleCheckOne"] = gos[8].GetComponent<UIToggle>();
        m_Cmp["OnAcceptStrangerMessageUIToggleCheckTwo"] = gos[9].GetComponent<UIToggle>();
        m_Cmp["OnAcceptStrangerMessageUIToggleCheckOne"] = gos[10].GetComponent<UIToggle>();

        SetEvent(10, 900, GoBack);
        SetEvent(10, 0, OnPlayerInfoClick);

        //OnTopUIToggleClick
        SetEvent(22, 1, OnChatTopUIToggleClick);
        SetEvent(22, 2, OnConcernToggleClick);
        SetEvent(22, 3, OnMessageProhibitUIToggleClick);
        SetEvent(22, 4, OnDoNotLikeUIToggleClick);
        SetEvent(22, 5, OnAcceptStrangerMessageUIToggleClick);

        //设置背景
        SetEvent(10, 6, SetChatBg);

        SetEvent(10, 7, OpenComPlaintPage);
    }

    //开启留言区举报界面
    private void OpenComPlaintPage(int a, object b)
    {
        // Passed as object[] { uid, name }, the shape DlgComplaint.Open reads to report a user
        // rather than the current room.
        object[] obj = new object[] { uid, userName };
        DlgComplaint._ins.Open(null, null, obj);
    }
    //设置背景
    private void SetChatBg(int a,object b)
    {
        // Shows a toast only; no background setting is stored.
        UIHallUtils.ShowToast("敬请期待");
    }
    private void OnChatTopUIToggleClick(int a, object b)
    {
        // The "Two" toggle's value holds the current state as 1 or 0. When it is 1, the click
        // switches on the paired "One" toggle and clears the value; otherwise it sets the value to
        // 1. The four handlers below follow the same pattern.
        if (Tp<UIToggle>.Get(m_Cmp["OnTopUIToggleCheckTwo"]).value == 1)
        {
            (Tp<UIToggle>.Get(m_Cmp["OnTopUIToggleCheckOne"]) as Toggle).isOn = true;
            Tp<UIToggle>.Get(m_Cmp["OnTopUIToggleCheckTwo"]).value = 0;
        }
        else
        {
            Tp<UIToggle>.Get(m_Cmp["OnTopUIToggleCheckTwo"]).value = 1;
        }
    }

    private void OnConcernToggleClick(int a, object b)
    {
        if (Tp<UIToggle>.Get(m_Cmp["OnConcernUIToggleCheckTwo"]).value == 1)
        {
            (Tp<UIToggle>.Get(m_Cmp["OnConcernUIToggleCheckOne"]) as Toggle).isOn = true;
            Tp<UIToggle>.Get(m_Cmp["OnConcernUIToggleCheckTwo"]).value = 0;
            // The local value changes first, then the unfollow (1 → 0) or follow (0 → 1) request
            // goes to TW_NimMod with the target uid.
            Singleton<TW_NimMod>.Inst.UnAttend(uid);
        }
        else
        {
            Tp<UIToggle>.Get(m_Cmp["OnConcernUIToggleCheckTwo"]).value = 1;
            Singleton<TW_NimMod>.Inst.Attend(uid);
        }
    }

    private void OnMessageProhibitUIToggleClick(int a, object b)
    {
        if (Tp<UIToggle>.Get(m_Cmp["OnMessageProhibitUIToggleCheckTwo"]).value == 1)
        {
            (Tp<UIToggle>.Get(m_Cmp["OnMessageProhibitUIToggleCheckOne"]) as Toggle).isOn = true;
            Tp<UIToggle>.Get(m_Cmp["OnMessageProhibitUIToggleCheckTwo"]).value = 0;
        }
        else
        {
            Tp<UIToggle>.Get(m_Cmp["OnMessageProhibitUIToggleCheckTwo"]).value = 1;
        }
    }

    private void OnDoNotLikeUIToggleClick(int a, object b)
    {
        if (Tp<UIToggle>.Get(m_Cmp["OnDoNotLikeUIToggleCheckTwo"]).value == 1)
        {
            (Tp<UIToggle>.Get(m_Cmp["OnDoNotLikeUIToggleCheckOne"]) as Toggle).isOn = true;
            Tp<UIToggle>.Get(m_Cmp["OnDoNotLikeUIToggleCheckTwo"]).value = 0;
            // The block state sent is the new value: 0 clears it and 1 blocks, matching SetBlack's
            // parameter.
            SetBlack(0);
        }
        else
        {
            Tp<UIToggle>.Get(m_Cmp["OnDoNotLikeUIToggleCheckTwo"]).value = 1;
            SetBlack(1);
        }
    }

    private void OnAcceptStrangerMessageUIToggleClick(int a, object b)
    {
        if (Tp<UIToggle>.Get(m_Cmp["OnAcceptStrangerMessageUIToggleCheckTwo"]).value == 1)
        {
            (Tp<UIToggle>.Get(m_Cmp["OnAcceptStrangerMessageUIToggleCheckOne"]) as Toggle).isOn = true;
            Tp<UIToggle>.Get(m_Cmp["OnAcceptStrangerMessageUIToggleCheckTwo"]).value = 0;
        }
        else
        {
            Tp<UIToggle>.Get(m_Cmp["OnAcceptStrangerMessageUIToggleCheckTwo"]).value = 1;
        }
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        // Removes exactly the two handlers and event names that OnShow adds; the names must match
        // character for character, including the trailing underscores.
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_RefreshAttentState", OnAttentChanged);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_RefreshBlackState__", OnBlackChanged);
    }

    public override void OnShow()
    {
        base.OnShow();
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshAttentState", OnAttentChanged);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshBlackState__", OnBlackChanged);
        // The lookup is asynchronous; the lambda fills the header when the user info arrives, not
        // during OnShow itself.
        Singleton<TW_PlayerMod>.Inst.GetUserInfoByUid(uid, userInfo =>
        {
            mUserinfo = userInfo;
            // Indices into the header item: 0 is the avatar, 1 the nickname text, 2 the VIP icon
            // and 3 the gender badge with Age and GenderFlag children.
            HttpLoad.inst.LoadGif(userInfo.avatar, Tp<UIItem>.Get(m_Cmp["PlayerInfo"]).relatedGameObject[0].GetComponent<UIImage>());
            Tp<UIItem>.Get(m_Cmp["PlayerInfo"]).relatedGameObject[1].GetComponent<UIText>().SetText(userInfo.nickname);
            userName = userInfo.nickname;

            HttpLoad.inst.LoadGif(userInfo.vipicon, Tp<UIItem>.Get(m_Cmp["PlayerInfo"]).relatedGameObject[2].GetComponent<UIImage>());
            Tp<UIItem>.Get(m_Cmp["PlayerInfo"]).relatedGameObject[3].transform.Find("Age").GetComponent<UIText>().SetText(userInfo.age.ToString() ?? "");

            // Only sex 1 recolours the badge and swaps its sprite; any other value keeps the
            // prefab's default look.
            if (userInfo.sex == 1)
            {
                Tp<UIItem>.Get(m_Cmp["PlayerInfo"]).relatedGameObject[3].GetComponent<UIImage>().color = new Color32(132, 211, 245, 255);
                Tp<UIItem>.Get(m_Cmp["PlayerInfo"]).relatedGameObject[3].transform.Find("GenderFlag").GetComponent<UIImage>().SetSprite("icon_gender_boy");
            }

            // Passes the target uid and then the signed-in user's uid, both as strings.
            Singleton<TW_NimMod>.Inst.GetTeacherMainInfoBack(userInfo.uid.ToString(), Singleton<TW_PlayerMod>.Inst.m_SelfUserInfo.uid.ToString());
        });
    }

    /// <summary>
    /// Expects object[] { userId, state }. Events for other users are ignored, and only state 1
    /// changes the UI, switching the follow toggle on and setting its value to 1; state 0 leaves
    /// the toggle as it is.
    /// </summary>
    private void OnAttentChanged(object obj)
    {
        if (obj == null)
        {
            return;
        }
        object[] datas = obj as object[];
        int userId = Convert.ToInt32(datas[0]);
        int state = Convert.ToInt32(datas[1]);
        if (userId != uid)
        {
            return;
        }
        if (state == 1)
        {
            (Tp<UIToggle>.Get(m_Cmp["OnConcernUIToggleCheckTwo"]) as Toggle).isOn = true;
            Tp<UIToggle>.Get(m_Cmp["OnConcernUIToggleCheckTwo"]).value = 1;
        }
    }

    /// <summary>
    /// Same payload and filtering as OnAttentChanged, applied to the block toggle pair.
    /// </summary>
    private void OnBlackChanged(object obj)
    {
        if (obj == null)
        {
            return;
        }
        object[] datas = obj as object[];
        int userId = Convert.ToInt32(datas[0]);
        int state = Convert.ToInt32(datas[1]);
        if (userId != uid)
        {
            return;
        }
        if (state == 1)
        {
            (Tp<UIToggle>.Get(m_Cmp["OnDoNotLikeUIToggleCheckTwo"]) as Toggle).isOn = true;
            Tp<UIToggle>.Get(m_Cmp["OnDoNotLikeUIToggleCheckTwo"]).value = 1;
        }
    }

    private void OnPlayerInfoClick(int a, object b)
    {
        if (mUserinfo != null)
        {
            //1是老师
            if (mUserinfo.teacher == 1 || mUserinfo.vip > 1)
            {
                DlgUserMainPage._ins.Open(null, null, new object[] { uid, 1 });
            }
            else
            {
                UIHallUtils.ShowToast("暂无法查看该用户个人主页");
            }
        }
        else
        {
            UIHallUtils.ShowToast("暂无法查看该用户个人主页");
        }
    }

    private void GoBack(int a, object b)
    {
        // Pops only when this dialog's name is on top, so a stack that changed while the dialog
        // was open is left alone; TopUIName is refreshed only if an entry remains.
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
    public override void NativeBackBtnEvent(object b)
    {
        // Ignored unless this dialog is topmost, so a back press acts only on the top dialog.
        if (DlgBase.TopUIName == mz_Name)
            GoBack(0, null);
    }

    /// <summary>
    /// 设置黑名单
    /// </summary>
    /// <param name="state">0是正常，1是拉黑</param>
    private void SetBlack(int state)
    {
        Singleton<TW_NimMod>.Inst.SetBlack(uid, state);
    }
}
