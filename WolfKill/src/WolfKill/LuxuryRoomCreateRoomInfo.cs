/*
 * Fills and runs the create-room form. InitUI stores the server response, builds one tab per build
 * type with the first one selected, and loads the first build type. Tab and background selections
 * arrive as global events: a tab select finds the matching build type and refills cost, game types
 * and backgrounds, and a background select records the chosen id. OnClickCreateRoom turns the
 * current build type, dropdown choice, name, background and first cost entry into a create
 * request.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{

    /// <summary>
    /// 房间创建界面
    /// </summary>
    public class LuxuryRoomCreateRoomInfo : MonoBehaviour
    {
        public UIButton btnBack;
        public UIInputField inputRoomName; // 房间名称
        public Dropdown dropdownGameType; // 游戏类型
        public UIText txtMoney; // 房费金额
        public UIImage imgMoneyIcon; // 房费金币类型
        public UIButton btnCreateRoom; // 创建房间按键

        public UIButton btnCloseTips; // 关闭帮助tips
        public GameObject objHelpTips; // Ui->帮助信息
        public GameObject objContent; // Ui->原有节点信息

        public UIText txtTitle; // Title 游戏说明 创建房间
        
        public GameObject objParentTab; // Tab 父节点
        public GameObject objItemTab; // Tab 节点
        public GameObject objParentBackground; // 背景 父节点
        public GameObject objItemBackground; // 背景 节点

        /// <summary>
        /// The full response from InitUI. OnCreateRoomTabSelect searches its build types, so tab
        /// events before InitUI have nothing to search.
        /// </summary>
        private CreateRoomInfoResponse _createRoomInfoResponse;
        /// <summary>
        /// The build type being edited. It is set by SetRoomInfo and by tab selection and read when
        /// creating.
        /// </summary>
        private CreateRoomInfoResponse_BuildTypeInfo _createRoomInfoResponseBuildTypeInfo;
        /// <summary>
        /// Background id sent on create. SetRoomInfo resets it to the first attachment, and
        /// background events overwrite it.
        /// </summary>
        private int _backgroundId;
        /// <summary>
        /// Owning dialog, closed by the back button.
        /// </summary>
        private DlgBase _dlgIns;
        
        /// <summary>
        /// Event listeners exist only while this form is enabled.
        /// </summary>
        void OnEnable()
        {
            LE_Event_Mgr.Get().AddEvent("CreateRoomTabSelect", OnCreateRoomTabSelect);
            LE_Event_Mgr.Get().AddEvent("OpenHelpTips", OnOpenHelpTips);
            LE_Event_Mgr.Get().AddEvent("CreateRoomBackgroundSelect", OnCreateRoomBackgroundSelect);
        }

        void OnDisable()
        {
            LE_Event_Mgr.Get().DelEvent("CreateRoomTabSelect", OnCreateRoomTabSelect);
            LE_Event_Mgr.Get().DelEvent("OpenHelpTips", OnOpenHelpTips);
            LE_Event_Mgr.Get().DelEvent("CreateRoomBackgroundSelect", OnCreateRoomBackgroundSelect);
        }

        public void OnClickBack(int a, object b)
        {
            _dlgIns?.Close();
        }

        public void OnClickCreateRoom(int a, object b)
        {
            // Nothing is sent until a build type with at least one game type is loaded.
            if (_createRoomInfoResponseBuildTypeInfo == null || !_createRoomInfoResponseBuildTypeInfo.roomTypes.Any()) 
                return;
            
            int roomType= _createRoomInfoResponseBuildTypeInfo.typeId;
            // Dropdown options are built from roomTypes in the same order, so the selected index
            // maps directly to a room type.
            int gameType = _createRoomInfoResponseBuildTypeInfo.roomTypes[dropdownGameType.value].id;
            // Only the first cost entry is used for price and currency, the same one SetRoomInfo
            // displays.
            int roomPrice = _createRoomInfoResponseBuildTypeInfo.costInfo[0].costNum;
            int roomMoneyType = _createRoomInfoResponseBuildTypeInfo.costInfo[0].costType;
            LuxuryRoomMod.CreateRoom(roomType,0,inputRoomName.text,gameType, _backgroundId, roomPrice, roomMoneyType, false, true);

        }

        /// <summary>
        /// Returns from the help view to the form and restores the form title.
        /// </summary>
        public void OnClickCloseTips(int a, object b)
        {
            objHelpTips.SetActive(false);
            Utils.SafeActive(objContent, true);
            
            if (txtTitle != null)
            {
                txtTitle.SetText("创建房间");
            }
        }

        /// <summary>
        /// The event argument is ignored.
        /// </summary>
        void OnOpenHelpTips(object obj)
        {
            DlgWkLuxuryRoomHelp._ins.Open();
        }

        void OnCreateRoomBackgroundSelect(object arg)
        {
            _backgroundId = (int)arg;
        }

        /// <summary>
        /// The loop has no break, so if two build types share a typeId the last one is shown.
        /// </summary>
        void OnCreateRoomTabSelect(object arg)
        {
            var typeId=(int) arg;
            foreach (var item in _createRoomInfoResponse.data.buildTypeInfos)
            {
                if (item.typeId == typeId)
                {
                    _createRoomInfoResponseBuildTypeInfo = item;
                    SetRoomInfo(item);
                }
            }
        }

        void SetRoomInfo(CreateRoomInfoResponse_BuildTypeInfo data)
        {
            // costType   | 1：钻石  2：金币  Int  M

            var item = data.costInfo[0];
            // The price text and currency icon are updated only when the first cost entry is not
            // null.
            if (item != null)
            {
                txtMoney.text = item.costNum.ToString();
                imgMoneyIcon.SetSprite(FollowRoomMod.GetMoneyIconName(item.costType));
            }

            List<Dropdown.OptionData> dataLst = data.roomTypes.Select(t=>new Dropdown.OptionData(t.name)).ToList();
            // An empty room type list leaves the previous dropdown options and selection in place.
            if (dataLst.Count > 0)
            {
                dropdownGameType.options = dataLst;
                dropdownGameType.value = 0;
            }


            // Clears earlier clones but keeps the template, which lives under the same parent.
            foreach (Transform child in objParentBackground.transform)
            {
                if (child.gameObject != objItemBackground)
                    Destroy(child.gameObject);
            }

            // The first background is shown checked, so it is the one chosen until another is tapped.
            _backgroundId = data.imageAttachments.Count > 0 ? data.imageAttachments[0].id : 0;
            // Only the first clone starts checked, matching the default _backgroundId set above.
            for (var i = 0; i < data.imageAttachments.Count; i++)
            {
                var goItem= Instantiate(objItemBackground,objParentBackground.transform);
                goItem.SetActive(true);
                var msgItem = goItem.GetComponent<LuxuryRoomCreateRoomBackgroundItem>();
                msgItem.Init(data.imageAttachments[i],i==0);
            }

            // The template is hidden after cloning. Clones are activated one by one, so they show
            // even though the template is off.
            objItemBackground.SetActive(false);
            _createRoomInfoResponseBuildTypeInfo = data;
        }

        /// <summary>
        /// The response must contain at least one build type, because the first one is loaded at
        /// the end. The room name field starts with the server's room name.
        /// </summary>
        public void InitUI(CreateRoomInfoResponse msg, DlgBase dlgIns)
        {
            _dlgIns = dlgIns;
            _createRoomInfoResponse = msg;
            inputRoomName.text = msg.data.roomInfo.roomName;
            // Tab i == 0 starts selected, matching the build type loaded below.
            for (var i = 0; i < msg.data.buildTypeInfos.Count; i++)
            {
                var item= msg.data.buildTypeInfos[i];
                var goTab = Instantiate(objItemTab, objParentTab.transform);
                var msgTab = goTab.GetComponent<LuxuryRoomCreateRoomTab>();
                msgTab.Init(item, i == 0);
            }

            // The template tab stays in the parent but hidden; only the clones are visible.
            objItemTab.SetActive(false);

            SetRoomInfo(msg.data.buildTypeInfos[0]);
        }


        public void DestroyUI()
        {
        }
    }
}
