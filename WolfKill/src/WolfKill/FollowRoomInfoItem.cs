/*
 * One room row in the follow-room lists. Init fills the row from a RoomInfo: cover, name, tag,
 * board type, player count, playing state, star level, reward or coin cost, and up to six head
 * images. Clicking the row asks FollowRoomMod to enter that room. Because list views reuse rows,
 * Init re-sets the tag visibility, money area and head slots on every call. The head image slots
 * form a pool that grows and is never trimmed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill {
    public class FollowRoomInfoItem : MonoBehaviour {
        public UIButton btnItem;
        public GifTextureContent imgRoomIcon;
        public GameObject objGaming;
        public RectTransform objRoomInfo;
        public UIImage imgRoomTag;
        public UIText txtRoomTag;
        public UIText txtRoomName;
        public UIText txtBoardName;
        public UIText txtRoomMoney;
        public GameObject objRoomMoney;
        public UIImage imgMoneyIcon;
        public UIText txtRoomPlayerNumber;
        public GameObject objParentStar;
        public GameObject objParent;
        public GameObject objItem;

        private int _roomID;

        private int _cid;

        /// <summary>
        /// Looked up with GetComponent on every access; it is not cached.
        /// </summary>
        private DeluxeRoom_StarLevel starLevel => objParentStar.GetComponent<DeluxeRoom_StarLevel>();
        private readonly List<GifTextureContent> _icons = new List<GifTextureContent>();

        /// <summary>
        /// The listener is added on enable and all listeners are removed on disable, so repeated
        /// toggling does not stack duplicate listeners.
        /// </summary>
        private void OnEnable() {
            btnItem.onClick.AddListener(OnClickItem);
        }

        private void OnDisable() {
            btnItem.onClick.RemoveAllListeners();
        }

        private void OnClickItem() {
            FollowRoomMod.Inst.EnterRoom(_roomID, _cid);
        }

        public void Init(RoomInfo msg) {
            // A roomNum that is not an integer leaves _roomID at 0.
            int.TryParse(msg.roomNum, out _roomID);
            _cid = msg.cid;

            imgRoomIcon.LoadGif(msg.imgCover);
            txtRoomName.text = msg.roomName;
            // The tag is shown only when a label name exists. Its background color is parsed from
            // the label's hex string.
            bool showTag = !string.IsNullOrEmpty(msg.roomLabel.labelName);
            imgRoomTag.gameObject.SetActive(showTag);
            if (showTag) {
                imgRoomTag.color = Utils.HexToColor(msg.roomLabel.labelBgColor);
                txtRoomTag.text = msg.roomLabel.labelName;
            }

            // Rebuilds the layout immediately after the name and tag change, so the info group
            // takes its new size in the same frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(objRoomInfo);
            txtBoardName.text = msg.roomTypeDesc;
            txtRoomPlayerNumber.text = $"{msg.players}";
            // Any positive roomStatus counts as a game in progress.
            objGaming.SetActive(msg.roomStatus > 0);

            if (msg.roomLevelInfo != null) {
                starLevel.SetStarInfo(msg.roomLevelInfo.roomLevel, msg.roomLevelInfo.tempStarLevel);
            }

            // The money area is hidden first and then shown by whichever branch applies. A reward
            // cost takes priority: with a reward of 500 and needCoins of 20, the text reads "奖金
            // 500".
            objRoomMoney.SetActive(false);
            if (System.Convert.ToInt64(msg.roomRewardCosts) > 0) {
                objRoomMoney.SetActive(true);
                txtRoomMoney.text = $"奖金 {(long) msg.roomRewardCosts}";
                // If roomRewardCostType is not a boxed int, 0 is used to choose the icon.
                imgMoneyIcon.SetSprite(FollowRoomMod.GetMoneyIconName((int)(msg.roomRewardCostType is int ? msg.roomRewardCostType : 0)));
            } else if (msg.needCoins > 0) {
                objRoomMoney.SetActive(true);
                txtRoomMoney.text = $"{msg.needCoins}";
            }
            // All pooled slots are hidden first. The first six heads then reuse slots by index,
            // and only missing slots are cloned from the template. For example, with 4 pooled
            // slots and 8 heads, slots 0–3 are reused, 2 slots are added and heads 6–7 are
            // skipped.
            foreach ( var image   in _icons ) {
                image.gameObject.SetActive(false);
            }
            if (msg.showHeadImgs is { Count: > 0 }) {
                for (int i = 0; i < msg.showHeadImgs.Count; ++i) {
                    if (i < 6) {
                        ShowHeadImg headImg = msg.showHeadImgs[i];
                        if (i < _icons.Count) {
                            _icons[i].gameObject.SetActive(true);
                            _icons[i].LoadGif(headImg.headImg);
                        } else {
                            GameObject headIts = GameObject.Instantiate(objItem, objParent.transform);
                            headIts.SetActive(true);
                            var gifTextureContent = headIts.transform.GetChild(0).GetComponent<GifTextureContent>();
                            gifTextureContent.LoadGif(headImg.headImg);
                            _icons.Add(gifTextureContent);
                        }

                    }
                }

            }
            // Keeps the template hidden so it never shows as a head.
            objItem.SetActive(false);
        }
    }
}
