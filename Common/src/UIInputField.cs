/*
 * Joins a uGUI text field to the phone's own keyboard. Start picks Unity's input (InputType 0) or
 * the native path (1). A click then either activates the Unity field or hands a settings object to
 * RALBETOR.NativeInput. The typed text comes back as a JSON string message, and only while the
 * field is enabled. Clicks, changes, ends of edit and submits are reported to the UIMod with
 * controlID and the field's current text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Newtonsoft.Json;

/// <summary>
/// The uGUI text field of the hall's and the game's dialogs, twin of UIInputField_TMP: unless
/// AppConst.isOpenUnityInput is set, a click opens the phone keyboard and the typed text comes back
/// through the NativeInputEvent message; changes and submits are reported to the parent UIMod.
/// </summary>
public class UIInputField : InputField
{
    public int controlID = 0;
    public UIMod uiMod;
    public bool enableValueChangeEvent = false;
    public int uiType = 0;
    public string sendText = "发送";
    public KeyboradReturnType returnType = KeyboradReturnType.changeLine;
    public bool needTextChanged = false;
    public bool resetText = false;
    public bool hideEdit = false;
    public int keyboard = 0;
    public bool showRoomMenu = false;
    public bool onlyDispatchEvent = false;

    public int InputType;
    protected override void Start()
    {
        base.Start();
        // Native input is the default whatever the inspector says; needTextChanged is forced true
        // too, so the request always asks for live text changes.
        InputType = 1;
        shouldHideMobileInput = true;
        needTextChanged = true;
        if (AppConst.isOpenUnityInput)
        {
            InputType = 0;
        }
        // When no parent UIMod exists, uiMod stays null and every report below is skipped.
        if (uiMod == null) uiMod = gameObject.GetComponentInParent<UIMod>();

        if (InputType == 0)
        {
            // Only in Unity mode does the field report its own changes, and only with
            // enableValueChangeEvent; in native mode changes come from the replies.
            if (enableValueChangeEvent)
            {
                onValueChanged.AddListener(OnValueChange);
                onEndEdit.AddListener(OnEndEdit);
            }
            // Returning '\0' keeps InputField from inserting the character, so emoji are dropped
            // as they are typed.
            onValidateInput = CheckEmoji;
        }
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        AMessageEvent.AddMessageListenerStr((int)MessageUGUI.NativeInputEvent, OnInputReturn);
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        AMessageEvent.DelMessageListenerStr((int)MessageUGUI.NativeInputEvent, OnInputReturn);
    }
    void OnInputReturn(string response)
    {
        TimerManager.Instance.CreateTimer(TimerType.LOCAL, false, 0.05f, () =>
        {
            SetTextData(response);
        });
    }
    void SetTextData(string response)
    {
        NativeInputData responseDic = JsonConvert.DeserializeObject<NativeInputData>(response);
        // Every enabled field receives every reply: the tag says which field it belongs to.
        if (responseDic.tag != controlID) return;
        // A nonzero code leaves the text and listeners untouched.
        if (responseDic.code != 0) return;
        if (showRoomMenu && uiMod != null)
        {
            uiMod.OnEvent(((int)MessageUGUI.InputRoomMenu), controlID, responseDic.roomMenuType);
        }
        // Live text wins over a finished result. For example, {"tag":3,"code":0,"result":"hi"} on
        // field 3 sets "hi" and goes through OnEndEdit. A reply with neither clears the field as a
        // change.
        if (!string.IsNullOrEmpty(responseDic.textChanged))
        {
            text = responseDic.textChanged; OnValueChange(responseDic.textChanged);
        }
        else if (!string.IsNullOrEmpty(responseDic.result))
        {
            text = responseDic.result; OnEndEdit(responseDic.result);
        }
        else
        {
            text = "";
            OnValueChange("");
        }
    }
    char CheckEmoji(string text, int index, char c)
    {
        if (Utils.IsEmojiString($"{c}"))
            return '\0';
        return c;
    }
    public override void OnSubmit(BaseEventData eventData)
    {
        base.OnSubmit(eventData);
        if (uiMod == null) return;
        uiMod.OnEvent(((int)MessageUGUI.InputOnSubmit), controlID, text);
    }
    void OnValueChange(string value)
    {
        if (uiMod == null) return;
        // value is not used: the report carries text, which SetTextData has already set.
        uiMod.OnEvent(((int)MessageUGUI.InputOnValueChange), controlID, text);
    }

    void OnEndEdit(string value)
    {
        if (uiMod == null) return;
        // Still selected: a text update; otherwise a submit.
        if (EventSystem.current.currentSelectedGameObject == gameObject
                         && EventSystem.current.alreadySelecting == gameObject)
        {
            uiMod.OnEvent(((int)MessageUGUI.InputUpdateText), controlID, text);
        }
        else
            uiMod.OnEvent(((int)MessageUGUI.InputOnSubmit), controlID, text);
    }

    public void ActivateInputFieldNative()
    {
        // A null event makes OnPointerClick activate the field directly rather than through the
        // base click.
        OnPointerClick(null);
    }

    // Native Input Field
    public override void OnPointerClick(PointerEventData eventData = null)
    {
        // A multi-line field asks for "submit", and a single-line one sends an empty type.
        // defaultText is empty when resetText is set, and returnType is empty for defaults, else
        // the enum's name.
        object obj = new
        {
            tag = controlID,
            uiType = uiType,
            type = lineType == LineType.SingleLine ? "" : "submit",
            maxLength = characterLimit,
            placeholder = placeholder is Text label ? label.text : "",
            defaultText = resetText ? "" : text,
            btnText = sendText,
            isNeedChageText = needTextChanged,
            hideEdit = hideEdit,
            infoType = keyboard,
            showRoomMenu = showRoomMenu,
            returnType = returnType == KeyboradReturnType.defaults ? "" : returnType.ToString()
        };
        // onlyDispatchEvent opens no keyboard at all, yet the click is still reported below.
        if (!onlyDispatchEvent && InputType == 0)
        {
            if (eventData != null) base.OnPointerClick(eventData);
            else ActivateInputField();
        }
        else if (!onlyDispatchEvent)
        {
            RALBETOR.NativeInput(obj);
        }
        if (uiMod != null) uiMod.OnEvent((int)MessageUGUI.InputOnPointerClick, controlID, text);
    }
}
