// Stand-in of UnityEngine.Rendering.SortingGroup: holds the sorting layer and order that its
// renderers would be drawn in together.
namespace UnityEngine.Rendering
{
    public sealed class SortingGroup : Behaviour
    {
        public int sortingOrder { get; set; }
    }
}
