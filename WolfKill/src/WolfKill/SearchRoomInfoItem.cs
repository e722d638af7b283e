/*
 * One search result row. Init shows the room's name and cover and whether the row starts checked.
 * Clicking the row broadcasts its room ID and cid through the SearchRoomSelect event. Every
 * enabled row and SearchRoomInfo listen to that event, so rows matching the clicked room ID show a
 * check and all other rows clear it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class SearchRoomInfoItem : MonoBehaviour
    {
        public GifTextureContent imgIcon;
        public UIText txtName;
        public GameObject objCheck;
        public UIButton btnRoom;

        private int _roomId;
        private int _cid;

        private void OnEnable()
        {
            btnRoom.onClick.AddListener(OnClickRoom);
            // The subscription lasts only while the row is enabled, matching the DelEvent in
            // OnDisable.
            LE_Event_Mgr.Get().AddEvent(EEventType.SearchRoomSelect, OnSearchRoomSelect);
        }

        private void OnDisable()
        {
            btnRoom.onClick.RemoveAllListeners();
            LE_Event_Mgr.Get().DelEvent(EEventType.SearchRoomSelect, OnSearchRoomSelect);
        }

        public void Init(FollowRoomSearchResponseDatum msg, bool check)
        {
            _roomId = msg.roomId;
            _cid = msg.cid;
            txtName.text = msg.roomName;
            imgIcon.Clear();
            imgIcon.LoadGif(msg.imgCover);
            objCheck.SetActive(check);
        }

        private void OnClickRoom()
        {
            LE_Event_Mgr.Get().DispatchEvent(EEventType.SearchRoomSelect, new int[] { _roomId, _cid });
        }

        private void OnSearchRoomSelect(object arg)
        {
            int[] roomId = arg as int[];
            if (roomId == null)
            {
                return;
            }

            int selectedRoomId = roomId[0];
            // Only the room ID is compared; cid does not affect the check mark.
            bool bCheck = _roomId == selectedRoomId;
            objCheck.SetActive(bCheck);
        }
    }
}
