/*
 * Copies the parent's UIText text into this object's UIText whenever they differ, checking about
 * every 0.1 seconds in edit mode as well as play mode. Both components are looked up once in
 * Awake, so nothing is copied if either one is missing then.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
/// <summary>
/// 克隆内容
/// </summary>
public class UITextCopy : MonoBehaviour
{
    private bool m_isDirty = false;
    private UIText m_Parent;
    private UIText m_Text;
    private float m_Dtime =0;
    private void Awake()
    {
        if (transform.parent != null)
        {
            m_Parent = transform.parent.GetComponent<UIText>();
        }
        m_Text = transform.GetComponent<UIText>();
    }
    void Update()
    {
        m_Dtime += Time.deltaTime;
        if (m_Dtime > 0.1f) {
            m_Dtime = 0;
            if (m_Text != null && m_Parent != null)
            {
                if (!m_Text.text.Equals(m_Parent.text))
                {
                    m_Text.text = m_Parent.text;
                }
            }
        }
    }

}
