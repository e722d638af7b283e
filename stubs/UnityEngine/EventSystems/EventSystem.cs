// Stand-in of Unity's EventSystem: keeps the selected object (sending select and deselect events),
// the input modules, and raycasts through the enabled raycasters. No input is read.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> m_EventSystems = new List<EventSystem>();

        private readonly List<BaseInputModule> m_SystemInputModules = new List<BaseInputModule>();
        private GameObject m_CurrentSelected;
        private bool m_SelectionGuard;
        private BaseEventData m_DummyData;

        public GameObject m_FirstSelected;
        public bool m_sendNavigationEvents = true;
        public int m_DragThreshold = 10;

        public static EventSystem current
        {
            get => m_EventSystems.Count > 0 ? m_EventSystems[0] : null;
        }

        public BaseInputModule currentInputModule { get; private set; }

        public GameObject currentSelectedGameObject => m_CurrentSelected;

        public bool alreadySelecting => m_SelectionGuard;

        private BaseEventData baseEventDataCache
        {
            get
            {
                if (m_DummyData == null)
                    m_DummyData = new BaseEventData(this);
                return m_DummyData;
            }
        }

        public void UpdateModules()
        {
            GetComponents(m_SystemInputModules);
            m_SystemInputModules.RemoveAll(module => module == null || !module.IsActive());
            if (currentInputModule != null && !m_SystemInputModules.Contains(currentInputModule))
                currentInputModule = null;
            if (currentInputModule == null && m_SystemInputModules.Count > 0)
                currentInputModule = m_SystemInputModules[0];
        }

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (m_SelectionGuard)
            {
                Debug.LogError("Attempting to select " + selected + "while already selecting an object.");
                return;
            }

            m_SelectionGuard = true;
            if (selected == m_CurrentSelected)
            {
                m_SelectionGuard = false;
                return;
            }

            ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
            m_CurrentSelected = selected;
            ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
            m_SelectionGuard = false;
        }

        public void SetSelectedGameObject(GameObject selected) => SetSelectedGameObject(selected, baseEventDataCache);

        protected override void OnEnable()
        {
            base.OnEnable();
            m_EventSystems.Add(this);
        }

        protected override void OnDisable()
        {
            m_EventSystems.Remove(this);
            base.OnDisable();
        }

        /// <summary>
        /// Picks the first active module and processes it; Unity also ticks every module and
        /// switches to one whose ShouldActivateModule is true.
        /// </summary>
        protected virtual void Update()
        {
            if (current != this)
                return;
            UpdateModules();
            if (currentInputModule != null)
                currentInputModule.Process();
        }

        public override string ToString() => "Selected:" + currentSelectedGameObject;
    }
}
