/*
 * Plays the Animator state "lapai" at random intervals between m_RandTimeBegin and m_RandTimeEnd
 * seconds and swaps two effect objects. Effect1 is re-enabled and Effect0 hidden when the state
 * starts; Effect0 returns once layer 0 is in state "ready".
 */
using UnityEngine;

public class RandPlayAnimatiton : MonoBehaviour
{
    public float m_RandTimeBegin = 5;
    public float m_RandTimeEnd = 10;
    float mDtimeInter = 0;

    float m_DTime = 0;

    bool isLapai = false;

    public Transform Effect0;
    public Transform Effect1;

    Animator m_Animator;
    void Awake()
    {
        m_Animator = this.gameObject.GetComponent<Animator>();
        // A new interval is drawn at startup and again after each play.
        mDtimeInter = Random.Range(m_RandTimeBegin, m_RandTimeEnd);
    }

    // Update is called once per frame
    void Update()
    {
        m_DTime += Time.deltaTime;
        if (m_DTime >= mDtimeInter)
        {
            mDtimeInter = Random.Range(m_RandTimeBegin, m_RandTimeEnd);
            m_DTime = 0;

            if (m_Animator != null)
            {
                m_Animator.Play("lapai");
                Effect1.gameObject.SetActive(false);
                // Switching it off and on in the same frame makes Effect1 go through disable and
                // enable again, even when it was already active.
                Effect1.gameObject.SetActive(true);
                Effect0.gameObject.SetActive(false);
                isLapai = true;
            }
        }
    }

    void LateUpdate()
    {
        if (isLapai)
        {
            if (m_Animator.GetCurrentAnimatorStateInfo(0).IsName("ready"))
            {
                isLapai = false;
                Effect0.gameObject.SetActive(true);
            }
        }
    }

    void OnEnable()
    {
        Effect1.gameObject.SetActive(false);
        Effect0.gameObject.SetActive(true);
    }
}
