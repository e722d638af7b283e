/*
 * Switches between two tab markers, each holding a child named Select and one named UnSelect.
 * Awake builds one ChorusRankToggleView for each of related objects 0 and 1. SetSelectToggle shows
 * Select on the matching entry and UnSelect on the other, so an index outside 0 to 1 leaves both
 * unselected.
 */
using System.Collections.Generic;
using IxsaRa;
using UnityEngine;

public class ChorusToggleView : MonoBehaviour
{
    private List<ChorusRankToggleView> _ToggleViews;

    private void Awake()
    {
        var objs = this.gameObject.GetComponent<UIItem>().relatedGameObject;
        this._ToggleViews = new List<ChorusRankToggleView>
        {
            new (objs[0]),
            new (objs[1]),
        };
    }

    public void SetSelectToggle(int index)
    {
        for (var i = 0; i < _ToggleViews.Count; i++)
        {
            _ToggleViews[i].OnSelect(i == index);
        }
    }
    
    public class ChorusRankToggleView
    {
        private readonly GameObject _SelectObj;
        private readonly GameObject _UnSelectObj;

        public ChorusRankToggleView(GameObject go)
        {
            _SelectObj = go.transform.Find("Select").gameObject;
            _UnSelectObj = go.transform.Find("UnSelect").gameObject;
        }

        public void OnSelect(bool isSelect)
        {
            _SelectObj.SetActive(isSelect);
            _UnSelectObj.SetActive(!isSelect);
        }
    }
}
