/*
 * Destroys its GameObject after m_fTargetTime seconds of scaled time. The check runs before adding
 * time, so destruction lands one frame after the threshold is crossed.
 */
using UnityEngine;

public class GameObjectController : MonoBehaviour
{
    public float m_fTargetTime = 1f;
    private float m_fEllapseTime;

    void Start()
    {
        m_fEllapseTime = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_fEllapseTime >= m_fTargetTime)
        {
            DestroyImmediate(gameObject);
            return;
        }

        m_fEllapseTime += Time.deltaTime;
    }
}
