// Stand-in of Unity's UnityAction delegates (no argument or one): the callbacks that a UnityEvent holds.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
}
