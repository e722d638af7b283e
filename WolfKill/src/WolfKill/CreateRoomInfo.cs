/*
 * Drives the create-room panel. InitUI fills the room name, clones one tab per build type from a
 * template and shows the first build type through SetRoomInfo. SetRoomInfo fills the cost, the
 * game-type dropdown and the background choices. Later "CreateRoomTabSelect" events re-run it for
 * the matching build type, and "CreateRoomBackgroundSelect" events record the tapped background
 * id. OnClickCreateRoom sends to FollowRoomMod.CreateRoom the shown build type, the dropdown
 * choice, the first cost entry and that id. The three events are subscribed only while the panel
 * is enabled.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GameCode.Scripts.Manager;
using UnityEngine.UI;

namespace WolfKill
{
    public class CreateRoomInfo : MonoBehaviour
    {
        public UIButton btnBack;
        public UIInputField inputRoomName;
        public Dropdown dropdownGameType;
        public UIText txtMoney;
        public UIImage imgMoneyIcon;
        public UIButton btnCreateRoom;

        public UIButton btnCloseTips;
        public GameObject objHelpTips;

        public GameObject objParentTab;
        public GameObject objItemTab;
        public GameObject objParentBackground;
        public GameObject objItemBackground;

        /// <summary>
        /// Set by InitUI. Tab events search its buildTypeInfos, so InitUI must run before any tab
        /// is selected.
        /// </summary>
        private CreateRoomInfoResponse _createRoomInfoResponse;
        private int _backgroundId;
        /// <summary>
        /// Build type currently shown. It stays null until SetRoomInfo runs, and creation is
        /// ignored while it is null.
        /// </summary>
        private CreateRoomInfoResponse_BuildTypeInfo _createRoomInfoResponseBuildTypeInfo;

        private void OnEnable()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("CreateRoomTabSelect", OnCreateRoomTabSelect);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("OpenHelpTips", OnOpenHelpTips);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("CreateRoomBackgroundSelect", OnCreateRoomBackgroundSelect);
        }

        private void OnDisable()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("CreateRoomTabSelect", OnCreateRoomTabSelect);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("OpenHelpTips", OnOpenHelpTips);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("CreateRoomBackgroundSelect", OnCreateRoomBackgroundSelect);
        }

        public void OnClickBack(int a, object b)
        {
            DlgWKCreateRoom.Ins.Close();
        }
        
        public void OnClickCreateRoom(int a, object b)
        {
            // Nothing has been shown yet, so there is no build type to create from.
            if (_createRoomInfoResponseBuildTypeInfo == null)
            {
                return;
            }
            
            int buildTypeId = _createRoomInfoResponseBuildTypeInfo.typeId;
            // The dropdown index is used directly on roomTypes because SetRoomInfo built the
            // options from roomTypes in the same order. For example, value 1 picks
            // roomTypes[1].id.
            int roomTypeId = _createRoomInfoResponseBuildTypeInfo.roomTypes[dropdownGameType.value]
                .id;
            // Only the first cost entry is used, the same one SetRoomInfo displays.
            int createRoomMoneyValue = _createRoomInfoResponseBuildTypeInfo.costInfo[0].costNum;
            int createMoneyType = _createRoomInfoResponseBuildTypeInfo.costInfo[0].costType;
            FollowRoomMod.CreateRoom(buildTypeId,0,inputRoomName.text,roomTypeId,_backgroundId,createRoomMoneyValue, createMoneyType);
        }
        public void OnClickCloseTips(int a, object b)
        {
            objHelpTips.SetActive(false);
        }

        private void OnOpenHelpTips(object obj)
        {
            objHelpTips.SetActive(true);
        }

        private void OnCreateRoomBackgroundSelect(object arg)
        {
            // Keeps the id of whichever background was tapped. The background items update their
            // own checks from this same event.
            _backgroundId = (int)arg;
        }

        private void OnCreateRoomTabSelect(object arg)
        {
            var id = (int) arg;

            // The loop does not stop at a match, so if several build types share a typeId the last
            // one is the one shown and kept.
            foreach (var buildTypeInfo in _createRoomInfoResponse.data.buildTypeInfos)
            {
                if (buildTypeInfo.typeId == id)
                {
                    _createRoomInfoResponseBuildTypeInfo = buildTypeInfo;
                    SetRoomInfo(buildTypeInfo);
                }
            }
        }

        private void SetRoomInfo(CreateRoomInfoResponse_BuildTypeInfo data)
        {
            // costInfo must hold at least one entry. The null check covers a null first entry, not
            // an empty list.
            CostInfo costInfo = data.costInfo[0];
            if (costInfo != null)
            {
                txtMoney.text = costInfo.costNum.ToString();
                imgMoneyIcon.SetSprite(FollowRoomMod.GetMoneyIconName(costInfo.costType));
            }

            List<Dropdown.OptionData> titleList = data.roomTypes.Select(t =>
            {
                return new Dropdown.OptionData(t.name);
            }).ToList();

            // With no room types, the dropdown keeps whatever options it had before.
            if (titleList.Count > 0)
            {
                dropdownGameType.options = titleList;
                dropdownGameType.value = 0;
            }

            // Removes the background items built for the previous build type but keeps the
            // template, which sits under the same parent. Destroy is deferred, so iterating the
            // transform while destroying is allowed.
            foreach (Transform child in objParentBackground.transform)
            {
                if (child.gameObject != objItemBackground)
                {
                    Destroy(child.gameObject);
                }
            }

            // The first background is shown checked, so it is the one chosen until another is tapped.
            _backgroundId = data.imageAttachments.Count > 0 ? data.imageAttachments[0].id : 0;
            for (int i = 0; i < data.imageAttachments.Count; i++)
            {
                var tab = Instantiate(objItemBackground, objParentBackground.transform);
                // The template is hidden after the first build, so every clone is switched on
                // explicitly.
                tab.SetActive(true);
                var scriptItem = tab.GetComponent<CreateRoomBackgroundItem>();

                scriptItem.Init(data.imageAttachments[i], i == 0);
            }

            // Hides the template so it is not offered as a background choice.
            objItemBackground.SetActive(false);

            // Records the shown build type even when SetRoomInfo is reached from InitUI instead of
            // from a tab event.
            _createRoomInfoResponseBuildTypeInfo = data;
        }

        public void InitUI(CreateRoomInfoResponse msg)
        {
            _createRoomInfoResponse = msg;

            inputRoomName.text = msg.data.roomInfo.roomName;

            // The first tab is marked selected to match the SetRoomInfo call below for index 0.
            // That call also requires buildTypeInfos to be non-empty.
            for (int i = 0; i < msg.data.buildTypeInfos.Count; i++)
            {
                var data = msg.data.buildTypeInfos[i];
                var tab = Instantiate(objItemTab, objParentTab.transform);
                var scriptItem = tab.GetComponent<CreateRoomTab>();

                scriptItem.Init(data, i == 0);
            }

            // Tabs are cloned before the template is hidden, so they take its active state at
            // cloning time instead of being switched on.
            objItemTab.SetActive(false);

            SetRoomInfo(msg.data.buildTypeInfos[0]);
        }

        public void DestroyUI()
        {
        }
    }
}
