// Stand-in of the Soft Mask asset's component, a renderer effect (not rebuilt): a component that
// is switched on and off like the Mask it replaces; nothing is masked or drawn.
namespace SoftMasking
{
    public class SoftMask : UnityEngine.MonoBehaviour
    {
    }
}
