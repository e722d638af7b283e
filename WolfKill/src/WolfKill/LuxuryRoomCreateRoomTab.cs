/*
 * Drives one tab of the room creation screen, with all tabs coordinating through a shared event. A
 * tab click broadcasts its type on CreateRoomTabSelect. Every enabled tab, this one included, then
 * shows its selected label only if the type matches. Listeners exist only while the component is
 * enabled. Init must set the type first, since it is 0 until then.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill {
public class LuxuryRoomCreateRoomTab : MonoBehaviour {
    public UIText txtNameNormal;
    public UIText txtNameSelected;
    public UIButton btnHelp;
    public UIButton btnTab;
    int _type;

    void OnEnable() {
        btnTab.onClick.AddListener(OnClickTab);
        btnHelp.onClick.AddListener(OnClickHelp);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("CreateRoomTabSelect", OnCreateRoomTabSelect);
    }

    void OnDisable() {
        btnTab.onClick.RemoveAllListeners();
        btnHelp.onClick.RemoveAllListeners();
        LE_Single<LE_Event_Mgr>.Get().DelEvent("CreateRoomTabSelect", OnCreateRoomTabSelect);
    }

    void OnClickTab() {
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("CreateRoomTabSelect", _type);
    }

    void OnClickHelp() {
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OpenHelpTips", _type); 
    }

    void OnCreateRoomTabSelect(object arg) {
        int select = (int) arg;
        bool selected = _type == select;
        OnTabSelect(selected);
    }

    void OnTabSelect(bool vis) {
        txtNameSelected.gameObject.SetActive(vis);
        txtNameNormal.gameObject.SetActive(!vis);
    }

    public void Init(CreateRoomInfoResponse_BuildTypeInfo msg, bool selected) {
        _type = msg.typeId;
        txtNameNormal.text = msg.typeName;
        txtNameSelected.text = msg.typeName;
        OnTabSelect(selected);
        // Only type 3 shows a help button. Its click broadcasts the type on OpenHelpTips.
        btnHelp.gameObject.SetActive(_type == 3);   
    }


}
}
