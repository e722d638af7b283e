/*
 * At Awake, when the screen's height-to-width ratio is at most m_Respect, replaces the anchored x
 * and/or y with m_ResetPos, as UseX and UseY select.
 */
using UnityEngine;
/// <summary>
/// 根据屏幕动态位置；
/// </summary>
public class UIRepos : MonoBehaviour
{
    private RectTransform rec;
    public float m_Respect = 1.778f;
    public Vector3 m_ResetPos = Vector3.zero;

    public bool UseX =false ;
    public bool UseY = true ;
    private void Awake()
    {
        rec = base.gameObject.GetComponent<RectTransform>();
        float rate = 0;

        // For example, height 1920 and width 1080 give about 1.7778, which is under 1.778, so the
        // reset applies. Height 2400 gives 2.22 and leaves the position alone.
        rate = (float)Screen.height / (float)Screen.width ;

        if (rate <= m_Respect)
        {
            float PosX = rec.anchoredPosition.x;
            float PosY = rec.anchoredPosition.y;
            if (UseX)
            {
                PosX = m_ResetPos.x;
            }
            if (UseY)
            {
                PosY = m_ResetPos.y;
            }
            rec.anchoredPosition = new Vector2(PosX, PosY);
        }
    }
}
