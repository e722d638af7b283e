/*
 * On each OnScroll call, compares the reference RectTransform's anchored x with the value saved on
 * the previous call. It spins m_Model about Y: negative when x grew, positive otherwise, including
 * no change.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ModelRoateByScroll : MonoBehaviour
{
    public Transform m_Model;//将要旋转的model对象
    public Transform m_O;//旋转参考对象，其位置变化决定旋转方向
    public float m_Speed = 10f;
    float m_X = 0;

    public void OnScroll(Vector2 V)
    {
        float deltax = m_O.GetComponent<RectTransform>().anchoredPosition.x - m_X;
        if (deltax > 0)
        {
            //向右旋转
            if (m_Model != null)
            {
                // The amount uses the previous x rather than the change: previous x 200 with
                // m_Speed 10 turns 20 degrees, and the first call turns 0.
                m_Model.Rotate(new Vector3(0, -1.0f * Mathf.Abs(m_X / 100) * m_Speed, 0));
            }
        }
        else
        {
            //向左旋转
            if (m_Model != null)
            {
                m_Model.Rotate(new Vector3(0, 1.0f * Mathf.Abs(m_X / 100) * m_Speed, 0));
            }
        }
        m_X = m_O.GetComponent<RectTransform>().anchoredPosition.x;
    }
}
