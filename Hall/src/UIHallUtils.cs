/*
 * Static shortcuts that open or close the hall's shared dialog singletons: loading, mask, toast,
 * several message box styles and a web view. Most calls pack their arguments into an object array,
 * which the receiving dialog must read in the same order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GameCode.Scripts.Manager;

public class UIHallUtils
{
    public static void ShowLoading()
    {
       DlgHallLoading._ins.Open();
    }
    
    public static void ShowLoadingByWaitTime(float waitTime)
    {
        DlgHallLoading._ins.Open(null, null, waitTime);
    }
    
    public static void HideLoading()
    {
        DlgHallLoading._ins.Close();
    }

    public static void ShowMask()
    {
        DlgHallMask._ins.Open();
    }
    
    public static void HideMask()
    {
        DlgHallMask._ins.Close();
    }

    public static void ShowToast(string tip)
    {
        // Null or empty text shows no toast.
        if (string.IsNullOrEmpty(tip))
        {
            return;
        }
        DlgMessage._ins.Open(null, null, tip);
    }

    public static void ShowMessageBox(string title, string content, System.Action ok = null, string _ok = "", System.Action cancle = null,string _cancle = "")
    {
        // Entries are title, content, confirm action, confirm label, cancel action and cancel
        // label.
        DlgMessageTip._ins.Open(null,null,new object[]{title,content,ok,_ok,cancle,_cancle});
    }

    
    public static void ShowMessageBoxByDay(string title, string content, System.Action ok = null, string _ok = "", System.Action cancle = null,string _cancle = "",string key = "messageTip")
    {
        // Same order as the plain message box, with key appended as the seventh entry.
        DlgMessageDayTip._ins.Open(null,null,new object[]{title,content,ok,_ok,cancle,_cancle,key});
    }

    public static void ShowDynamicMessageBox(string title, string content, System.Action ok = null, string _ok = "",
        System.Action cancle = null, string _cancle = "")
    {
        DlgPopWindow._ins.Open(null, null, new object[] { title, content, ok, _ok, cancle, _cancle });
    }

    public static void ShowBottomMessageBox(string cancelText, System.Action<int> callback, System.Collections.Generic.List<string> opetions, System.Collections.Generic.List<bool> opetionState = null)
    {
        // Packs the cancel label, the index callback, the option labels and the optional
        // per-option states, in that order.
        DlgBottomPopWindow._ins.Open(null,null,new object[]{cancelText,callback, opetions, opetionState});
    }
    
    /// <summary>
    /// 调用原生的webview，和游戏里的资讯那种不同
    /// </summary>
    /// <param name="url"></param>
    public static void OpenWebView(string url)
    {
        // URLs starting with either blindbox event prefix open in the full-screen H5 dialog with
        // three fixed flags; all others go to RALBETOR.OpenWebView. A null url throws at
        // StartsWith.
        if (url.StartsWith("https://h5.app.example/events/blindbox") || url.StartsWith("https://h5-test.app.example/events/blindbox"))
        {
            DlgFullH5.Ins.Open(null,null,new object[] { url, false, true, true });
            return;
        }
        RALBETOR.OpenWebView(url);
    }
}
