/*
 * Every frame, gives this object's camera the orthographic size of its parent's camera.
 */
using UnityEngine;

public class CopyCam : MonoBehaviour
{
    void Update()
    {
        GetComponent<Camera>().orthographicSize = transform.parent.GetComponent<Camera>().orthographicSize;
    }
}
