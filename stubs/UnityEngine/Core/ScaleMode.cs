// Stand-in of the Unity engine: how an image fits its rectangle.
namespace UnityEngine
{
    public enum ScaleMode
    {
        StretchToFill,
        ScaleAndCrop,
        ScaleToFit,
    }
}
