/*
 * A node in a tree of red-dot badges linked by name through UIMod.ms_RedPointDic. Only a leaf's
 * own flag counts; a node with children shows whenever any child does, resolved recursively.
 */
using System;
using System.Collections.Generic;
public class RedPoint
{
    public string mz_Name;

    public bool m_isShow;
    public List<String> m_ChildList = new List<String>();

    /// <summary>
    /// Removing first keeps names unique, so repeated registration leaves one entry, moved to the
    /// end.
    /// </summary>
    public void AddChild(string N)
    {
        m_ChildList.Remove(N);
        m_ChildList.Add(N);
    }

    public bool IsShow()
    {
        if (m_ChildList.Count > 0)
        {
            foreach (String s in m_ChildList)
            {
                // Children are looked up by name, and a name missing from the dictionary throws
                // here.
                if (UIMod.ms_RedPointDic[s].IsShow())
                {
                    return true;
                }
            }
        }
        else
        {
            return m_isShow;
        }
        return false;
    }
}
