/*
 * Once enabled, waits DelayTime seconds and then activates Next a single time; re-enabling resets
 * the timer and flag, so the delay runs again.
 */
using UnityEngine;

/// <summary>
/// 当前的反馈结束后，自动弹出下一个
/// </summary>
public class AutoShowNext : MonoBehaviour
{
    public Transform Next;
    public float DelayTime = 1f;
    private float m_Dtime = 0;
    private bool isOver = false;

    void OnEnable()
    {
        m_Dtime = 0;
        isOver = false;
    }

    void Update()
    {
        m_Dtime += Time.deltaTime;
        if (!isOver && m_Dtime >= DelayTime)
        {
            isOver = true;
            m_Dtime = 0;
            if (Next != null)
                Next.gameObject.SetActive(true);
        }
    }
}
