/*
 * A dialog for typing and sending a private text message to one user. Open takes the target user
 * id and input mode from an optional PrivateMsgExpressionOpenStruct and then loads the prefab.
 * OnInit wires the input field and two buttons, and OnShow focuses the field when text input mode
 * was requested. Sending reads the field text and skips empty input. It sends through WKNimMod
 * only when a target id is set, and it clears the field whenever the text was non-empty.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System;

public class DlgWKPrivateMsgExpression_DD : DlgBase
{
    /// <summary>
    /// _ins is one shared static instance, so _toUid and _isTextInputMode carry over between
    /// openings; a null param resets the mode but keeps the previous target id.
    /// </summary>
    public static DlgWKPrivateMsgExpression_DD _ins = new DlgWKPrivateMsgExpression_DD ();
    string _toUid;
    /// <summary>
    /// 当前输入模式（true:当前为之间文本输入模式, false：默认模式
    /// </summary>
    bool _isTextInputMode;

    public struct PrivateMsgExpressionOpenStruct
    {
        public bool isTextInputMode;
        public string to_userid;
    }
    
    public override void Open (System.Action closeF, Transform trs, object param)
    {
        if (param != null) {
            // Unboxing cast: a param of any other type throws InvalidCastException here, before
            // the prefab is loaded.
            PrivateMsgExpressionOpenStruct privateMsgExpressionOpenStruct = (PrivateMsgExpressionOpenStruct)param;
            _toUid = privateMsgExpressionOpenStruct.to_userid;
            _isTextInputMode = privateMsgExpressionOpenStruct.isTextInputMode;
        }
        else {
            _isTextInputMode = false;
        }
        LoadPrefab ("DlgWKPrivateMsgExpression_DD", closeF, trs);
    }
    
    public override void Clear ()
    {
        base.Clear ();
    }

    void AddInputNameClickEvent ()
    {
        // GetOrAddComponent reuses an existing EventTrigger, but each call appends another
        // PointerClick entry, so this must run once per dialog instance, as OnInit does.
        EventTrigger trigger = Tp<UIInputField>.Get (m_Cmp["EmojiInputFiled"])
            .gameObject.GetOrAddComponent<EventTrigger> ();
        UnityAction<BaseEventData> action = new UnityAction<BaseEventData> (OnInputFieldClicked);
        EventTrigger.Entry entry = new EventTrigger.Entry () { eventID = EventTriggerType.PointerClick };
        entry.callback.AddListener (action);
        trigger.triggers.Add (entry);
    }

    void OnInputFieldClicked (BaseEventData data)
    {
        // Tapping into the text field hides the panel stored under "EmojiContent" if it is
        // showing.
        GameObject gObj = Tp<GameObject>.Get (m_Cmp["EmojiContent"]);
        if (gObj.activeSelf) {
            gObj.SetActive (false);
        }
    }

    public override void OnInit (GameObject Go)
    {
        GameObject[] relatedGameObject = m_Dlg.relatedGameObject;
        // The input field must be the first related object; the click trigger and both send paths
        // look it up under this key, so it is registered before AddInputNameClickEvent runs.
        m_Cmp["EmojiInputFiled"] = relatedGameObject[0].GetComponent<UIInputField> ();
        SetEvent (10, 301, OnInputBtnClick);
        SetEvent (10, 311, OnEmojiMsgSend);
        AddInputNameClickEvent ();
    }
    
    public override void OnHide (int Code)
    {
        base.OnHide(Code);
    }
    
    public override void OnShow ()
    {
        base.OnShow ();
        if (_isTextInputMode) {
            Tp<UIInputField>.Get (m_Cmp["EmojiInputFiled"])
                .ActivateInputField ();
        }
    }

    void OnInputFieldEndEdit (int a, object b)
    {
        SendInputFieldTxt ();
    }

    void SendInputFieldTxt ()
    {
        UIInputField emojiInputField = Tp<UIInputField>.Get (m_Cmp["EmojiInputFiled"]);
        string content = emojiInputField.text;
        if (string.IsNullOrEmpty (content))
            return;
        if (!string.IsNullOrEmpty (_toUid)) {
            IxsaRa.Singleton<WKNimMod>.Inst.SendTextMsgWK (content, _toUid);
        }

        emojiInputField.text = string.Empty;
    }

    void OnInputBtnClick (int a, object b)
    {
        UIInputField emojiInputField = Tp<UIInputField>.Get (m_Cmp["EmojiInputFiled"]);
        emojiInputField.ActivateInputField ();
        // Moving the caret to the end makes new typing append to any text already entered.
        emojiInputField.caretPosition = emojiInputField.text.Length;
    }

    void OnEmojiMsgSend (int a, object b)
    {
        UIInputField emojiInputField = Tp<UIInputField>.Get (m_Cmp["EmojiInputFiled"]);
        string content = emojiInputField.text;
        if (string.IsNullOrEmpty (content))
            return;
        if (!string.IsNullOrEmpty (_toUid)) {
            IxsaRa.Singleton<WKNimMod>.Inst.SendTextMsgWK (content, _toUid);
        }

        emojiInputField.text = "";
    }
}
