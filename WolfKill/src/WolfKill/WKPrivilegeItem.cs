/*
 * Two list row views for the privilege screens. WKPrivilegeRewardHistoryItem writes four strings
 * into its texts. WKPrivilegeItem sets its button value, loads a background image, sets the title,
 * and shows an exp line with an arrow only when the level has awards. It tracks whether it is
 * enabled, so an image load that finishes after the row is disabled does not resize the image.
 */
using UnityEngine;
using WolfKill;
using GameCode.Scripts.Manager;
using System;
using DG.Tweening;

namespace WolfKill
{
    public class WKPrivilegeRewardHistoryItem : MonoBehaviour
    {
        public UIText TextSender;
        public UIText TextItem;
        public UIText TextReceiver;
        public UIText TextTime;

        void Start()
        {
        }

        public void SetData(string sender, string item, string receiver, string date)
        {
            TextSender.SetText(sender);
            TextItem.SetText(item);
            TextReceiver.SetText(receiver);
            // The date is assigned straight to text instead of going through SetText like the
            // other three fields.
            TextTime.text = date;
        }
    }

    public class WKPrivilegeItem : MonoBehaviour
    {
        public UIImage ImgBg;
        public UIText TextExp;
        public UIText TextTitle;
        public UIButton BtnItem;
        public GameObject ArrowGo;
        /// <summary>
        /// Set by OnEnable and OnDisable, and read in the load callbacks to skip SetNativeSize on a
        /// disabled row.
        /// </summary>
        private bool _isActive;

        void OnEnable()
        {
            _isActive = true;
        }

        void OnDisable()
        {
            _isActive = false;
        }


        public void SetData(LuxuryRoomSaijiLevelAwardData data, int btnValue)
        {
            // The button value is set before the null check, so even an empty row carries its
            // value.
            BtnItem.value = btnValue;
            if (data == null)
            {
                return;
            }

            LoadImage(data.rewardListBtnIcon, ImgBg);
            TextTitle.SetText(data.uiTextName);
            if (data.awardList.Count > 0)
            {
                ArrowGo.SetActive(true);
                TextExp.gameObject.SetActive(true);
                // Fills the localized format string with id 10190432 using the exp value.
                string str = string.Format(WolfKill.WkStrHelper.GetSafeStr(10190432), data.exp.ToString());
                TextExp.SetText(str);
            }
            else
            {
                ArrowGo.SetActive(false);
                TextExp.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Rewrites the URL with ReplacePath, then loads it through the image's GifTextureContent,
        /// adding one if there is none. After loading, it resizes only while the row is enabled and
        /// then runs the callback. An empty URL leaves the image untouched and never calls cb.
        /// </summary>
        private void LoadImage(string url, UIImage image, Action cb = null)
        {
            if (string.IsNullOrEmpty(url))
            {
                return;
            }

            url = HttpLoad.inst.ReplacePath(url);
            var gifc = image.gameObject.GetComponent<GifTextureContent>();
            if (gifc != null)
            {
                gifc.LoadGif(url, null, true, () =>
                {
                    if (_isActive)
                    {
                        image.SetNativeSize();
                    }

                    cb?.Invoke();
                });
                return;
            }

            gifc = image.gameObject.AddComponent<GifTextureContent>();
            gifc.LoadGif(url, null, true, () =>
            {
                if (_isActive)
                {
                    image.SetNativeSize();
                }

                cb?.Invoke();
            });
        }
    }
}
