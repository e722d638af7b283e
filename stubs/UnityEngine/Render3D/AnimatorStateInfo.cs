// Stand-in of the engine's AnimatorStateInfo: the state a layer plays and how far it is.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public AnimatorStateInfo(int hash, float normalizedTime, float length, bool loop)
        {
            shortNameHash = hash;
            // Both hashes take the one hash given; in Unity the full-path hash also covers the
            // layer name.
            fullPathHash = hash;
            this.normalizedTime = normalizedTime;
            this.length = length;
            this.loop = loop;
        }

        public int shortNameHash { get; }
        public int fullPathHash { get; }
        public float normalizedTime { get; }
        public float length { get; }
        public bool loop { get; }

        public bool IsName(string name) => shortNameHash == Animator.StringToHash(name) || fullPathHash == Animator.StringToHash(name);

        internal AnimatorStateInfo Advanced(float seconds) =>
            new AnimatorStateInfo(shortNameHash, normalizedTime + (length > 0 ? seconds / length : 0), length, loop);
    }
}
