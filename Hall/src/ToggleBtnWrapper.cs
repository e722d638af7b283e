/*
 * Two-state toggle over a button with Open and Close children. Each click flips the state, swaps
 * which child is visible and reports the new state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 榜单标签选择包装器
/// </summary>
public class ToggleBtnWrapper
{
    private bool _IsAvtive;
    private readonly UIButton _UIBtn;
    private readonly GameObject _OpenObj;
    private readonly GameObject _CloseObj;
    
    public ToggleBtnWrapper(GameObject go, Action<bool> onClick,bool defaultActive = false)
    {
        _IsAvtive = defaultActive;
        _UIBtn = go.GetComponent<UIButton>();
        _OpenObj = go.transform.Find("Open").gameObject;
        _CloseObj = go.transform.Find("Close").gameObject;
        // Clears earlier listeners so wrapping the same button again does not stack click
        // handlers.
        _UIBtn.onClick.RemoveAllListeners();
        _RefreshStatus();
        _UIBtn.onClick.AddListener(() =>
        {
            // The state flips before the callback runs: starting from false, a click shows Open
            // and passes true.
            _IsAvtive = !_IsAvtive;
            _RefreshStatus();
            onClick?.Invoke(_IsAvtive);
        });
    }

    private void _RefreshStatus()
    {
        _OpenObj.SetActive(_IsAvtive);
        _CloseObj.SetActive(!_IsAvtive);
    }
}
