// Stand-in of Unity's UI Dropdown: holds its options and the chosen value (clamped to the options,
// firing onValueChanged when it changes) and shows the chosen option on its caption. Show clones
// the template as the "Dropdown List" child with one toggle item per option, and choosing an item
// sets the value and hides the list.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Unlike Unity's Dropdown, which also handles cancel events by hiding an open list, this stub
    /// takes no cancel event, so only choosing an item or calling Hide closes the list.
    /// </summary>
    public class Dropdown : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable]
        public class OptionData
        {
            private string m_Text;
            private Sprite m_Image;

            public string text { get => m_Text; set => m_Text = value; }
            public Sprite image { get => m_Image; set => m_Image = value; }

            public OptionData() { }

            public OptionData(string text) => this.text = text;

            public OptionData(Sprite image) => this.image = image;
        }

        [Serializable]
        public class OptionDataList
        {
            private List<OptionData> m_Options = new List<OptionData>();

            public List<OptionData> options { get => m_Options; set => m_Options = value; }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int> { }

        private RectTransform m_Template;
        private Text m_CaptionText;
        private Image m_CaptionImage;
        private Text m_ItemText;
        private Image m_ItemImage;
        private int m_Value;
        private OptionDataList m_Options = new OptionDataList();
        private DropdownEvent m_OnValueChanged = new DropdownEvent();
        private float m_AlphaFadeSpeed = 0.15f;
        private GameObject m_Dropdown;

        protected Dropdown() { }
        // A copy made by Instantiate gets its own events and engine state, as a deserialized copy
        // does: listeners added at run time stay with the original.
        internal override void ResetEngineState()
        {
            base.ResetEngineState();
            m_OnValueChanged = new DropdownEvent();
            m_Options = new OptionDataList { options = new List<OptionData>(m_Options.options) };
            m_Dropdown = null;
        }


        public Text captionText { get => m_CaptionText; }

        public List<OptionData> options
        {
            get => m_Options.options;
            set
            {
                m_Options.options = value;
                RefreshShownValue();
            }
        }

        public DropdownEvent onValueChanged { get => m_OnValueChanged; }

        public int value
        {
            get => m_Value;
            set => Set(value);
        }

        public void SetValueWithoutNotify(int input) => Set(input, false);

        private void Set(int value, bool sendCallback = true)
        {
            if (value == m_Value || options.Count == 0)
                return;
            m_Value = Mathf.Clamp(value, 0, options.Count - 1);
            RefreshShownValue();
            if (sendCallback)
                m_OnValueChanged.Invoke(m_Value);
        }

        protected override void Awake()
        {
            base.Awake();
            if (m_Template)
                m_Template.gameObject.SetActive(false);
        }

        protected override void Start()
        {
            base.Start();
            RefreshShownValue();
        }

        protected override void OnDisable()
        {
            ImmediateDestroyDropdownList();
            base.OnDisable();
        }

        public void RefreshShownValue()
        {
            OptionData data = s_NoOptionData;
            if (options.Count > 0)
                data = options[Mathf.Clamp(m_Value, 0, options.Count - 1)];
            if (m_CaptionText)
                m_CaptionText.text = data != null && data.text != null ? data.text : "";
            if (m_CaptionImage)
            {
                m_CaptionImage.sprite = data?.image;
                m_CaptionImage.enabled = m_CaptionImage.sprite != null;
            }
        }

        private static readonly OptionData s_NoOptionData = new OptionData();

        public virtual void OnPointerClick(PointerEventData eventData) => Show();

        public virtual void OnSubmit(BaseEventData eventData) => Show();

        // The path from an ancestor down to a descendant, to find the same object in a clone.
        private static string PathFrom(Transform ancestor, Transform t)
        {
            string path = null;
            for (; t != null && t != ancestor; t = t.parent)
                path = path == null ? t.name : t.name + "/" + path;
            return t == ancestor ? path : null;
        }

        public void Show()
        {
            if (!IsActive() || !IsInteractable() || m_Dropdown != null || m_Template == null)
                return;
            Toggle templateItem = m_Template.GetComponentInChildren<Toggle>(true);
            if (templateItem == null)
            {
                Debug.LogError("The dropdown template is not valid. The template must have a child GameObject with a Toggle component serving as the item.", m_Template);
                return;
            }
            string itemPath = PathFrom(m_Template, templateItem.transform);
            string itemTextPath = m_ItemText ? PathFrom(templateItem.transform, m_ItemText.transform) : null;
            string itemImagePath = m_ItemImage ? PathFrom(templateItem.transform, m_ItemImage.transform) : null;

            // Unity's Show also checks the item's text, image and parent, adds a canvas and a
            // full-screen blocker that closes the list on an outside click, and fades the list in;
            // this stub checks only for the Toggle item and clones the template with no blocker or
            // fade.
            m_Dropdown = Instantiate(m_Template.gameObject, m_Template.parent, false);
            m_Dropdown.name = "Dropdown List";
            m_Dropdown.SetActive(true);

            Transform itemTemplate = itemPath == null ? m_Dropdown.transform : m_Dropdown.transform.Find(itemPath);
            itemTemplate.gameObject.SetActive(true);
            for (int i = 0; i < options.Count; i++)
            {
                OptionData data = options[i];
                GameObject item = Instantiate(itemTemplate.gameObject, itemTemplate.parent, false);
                item.name = "Item " + i + (data.text != null ? ": " + data.text : "");
                Toggle toggle = item.GetComponent<Toggle>();
                toggle.isOn = value == i;
                int index = i;
                toggle.onValueChanged.AddListener(x => OnSelectItem(index));
                Transform text = itemTextPath == null ? null : (itemTextPath == "" ? item.transform : item.transform.Find(itemTextPath));
                if (text != null && text.GetComponent<Text>() is Text label)
                    label.text = data.text;
                Transform image = itemImagePath == null ? null : item.transform.Find(itemImagePath);
                if (image != null && image.GetComponent<Image>() is Image icon)
                {
                    icon.sprite = data.image;
                    icon.enabled = data.image != null;
                }
            }
            itemTemplate.gameObject.SetActive(false);
        }

        private void OnSelectItem(int index)
        {
            value = index;
            Hide();
        }

        public void Hide()
        {
            // Unlike Unity, which fades the list out, destroys it after the fade delay and calls
            // Select even when no list is open, this stub destroys the list at once and does
            // nothing when none is shown.
            if (m_Dropdown == null)
                return;
            Destroy(m_Dropdown);
            m_Dropdown = null;
            Select();
        }

        private void ImmediateDestroyDropdownList()
        {
            if (m_Dropdown != null)
                Destroy(m_Dropdown);
            m_Dropdown = null;
        }
    }
}
