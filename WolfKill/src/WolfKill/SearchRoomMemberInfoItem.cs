/*
 * Drives one row of the member search list: Init shows a member's name, avatar and check mark, and
 * a click broadcasts "SearchRoomMemberSelect" with the uid in an int array. Every enabled row also
 * listens for that event and shows its check only when the uid equals its own, so the mark follows
 * the clicked uid.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class SearchRoomMemberInfoItem : MonoBehaviour
    {
        public GifTextureContent imgIcon;
        public UIText txtName;
        public GameObject objCheck;
        public UIButton btnRoom;

        private int _roomId;
        private int _uid;
        
        void OnEnable()
        {
            // Subscriptions follow enable and disable, so a row on an inactive object misses
            // selection events.
            btnRoom.onClick.AddListener(OnClickRoom);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("SearchRoomMemberSelect", OnSearchRoomMemberSelect);
        }

        void OnDisable()
        {
            // RemoveAllListeners also drops any other listener added to this button.
            btnRoom.onClick.RemoveAllListeners();
            LE_Single<LE_Event_Mgr>.Get().DelEvent("SearchRoomMemberSelect", OnSearchRoomMemberSelect);
        }

        public void Init(Member member, bool check)
        {
            _uid = member.uid;

            txtName.text = member.name;
            
            imgIcon.Clear();
            //更换头像
            imgIcon.LoadGif(member.avatar, null);

            objCheck.SetActive(check);
        }

        void OnClickRoom() 
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SearchRoomMemberSelect", new int[] { _uid });
        }
        
        void OnSearchRoomMemberSelect(object arg)
        {
            int [] iarg = arg as int[];
            if (iarg == null)
            {
                return;
            }
            int uid = iarg[0];
            var check = _uid == uid;
            objCheck.SetActive(check);
        }
    }    
}
