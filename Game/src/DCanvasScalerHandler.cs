/*
 * At start, rewrites the sibling CanvasScaler's reference resolution so its longer side follows
 * the screen's current orientation, keeping the two values of m_ReferenceResolution but swapping
 * them when needed.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(UnityEngine.UI.CanvasScaler))]
public class DCanvasScalerHandler : MonoBehaviour
{
    public Vector2 m_ReferenceResolution = new Vector2(1080,1920);
    void Start()
    {
        CanvasScaler _CanvasScaler = GetComponent<CanvasScaler>();
        if (_CanvasScaler)
        {
            //横屏
            if(Screen.width > Screen.height)
            {
                // For a landscape screen such as 1920x1080, the default (1080,1920) takes the else
                // path and becomes (1920,1080); equal sides give the same value either way.
                if(m_ReferenceResolution.x > m_ReferenceResolution.y)
                    _CanvasScaler.referenceResolution = m_ReferenceResolution;
                else
                    _CanvasScaler.referenceResolution = new Vector2(m_ReferenceResolution.y,m_ReferenceResolution.x);
            }
            else//竖屏
            {
                if (m_ReferenceResolution.x > m_ReferenceResolution.y)
                    _CanvasScaler.referenceResolution = new Vector2(m_ReferenceResolution.y, m_ReferenceResolution.x);
                else
                    _CanvasScaler.referenceResolution = m_ReferenceResolution;
            }
        }
    }        
}
