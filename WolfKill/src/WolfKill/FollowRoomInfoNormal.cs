/*
 * Paged, recycled list of rooms for one page type. OnFollowRoomPageInfo is expected to run before
 * each OnFollowRoomInfo, recording the page type, page index and whether a new type starts. A new
 * type clears the collected rooms; otherwise each response appends to them. UIWrapContent then
 * calls UpdateItem for visible rows, and drawing the last row requests the next page using the
 * stored condition string.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WolfKill {
    public class FollowRoomInfoNormal : MonoBehaviour {
        private int _pageType = -1;
        private int _pageIndex = 1;
        public GameObject objParent;
        public GameObject objEmpty;

        private readonly List<RoomInfo> _roomInfos = new List<RoomInfo>();
        private string conditionStr = string.Empty;

        private bool _bChangeType = false;

        private const int PageItemMaxCount = 20;

        public UIWrapContent wrapContent;

        public void OnFollowRoomPageInfo(object arg) {
            // Expected payload is [pageType, pageIndex, 1 if the type changed]. For example, {2,
            // 1, 1} starts type 2 at page 1 and clears old rooms when the next data arrives.
            int[] argInfo = arg as int[];
            if (argInfo == null) {
                return;
            }

            _pageType = argInfo[0];
            _pageIndex = argInfo[1];
            _bChangeType = argInfo[2] == 1;
        }

        public void OnFollowRoomInfo(object arg) {
            FollowRoomInfoTypeResponse msg = arg as FollowRoomInfoTypeResponse;
            if (msg == null) {
                return;
            }

            gameObject.SetActive(true);
            objEmpty.SetActive(false);
            objParent.SetActive(true);
            // Only a type change can show the empty placeholder. An empty follow-up page keeps the
            // existing list visible.
            if (_bChangeType) {
                var bHasInfo = msg.data.otherRoomInfos.Count > 0;
                objEmpty.SetActive(!bHasInfo);
                objParent.SetActive(bHasInfo);
                _roomInfos.Clear();
            }
            if (msg.data.otherRoomInfos != null && msg.data.otherRoomInfos.Count > 0) {
                _roomInfos.AddRange(msg.data.otherRoomInfos);
            }

            // The list is only refreshed while active. The third argument is true while the total
            // fits in one page: 15 rooms gives true, 25 gives false.
            if (objParent.activeInHierarchy) {
                wrapContent.SetDataNum(_roomInfos.Count, 0,  _roomInfos.Count <= PageItemMaxCount,_bChangeType);
            }
        }

        public void UpdateItem(int index, object itemTransform) {
            // Indexes beyond the loaded rooms are ignored.
            if (_roomInfos.Count <= index)
                return;

            Transform objItem = itemTransform as Transform;
            if (objItem == null)
                return;

            //往下滑，到底了
            if (index >= _roomInfos.Count - 1) {
                // Drawing the last loaded row requests the page after _pageIndex. For example,
                // with 20 rooms from page 1, drawing index 19 requests page 2.
                FollowRoomMod.GetFollowRoomDataByType(_pageType, _pageIndex + 1,conditionStr);
            }

            RoomInfo roomInfo = _roomInfos[index];
            objItem.GetComponent<FollowRoomInfoItem>().Init(roomInfo);
        }

        /// <summary>
        /// Stored for the next page request only; setting it does not trigger a fetch.
        /// </summary>
        public void UpdateCondition(string condition)
        {
            conditionStr = condition;
        }

        public void DestroyUI() {
        }
    }
}
