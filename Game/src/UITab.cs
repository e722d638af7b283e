/*
 * Builds a tab strip from a hidden template: ReInitTab destroys earlier clones, asks
 * _itemCountFunc how many tabs to make, instantiates that many copies and calls _updateFunc once
 * per tab with its index, RectTransform and on state. SwitchToggle later flips the chosen tab and
 * reports it, and the previously selected tab, through the same callback. Without _itemCountFunc
 * the previous count is reused, which is 0 at first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 自定义tab
/// </summary>
[RequireComponent(typeof(ToggleGroup))]
[DisallowMultipleComponent]
[RequireComponent(typeof(HorizontalLayoutGroup))]
public class UITab : MonoBehaviour
{
    public  GameObject template;
    protected Action<int, RectTransform, bool> _updateFunc;
    protected  Func<int> _itemCountFunc;

    private int _tabCount = 0;
    private int _curSelIdx = 0;
    private List<UIToggle> _toggleList;

    private void Awake()
    {
        template.SetActive(false);
        // The template's toggle joins this object's ToggleGroup before any copy is made, so clones
        // made from it share that group.
        var toggle = template.TryGetOrAddComponent<Toggle>();
        toggle.group = GetComponent<ToggleGroup>();
        _toggleList = new List<UIToggle>();
    }

    private void OnDestroy()
    {
        _toggleList.Clear();
        _toggleList = null;

        _updateFunc = null;
        _itemCountFunc = null;
        _tabCount = 0;
        _curSelIdx = 0;
    }

    public void SetUpdateItemFunc(Action<int, RectTransform,bool> updateFunc)
    {
        _updateFunc = updateFunc;
    }

    public void SetItemCountFunc(Func<int> itemCountFunc)
    {
        _itemCountFunc = itemCountFunc;
    }

    public void SwitchToggle(int index)
    {
        // Out-of-range indices and the index already selected are ignored.
        if (_toggleList is { } && 0 <= index && index < _toggleList.Count)
        {
            if (_curSelIdx == index)
                return;
             
            var lastTabIdx = _curSelIdx; 
            _curSelIdx = index;
            _toggleList[_curSelIdx].isOn = !_toggleList[_curSelIdx].isOn;
            // The new tab, and the previous one when it exists, are reported so each can redraw. The previous
            // state is read after the flip.
            _updateFunc?.Invoke(_curSelIdx, _toggleList[_curSelIdx].rectTransform(), _toggleList[_curSelIdx].isOn);
            if (0 <= lastTabIdx && lastTabIdx < _toggleList.Count)
                _updateFunc?.Invoke( lastTabIdx,  _toggleList[lastTabIdx].rectTransform(),  _toggleList[lastTabIdx].isOn);
        }
        
    }

    /// <summary>
    /// 强制初始化 数量等发生变化 重新走一遍
    /// </summary>
    public void ReInitTab(int selIdx = 0)
    {
        if(_toggleList == null )
            _toggleList = new List<UIToggle>();
        _toggleList.Clear();
        ClearTabItem();
        if (_itemCountFunc != null)
            _tabCount = _itemCountFunc.Invoke();
        // selIdx is not range-checked; e.g. with 3 tabs and selIdx 1, the callbacks receive
        // (0,false), (1,true), (2,false), while selIdx 5 leaves every tab off.
        _curSelIdx = selIdx;

        if (_tabCount >= 1)
        {
            for (int i = 0; i < _tabCount; i++)
            {
                var go = Instantiate(template, transform, false);
                go.SetActive(true);
                var toggle = go.GetComponent<UIToggle>();
                toggle.isOn =  i == _curSelIdx;
                _toggleList.Add(toggle);
            
                _updateFunc?.Invoke(i, go.transform.rectTransform(), toggle.isOn);
            }
        }
    }

    private void ClearTabItem()
    {
        // Child 0 is kept and every later child is destroyed; DestroyImmediate is needed because
        // childCount must drop inside the loop, and a deferred Destroy would leave it unchanged so
        // the loop would never exit.
        while (transform.childCount > 1)
        {
            DestroyImmediate(transform.GetChild(1).gameObject);
        }
    
    }
}
