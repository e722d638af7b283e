/*
 * Tracks the transform's local position per axis and updates the stored _lastPos whenever an axis
 * enabled by x, y or z has moved. functionName holds a name set through SetFunction.
 */
using System;
using UnityEngine;

public class PosTrigger : MonoBehaviour
{
    public string functionName;
    public bool x = true;
    public bool y = true;
    public bool z = false;

    Vector3 _lastPos;

    void Awake()
    {
        if (!string.IsNullOrEmpty(functionName))
        {
        }
    }

    public void SetFunction(string funcName)
    {
        if (funcName.Equals(functionName)) return;
        functionName = funcName;
    }

    void Update()
    {
        if (x)
        {
            // Mathf.Approximately absorbs float noise. The first changed axis, checked in the
            // order x, y, z, stores the whole position and ends the frame.
            if (!Mathf.Approximately(transform.localPosition.x, _lastPos.x))
            {
                _lastPos = transform.localPosition;
                return;
            }
        }

        if (y)
        {
            if (!Mathf.Approximately(transform.localPosition.y, _lastPos.y))
            {
                _lastPos = transform.localPosition;
                return;
            }
        }

        if (z)
        {
            if (!Mathf.Approximately(transform.localPosition.z, _lastPos.z))
            {
                _lastPos = transform.localPosition;
            }
        }
    }
}
