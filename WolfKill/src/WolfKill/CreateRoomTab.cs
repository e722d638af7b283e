/*
 * Shows one tab for a room build type and keeps every enabled tab in sync through the shared
 * "CreateRoomTabSelect" event. Clicking a tab dispatches its own type id, and each listening tab
 * shows its selected label only when the dispatched id equals its own. Init must run first to set
 * the type, the names and the initial look.
 */
using UnityEngine;

namespace WolfKill
{
    public class CreateRoomTab: MonoBehaviour
    {
        public UIText txtNameNormal;
        public UIText txtNameSelected;
        public UIButton btnHelp;
        public UIButton btnTab;

        int _type;

        void OnEnable()
        {
            btnTab.onClick.AddListener(OnClickTab);
            btnHelp.onClick.AddListener(OnClickHelp);

            LE_Single<LE_Event_Mgr>.Get().AddEvent("CreateRoomTabSelect", OnCreateRoomTabSelect);
        }

        void OnDisable()
        {
            // RemoveAllListeners drops every listener on these buttons, not just the two added in
            // OnEnable.
            btnTab.onClick.RemoveAllListeners();
            btnHelp.onClick.RemoveAllListeners();

            LE_Single<LE_Event_Mgr>.Get().DelEvent("CreateRoomTabSelect", OnCreateRoomTabSelect);
        }

        void OnClickTab() 
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("CreateRoomTabSelect" , _type) ;
        }

        void OnClickHelp()
        {

        }

        void OnCreateRoomTabSelect(object arg)
        {
            int type = (int)arg;
            bool vis = _type == type;
            OnTabSelect(vis);
        }

        void OnTabSelect(bool vis) 
        {
            txtNameSelected.gameObject.SetActive(vis);
            txtNameNormal.gameObject.SetActive(!vis);
        }

        public void Init(CreateRoomInfoResponse_BuildTypeInfo msg, bool selected) 
        {
            _type = msg.typeId;
            txtNameNormal.text = msg.typeName;
            txtNameSelected.text = msg.typeName;
            OnTabSelect(selected);

            btnHelp.gameObject.SetActive(_type == 3);
        }
    }
}
