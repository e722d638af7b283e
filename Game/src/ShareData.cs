/*
 * Holds public int, float, bool and string arrays on a GameObject.
 */
using UnityEngine;

public class ShareData : MonoBehaviour {

    public int[] intData;
    public float[] floatData;
    public bool[] boolData;
    public string[] stringData;
}
