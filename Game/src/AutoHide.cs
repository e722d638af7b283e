using UnityEngine;

/// <summary>
/// 该组件 将 挂载节点 在指定生存时间内部隐藏
/// </summary>
public class AutoHide : MonoBehaviour {

    public float LiveTime = 3.0f;   //挂载节点在场景内生存时间
    private float m_Dtime = 0f;

	// Update is called once per frame
	void Update () {
        m_Dtime += Time.deltaTime;
        if (m_Dtime >= LiveTime)
        {
            m_Dtime = 0;
            gameObject.SetActive(false);
        }
	}

    void OnEnable()
    {
        // The timer restarts on every enable, so each activation lasts a full LiveTime.
        m_Dtime = 0;
    }
}
