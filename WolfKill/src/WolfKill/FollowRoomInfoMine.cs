/*
 * Section showing the player's own created room, with the followed rooms listed below it.
 * OnFollowRoomInfo takes a FollowRoomInfoTypeResponse and fills the own-room card, or shows the
 * empty placeholder if there is none. It then destroys the previous followed rows and clones one
 * FollowRoomInfoItem per entry. The room number and cid kept from the response are what the enter
 * button sends to FollowRoomMod. The create button asks FollowRoomMod for create-room info.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill {
    public class FollowRoomInfoMine : MonoBehaviour {
        public GameObject objRoomEmpty;
        public GameObject objRoomInfo;
        public UIButton btnCreateRoom;
        public GifTextureContent imgRoomIcon;
        public UIText txtRoomName;
        public UIText txtRoomNumber;
        public UIText txtRoomState;
        public UIText txtRoomType;
        public UIText txtRoomPlayerNumber;
        public GameObject needCoin;
        public UIText txtRoomNeedCoins;
        public UIButton btnEnterRoom;
        public GameObject objParentStar;
        public GameObject objParent;
        public GameObject objItem;
        public GameObject objFollowTitle;

        private List<GameObject> _items = new List<GameObject>();

        private int _createdRoomNumber;

        private int _cid;

        private DeluxeRoom_StarLevel starLevel => objParentStar.GetComponent<DeluxeRoom_StarLevel>();

        /// <summary>
        /// The stored number and cid are reset before the type check, so even an ignored message
        /// leaves the enter button targeting room 0 with cid 0.
        /// </summary>
        public void OnFollowRoomInfo(object arg) {
            _createdRoomNumber = 0;
            _cid = 0;

            FollowRoomInfoTypeResponse msg = arg as FollowRoomInfoTypeResponse;
            if (msg == null) {
                return;
            }

            // The section activates itself whenever a valid response arrives.
            this.gameObject.SetActive(true);
            RoomInfo roomInfo = msg.data.createRoomInfo;
            bool bHasInfo = roomInfo != null;
            objRoomInfo.SetActive(bHasInfo);
            objRoomEmpty.SetActive(!bHasInfo);
            if (bHasInfo) {
                
                // A non-numeric roomNum leaves the stored number at 0, while the card still
                // displays the raw text.
                int.TryParse(roomInfo.roomNum, out _createdRoomNumber);
                _cid = roomInfo.cid;
                imgRoomIcon.LoadGif(roomInfo.imgCover);
                txtRoomName.text = roomInfo.roomName;
                txtRoomNumber.text = roomInfo.roomNum;
                txtRoomState.text = roomInfo.chatName;
                txtRoomType.text = roomInfo.roomTypeDesc;
                txtRoomPlayerNumber.text = roomInfo.players.ToString();
                // The reward cost wins over needCoins. With a reward of 0 and needCoins of 30, the
                // text shows 30; if both are 0, the cost area stays hidden.
                needCoin.SetActive(false);
                if (System.Convert.ToInt64(roomInfo.roomRewardCosts) > 0) {
                    needCoin.SetActive(true);
                    txtRoomNeedCoins.text = roomInfo.roomRewardCosts.ToString();
                } else if (roomInfo.needCoins > 0) {
                    needCoin.SetActive(true);
                    txtRoomNeedCoins.text = roomInfo.needCoins.ToString();
                }

                int roomLevel = roomInfo.roomLevelInfo.roomLevel;
                int tempStarLevel = roomInfo.roomLevelInfo.tempStarLevel;
                starLevel.SetStarInfo(roomLevel, tempStarLevel);
            }

            // Rows are destroyed and rebuilt on every response rather than reused.
            foreach (var _roomItem in _items) {
                GameObject.Destroy(_roomItem.gameObject);
            }

            _items.Clear();

            // The followed-rooms title appears only when at least one followed room exists.
            bool bHasFollow = msg.data.otherRoomInfos.Count > 0;
            objFollowTitle.SetActive(bHasFollow);
            foreach (var info in msg.data.otherRoomInfos) {
                // Each row is a clone of the objItem template under objParent, and its own Init
                // fills it.
                GameObject itemInfo = GameObject.Instantiate(objItem, objParent.transform);
                itemInfo.SetActive(true);
                FollowRoomInfoItem infoItem = itemInfo.GetComponent<FollowRoomInfoItem>();
                infoItem.Init(info);
                _items.Add(itemInfo);
            }
        }

        public void OnClickCreateRoom(int a, object b) {
            FollowRoomMod.GetCreateRoomInfo();
        }

        public void OnClickEnterRoom(int a, object b) {
            FollowRoomMod.Inst.EnterRoom(_createdRoomNumber, _cid);
        }
        
        /// <summary>
        /// Forgets the row references only; the row objects remain in the hierarchy.
        /// </summary>
        public void DestroyUI() {
            _items.Clear();
        }
    }
}
