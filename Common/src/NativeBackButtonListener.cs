using UnityEngine;

/// <summary>
/// Sits on the UIManager object (DlgBase.LoadUI adds it once): a press of the device's back key
/// sends "NativeBackBtnEvent" with the UI that answers Esc, and only that dialog reacts.
/// </summary>
public class NativeBackButtonListener : MonoBehaviour
{
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("NativeBackBtnEvent", UIManager.instance.GetCurrentEscUI());
        }
    }
}
