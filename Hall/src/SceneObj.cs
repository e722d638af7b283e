/*
 * Base MonoBehaviour for scene objects: Unity's Update forwards to the virtual OnUpdate and
 * OnDestroy to the virtual BeDestroy, so subclasses override those; it also offers turning
 * helpers.
 */
using System.Collections.Generic;
using DG.Tweening;
using Game;
using UnityEngine;

public class SceneObj : MonoBehaviour
{
    private void Update()
    {
        OnUpdate();
    }

    protected virtual void OnUpdate()
    {
    }

    public void Turn2(Vector3 tpos)
    {
        // Keeps the current height so only yaw changes.
        transform.LookAt(new Vector3(tpos.x, transform.position.y, tpos.z));
    }

    public void TurnDir(Vector3 dir)
    {
        transform.rotation = Quaternion.LookRotation(dir);
    }

    /// <summary>
    /// Rotates v about an axis through c; v (1,0,0) with c at the origin, axis up and 90 degrees
    /// gives (0,0,-1).
    /// </summary>
    private Vector3 RoateRound(Vector3 v, Vector3 c, Vector3 axis, float angle)
    {
        Vector3 point =
            Quaternion.AngleAxis(angle, axis) *
            (v - c) + c;
        return point;
    }

    private void LookAtPos(Transform trs, Vector3 pos)
    {
        trs.LookAt(new Vector3(pos.x, trs.position.y, pos.z));
    }


    public float x;
    public float z;
    public float m_H;

    private void OnDestroy()
    {
        BeDestroy();
    }

    public virtual void BeDestroy()
    {
    }

    public float m_LocalScale = 1f;

    private List<Vector3> PathPosList = new List<Vector3>();

    private float Speed = 10f;
}
