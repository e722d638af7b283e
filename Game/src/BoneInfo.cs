/*
 * Stores a root bone name, bone names and bone weights as public component data.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class BoneInfo : MonoBehaviour {

    public string rootBone;
    public string[] bones;
    public BoneWeight[] bonesWeights;
}
