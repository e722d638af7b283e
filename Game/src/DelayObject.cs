/*
 * Hides m_AttachObj whenever this component is enabled or disabled, and shows it once DyTime
 * seconds have passed while enabled, restarting the timer each time.
 */
using UnityEngine;

public class DelayObject : MonoBehaviour {

    public float DyTime = 0f;

    public Transform m_AttachObj;

    float m_DTime;

    void Update () {
        m_DTime += Time.deltaTime;
        if(m_AttachObj != null && m_DTime >= DyTime)
        {
            m_AttachObj.gameObject.SetActive(true);
        }
    }

    void OnEnable()
    {
        if (m_AttachObj != null) m_AttachObj.gameObject.SetActive(false);
        m_DTime = 0f;
    }

    void OnDisable()
    {
        if (m_AttachObj != null) m_AttachObj.gameObject.SetActive(false);
        m_DTime = 0f;
    }
}
