/*
 * A data-only component holding mz_Name, m_Gid and m_Trs for other scripts.
 */
using UnityEngine;

public class TriggerInfo: MonoBehaviour
{
    public string mz_Name;
    public long m_Gid;
    public Transform m_Trs;
}
