/*
 * Plays a local video file whose path is passed to Open as a string, using a VideoPlayer taken
 * from the prefab. OnShow turns the path into a file URL and starts playback. The close button
 * closes the dialog and pops its name from the UI stack when it is on top.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class DlgShowLocalVideo : DlgBase
{
    public static DlgShowLocalVideo _ins = new DlgShowLocalVideo();
    private VideoPlayer _videoPlayer;
    private string _imgUrl;
    private RectTransform root;
    private Vector2 rootV2;

    private ShowImageData _showImageData;

    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgShowLocalVideo", closeF, trs, "");
        if (param != null)
        {
            _imgUrl = param as string;
        }

        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    /// <summary>
    /// Stretches the dialog to its parent and takes the player from the second related object.
    /// </summary>
    public override void OnInit(GameObject Go)
    {
        var rect = Go.transform.rectTransform();
        rect.offsetMin = new Vector2(0, 0);
        rect.offsetMax = new Vector2(0, 0);
        var baseGos = m_Dlg.relatedGameObject;
        _videoPlayer = baseGos[1].GetComponent<VideoPlayer>();
        root = baseGos[2].transform.rectTransform();
        rootV2 = root.rect.size;
        SetEvent(10, -1, OnCloseButtonClick);
        SetEvent(10, 100, OnCloseButtonClick);
    }

    public override void OnShow()
    {
        base.OnShow();
        _videoPlayer.url = "file:///" + _imgUrl;
        _videoPlayer.Play();
    }

    /// <summary>
    /// Only pops the stack when this dialog's name is on top.
    /// </summary>
    private void OnCloseButtonClick(int a, object b)
    {
        Close();
        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
    }
}
