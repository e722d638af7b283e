/*
 * Row references for one selectable recipient: avatar image, name and click button.
 */
using Sirenix.Utilities;
using UnityEngine;

public class GiveSelectItem : MonoBehaviour
{
    public UIImage icon;
    public UIText playerName;
    public UIButton btn;
}
