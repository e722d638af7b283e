/*
 * Drives the voice-volume indicator for one player. A net message listener registered in InitItem
 * reads that player's volume from AgoraManager, sets a fill image and raises speak or stop events.
 * Between messages, Update lowers the fill each frame so the bar fades, and it hides the object
 * once the fill reaches zero. Clear, which OnDestroy also calls, resets uid and fill and removes
 * the listener. Messages that arrive while the item is not initialized are ignored.
 */
using UnityEngine;

namespace WolfKill
{
    public class WkAgoraSoundItem : MonoBehaviour
    {
        public UIImage imgSpeak;
        public UIImage VolumImageBg;
        public UIImage VolumImage;
        public int uid;
        /// <summary>
        /// The fill drops by this much per second, so a full bar (1.0) empties in about 0.77 s.
        /// </summary>
        private float reduceSpeed = 1.3f;

        private bool _initialized = false;
        private void OnDestroy()
        {
            Clear();
        }

        void Update()
        {
            if (VolumImage.fillAmount > 0)
            {
                //由于事件只是在声音变动时调用的，所以我们在这里做一个类似过渡平滑的东西
                float currentVal = VolumImage.fillAmount;
                float dt = Time.deltaTime;
                float val = reduceSpeed * dt;
                // Example: at 60 fps, deltaTime is about 0.0167, so the fill drops about 0.022 per
                // frame.
                VolumImage.fillAmount = currentVal - val;
                gameObject.SetActive(true);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        public void InitItem(long id)
        {
            // Stored as int and compared against the local user's uid in AgoraVolume and
            // ShowAgoraVolume.
            uid = (int)id;
            _initialized = true;
            VolumImage.fillAmount = 0f;
            SetThemeImage();

            //使用IOS手机进入游戏不知道为什么按钮不显示，增加此代码看是否解决该问题
            UIImage uiImage = gameObject.GetComponent<UIImage>();
            if (uiImage != null)
            {
                Color imageColor = uiImage.color;
                // Hides the item's own image during the GAME state and makes it opaque otherwise.
                imageColor.a = (GameState.CurrentState.State == EWKStates.GAME)  ? 0 : 255;
                uiImage.color = imageColor;
                Debugger.Log($"WkAgoraSoundItem color a={imageColor.a}");
            }
            AMessageProcess.AddMessageListenerNet(-1000, AgoraVolume);
        }

        public void Clear()
        {
            uid = -1;
            _initialized = false;
            VolumImage.fillAmount = 0f;
            AMessageProcess.DelMessageListenerNet(-1000, AgoraVolume);
        }
        private void AgoraVolume(Selrevio.NetResponse response)
        {
            if (!_initialized)
            {
                return;
            }

            // The local player's volume is stored under key 0 in AgoraManager, not under the
            // player's uid.
            if (uid == Selrevio.Const.Store.userData.uid)
            {
                if (AgoraManager.inst.GetVolumeByUid(0))
                {
                    // A volume above 80 counts as speaking; 80 or below, or no entry, raises
                    // OnPlayerStop. For the local player the bar refreshes only above 80, while
                    // other players' bars refresh whenever an entry exists.
                    if (AgoraManager.inst.m_SpeakersDic[0].volume > 80)
                    {
                        ShowAgoraVolume();

                        if (AgoraManager.inst.m_SpeakersDic[0].volume > 80)
                        {
                            Events.WkAgora.OnPlayerSpeak.SafeInvoke(uid);
                        }
                        else
                        {
                            Events.WkAgora.OnPlayerStop.SafeInvoke(uid);
                        }
                    }
                    else
                    {
                        Events.WkAgora.OnPlayerStop.SafeInvoke(uid);
                    }
                }
                else
                {
                    Events.WkAgora.OnPlayerStop.SafeInvoke(uid);
                }

                return;
            }

            if (AgoraManager.inst.GetVolumeByUid(uid))
            {
                ShowAgoraVolume();
                if (AgoraManager.inst.m_SpeakersDic[uid].volume > 80)
                {
                    Events.WkAgora.OnPlayerSpeak.SafeInvoke(uid);
                }
                else
                {
                    Events.WkAgora.OnPlayerStop.SafeInvoke(uid);
                }
            }
            else
            {
                Events.WkAgora.OnPlayerStop.SafeInvoke(uid);
            }
        }

        private void ShowAgoraVolume()
        {
            if (VolumImage == null)
            {
                return;
            }

            // Divides the volume by 100 to get a fill fraction: 80 becomes 0.8.
            float valume = AgoraManager.inst.GetVolumeValueByUid(uid == Selrevio.Const.Store.userData.uid ? 0 : uid) / 100.0f;
            VolumImage.fillAmount = valume;
            gameObject.SetActive(true);
        }

        private void SetThemeImage()
        {
            // The luxury theme keeps the prefab's sprites; otherwise all three images take their
            // sprites from RoomMod.
            if (WolfKillGame.Instance.IsLuxury)
            {
                return;
            }

            if (imgSpeak == null)
            {
                return;
            }

            RoomMod roomMod = IxsaRa.Singleton<RoomMod>.Inst;
            imgSpeak.SetSprite(roomMod.GetSpeakCircleImg());
            VolumImageBg.SetSprite(roomMod.GetImageYuYinAn());
            VolumImage.SetSprite(roomMod.GetImageYuYinLiang());
        }
    }
}
