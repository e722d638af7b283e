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
            CopyFrom(source);
        }

        internal void CopyFrom(MaterialPropertyBlock source)
        {
            foreach (var kv in source.mValues)
                mValues[kv.Key] = kv.Value;
        }

        public bool isEmpty => mValues.Count == 0;

        public void Clear() => mValues.Clear();

        private T Get<T>(int id, T fallback) => mValues.TryGetValue(id, out var v) && v is T t ? t : fallback;

        public void SetFloat(string name, float value) => mValues[Shader.PropertyToID(name)] = value;
        public void SetFloat(int nameID, float value) => mValues[nameID] = value;
        public float GetFloat(string name) => Get(Shader.PropertyToID(name), 0f);
        public float GetFloat(int nameID) => Get(nameID, 0f);
        public void SetInteger(int nameID, int value) => mValues[nameID] = value;
        public void SetInteger(string name, int value) => mValues[Shader.PropertyToID(name)] = value;
        public int GetInteger(string name) => Get(Shader.PropertyToID(name), 0);
        public void SetColor(string name, Color value) => mValues[Shader.PropertyToID(name)] = value;
        public void SetColor(int nameID, Color value) => mValues[nameID] = value;
        public Color GetColor(string name) => Get(Shader.PropertyToID(name), default(Color));
        public void SetVector(string name, Vector4 value) => mValues[Shader.PropertyToID(name)] = value;
        public void SetVector(int nameID, Vector4 value) => mValues[nameID] = value;
        public Vector4 GetVector(string name) => Get(Shader.PropertyToID(name), Vector4.zero);
        public void SetTexture(string name, Texture value) => mValues[Shader.PropertyToID(name)] = value;
        public void SetTexture(int nameID, Texture value) => mValues[nameID] = value;
        public Texture GetTexture(int nameID) => Get<Texture>(nameID, null);
    }
}
