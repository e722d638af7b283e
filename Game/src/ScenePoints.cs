/*
 * Holds an inspector-set float array, xs. It has no behaviour.
 */
using UnityEngine;

public class ScenePoints : MonoBehaviour {

    public float[] xs ;
	
}
