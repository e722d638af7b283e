using System;
using UnityEngine;

/// <summary>
/// What UIManager asks of the hall's and WolfKill's UI controllers: opening and closing dialogs and
/// the state of their stacks.
/// </summary>
public interface IUIController
{
    void Open(string uiName, Action<UISystem> onAwake, Action<UISystem> act, Transform trs = null, string tp = "");
    void ClearStack();
    void Close(UISystem uiSystem, bool opPeek = true);
    void Close(string uiName, bool opPeek = true);
    bool IsUIOpen(string uiName);
    int GetShowUINum();
    void OnDestroy();
    void CloseGameUI(string tp);
    int GetStackCount();
    int GetPopCount();
}
