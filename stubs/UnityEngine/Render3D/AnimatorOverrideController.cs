// Stand-in of the engine's AnimatorOverrideController: wraps a controller and holds clips that
// replace its clips by name.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        private readonly Dictionary<string, AnimationClip> mOverrides = new Dictionary<string, AnimationClip>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public AnimationClip this[string name]
        {
            get => mOverrides.TryGetValue(name, out var clip) ? clip : null;
            set => mOverrides[name] = value;
        }
    }
}
