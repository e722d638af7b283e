/*
 * Shows a row of indicator dots, one per photo, and colors the dot at the current index.
 * SetTotalSize must run first, since SetCurrentIndex only recolors the dots already built.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserMainPhotoBar : MonoBehaviour
{
    public GameObject _cellBarPoint;
    private List<GameObject> list = new List<GameObject>();
    public int _currentIndex = 0;
    public string colorOpen = "#FFFFFF";
    public string colorClose = "#FFFFFF";

    public void SetTotalSize(int _count)
    {
        list.Clear();
        Utils.ClearChild(transform);
        for (int i = 0; i < _count; i++)
        {
            // With no prefab set, no dots are built and SetCurrentIndex later has nothing to
            // color.
            if (_cellBarPoint != null)
            {
                GameObject item = Instantiate(_cellBarPoint);
                item.transform.parent = transform;
                item.transform.localScale = Vector3.one;
                list.Add(item);
            }
        }
    }
    public void SetCurrentIndex(int index)
    {
        // An index at or past the dot count changes nothing; a negative index turns every dot
        // white.
        if (index < list.Count)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (index == i)
                {
                    list[i].GetComponent<UIImage>().color = new Color32(255, 148, 171, 255);
                }
                else
                {
                    list[i].GetComponent<UIImage>().color = Color.white;
                }

            }
        }
    }
}
