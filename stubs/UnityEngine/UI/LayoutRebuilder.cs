// Stand-in of Unity's LayoutRebuilder: lays out a layout root: sizes are gathered from the leaves
// up (ILayoutElement), then set from the root down (ILayoutController: self-fitters before
// groups), width before height. Marked roots are rebuilt when the canvases update; a forced
// rebuild runs at once.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class LayoutRebuilder : ICanvasElement
    {
        private RectTransform m_ToRebuild;

        private LayoutRebuilder(RectTransform controller)
        {
            m_ToRebuild = controller;
        }

        public Transform transform => m_ToRebuild;

        public bool IsDestroyed() => m_ToRebuild == null;

        private static bool IsEnabled(Component component) => !(component is Behaviour behaviour) || behaviour.isActiveAndEnabled;

        private static List<T> EnabledComponents<T>(RectTransform rect)
        {
            var result = new List<T>();
            foreach (T component in rect.GetComponents<T>())
            {
                if (IsEnabled(component as Component))
                    result.Add(component);
            }
            return result;
        }

        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            if (layoutRoot == null)
                return;
            new LayoutRebuilder(layoutRoot).Rebuild(CanvasUpdate.Layout);
        }

        public void Rebuild(CanvasUpdate executing)
        {
            if (executing != CanvasUpdate.Layout || m_ToRebuild == null)
                return;
            PerformLayoutCalculation(m_ToRebuild, e => e.CalculateLayoutInputHorizontal());
            PerformLayoutControl(m_ToRebuild, e => e.SetLayoutHorizontal());
            PerformLayoutCalculation(m_ToRebuild, e => e.CalculateLayoutInputVertical());
            PerformLayoutControl(m_ToRebuild, e => e.SetLayoutVertical());
        }

        private static void PerformLayoutControl(RectTransform rect, UnityAction<ILayoutController> action)
        {
            if (rect == null || !rect.gameObject.activeInHierarchy)
                return;
            List<ILayoutController> controllers = EnabledComponents<ILayoutController>(rect);
            if (controllers.Count == 0)
                return;
            foreach (ILayoutController controller in controllers)
            {
                if (controller is ILayoutSelfController)
                    action(controller);
            }
            foreach (ILayoutController controller in controllers)
            {
                if (!(controller is ILayoutSelfController))
                    action(controller);
            }
            for (int i = 0; i < rect.childCount; i++)
                PerformLayoutControl(rect.GetChild(i) as RectTransform, action);
        }

        private static void PerformLayoutCalculation(RectTransform rect, UnityAction<ILayoutElement> action)
        {
            if (rect == null || !rect.gameObject.activeInHierarchy)
                return;
            List<ILayoutElement> elements = EnabledComponents<ILayoutElement>(rect);
            if (elements.Count == 0 && EnabledComponents<ILayoutGroup>(rect).Count == 0)
                return;
            for (int i = 0; i < rect.childCount; i++)
                PerformLayoutCalculation(rect.GetChild(i) as RectTransform, action);
            foreach (ILayoutElement element in elements)
                action(element);
        }

        // The root is the highest parent that is still inside an unbroken chain of layout groups.
        public static void MarkLayoutForRebuild(RectTransform rect)
        {
            if (rect == null || rect.gameObject == null)
                return;
            RectTransform layoutRoot = rect;
            Transform parent = rect.parent;
            while (parent is RectTransform parentRect && EnabledComponents<ILayoutGroup>(parentRect).Count > 0)
            {
                layoutRoot = parentRect;
                parent = parent.parent;
            }
            if (layoutRoot == rect && EnabledComponents<ILayoutController>(layoutRoot).Count == 0)
                return;
            CanvasUpdateRegistry.TryRegisterCanvasElementForLayoutRebuild(new LayoutRebuilder(layoutRoot));
        }

        /// <summary>
        /// Unity hands the rebuilder back to its pool here. This stub keeps no pool and makes a new
        /// rebuilder for each mark or forced rebuild, and Equals still counts two of them as one
        /// entry when they wrap the same RectTransform.
        /// </summary>
        public void LayoutComplete() { }

        public void GraphicUpdateComplete() { }

        public override int GetHashCode() => m_ToRebuild != null ? m_ToRebuild.GetHashCode() : 0;

        public override bool Equals(object obj) => obj is LayoutRebuilder other && other.m_ToRebuild == m_ToRebuild;

        public override string ToString() => "(Layout Rebuilder for) " + m_ToRebuild;
    }
}
