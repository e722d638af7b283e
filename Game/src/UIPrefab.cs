/*
 * Loads a named prefab through a ResourceManager loader and keeps one instance as a child. SetName
 * only records the name. Loading happens in OnEnable, which first destroys the previous instance
 * and clears the old loader; Loadok then parents the result here at the local origin.
 */
using UnityEngine;

public class UIPrefab: UnityEngine.MonoBehaviour
{
    private ResLoader m_Loader;
    private string mz_Name;
    private GameObject m_Go;
    bool isLoad = false;
    public void SetName(string name)
    {
        if (mz_Name == name) return;
        mz_Name = name;
        // A new name takes effect on the next enable, not immediately while the object stays
        // active.
        isLoad = false;
    }
    void OnEnable()
    {
        if (!isLoad && !string.IsNullOrEmpty(mz_Name))
        {
            isLoad = true;
            if (m_Go != null)
                DestroyImmediate(m_Go);
            m_Go = null;
            if (m_Loader != null)
                m_Loader.Clear();

            m_Loader = ResourceManager.instance.CreateLoader(AssetType.GameObject, mz_Name,"UIPrefab", Loadok);
          
        }
    }

    public void Loadok(UnityEngine.Object obj)
    {
        m_Go = obj as UnityEngine.GameObject;
            m_Go.transform.parent = this.transform;
        m_Go.transform.localPosition = new Vector3(0, 0, 0);
    }
    void OnDestroy()
    {
        if (m_Go != null)
            DestroyImmediate(m_Go);
        m_Go = null;
        if (m_Loader != null)
            m_Loader.Clear();
        m_Loader = null;
    }
}
