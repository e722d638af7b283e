/*
 * Loops the sibling DayNightSwitch endlessly between its two states, passing it a clamped triangle
 * wave each frame.
 */
using UnityEngine;
using Sirenix.OdinInspector;

[RequireComponent(typeof(DayNightSwitch))]
public class DayNightController : MonoBehaviour
{
    private DayNightSwitch m_DayNightSwitch;

    // Control flow
    private float m_fLerp;
    [Range(0.1f, 2f)]
    public float m_fSpeed = 1f;

    [Range(0f, 20f)]
    public float m_fStay;

    void Start()
    {
        m_DayNightSwitch = GetComponent<DayNightSwitch>();
        m_DayNightSwitch.m_fLerp = 0f;
        m_fLerp = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        m_fLerp += Time.deltaTime * m_fSpeed;
        float fStayValue = m_fStay * m_fSpeed;
        // Example with stay 1 and speed 1: the period is 4, and the value holds 1, ramps to 0,
        // holds, then ramps back. Each ramp takes 1/m_fSpeed seconds and each rest takes m_fStay
        // seconds.
        float fRemainder = Mathf.Abs((m_fLerp % (2f + fStayValue * 2f)) - 1f - fStayValue) - fStayValue / 2f;

        m_DayNightSwitch.DayNightLerp(Mathf.Clamp01(fRemainder), true);
    }
}
