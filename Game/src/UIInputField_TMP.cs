/*
 * Extends the TextMeshPro input field so that a tap either edits inside Unity or opens a native
 * keyboard, and reports text changes to the enclosing UIMod as events keyed by controlID. Start
 * picks the mode: Unity editing when AppConst.isOpenUnityInput is set, native input otherwise. In
 * native mode OnPointerClick sends a settings object to RALBETOR.NativeInput. The reply comes back
 * as a JSON string through the NativeInputEvent message, is applied after a short timer, and is
 * then routed through the same value-change and end-edit handlers that Unity editing uses. Every
 * enabled field receives every reply, so controlID also serves as the reply tag.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Events;
using LitJson;
using UnityEngine.EventSystems;
using Newtonsoft.Json;

public class UIInputField_TMP : TMP_InputField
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

    /// <summary>
    /// 0 means Unity editing with its own listeners; 1 means taps are handed to the native
    /// keyboard. Start always overwrites the inspector value.
    /// </summary>
    public int InputType;
    protected override void Start()
    {
        base.Start();
        InputType = 1;
        // Both flags are forced here, so their inspector values are replaced once Start has run.
        shouldHideSoftKeyboard = true;
        needTextChanged = true;
        if (AppConst.isOpenUnityInput)
        {
            InputType = 0;
        }
        // If no UIMod is found, the submit, value-change and end-edit handlers return without
        // sending anything.
        if (uiMod == null) uiMod = gameObject.GetComponentInParent<UIMod>();

        if (InputType == 0)
        {
            // The listeners are hooked only in Unity mode and only when enableValueChangeEvent is
            // set; native replies call the same handlers directly.
            if (enableValueChangeEvent)
            {
                onValueChanged.AddListener(OnValueChange);
                onEndEdit.AddListener(OnEndEdit);
            }
            // The validator returns '\0' for an emoji character, and that result makes the field
            // drop the character instead of inserting it.
            onValidateInput = CheckEmoji;
        }
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        // The field subscribes while enabled and unsubscribes in OnDisable, so a hidden field
        // ignores native replies.
        AMessageEvent.AddMessageListenerStr((int)MessageUGUI.NativeInputEvent, OnInputReturn);
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        AMessageEvent.DelMessageListenerStr((int)MessageUGUI.NativeInputEvent, OnInputReturn);
    }
    void OnInputReturn(string response)
    {
        // The reply is applied after a 0.05 second local timer rather than inside the message
        // callback.
        TimerManager.Instance.CreateTimer(TimerType.LOCAL, false, 0.05f, () =>
        {
            SetTextData(response);
        });
    }
    void SetTextData(string response)
    {
        // A reply whose tag is not this field's controlID belongs to another field and is dropped.
        NativeInputData responseDic = JsonConvert.DeserializeObject<NativeInputData>(response);
        if (responseDic.tag != controlID) return;
        Debugger.LogError(string.Format("OnInputReturn:{0}==={1}", controlID, response));
        // Only replies with code 0 change the text; any other code is ignored.
        if (responseDic.code == 0)
        {
            if (showRoomMenu)
            {
                uiMod.OnEvent(((int)MessageUGUI.InputRoomMenu), controlID, responseDic.roomMenuType);
            }
            // textChanged takes precedence over result. For example, {textChanged:"ab",
            // result:"abc"} sets the text to "ab" and raises only a value change. When both are
            // empty, the text is cleared and an empty change is reported.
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
            // Room menu type 1 reopens the native editor at once as a submit field with empty
            // default text and the edit box hidden.
            if (responseDic.roomMenuType == 1)
            {
                object obj = new
                {
                    tag = controlID,
                    uiType = uiType,
                    type = "submit",
                    maxLength = characterLimit,
                    placeholder = placeholder.GetComponent<UITextMeshPro>().text,
                    defaultText = "",
                    btnText = sendText,
                    isNeedChageText = needTextChanged,
                    hideEdit = true,
                    infoType = keyboard,
                    showRoomMenu = showRoomMenu
                };
                RALBETOR.NativeInput(obj);
            }
        }
    }
    /// <summary>
    /// Each typed character is tested on its own as a one-character string.
    /// </summary>
    char CheckEmoji(string text, int index, char c)
    {
        string log = $"{c}";
        if (Utils.IsEmojiString(log))
            return '\0';
        return c;
    }
    public override void OnSubmit(BaseEventData eventData)
    {
        base.OnSubmit(eventData);
        if (uiMod == null) return;
        // The current text is forwarded after the base class has handled the submit.
        uiMod.OnEvent(((int)MessageUGUI.InputOnSubmit), controlID, text);
    }
    void OnValueChange(string value)
    {
        if (uiMod == null) return;
        // The event carries the field's current text, not the value argument.
        uiMod.OnEvent(((int)MessageUGUI.InputOnValueChange), controlID, text);
    }

    void OnEndEdit(string value)
    {
        if (uiMod == null) return;
        // While the event system still holds this field as selected, the text is reported as an
        // update; otherwise leaving the field counts as a submit.
        if (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == gameObject
                         && UnityEngine.EventSystems.EventSystem.current.alreadySelecting == gameObject)
        {
            uiMod.OnEvent(((int)MessageUGUI.InputUpdateText), controlID, text);
        }
        else
            uiMod.OnEvent(((int)MessageUGUI.InputOnSubmit), controlID, text);
    }

    public void ActivateInputFieldNative()
    {
        // Opens input as if the field had been tapped, with no pointer event.
        OnPointerClick(null);
    }

    // Native Input Field
    public override void OnPointerClick(PointerEventData eventData = null)
    {
        // resetText opens the native editor empty. Multi-line fields send type "submit" and
        // single-line fields send "". The defaults return type is sent as "".
        string text1 = resetText ? "" : text;
        string type = lineType == LineType.SingleLine ? "" : "submit";
        string returnWord = returnType == KeyboradReturnType.defaults ? "" : returnType.ToString();
        // The placeholder object must carry a UITextMeshPro component, because its text is read
        // here.
        object obj = new
        {
            tag = controlID,
            uiType = uiType,
            type = type,
            maxLength = characterLimit,
            placeholder = placeholder.GetComponent<UITextMeshPro>().text,
            defaultText = text1,
            btnText = sendText,
            isNeedChageText = needTextChanged,
            hideEdit = hideEdit,
            infoType = keyboard,
            showRoomMenu = showRoomMenu,
            returnType = returnWord
        };
        // Unity mode passes a real click to the base class and activates the field directly when
        // the event is null. Native mode sends the payload instead. onlyDispatchEvent skips both,
        // but the click event below is sent in every case.
        if (!onlyDispatchEvent && InputType == 0)
        {
            if (eventData != null) base.OnPointerClick(eventData);
            else ActivateInputField();
        }
        else if (!onlyDispatchEvent)
        {
            RALBETOR.NativeInput(obj);
        }
        uiMod.OnEvent((int)MessageUGUI.InputOnPointerClick, controlID, text);
    }
}
