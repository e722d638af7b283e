/*
 * Also runs in edit mode, but its only hook, OnEnable, is empty.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GmTool : MonoBehaviour
{
    void OnEnable()
    {
        
    }
}
