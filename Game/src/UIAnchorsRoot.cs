/*
 * Zeroes the rect's top-right offset on Awake, so its upper-right corner sits on its anchors.
 */
using UnityEngine;

public class UIAnchorsRoot : MonoBehaviour 
{
	void Awake () 
    {
        transform.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
	}
}
