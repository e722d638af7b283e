/*
 * Handles each click, pointer-down and pointer-up as a normal UIButton, then passes the same event
 * data to targetBtn, so pressing this button also drives the target.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIButtonMap : UIButton
{
    public UIButton targetBtn;

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        // The target applies its own 0.1-second click gap and its own checks independently.
        if (targetBtn != null) targetBtn.OnPointerClick(eventData);
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        if (targetBtn != null) targetBtn.OnPointerDown(eventData);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        if (targetBtn != null) targetBtn.OnPointerUp(eventData);
    }
}
