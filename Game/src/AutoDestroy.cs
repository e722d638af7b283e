using UnityEngine;

/// <summary>
/// 该组件 将 挂在的节点 在指定生存时间内部销毁
/// </summary>
public class AutoDestroy : MonoBehaviour {

    public float LiveTime = 1.0f;   //挂载节点在场景内生存时间

    private float m_Dtime = 0;

	// Update is called once per frame
	void Update () {
        m_Dtime += Time.deltaTime;
        // A LiveTime of zero or less destroys the object on its first Update.
        if (m_Dtime>= LiveTime)
        {
            m_Dtime = 0;
            gameObject.SetActive(false);
            // Hidden first, then destroyed within the same frame.
            DestroyImmediate(gameObject);
        }
	}

    private void OnEnable()
    {
        m_Dtime = 0;
    }
}
