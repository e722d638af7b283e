/*
 * A floating window for a voice team of two: it shows the partner's avatar and online marker and
 * the local microphone state, and it can be dragged to either screen edge. Open needs a
 * DlgWkAudioTeamFloatData. It loads the prefab the first time; after that it only refreshes
 * through OnShow. OnInit binds the prefab objects and handlers, computes the vertical drag limits
 * from the screen height, and places the float at its start point. OnShow subscribes to voice
 * changes and fills the view, and OnHide unsubscribes. The close button leads to a confirmation
 * dialog that destroys the team through WkRoomAudioTeamMod.
 */
using System;
using GameCode.Scripts.Manager;
using UnityEngine;
namespace WolfKill;

/// <summary>
/// 1V1语音组队悬浮窗
/// </summary>
public class DlgWkAudioTeamFloat : DlgBase
{
    public DlgWkAudioTeamFloatData floatdata;

    /// <summary>
    /// Horizontal snap offset. A released float goes to +posX on the right half or -posX on the
    /// left half.
    /// </summary>
    private float posX = 375f;

    /// <summary>
    /// Placeholder only. OnInit overwrites it with a value derived from Screen.height.
    /// </summary>
    private float Bottom = -150 + -375;

    private float Top = 150 + 375;

    private Transform u_Float;

    private RectTransform u_Window;

    private UIImage _icon;

    private GameObject _loadingObj;

    private GameObject _onlineObject;

    private GameObject _audioCloseObj;

    private GameObject _audioOpenObj;

    /// <summary>
    /// Shared instance through which callers open this window.
    /// </summary>
    public static DlgWkAudioTeamFloat _ins = new DlgWkAudioTeamFloat();

    public override void Open(Action closeF, Transform trs, object param)
    {
        // A param of any other type leaves floatdata null and returns without loading or
        // refreshing anything.
        floatdata = param as DlgWkAudioTeamFloatData;
        if (floatdata == null)
        {
            return;
        }
        // When m_OnOpen is set, the prefab is not loaded again; OnShow repaints it with the new
        // floatdata.
        if (m_OnOpen)
        {
            OnShow();
            return;
        }
        LoadPrefab("DlgWkAudioTeamFloat", closeF, trs);
    }

    public override void OnShow()
    {
        base.OnShow();
        // Paired with the removal in OnHide, so the handler only runs while the window is shown.
        Events.TeamAudio.OnVoiceChanged += OnVoiceChanged;
        SetFloatInfo();
        FreshVoice();
    }

