/*
 * Switches between full screen and a visible status bar, passing a style to RALBETOR.StateBar for
 * each state. Inst points at whichever instance ran Awake last.
 */
using UnityEngine;

public class StatusBarController : MonoBehaviour
{
    public static StatusBarController Inst;
    private void Awake()
    {
        Inst = this;
    }

    public void Show()
    {
        Debugger.Log("展示黑色状态栏");
        Screen.fullScreen = false;
        RALBETOR.StateBar(0,1);
        ShowStatusBar();
    }
    public void ShowGray()
    {
        Debugger.Log("展示白色状态栏");
        Screen.fullScreen = false;
        RALBETOR.StateBar(0);
    }

    public void Hide()
    {
        Screen.fullScreen = true;
        RALBETOR.StateBar(1,-1);
    }

    public static void HideStatusBar()
    {
    }

    public static void ShowStatusBar()
    {
    }
}
