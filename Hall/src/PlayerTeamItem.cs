/*
 * Seat item in a team room that shows a speaking animation over a head. While it is enabled, each
 * AGORA_VOLUME message makes it look up the user at its seat in the room's team dictionary. If
 * AgoraManager reports volume for that user, it plays the animation and restarts a 1.6 second
 * timer that pauses and hides it. SetItem must set the seat position before messages can match a
 * user.
 */
using IxsaRa;
using Selrevio;
using UnityEngine;
using Const = Selrevio.Const;

public class PlayerTeamItem : MonoBehaviour {
    private SvgaComponent u_HeadVolume;

    private int m_Pos;
    private GmTimer m_VolumeTimer;

    private void Awake() {
        var obj = gameObject.GetComponent<UIItem>().relatedGameObject;
        // Slot 5 of the item's related objects is expected to carry the SvgaComponent.
        u_HeadVolume = obj[5].GetComponent<SvgaComponent>();
    }

    private void OnEnable() {
        // Listening only while enabled, and removing the listener in OnDisable, keeps hidden items
        // from reacting.
        AMessageProcess.AddMessageListenerNet((int)Selrevio.Enum.MsgType.AGORA_VOLUME, OnRecvAgoraVolume);
    }

    private void OnDisable() {
        AMessageProcess.DelMessageListenerNet((int)Selrevio.Enum.MsgType.AGORA_VOLUME, OnRecvAgoraVolume);
    }

    public void SetItem(int pos) {
        m_Pos = pos;
    }

    private void OnRecvAgoraVolume(NetResponse resp) {
        CheckAgoraVolume();
    }

    public void CheckAgoraVolume() {
        if (TW_RoomMod.Inst.m_TeamUserDic.ContainsKey(m_Pos)) {
            int _uid = TW_RoomMod.Inst.m_TeamUserDic[m_Pos].uid;
            // The local user is queried with uid 0 instead of their own uid. Other users are
            // queried by their uid.
            if (_uid == Const.Store.userData.uid) {
                if (AgoraManager.inst.GetVolumeByUid(0)) {
                    ShowAgoraVolume();
                }
            }
            else {
                if (AgoraManager.inst.GetVolumeByUid(_uid)) {
                    ShowAgoraVolume();
                }
            }
        }
    }

    private void ShowAgoraVolume() {
        // Without the component, any pending hide timer is dropped and nothing is shown.
        if (null == u_HeadVolume) {
            TimerManager.Instance.RemoveTimer(m_VolumeTimer);
            return;
        }

        Utils.SafeActive(u_HeadVolume.gameObject, true);

        // Playback starts only when the animation is not already playing, so repeated volume
        // reports keep it running instead of restarting it.
        if (!u_HeadVolume.IsPlaying()) {
            TeamUserData mUserSwitch = TW_RoomMod.Inst.m_TeamUserDic[m_Pos];
            string s_Url = "https://cdn.example/activity/11de423bc0bd6ea9acca4cad510a1fe3.svga";
            // A user's own voices value replaces the default animation.
            if (!string.IsNullOrEmpty(mUserSwitch.voices)) {
                s_Url = mUserSwitch.voices;
            }

            u_HeadVolume.PlaySvga(s_Url, null, 0, null);
        }

        // Replacing the timer on every report means the animation hides 1.6 seconds after the last
        // report, not after the first.
        TimerManager.Instance.RemoveTimer(m_VolumeTimer);
        m_VolumeTimer = TimerManager.Instance.CreateTimer(TimerType.MONO_INTERVAL, false, 1.6f, delegate {
            u_HeadVolume.Pause();
            Utils.SafeActive(u_HeadVolume.gameObject, false);
        });
    }

    private void OnDestroy() {
        // Removes the timer so its callback cannot touch this destroyed item.
        TimerManager.Instance.RemoveTimer(m_VolumeTimer);
    }
}
