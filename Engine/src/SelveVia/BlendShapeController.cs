/*
 * Drives blend shape weights on one SkinnedMeshRenderer by name. BlendShapeInfo maps a name to a
 * blend shape index, and SetBlendShapeWeight looks the name up and passes the index and weight to
 * SMR. Init and SetBlendShapeWeight both return early while SMR or its shared mesh is missing, and
 * Release empties the map and drops it.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace SelveVia
{
    public class BlendShapeController : SerializedMonoBehaviour
    {
        public Dictionary<string, int> BlendShapeInfo = new();
        public SkinnedMeshRenderer SMR;
        
        private Mesh _originalMesh;
        private int _blendShapeCount;

        public void Init()
        {
            if (NotReady())
            {
                return;
            }
            _originalMesh = SMR.sharedMesh;
            _blendShapeCount = _originalMesh.blendShapeCount;
        }

        public void Release()
        {
            BlendShapeInfo.Clear();
            BlendShapeInfo = null;
        }

        bool NotReady()
        {
            return SMR == null || SMR.sharedMesh == null;
        }

        public void SetBlendShapeWeight(string key, float value)
        {
            if (NotReady())
            {
                return;
            }
            
            // Names must match exactly. A missing name only logs an error, and no weight changes.
            if (BlendShapeInfo.ContainsKey(key))
            {
                int index = BlendShapeInfo[key];
                SMR.SetBlendShapeWeight(index, value);
            }
            else
            {
                Debugger.LogError("Can Not Find Key Name:" + key);
            }
        }
    }
}
