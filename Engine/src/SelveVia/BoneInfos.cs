/*
 * Serializable skinning record: a root bone name, bone names and per-vertex bone weights.
 */
using System;
using UnityEngine;

namespace SelveVia
{
    [Serializable]
    public class BoneInfos
    {
        public string RootBone;
        public string[] BoneNames; //현재 내 본들
        public BoneWeight[] BoneWeights;
    }
}
