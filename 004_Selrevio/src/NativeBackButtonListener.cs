using UnityEngine;

/// <summary>
/// On the UIManager object: when the device's back button (Escape) is pressed, tells the shown
/// dialogs which UI answers it, the topmost one that takes Esc, through "NativeBackBtnEvent".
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
