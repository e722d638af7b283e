/*
 * Shows the users of the current chorus room in a scrolling list. On show it stores the room's
 * Cid, subscribes to a refresh event and reloads. A reload asks TW_ChorusMod for that Cid's user
 * list and resets the scrolling list to the returned count. The list then calls OnItemUpdate for
 * each row, which binds an entry of the mod's ChorusUserList to a ChorusUserView on that row.
 */
using Game;
using GameCode.Scripts.Manager;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DlgChorusPlayerView : DlgSimpleRoom
{
    public static DlgChorusPlayerView _ins = new DlgChorusPlayerView();

    UISlider _VolumeSlider;
    UIUpdateableScrollingList _ScrollingList;
    private GameObject _TeamItemTemplate;

    int _Cid;

    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgChorusPlayerView", closeF, trs, "");

        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void OnInit(GameObject Go)
    {
        base.OnInit(Go);

        GameObject[] relatedGameObject = m_Dlg.relatedGameObject;
        _TeamItemTemplate = relatedGameObject[3];
        _ScrollingList = relatedGameObject[12].GetComponent<UIUpdateableScrollingList>();
        SetEvent(10, -1, OnClickCloseBtnEvt);
        SetEvent(180, 300, OnItemUpdate);
    }

    void OnClickCloseBtnEvt(int arg1, object arg2)
    {
        Close();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override void OnShow()
    {
        base.OnShow();
        _Cid = IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Cid;
        // This subscription is removed again in OnHide, so refresh events only reload the list
        // while the dialog is shown.
        LE_Single<LE_Event_Mgr>.Get().AddEvent("CHORUS_ROOM_REFRESH_USER_LIST", _UpdateUserList);
        ReloadPage();
    }

    void _UpdateUserList(object list)
    {
        ReloadPage();

    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("CHORUS_ROOM_REFRESH_USER_LIST", _UpdateUserList);
    }

    public void SetUIState(UIState state)
    {
        if (m_Dlg != null)
        {
            m_Dlg.uiState = state;
        }
    }

    private void ReloadPage()
    {
        _ScrollingList.UpdateLoadingState(true);
        UpdateTeamList(true);
    }
    public void UpdateTeamList(bool reset)
    {
        IxsaRa.Singleton<TW_ChorusMod>.Inst.GetChorusUserList(_Cid, "", (List<ChorusUserInfo> datas) =>
        {
            // A null result is treated as zero rows, so the list is emptied rather than failing.
            int num = datas != null ? datas.Count : 0;
            _ScrollingList.ResetContentInViewList(true, num, false, false, false);
        });
    }

    void OnItemUpdate(int a, object b)
    {
        // The payload is an object array holding the row index first and the row's Transform
        // second.
        object[] obj = b as object[];
        int index = (int)obj[0];
        Transform transform = (Transform)obj[1];
        // The index is read straight from the mod's cached list, so it must lie within that list's
        // current count.
        ChorusUserInfo data = IxsaRa.Singleton<TW_ChorusMod>.Inst.ChorusUserList[index];
        ChorusUserView chorusTeamItemView = transform.gameObject.GetComponent<ChorusUserView>();
        // Rows are reused, so the view component is added only on a row's first use. Its Awake
        // wires the fields before SetData runs.
        if (chorusTeamItemView == null)
        {
            chorusTeamItemView = transform.gameObject.AddComponent<ChorusUserView>();
        }
        chorusTeamItemView.SetData(data);
    }

    void OnReloadPage(int arg1, object arg2)
    {
        ReloadPage();
    }
}
public class ChorusUserView : MonoBehaviour
{
    UIText _TxtName;
    UIImage _Icon;

    private void Awake()
    {
        GameObject[] relatedGameObject = gameObject.GetComponent<UIItem>().relatedGameObject;
        _TxtName = relatedGameObject[4].GetComponent<UIText>();
        _Icon = relatedGameObject[3].GetComponent<UIImage>();
    }

    public void SetData(ChorusUserInfo data)
    {
        _TxtName.SetText(data.nickname);
        HttpLoad.inst.LoadGifForAvatar(data.avatar, _Icon, () =>
        {
            // The icon's colour is set to white only after the avatar has finished loading.
            _Icon.color = Color.white;
        });
    }
}
