/*
 * Spins about local Z at Speed half-turns per second, so Speed 1 gives 180 degrees per second.
 */
using UnityEngine;
public class TrsRotate : MonoBehaviour
{
    public float Speed;
    private float jd = 0; 
    void Update()
    {
        jd += Time.deltaTime * Speed * 180;
        transform.localEulerAngles = new Vector3(0, 0, jd);
    }
}
