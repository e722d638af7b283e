/*
 * Fills one role slot in a room settings list. The slot can hold a real member (avatar, name, role
 * tag, role-specific frame), a placeholder waiting to be filled, or a locked slot. SetPlayerInfo
 * chains the three per-role setters, and SetDefaultInfo reuses two of them for the placeholder.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameCode.Scripts.Manager;
using DG.Tweening;

namespace WolfKill {
    public class DeluxeRoom_Manager : MonoBehaviour {

        public GameObject managerObj;
        public UIImage imageFrame;

        public UIButton btnManager;
        public UIImage imgHead;
        public UIImage imgTag;
        public UIText txtTag;
        public UIText txtName;


        /// <summary>
        /// Only these three roles get a tag image; SetPlayerImgTag hides the tag for any other
        /// roleType.
        /// </summary>
        readonly Dictionary<int, string> tagImageDic = new Dictionary<int, string>() {
            { DeluxeRoomJoinType.TYPE_OWNER,"room_setting_red_tag"},// 房主标识
            {DeluxeRoomJoinType.TYPE_MANAGER ,"room_setting_blue_tag"},// 管理员标识  
            {DeluxeRoomJoinType.TYPE_ASSISTANT ,"room_setting_orange_tag"}};

        public void SetPlayerInfo(PermanentRoomRole info) {
            HttpLoad.inst.LoadGif(info.userAvatar, imgHead);
            txtName.SetText(info.userName);
            // Stores the user id on the button so a click handler can tell which member the slot
            // belongs to.
            btnManager.value = info.userId;//后端传递过来

            SetPlayerImgTag(info.roleType);
            SetPlayerTagName(info.roleType);
            SetPlayerFrameInfo(info.roleType);
        }

        public void SetPlayerImgTag(int roleType) {
            if (tagImageDic.TryGetValue(roleType, out var resStr)) {
                imgTag.gameObject.SetActive(true);
                imgTag.SetSprite(resStr);
            } else {
                imgTag.gameObject.SetActive(false);
            }
        }

        public void SetPlayerTagName(int roleType) {
            // Any role other than the three checked below keeps this default string id.
            int tagNameID = 10190426;
            if (roleType == DeluxeRoomJoinType.TYPE_OWNER) {
                tagNameID = 10190427;// 房主标识
            }
            if (roleType == DeluxeRoomJoinType.TYPE_MANAGER) {
                tagNameID = 10190416; // 管理员标识 
            }
            if (roleType == DeluxeRoomJoinType.TYPE_ASSISTANT) {
                tagNameID = 10190417;
            }
            txtTag.SetText(WkStrHelper.GetSafeStr(tagNameID));
        }

        public void SetPlayerFrameInfo(int roleType) {
            if (roleType == DeluxeRoomJoinType.TYPE_OWNER) {   //如果是房主 就选择房主头像框
                imageFrame.SetSprite("room_setting_owner_frame");
            } else {
                imageFrame.SetSprite("room_setting_default_frame");
            }
        }

        /// <summary>
        /// Placeholder slot: shows the waiting background and a fixed string, with the tag for the
        /// given role (manager by default). It does not touch the frame, so the frame keeps
        /// whatever an earlier call set.
        /// </summary>
        public void SetDefaultInfo(int roleType = DeluxeRoomJoinType.TYPE_MANAGER)
        {
            imgHead.SetSprite("room_setting_manager_wait_bg");
            txtName.SetText(WkStrHelper.GetSafeStr(10191026));
            SetPlayerImgTag(roleType);
            SetPlayerTagName(roleType);
        }

        public void SetLockInfo(int i)
        {
            imgTag.gameObject.SetActive(false);
            imgHead.SetSprite("room_setting_manager_lock_bg");
            // i is zero-based and addition runs before concatenation, so i = 2 produces 3 followed
            // by the fixed suffix.
            txtName.SetText(i + 1 + "号解锁");
        }

    }
}
