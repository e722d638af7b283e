// Stand-in of the engine's MaterialPropertyBlock: per-renderer property values, held by id.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class MaterialPropertyBlock
    {
        private readonly Dictionary<int, object> mValues = new Dictionary<int, object>();

        public MaterialPropertyBlock()
        {
        }

        internal MaterialPropertyBlock(MaterialPropertyBlock source)
        {
            foreach (var kv in source.mValues)
                mValues[kv.Key] = kv.Value;
        }

        public void Clear() => mValues.Clear();

        public void SetFloat(string name, float value) => mValues[Shader.PropertyToID(name)] = value;
        public void SetFloat(int nameID, float value) => mValues[nameID] = value;
        public void SetInteger(string name, int value) => mValues[Shader.PropertyToID(name)] = value;
        public void SetColor(string name, Color value) => mValues[Shader.PropertyToID(name)] = value;
        public void SetVector(string name, Vector4 value) => mValues[Shader.PropertyToID(name)] = value;
        public void SetTexture(int nameID, Texture value) => mValues[nameID] = value;
    }
}
