// Stand-in of Unity's UI InputField: holds its text (limited by characterLimit and checked by the
// content type's validation or onValidateInput), fires onValueChanged, onEndEdit and onSubmit,
// shows the text on its text component and the placeholder when empty. There is no keyboard: text
// comes in through the text property or the program's own calls.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler, ISubmitHandler
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }

        public enum InputType { Standard, AutoCorrect, Password }

        public enum CharacterValidation { None, Integer, Decimal, Alphanumeric, Name, EmailAddress }

        public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }

        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        [Serializable]
        public class EndEditEvent : UnityEvent<string> { }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        protected Text m_TextComponent;
        protected Graphic m_Placeholder;
        protected string m_Text = string.Empty;
        protected int m_CaretPosition;
        protected int m_CaretSelectPosition;
        protected bool m_AllowInput;

        private ContentType m_ContentType = ContentType.Standard;
        private InputType m_InputType = InputType.Standard;
        private char m_AsteriskChar = '*';
        private LineType m_LineType = LineType.SingleLine;
        private bool m_HideMobileInput;
        private CharacterValidation m_CharacterValidation = CharacterValidation.None;
        private int m_CharacterLimit;
        private SubmitEvent m_OnSubmit = new SubmitEvent();
        private EndEditEvent m_OnDidEndEdit = new EndEditEvent();
        private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        private OnValidateInput m_OnValidateInput;
        private Color m_CaretColor = new Color(50f / 255f, 50f / 255f, 50f / 255f, 1f);
        private bool m_CustomCaretColor;
        private Color m_SelectionColor = new Color(168f / 255f, 206f / 255f, 255f / 255f, 192f / 255f);
        private float m_CaretBlinkRate = 0.85f;
        private int m_CaretWidth = 1;
        private bool m_ReadOnly;
        private bool m_ShouldActivateOnSelect = true;
        private bool m_WasCanceled;

        protected InputField() { }
        // A copy made by Instantiate gets its own events and engine state, as a deserialized copy
        // does: listeners added at run time stay with the original.
        internal override void ResetEngineState()
        {
            base.ResetEngineState();
            m_OnSubmit = new SubmitEvent();
            m_OnDidEndEdit = new EndEditEvent();
            m_OnValueChanged = new OnChangeEvent();
            m_AllowInput = false;
        }


        public bool shouldHideMobileInput
        {
            get => m_HideMobileInput;
            set => m_HideMobileInput = value;
        }

        public bool shouldActivateOnSelect
        {
            get => m_ShouldActivateOnSelect;
        }

        public string text
        {
            get => m_Text;
            set => SetText(value);
        }

        public void SetTextWithoutNotify(string input) => SetText(input, false);

        private void SetText(string value, bool sendCallback = true)
        {
            if (text == value)
                return;
            if (value == null)
                value = "";
            value = value.Replace("\0", string.Empty);
            if (m_LineType == LineType.SingleLine)
                value = value.Replace("\n", "").Replace("\t", "");

            if (onValidateInput != null || characterValidation != CharacterValidation.None)
            {
                m_Text = "";
                OnValidateInput validatorMethod = onValidateInput ?? Validate;
                int charactersToCheck = characterLimit > 0 ? Math.Min(characterLimit, value.Length) : value.Length;
                for (int i = 0; i < charactersToCheck; ++i)
                {
                    char c = validatorMethod(m_Text, m_Text.Length, value[i]);
                    if (c != 0)
                        m_Text += c;
                }
            }
            else
            {
                m_Text = characterLimit > 0 && value.Length > characterLimit ? value.Substring(0, characterLimit) : value;
            }
            // Here the caret and selection always move to the end of the new text. Unity keeps
            // them where they were and only pulls them back when they lie past the new end.
            m_CaretPosition = m_CaretSelectPosition = m_Text.Length;

            if (sendCallback)
                SendOnValueChanged();
            UpdateLabel();
        }

        public bool isFocused => m_AllowInput;

        public Text textComponent
        {
            get => m_TextComponent;
        }

        public Graphic placeholder
        {
            get => m_Placeholder;
        }

        public EndEditEvent onEndEdit
        {
            get => m_OnDidEndEdit;
        }

        public SubmitEvent onSubmit
        {
            get => m_OnSubmit;
        }

        public OnChangeEvent onValueChanged
        {
            get => m_OnValueChanged;
        }

        public OnValidateInput onValidateInput
        {
            get => m_OnValidateInput;
            set => m_OnValidateInput = value;
        }

        // A new limit cuts the text that is longer.
        public int characterLimit
        {
            get => m_CharacterLimit;
            set
            {
                m_CharacterLimit = Math.Max(0, value);
                if (m_CharacterLimit > 0 && m_Text.Length > m_CharacterLimit)
                    text = m_Text.Substring(0, m_CharacterLimit);
            }
        }

        public ContentType contentType
        {
            get => m_ContentType;
            set
            {
                m_ContentType = value;
                EnforceContentType();
            }
        }

        /// <summary>
        /// Unity also gives lineType, inputType, characterValidation and asteriskChar setters. Here
        /// they change only through contentType, and Custom leaves them as they are.
        /// </summary>
        public LineType lineType
        {
            get => m_LineType;
        }

        public InputType inputType
        {
            get => m_InputType;
        }

        public CharacterValidation characterValidation
        {
            get => m_CharacterValidation;
        }

        public char asteriskChar
        {
            get => m_AsteriskChar;
        }

        public int caretPosition
        {
            get => m_CaretSelectPosition;
            set => m_CaretPosition = m_CaretSelectPosition = Mathf.Clamp(value, 0, text.Length);
        }

        public void MoveTextEnd(bool shift)
        {
            int position = text.Length;
            if (shift)
                m_CaretSelectPosition = position;
            else
                m_CaretPosition = m_CaretSelectPosition = position;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (m_Text == null)
                m_Text = string.Empty;
            UpdateLabel();
        }

        protected override void OnDisable()
        {
            DeactivateInputField();
            base.OnDisable();
        }

        private void SendOnValueChanged() => onValueChanged?.Invoke(text);

        protected void SendOnEndEdit() => onEndEdit?.Invoke(m_Text);

        protected void SendOnSubmit() => onSubmit?.Invoke(m_Text);

        // Shows the text (masked for passwords) on the text component, and the placeholder when
        // there is none.
        protected void UpdateLabel()
        {
            if (m_TextComponent == null)
                return;
            string processed = inputType == InputType.Password ? new string(asteriskChar, m_Text.Length) : m_Text;
            m_TextComponent.text = processed;
            if (m_Placeholder != null)
                m_Placeholder.enabled = string.IsNullOrEmpty(m_Text);
        }

        // The check that the content type's validation makes on each added character.
        protected char Validate(string text, int pos, char ch)
        {
            if (characterValidation == CharacterValidation.None || !enabled)
                return ch;
            if (characterValidation == CharacterValidation.Integer || characterValidation == CharacterValidation.Decimal)
            {
                bool cursorBeforeDash = pos == 0 && text.Length > 0 && text[0] == '-';
                bool dashInSelection = text.Length > 0 && text[0] == '-';
                if (!cursorBeforeDash)
                {
                    if (ch >= '0' && ch <= '9')
                        return ch;
                    if (ch == '-' && pos == 0 && !dashInSelection)
                        return ch;
                    if ((ch == '.' || ch == ',') && characterValidation == CharacterValidation.Decimal && text.IndexOfAny(new[] { '.', ',' }) == -1)
                        return ch;
                }
            }
            else if (characterValidation == CharacterValidation.Alphanumeric)
            {
                if ((ch >= 'A' && ch <= 'Z') || (ch >= 'a' && ch <= 'z') || (ch >= '0' && ch <= '9'))
                    return ch;
            }
            else if (characterValidation == CharacterValidation.Name)
            {
                // Unity leaves a capital letter after an apostrophe and allows one apostrophe per
                // name. This stub lowers every letter that is not at the start or after a space,
                // so "O'Neil" becomes "O'neil", and it accepts any apostrophe that is not next to
                // a space or another apostrophe.
                if (char.IsLetter(ch))
                {
                    if (pos == 0 || text[pos - 1] == ' ')
                        return char.ToUpper(ch);
                    return char.ToLower(ch);
                }
                if ((ch == '\'' || ch == ' ') && pos > 0 && text[pos - 1] != ' ' && text[pos - 1] != '\'')
                    return ch;
            }
            else if (characterValidation == CharacterValidation.EmailAddress)
            {
                if ((ch >= 'A' && ch <= 'Z') || (ch >= 'a' && ch <= 'z') || (ch >= '0' && ch <= '9'))
                    return ch;
                if (ch == '@' && text.IndexOf('@') == -1)
                    return ch;
                const string kEmailSpecialCharacters = "!#$%&'*+-/=?^_`{|}~";
                if (kEmailSpecialCharacters.IndexOf(ch) != -1)
                    return ch;
                if (ch == '.' && pos > 0 && text[pos - 1] != '.' && (pos >= text.Length || text[pos] != '.'))
                    return ch;
            }
            return (char)0;
        }

        /// <summary>
        /// Unity puts the field in focus on its next Update and also needs a font on the text
        /// component. Here focus, with the caret at the end, takes effect at once.
        /// </summary>
        public void ActivateInputField()
        {
            if (m_TextComponent == null || !isActiveAndEnabled || !IsInteractable())
                return;
            m_AllowInput = true;
            m_WasCanceled = false;
            MoveTextEnd(false);
        }

        public void DeactivateInputField()
        {
            if (!m_AllowInput)
                return;
            m_AllowInput = false;
            if (!m_WasCanceled)
                SendOnEndEdit();
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            if (shouldActivateOnSelect)
                ActivateInputField();
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
            base.OnDeselect(eventData);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            ActivateInputField();
        }

        /// <summary>
        /// Unity's OnSubmit only activates an unfocused field, and a focused field submits from the
        /// Enter key it reads each frame. With no keyboard here, a submit event on a focused field
        /// fires onSubmit and then onEndEdit through DeactivateInputField.
        /// </summary>
        public virtual void OnSubmit(BaseEventData eventData)
        {
            if (!IsActive() || !IsInteractable())
                return;
            if (!isFocused)
                ActivateInputField();
            else
            {
                SendOnSubmit();
                DeactivateInputField();
            }
        }

        /// <summary>
        /// Unity moves the text selection as the pointer drags; these handlers do nothing here.
        /// </summary>
        public virtual void OnBeginDrag(PointerEventData eventData) { }

        public virtual void OnDrag(PointerEventData eventData) { }

        public virtual void OnEndDrag(PointerEventData eventData) { }

        private void EnforceContentType()
        {
            switch (contentType)
            {
                case ContentType.Standard:
                    m_InputType = InputType.Standard;
                    m_CharacterValidation = CharacterValidation.None;
                    break;
                case ContentType.Autocorrected:
                    m_InputType = InputType.AutoCorrect;
                    m_CharacterValidation = CharacterValidation.None;
                    break;
                case ContentType.IntegerNumber:
                    m_LineType = LineType.SingleLine;
                    m_InputType = InputType.Standard;
                    m_CharacterValidation = CharacterValidation.Integer;
                    break;
                case ContentType.DecimalNumber:
                    m_LineType = LineType.SingleLine;
                    m_InputType = InputType.Standard;
                    m_CharacterValidation = CharacterValidation.Decimal;
                    break;
                case ContentType.Alphanumeric:
                    m_LineType = LineType.SingleLine;
                    m_InputType = InputType.Standard;
                    m_CharacterValidation = CharacterValidation.Alphanumeric;
                    break;
                case ContentType.Name:
                    m_LineType = LineType.SingleLine;
                    m_InputType = InputType.Standard;
                    m_CharacterValidation = CharacterValidation.Name;
                    break;
                case ContentType.EmailAddress:
                    m_LineType = LineType.SingleLine;
                    m_InputType = InputType.Standard;
                    m_CharacterValidation = CharacterValidation.EmailAddress;
                    break;
                case ContentType.Password:
                    m_LineType = LineType.SingleLine;
                    m_InputType = InputType.Password;
                    m_CharacterValidation = CharacterValidation.None;
                    break;
                case ContentType.Pin:
                    m_LineType = LineType.SingleLine;
                    m_InputType = InputType.Password;
                    m_CharacterValidation = CharacterValidation.Integer;
                    break;
            }
            UpdateLabel();
        }
    }
}
