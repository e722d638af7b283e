// Stand-in of Odin's SerializedMonoBehaviour: in the editor Odin serializes fields Unity cannot
// (dictionaries ...); here the fields simply hold their values.
namespace Sirenix.OdinInspector
{
    public abstract class SerializedMonoBehaviour : UnityEngine.MonoBehaviour
    {
    }
}
