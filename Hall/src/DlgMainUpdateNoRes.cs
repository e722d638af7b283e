/*
 * Draws a progress line and a remote version line with immediate-mode GUI on a GameObject that
 * survives scene loads, so status can be shown without any UI prefab. Create builds the host
 * object and the component. Destroy removes the host at once and nulls the caller's reference, so
 * a second call does nothing. ProgressText and RemoteVersionText are set from outside and read on
 * every OnGUI pass.
 */
using System;
using Selrevio;
using UnityEngine;
using UnityEngine.UI;

public class DlgMainUpdateNoRes : MonoBehaviour
{
    public static DlgMainUpdateNoRes Create()
    {
        GameObject obj = new GameObject("DlgMainUpdateNoRes");
        UnityEngine.Object.DontDestroyOnLoad(obj);
        return obj.AddComponent<DlgMainUpdateNoRes>();
    }

    public static void Destroy(ref DlgMainUpdateNoRes mainUpdateNoRes)
    {
        if (mainUpdateNoRes != null)
        {
            // DestroyImmediate removes the object in the same frame rather than at the end of the
            // frame.
            UnityEngine.Object.DestroyImmediate(mainUpdateNoRes.gameObject);
        }
        mainUpdateNoRes = null;
    }

    string progressText = string.Empty;
    public string ProgressText
    {
        get
        {
            return progressText;
        }
        set
        {
            progressText = value;
        }
    }
    string remoteVersionText;               ///远程版本文字

    public string RemoteVersionText
    {
        get
        {
            return remoteVersionText;
        }
        set
        {
            remoteVersionText = value;
        }
    }

    string ProgressStr;
    void Awake()
    {
        ProgressStr = "�ȴ�����";
    }
   
    void OnGUI()
    {
        // Rows are 60 px high and span the screen width; on a 1920x1080 screen the progress line
        // sits at y 810 and the version line at y 870. The progress line is skipped when empty,
        // while the version line is always drawn.
        GUIStyle style = new GUIStyle();
        style.alignment = TextAnchor.MiddleCenter;
        style.fontSize = 40;
        style.normal.textColor = Color.black;
        Rect rect = new Rect(0, Screen.height * 0.75f, Screen.width, 60);
        if (!string.IsNullOrEmpty(ProgressText))
        {
            GUI.Label(rect, ProgressText, style);
        }
        rect.y += rect.height;
        GUI.Label(rect, RemoteVersionText, style);
    }
}
