/*
 * A Slider that reports drag activity to its UIMod through OnEvent, tagged with controlID, after
 * the base Slider has handled each pointer event.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Serialization;


public class UISlider : Slider
{
    public int controlID = 0;
    public UIMod    uiMod;
    [FormerlySerializedAs("soundSn")]
    public string soundPath ;
    protected override void Start()
    {
        base.Start();
    }

    private bool CanDrag(PointerEventData eventData)
    {
        return IsActive() && IsInteractable() && eventData.button == PointerEventData.InputButton.Left;
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        // Begin-drag is sent with 0 and may play a UI sound; release reuses the same event id with
        // 1, while drag sends its own event id.
        if(!CanDrag(eventData) || uiMod == null) return;
        uiMod.OnEvent((int)EEvent.EVENT_SLIDER_BEGIN_DRAG, controlID, 0);

        if (!string.IsNullOrEmpty(soundPath))
        {
            AudioManager.instance.PlayUIEffect(soundPath, "uiMusic",false);
        }
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        // Release checks only the button, so it is still reported when the slider is inactive or
        // not interactable.
        if(eventData.button != PointerEventData.InputButton.Left || uiMod == null)
            return;
        
        uiMod.OnEvent((int)EEvent.EVENT_SLIDER_BEGIN_DRAG, controlID, 1);
    }

    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);
        if(!CanDrag(eventData) || uiMod == null)
            return;
        
        uiMod.OnEvent((int)EEvent.EVENT_SLIDER_DRAG, controlID, 1);
    }
}
