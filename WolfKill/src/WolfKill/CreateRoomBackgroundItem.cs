/*
 * Shows one selectable room background. Init stores its id, loads its image and sets its check
 * mark. Tapping it broadcasts that id on the "CreateRoomBackgroundSelect" event. Every item
 * listening on that event, this one included, shows its check only when the broadcast id equals
 * its own, so items with other ids clear their checks.
 */
using GameCode.Scripts.Manager;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class CreateRoomBackgroundItem : MonoBehaviour
    {
        public UIButton btnTab;
        public UIImage imgBackground;
        public GameObject objCheck;

        private int _id;

        private void OnEnable()
        {
            btnTab.onClick.AddListener(OnClickTab);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("CreateRoomBackgroundSelect", OnCreateRoomBackgroundSelect);
        }

        private void OnDisable()
        {
            btnTab.onClick.RemoveAllListeners();
            LE_Single<LE_Event_Mgr>.Get().DelEvent("CreateRoomBackgroundSelect", OnCreateRoomBackgroundSelect);
        }

        private void OnClickTab()
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("CreateRoomBackgroundSelect", _id);
        }

        private void OnCreateRoomBackgroundSelect(object arg)
        {
            // The event payload must be a boxed int, or this cast throws.
            var backgroundId = (int) arg;

            var selected = _id == backgroundId;

            objCheck.gameObject.SetActive(selected);
        }

        public void Init(CreateRoomInfoResponse_ImageAttachment msg, bool selected)
        {
            _id = msg.id;
            HttpLoad.inst.LoadImage(msg.fileName, imgBackground);
            objCheck.gameObject.SetActive(selected);
        }
    }
}
