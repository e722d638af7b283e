/*
 * Keeps inactive copies of one prefab for reuse. PushObj parks an object under the scene's
 * PoolCacheRoot, PopObj takes the oldest out and tops the pool up, and Clear destroys all copies
 * and releases the module reference.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolObj
{

    public string mz_ModName;
    public List<GameObject> m_ObjLst = new List<GameObject>();

    public void PushObj(GameObject O)
    {
        if (ResLoader.ms_PoolRoot == null)
        {
            ResLoader.ms_PoolRoot = GameObject.Find("PoolCacheRoot");
        }
        O.name = O.name.Replace("(Clone)", "");
        O.transform.parent = ResLoader.ms_PoolRoot.transform;
        O.SetActive(false);
        m_ObjLst.Add(O);
    }

    public GameObject PopObj()
    {
        // With one object left, five copies of it are added first, so 1 becomes 6 and the pop
        // leaves 5.
        if (m_ObjLst.Count < 1) return null;
        if (m_ObjLst.Count < 2)
        {
            for (int i = 0; i < 5; i++)
            {
                PushObj(GameObject.Instantiate(m_ObjLst[0]));
            }
        }
        GameObject O = m_ObjLst[0];
        m_ObjLst.RemoveAt(0);
        O.transform.parent = null;
        O.SetActive(true);
        return O;
    }

    public void Clear()
    {
        if (m_ObjLst.Count > 0)
        {
            for (int i = 0; i < m_ObjLst.Count; i++)
            {
                GameObject.DestroyImmediate(m_ObjLst[i]);
            }
        }
        m_ObjLst.Clear();
        ResourceManager.instance.DelModuleRef(mz_ModName);
    }
}
