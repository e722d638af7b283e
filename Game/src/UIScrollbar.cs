/*
 * Extends the Unity Scrollbar to report to uiMod. Every value change raises event 71 with the new
 * value. A left-button press raises event 72 with 0, plus a UI sound when soundPath is set, and
 * the release raises 72 with 1. Press and release events are sent only while the bar is active and
 * interactable and uiMod is set.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 对应 UIScrol
/// </summary>
public class UIScrollbar : Scrollbar
{
    public int controlID = 0;
    public UIMod uiMod;
    public string soundPath;

    protected override void Awake()
    {
        base.Awake();
        // Added in Awake and removed in OnDestroy, so the handler lives exactly as long as the
        // component.
        onValueChanged.AddListener(OnValueChange);
    }

    protected override void Start()
    {
        base.Start();
    }
    private void OnValueChange(float currValue)
    {
        // With no uiMod assigned, value changes are still applied but not reported.
        if (uiMod == null) return;
        uiMod.OnEvent(71, controlID, currValue);
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        if (IsActive() && IsInteractable() && eventData.button == PointerEventData.InputButton.Left && uiMod != null)
        {
            uiMod.OnEvent(72, controlID, 0);
            if (!string.IsNullOrEmpty(soundPath))
            {
                AudioManager.instance.PlayUIEffect(this.soundPath, "uiMusic", false);
            }
        }
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        if (IsActive() && IsInteractable() && eventData.button == PointerEventData.InputButton.Left && uiMod != null)
            uiMod.OnEvent(72, controlID, 1);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        onValueChanged.RemoveListener(OnValueChange);
    }
}
