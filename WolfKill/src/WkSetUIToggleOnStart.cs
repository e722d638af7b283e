/*
 * On Start, fires the UIToggle's onValueChanged with its current isOn, so listeners sync to the
 * toggle's initial state.
 */
using UnityEngine;

public class WkSetUIToggleOnStart : MonoBehaviour
{
    private void Start()
    {
        var btn = gameObject.GetComponent<UIToggle>();
        if (btn != null)
        {
            btn.onValueChanged.Invoke(btn.isOn);
        }
    }
}
