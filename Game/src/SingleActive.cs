/*
 * Activates only the Childs entry equal to the given transform and deactivates every other entry.
 * A null or unlisted argument hides them all, and a null array does nothing.
 */
using UnityEngine;

/// <summary>
/// 单排显示或隐藏
/// </summary>
public class SingleActive : MonoBehaviour
{
    public Transform[] Childs;

    public void SetActChild(Transform Tr)
    {
        if (Childs!=null)
        {
            for (int i = 0; i < Childs.Length; i++)
            {
                Childs[i].gameObject.SetActive(false);
                if (Tr==Childs[i])
                {
                    Childs[i].gameObject.SetActive(true);
                }
            }
        }
    }
}
