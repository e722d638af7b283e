// Stand-in of the engine's Animator: no animation graph is evaluated. It holds its controller,
// parameters (a trigger stays set until reset), speed and layer weights, and for each layer the
// state last played, whose normalized time Update advances.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private RuntimeAnimatorController mController;
        private readonly Dictionary<int, object> mParameters = new Dictionary<int, object>();
        private readonly List<float> mLayerWeights = new List<float>();
        private readonly Dictionary<int, AnimatorStateInfo> mStates = new Dictionary<int, AnimatorStateInfo>();

        public float speed { get; set; } = 1f;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => mController;
            set
            {
                mController = value;
                if (mLayerWeights.Count == 0 && value != null)
                    mLayerWeights.Add(1f);
            }
        }

        public int layerCount => mController == null ? 0 : mLayerWeights.Count;

        internal static int Hash(string name) => name == null ? 0 : Shader.PropertyToID("Animator:" + name);

        public static int StringToHash(string name) => Hash(name);

        private T Get<T>(string name) => mParameters.TryGetValue(Hash(name), out var v) && v is T t ? t : default;

        public void SetFloat(string name, float value) => mParameters[Hash(name)] = value;
        public void SetInteger(string name, int value) => mParameters[Hash(name)] = value;
        public void SetBool(string name, bool value) => mParameters[Hash(name)] = value;
        public bool GetBool(string name) => Get<bool>(name);
        public void SetTrigger(string name) => mParameters[Hash(name)] = true;
        public void ResetTrigger(string name) => mParameters[Hash(name)] = false;

        public void SetLayerWeight(int layerIndex, float weight)
        {
            while (mLayerWeights.Count <= layerIndex)
                mLayerWeights.Add(0f);
            mLayerWeights[layerIndex] = weight;
        }

        public float GetLayerWeight(int layerIndex) => layerIndex < mLayerWeights.Count ? mLayerWeights[layerIndex] : 0f;

        public void Play(string stateName) => Play(Hash(stateName), 0, 0f);

        public void Play(string stateName, int layer, float normalizedTime) => Play(Hash(stateName), layer, normalizedTime);

        /// <summary>
        /// Starts the state on the layer at normalizedTime (0 when negative).
        /// </summary>
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            if (layer < 0)
                layer = 0;
            mStates[layer] = new AnimatorStateInfo(stateNameHash, Mathf.Max(0f, normalizedTime), 1f, false);
        }

        public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer) => Play(stateHashName, layer, 0f);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => mStates.TryGetValue(layerIndex, out var s) ? s : default;

        /// <summary>
        /// No transitions run here, so there is never a next state.
        /// </summary>
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => default;

        public bool IsInTransition(int layerIndex) => false;

        public void Update(float deltaTime)
        {
            foreach (var layer in new List<int>(mStates.Keys))
                mStates[layer] = mStates[layer].Advanced(deltaTime * speed);
        }

        /// <summary>
        /// Drops the played states; parameters and layer weights stay.
        /// </summary>
        public void Rebind() => mStates.Clear();
    }
}
