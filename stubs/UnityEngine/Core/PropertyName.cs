// Stand-in of the Unity engine: a name used as a key (exposed references), compared by its text.
namespace UnityEngine
{
    public struct PropertyName : System.IEquatable<PropertyName>
    {
        readonly string m_Name;

        public bool Equals(PropertyName other) => (m_Name ?? "") == (other.m_Name ?? "");
        public override bool Equals(object obj) => obj is PropertyName other && Equals(other);
        public override int GetHashCode() => (m_Name ?? "").GetHashCode();
        public override string ToString() => m_Name ?? "";
    }
}
