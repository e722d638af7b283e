/*
 * Drop target for UIDragger; on a drop it reports DropEffect to the dragger's UIMod with its own
 * and the dragger's controlID.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(MaskableGraphic))]
public class UIDropper : MonoBehaviour
{
    public int controlID = 0;

    public void OnDrop(UIDragger dragger)
    {
        if (dragger != null && dragger.uiMod != null)
        {
            dragger.uiMod.OnEvent((int)UIDaN.eCMD.DropEffect, controlID, dragger.controlID);
        }
    }
}
