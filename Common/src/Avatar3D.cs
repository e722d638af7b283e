/*
 * Scene anchors for a 3D avatar view: camera position and role position.
 */
using UnityEngine;

public class Avatar3D : MonoBehaviour
{
    public Transform cameraNormalPos;
    public Transform rolePos;
}
