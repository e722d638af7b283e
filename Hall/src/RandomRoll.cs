/*
 * Swings each listed transform back and forth about its z axis, each with its own random angle
 * limit, speed and starting direction chosen in Start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RandomRoll : MonoBehaviour
{
    public List<Transform> list;
    public float speedMax = 100;
    public float speedMin = 10;
    List<float> angle = new List<float>();
    public float angleRMax;
    public float angleRMin;
    List<float> aR = new List<float>();
    List<float> speed = new List<float>();
    void Start()
    {
        if (list == null || list.Count < 1)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            aR.Add(UnityEngine.Random.Range(angleRMin, angleRMax));
            float s = UnityEngine.Random.Range(speedMin, speedMax);
            speed.Add(UnityEngine.Random.Range(0, 2) == 1 ? s : -s);
            angle.Add(0);
        }
    }

    void Update()
    {
        if (list == null || list.Count < 1)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            // Reverses only when past the limit and still moving outward, meaning angle and speed
            // share a sign, so the item does not flip again on the way back. With limit 20, angle
            // 21 and speed 50, the speed becomes -50.
            if (Math.Abs(angle[i]) > aR[i] && angle[i] * speed[i] > 0)
            {
                speed[i] = -speed[i];
            }
            angle[i] += speed[i] * Time.deltaTime;
            list[i].localRotation = Quaternion.Euler(0, 0, angle[i]);
        }
    }
}