    public override void OnHide(int Code)
    {
        Events.TeamAudio.OnVoiceChanged -= OnVoiceChanged;
        base.OnHide(Code);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override void OnInit(GameObject Go)
    {
        // The handlers below depend on this fixed order of relatedGameObject (indices 0 to 6) in
        // the prefab.
        GameObject[] relatedGameObject = m_Dlg.relatedGameObject;
        u_Float = relatedGameObject[0].transform;
        u_Window = relatedGameObject[1].GetComponent<RectTransform>();
        _icon = relatedGameObject[2].GetComponent<UIImage>();
        _loadingObj = relatedGameObject[3];
        _onlineObject = relatedGameObject[4];
        _audioCloseObj = relatedGameObject[5];
        _audioOpenObj = relatedGameObject[6];
        // The close and voice buttons get their handlers here, and OnBtnUp is registered as the
        // release handler that repositions the float.
        SetEvent(10, 1, OnCloseButtonClick);
        SetEvent(10, 2, OnVoiceButtonClick);
        SetEvent(82, 300, OnBtnUp);
        // Screen.height / 2 is integer division. For a height of 1920 this gives Bottom = -760 and
        // Top = 810 in local units.
        Bottom = -Screen.height / 2 + 200;
        Top = Screen.height / 2 - 150;
        SetBornPos();
    }

    private void OnBtnUp(int index, object b)
    {
        object[] array = b as object[];
        // The float is repositioned only when the first event argument is -1. Element 5 then
        // carries the screen point.
        if (Convert.ToInt32(array[0]) == -1)
        {
            Vector2 screenPoint = (Vector2)array[5];
            Vector2 localPoint = default(Vector2);
            // Converts the release point into u_Window's local space using the UI camera, so the
            // limits below compare in the same space as u_Float.localPosition.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(u_Window, screenPoint, UIRoot.instance.GetUICamera(), out localPoint);
            // Snaps to an edge. For example, x = 120 becomes 375, and x = -10 or exactly 0 becomes
            // -375.
            localPoint.x = ((localPoint.x > 0f) ? posX : (0f - posX));
            // Clamps y into [Bottom, Top]. With the 1920 example, y = -900 becomes -760 and y =
            // 900 becomes 810.
            localPoint.y = ((localPoint.y < Bottom) ? Bottom : localPoint.y);
            localPoint.y = ((localPoint.y > Top) ? Top : localPoint.y);
            u_Float.localPosition = localPoint;
        }
    }

    private void SetBornPos()
    {
        // The start point is fixed on the right side and is not clamped to Bottom/Top.
        Vector2 localPosition = new Vector2(375f, -650f);
        u_Float.localPosition = localPosition;
    }

    private void SetFloatInfo()
    {
        // Requires audioTeamUser and its UserInfo to be non-null.
        ShowIcon(floatdata.audioTeamUser.UserInfo.HeadImg);
        ShowOnline(floatdata.audioTeamUser.Online);
    }

    private void ShowIcon(string url)
    {
        // The spinner stays visible until LoadGif's completion callback hides it.
        if (_loadingObj != null)
        {
            CommonUIUtils.PlayRotation(_loadingObj.transform);
            _loadingObj.SetActive(value: true);
        }
        // Resets to a placeholder sprite and clears the previous GIF first, so the last avatar
        // does not linger while the new one loads.
        _icon.SetSprite("transparent_picture_wk");
        ((Component)_icon).GetComponent<GifTextureContent>().Clear();
        HttpLoad.inst.LoadGif(url, _icon, delegate
        {
            if (_loadingObj != null)
            {
                _loadingObj.SetActive(value: false);
            }
        });
    }

    private void ShowOnline(int online)
    {
        // The online marker is shown only when Online equals 0.
        Utils.SafeActive(_onlineObject, online == 0);
    }

    private void FreshVoice()
    {
        // Exactly one of the two icons is active, mirroring LocalSpeak.
        Utils.SafeActive(_audioCloseObj, !IxsaRa.Singleton<WkRoomAudioTeamMod>.Inst.LocalSpeak);
        Utils.SafeActive(_audioOpenObj, IxsaRa.Singleton<WkRoomAudioTeamMod>.Inst.LocalSpeak);
    }

    private void OnVoiceChanged()
    {
        FreshVoice();
    }

    private void OnCloseButtonClick(int a, object b)
    {
        CloseCurrAudioTeam();
    }

    private void OnVoiceButtonClick(int a, object b)
    {
        Debugger.Log("OnVoiceButtonClick");
        // Only toggles the module flag. The icons do not change here; they update when
        // OnVoiceChanged fires and calls FreshVoice.
        bool localSpeak = IxsaRa.Singleton<WkRoomAudioTeamMod>.Inst.LocalSpeak;
        IxsaRa.Singleton<WkRoomAudioTeamMod>.Inst.LocalSpeak = !localSpeak;
    }

    /// <summary>
    /// Closes without the confirmation dialog that the close button goes through.
    /// </summary>
    public void RealClose()
    {
        Close();
    }

    private void CloseCurrAudioTeam()
    {
        // Only the right button's action destroys the team. It passes the team id, the partner's
        // user id and the current room id as a string. The window itself is not closed here.
        DialogCommonParam dialogCommonParam = new DialogCommonParam();
        dialogCommonParam.titleText = string.Empty;
        dialogCommonParam.text = $"本次操作会取消1V1组队邀请状态";
        dialogCommonParam.leftBtnText = "取消";
        dialogCommonParam.rightBtnText = "确认";
        dialogCommonParam.rightBtnAction = delegate
        {
            IxsaRa.Singleton<WkRoomAudioTeamMod>.Inst.CswwroomAudioTeamDestroy(floatdata.audioTeamId, floatdata.audioTeamUser.UserInfo.UserId, IxsaRa.Singleton<RoomMod>.Inst.RoomID.ToString());
        };
        DialogCommon._ins.Open(null, null, dialogCommonParam);
    }
}
