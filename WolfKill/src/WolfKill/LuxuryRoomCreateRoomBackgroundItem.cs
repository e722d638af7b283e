/*
 * Represents one selectable background in the create-room screen. A tap broadcasts this item's id
 * on "CreateRoomBackgroundSelect", and every enabled item, including this one, shows its check
 * mark only when the broadcast id is its own. Init sets the id, loads the image by file name and
 * sets the initial check.
 */
using UnityEngine;

namespace WolfKill
{
    /// <summary>
    /// 房间创建界面->背景 节点
    /// </summary>
    public class LuxuryRoomCreateRoomBackgroundItem : MonoBehaviour
    {
        public UIButton btnTab; // 按键
        public UIImage imgBackground; // 背景
        public GameObject objCheck; // 按键勾选状态

        /// <summary>
        /// Set by Init. Until then it is 0, and a tap broadcasts 0.
        /// </summary>
        private int _id; // 背景Id
        
        void OnEnable()
        {
            // Listeners exist only while the item is enabled, so disabled items neither react to
            // taps nor track the selection.
            btnTab.onClick.AddListener(OnClickTab);
            LE_Event_Mgr.Get().AddEvent("CreateRoomBackgroundSelect", OnCreateRoomBackgroundSelect);
        }

        void OnDisable()
        {
            // Removes every listener on the button, not only OnClickTab.
            btnTab.onClick.RemoveAllListeners();
            LE_Event_Mgr.Get().DelEvent("CreateRoomBackgroundSelect", OnCreateRoomBackgroundSelect);
        }
        
        void OnClickTab()
        {
            LE_Event_Mgr.Get().DispatchEvent("CreateRoomBackgroundSelect", _id);
        }

        /// <summary>
        /// The cast requires the event argument to be a boxed int, which OnClickTab dispatches.
        /// </summary>
        void OnCreateRoomBackgroundSelect(object arg)
        {
            int id = (int)arg;
            bool isSelect = _id == id;
            objCheck.gameObject.SetActive(isSelect);
        }

        public void Init(CreateRoomInfoResponse_ImageAttachment msg, bool selected)
        {
            _id = msg.id;
            GameCode.Scripts.Manager.HttpLoad.inst.LoadImage(msg.fileName, imgBackground);
            objCheck.gameObject.SetActive(selected);
        }
    }
}
