// Stand-in of the engine's SkinnedMeshRenderer: holds its mesh, bones and blend shape weights; no
// skinning is done.
using System.Collections.Generic;

namespace UnityEngine
{
    public class SkinnedMeshRenderer : Renderer
    {
        private readonly Dictionary<int, float> mBlendShapeWeights = new Dictionary<int, float>();

        public Mesh sharedMesh { get; }
        public Transform rootBone { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];

        public void SetBlendShapeWeight(int index, float value) => mBlendShapeWeights[index] = value;
    }
}
