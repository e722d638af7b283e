/*
 * Fills the three podium slots: Awake adds a ChorusRankPlayerView to related objects 0 to 2.
 * SetData gives slot i the list's entry i, or null when the list is shorter, so a list of 2 leaves
 * the third slot on its placeholder; the list must not be null.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChorusTopThreeView : MonoBehaviour
{
    private List<ChorusRankPlayerView> _TopThreeList;
    private void Awake()
    {
        var objs = gameObject.GetComponent<UIItem>().relatedGameObject;
        _TopThreeList = new List<ChorusRankPlayerView>
        {
            objs[0].AddComponent<ChorusRankPlayerView>(),
            objs[1].AddComponent<ChorusRankPlayerView>(),
            objs[2].AddComponent<ChorusRankPlayerView>()
        };
    }

    public void SetData(List<ChorusPlayerRankData> list)
    {
        for (var index = 0; index < _TopThreeList.Count; index++)
        {
            if (index < list.Count)
            {
                _TopThreeList[index].SetData(list[index]);
            }
            else
            {
                _TopThreeList[index].SetData(null);
            }
        }
    }
}
