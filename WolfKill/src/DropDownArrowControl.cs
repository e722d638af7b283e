/*
 * Flips the arrow 180 degrees when this component sits on the object named "Dropdown List", the
 * list UGUI Dropdown creates when opened, and resets it when that list is destroyed.
 */
using UnityEngine;

public class DropDownArrowControl : MonoBehaviour
{
	//当前的箭头图标
    public RectTransform arrow;

    private void Start()
    {
        if (gameObject.name == "Dropdown List")
        {
            arrow.eulerAngles = new Vector3(0, 0, 180);
        }
    }
    
    private void OnDestroy()
    {
        if (gameObject.name == "Dropdown List")
        {
            arrow.eulerAngles = Vector3.zero;
        }
    }
}
