// Stand-in of the engine's StateMachineBehaviour: a script on an animator state, told when the
// state is entered. No animation graph runs here, so nothing enters a state.
namespace UnityEngine
{
    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}
