// Stand-in of Unity's canvas update registry: elements that asked for a layout or graphic rebuild
// are rebuilt when the canvases update (Canvas.ForceUpdateCanvases, or once a frame through
// LateUpdate of a UI component); layout first, parents before children.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public enum CanvasUpdate
    {
        Prelayout = 0,
        Layout = 1,
        PostLayout = 2,
        PreRender = 3,
        LatePreRender = 4,
        MaxUpdateValue = 5
    }

    public interface ICanvasElement
    {
        void Rebuild(CanvasUpdate executing);
        Transform transform { get; }
        void LayoutComplete();
        void GraphicUpdateComplete();
        bool IsDestroyed();
    }

    public class CanvasUpdateRegistry
    {
        private static CanvasUpdateRegistry s_Instance;

        private bool m_PerformingLayoutUpdate;
        private bool m_PerformingGraphicUpdate;
        private readonly List<ICanvasElement> m_LayoutRebuildQueue = new List<ICanvasElement>();
        private readonly List<ICanvasElement> m_GraphicRebuildQueue = new List<ICanvasElement>();

        protected CanvasUpdateRegistry()
        {
            Canvas.willRenderCanvases += PerformUpdate;
        }

        public static CanvasUpdateRegistry instance => s_Instance ?? (s_Instance = new CanvasUpdateRegistry());

        private static bool IsAlive(ICanvasElement element) => element != null && !element.IsDestroyed();

        private static int ParentCount(Transform t)
        {
            int count = 0;
            for (Transform p = t != null ? t.parent : null; p != null; p = p.parent)
                count++;
            return count;
        }

        private void PerformUpdate()
        {
            m_PerformingLayoutUpdate = true;
            var layoutQueue = m_LayoutRebuildQueue.FindAll(IsAlive);
            m_LayoutRebuildQueue.Clear();
            layoutQueue.Sort((a, b) => ParentCount(a.transform).CompareTo(ParentCount(b.transform)));
            for (int step = (int)CanvasUpdate.Prelayout; step <= (int)CanvasUpdate.PostLayout; step++)
            {
                foreach (ICanvasElement element in layoutQueue)
                {
                    try
                    {
                        if (IsAlive(element))
                            element.Rebuild((CanvasUpdate)step);
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
            foreach (ICanvasElement element in layoutQueue)
                element.LayoutComplete();
            m_PerformingLayoutUpdate = false;

            // Unity culls clipped elements through ClipperRegistry between the layout and graphic
            // passes; no culling runs here.
            m_PerformingGraphicUpdate = true;
            var graphicQueue = m_GraphicRebuildQueue.FindAll(IsAlive);
            m_GraphicRebuildQueue.Clear();
            for (int step = (int)CanvasUpdate.PreRender; step < (int)CanvasUpdate.MaxUpdateValue; step++)
            {
                foreach (ICanvasElement element in graphicQueue)
                {
                    try
                    {
                        if (IsAlive(element))
                            element.Rebuild((CanvasUpdate)step);
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
            foreach (ICanvasElement element in graphicQueue)
                element.GraphicUpdateComplete();
            m_PerformingGraphicUpdate = false;
        }

        public static void RegisterCanvasElementForLayoutRebuild(ICanvasElement element) => TryRegisterCanvasElementForLayoutRebuild(element);

        public static bool TryRegisterCanvasElementForLayoutRebuild(ICanvasElement element)
        {
            if (element == null || instance.m_LayoutRebuildQueue.Contains(element))
                return false;
            instance.m_LayoutRebuildQueue.Add(element);
            return true;
        }

        public static void RegisterCanvasElementForGraphicRebuild(ICanvasElement element) => TryRegisterCanvasElementForGraphicRebuild(element);

        public static bool TryRegisterCanvasElementForGraphicRebuild(ICanvasElement element)
        {
            // Unity logs an error when a graphic rebuild is requested during the graphic pass;
            // here the request is dropped without one.
            if (element == null || instance.m_PerformingGraphicUpdate || instance.m_GraphicRebuildQueue.Contains(element))
                return false;
            instance.m_GraphicRebuildQueue.Add(element);
            return true;
        }

        public static void UnRegisterCanvasElementForRebuild(ICanvasElement element)
        {
            instance.m_LayoutRebuildQueue.Remove(element);
            instance.m_GraphicRebuildQueue.Remove(element);
        }

        public static bool IsRebuildingLayout() => instance.m_PerformingLayoutUpdate;
    }
}
