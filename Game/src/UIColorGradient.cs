/*
 * Cycles a UIImage's color between ColorBegin and ColorEnd on unscaled time, with Speed as the
 * length of one pass in seconds. One-way mode jumps back to ColorBegin after each pass, while
 * two-way mode flips direction each pass. Enabling resets the timer and shows ColorBegin.
 */
using UnityEngine;

public class UIColorGradient : MonoBehaviour
{
    public Color ColorBegin = new Color(0, 0, 0, 0);
    public Color ColorEnd = new Color(0, 0, 0, 0);
    public float Speed = 1;
    public bool isTwoWay = false;

    private UIImage m_Img;
    private bool isWay = false;
    private float m_DetaTime = 0;
    private void Awake()
    {
        m_Img = gameObject.GetComponent<UIImage>();
    }
    void Update()
    {
        // Without a UIImage on the object the color never changes.
        if (m_Img != null)
        {
            m_DetaTime += Time.unscaledDeltaTime;
            // Fraction of the current pass, in [0, 1); for Speed 2 and 0.5 s elapsed it is 0.25.
            float i = (m_DetaTime % Speed) / Speed;
            if (!isTwoWay)
            {
                Color C = new Color(
               Mathf.Lerp(ColorBegin.r, ColorEnd.r, i),
               Mathf.Lerp(ColorBegin.g, ColorEnd.g, i),
               Mathf.Lerp(ColorBegin.b, ColorEnd.b, i),
               Mathf.Lerp(ColorBegin.a, ColorEnd.a, i));
                SetCOlor(C);
            }
            else
            {
                // The timer is reset here only in two-way mode; in one-way mode it keeps growing
                // and the modulo wraps it.
                if(m_DetaTime>=Speed)
                {
                    m_DetaTime = 0;
                    isWay = !isWay;
                }
                if(!isWay)
                {
                    Color C = new Color(
                Mathf.Lerp(ColorBegin.r, ColorEnd.r, i),
                Mathf.Lerp(ColorBegin.g, ColorEnd.g, i),
                Mathf.Lerp(ColorBegin.b, ColorEnd.b, i),
                Mathf.Lerp(ColorBegin.a, ColorEnd.a, i));
                    SetCOlor(C);
                }
                else
                {
                    Color C = new Color(
                        Mathf.Lerp(ColorEnd.r, ColorBegin.r, i),
                        Mathf.Lerp(ColorEnd.g, ColorBegin.g, i),
                        Mathf.Lerp(ColorEnd.b, ColorBegin.b, i),
                        Mathf.Lerp(ColorEnd.a, ColorBegin.a, i));
                    SetCOlor(C);
                }
            }
        }
    }

    private void OnEnable()
    {
        m_DetaTime = 0;
        isWay = false;

        SetCOlor(ColorBegin);
    }

    private void SetCOlor(Color C)
    {
        m_Img.color = new Color(C.r, C.g, C.b, C.a);
    }
}
