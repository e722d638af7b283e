/*
 * Drives the room search panel inside DlgWKSearchRoom. Typing sends a search through
 * FollowRoomMod. Results, whether passed in by the dialog or received through the search info
 * event, rebuild one SearchRoomInfoItem per match, with the first one preselected. Selection
 * events from the rows update the room ID and cid that the enter button sends to FollowRoomMod.
 * Both event subscriptions exist only while the panel is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class SearchRoomInfo : MonoBehaviour
    {
        public UIButton btnBg;
        public UIButton btnBack;
        public UIInputField inputSearch;
        public UIButton btnEnterRoom;
        public GameObject objParent;
        public GameObject objItem;
        public GameObject objEmpty;
        public GameObject objRoomInfo;


        /// <summary>
        /// Text of the last search. A value-changed event carrying the same text sends no new
        /// search.
        /// </summary>
        private string _searchText;
        private int _roomId;
        private int _cid;
        private readonly List<SearchRoomInfoItem> _objList = new List<SearchRoomInfoItem>();
        
        #region UI事件回调

        private void OnEnable()
        {
            LE_Event_Mgr.Get().AddEvent(EEventType.SearchRoomInfo, OnSearchRoomInfoEvent);
            LE_Event_Mgr.Get().AddEvent(EEventType.SearchRoomSelect, OnSearchRoomSelect);
        }

        private void OnDisable()
        {
            LE_Event_Mgr.Get().DelEvent(EEventType.SearchRoomInfo, OnSearchRoomInfoEvent);
            LE_Event_Mgr.Get().DelEvent(EEventType.SearchRoomSelect, OnSearchRoomSelect);
        }

        public void OnBtnBackClick(int a, object b)
        {
            DlgWKSearchRoom.Ins.Close();
        }

        /// <summary>
        /// Changed text shows the empty state and hides the results until the response rebuilds
        /// them.
        /// </summary>
        public void OnInputSearchValueChanged(int a, object b)
        {
            string curValue = inputSearch.text;
            if (_searchText == curValue)
                return;
            
            _searchText = curValue;
            objEmpty.SetActive(true);
            objRoomInfo.SetActive(false);
            FollowRoomMod.SearchRoom(curValue);
        }

        public void OnBtnEnterRoomClick(int a, object b)
        {
            FollowRoomMod.Inst.EnterRoom(_roomId, _cid);
        }

        #endregion
        
        private void OnSearchRoomInfoEvent(object obj)
        {
            FollowRoomSearchResponse msg = obj as FollowRoomSearchResponse;
            if (msg == null)
            {
                return;
            }

            InitUI(msg);
        }

        /// <summary>
        /// Expected payload is [roomId, cid], as dispatched by SearchRoomInfoItem when a row is
        /// clicked.
        /// </summary>
        private void OnSearchRoomSelect(object arg)
        {
            int[] roomId = arg as int[];
            if (roomId == null)
            {
                return;
            }

            _roomId = roomId[0];
            _cid = roomId[1];
        }

        #region UI操作

        public void InitUI(FollowRoomSearchResponse msg)
        {
            // The flag is true when there are no results, which shows the empty placeholder and
            // hides the results area.
            bool bHasData = msg.data.Count <= 0;
            objEmpty.SetActive(bHasData);
            objRoomInfo.SetActive(!bHasData);
            // Previous result rows are destroyed before the new ones are created.
            foreach (var info in _objList)
            {
                UnityEngine.Object.Destroy(info.gameObject);
            }

            _objList.Clear();

            for (var i = 0; i < msg.data.Count; i++)
            {
                FollowRoomSearchResponseDatum datum = msg.data[i];
                // The first result is selected by default, so pressing enter right away enters
                // that room.
                bool bCheck = i == 0;
                if (bCheck)
                {
                    _roomId = datum.roomId;
                    _cid = datum.cid;
                }

                GameObject go = GameObject.Instantiate(objItem, objParent.transform);
                go.SetActive(true);
                var item = go.GetComponent<SearchRoomInfoItem>();
                item.Init(datum, bCheck);
                _objList.Add(item);
            }
            
            // Keeps the template hidden after the rows have been cloned from it.
            objItem.SetActive(false);
        }

        #endregion

        /// <summary>
        /// Drops the row references only; the objects are not destroyed here.
        /// </summary>
        public void DestroyUI()
        {
            _objList.Clear();
        }
    }
}
