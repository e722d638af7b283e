/*
 * Shows an image or GIF from a URL in a full-screen viewer scaled to fit its frame. The user can
 * close it, save the image to the device album, or pass the URL to TW_RoomMod.PlayFaceAdd. Open
 * records the URL and pushes the dialog's name on UINameStack so the native back button closes
 * only the topmost viewer. OnShow loads the picture in a timer callback and sizes it with Scale.
 * The download button fetches the URL again, writes the bytes to a local folder, and waits for a
 * native message reporting whether the album save succeeded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using System.IO;
using Newtonsoft.Json;
using IxsaRa;
using Selrevio.Const;

/// <summary>
/// Parameter for Open: Url is the picture to show, and FileExtension, when set, names the saved
/// file instead of the extension taken from the URL.
/// </summary>
public class ShowImageData
{
    public string Url;
    public string FileExtension;

    public ShowImageData()
    {
    }
}

public class DlgShowImage : DlgBase
{
    public static DlgShowImage _ins = new DlgShowImage();

    private UIImage showImage;
    private string _imgUrl;
    private RectTransform root;
    /// <summary>
    /// Size of the frame, captured once in OnInit; every image is fitted inside it.
    /// </summary>
    Vector2 rootV2;
    private ShowImageData _showImageData;

    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgShowImage", closeF, trs);
        if (param != null)
        {
            _showImageData = param as ShowImageData;
            if (_showImageData != null)
                _imgUrl = _showImageData.Url;
        }
        // TopUIName is what NativeBackBtnEvent checks, so it must be set when this viewer becomes
        // the top entry.
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void OnInit(GameObject Go)
    {
        var rt = Go.transform.rectTransform();
        // Zero offsets stretch the dialog root to fill its parent.
        rt.offsetMin = new Vector2(0, 0);
        rt.offsetMax = new Vector2(0, 0);
        GameObject[] related = m_Dlg.relatedGameObject;
        showImage = related[1].GetComponent<UIImage>();
        root = related[2].transform.rectTransform();
        rootV2 = root.rect.size;
        // Ids -1 and 100 both close, 200 saves the image, and 300 passes it to PlayFaceAdd.
        SetEvent((int) UIEvent.OnPointUp, -1, OnCloseButtonClick);
        SetEvent((int) UIEvent.OnPointUp, 100, OnCloseButtonClick);
        SetEvent((int) UIEvent.OnPointUp, 200, OnDownLoadBtnClick);
        SetEvent((int) UIEvent.OnPointUp, 300, OnAddExpressionBtnClick);
    }

    public override void OnShow()
    {
        base.OnShow();

        TimerManager.Instance.CreateTimer(TimerType.LuaScene_GameTimer, false, 0.033f, () =>
        {
            // For a GIF, the frame is first sized from the GIF's own width and height. LoadGif
            // then runs for every URL and its callback resizes again from the loaded sprite, so
            // whichever callback runs last decides the final size.
            if (_imgUrl.Contains(".gif"))
            {
                PGif.GetGifInfo(_imgUrl, gifInfo =>
                {
                    Vector2 gifScale = Scale(rootV2.x, rootV2.y, gifInfo.m_Width, gifInfo.m_Height);
                    showImage.transform.rectTransform().sizeDelta = gifScale;
                    showImage.transform.GetOrAddComponent<IconScale>();
                });
            }

            showImage.GetComponent<GifTextureContent>().LoadGif(_imgUrl, o =>
            {
                OnShowImgLoaded(o);

                showImage.transform.GetOrAddComponent<IconScale>();
            });
        });
    }

    private void OnShowImgLoaded(Texture2D texture)
    {
        // Sizes from the sprite now on showImage, not from the texture argument; both sizeDelta
        // and the anchored sizes are set to the fitted size.
        Vector2 gifScale = Scale(rootV2.x, rootV2.y, showImage.sprite.texture.width, showImage.sprite.texture.height);
        showImage.transform.rectTransform().sizeDelta = gifScale;
        showImage.transform.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, gifScale.x);
        showImage.transform.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gifScale.y);
    }

    /// <summary>
    /// Fits the image inside the frame while keeping its aspect ratio by taking the smaller ratio:
    /// a 1000 x 800 frame and a 500 x 500 image give ratios 2 and 1.6, so the scale is 1.6 and the
    /// size 800 x 800.
    /// </summary>
    private Vector2 Scale(float rect_widght, float rect_height, float width, float height)
    {
        float scale_width = rect_widght / width;
        float scale_height = rect_height / height;
        float scale = scale_width <= scale_height ? scale_width : scale_height;
        return new Vector2(width * scale, height * scale);
    }

    private void OnCloseButtonClick(int a, object b)
    {
        Close();
        // The stack is popped only when this dialog is on top; if the stack becomes empty,
        // TopUIName keeps its old value.
        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
    }
    public override void NativeBackBtnEvent(object b)
    {
        // Ignores the back button while another dialog is on top of this one.
        if (TopUIName == mz_Name)
        {
            OnCloseButtonClick(0, null);
        }
    }
    private void OnDownLoadBtnClick(int a, object b)
    {
        UIManager.instance.StartCoroutine(WriteImageToLocal());
    }

    private void OnAddExpressionBtnClick(int a, object b)
    {
        TW_RoomMod.Inst.PlayFaceAdd(_imgUrl);
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
    }

    public override void Clear()
    {
        base.Clear();
    }

    IEnumerator WriteImageToLocal()
    {
        Debugger.Log("WriteImageToLocal:" + _imgUrl);
        // The picture is downloaded again rather than read from the displayed texture.
        UnityWebRequest request = UnityWebRequest.Get(_imgUrl);
        yield return request.SendWebRequest();
        if (request.result == UnityWebRequest.Result.Success)
        {
            // Saved under a DowLoadImage folder in AppConst.resourcesPath, which is created on
            // first use.
            string savePath = Path.Combine(AppConst.resourcesPath, "DowLoadImage");
            if (!Directory.Exists(savePath))
            {
                Directory.CreateDirectory(savePath);
            }

            string fileExtension = "";
            if (String.IsNullOrEmpty(_showImageData.FileExtension))
            {
                // The query is dropped and the text after the last dot of the last path segment is
                // used, for example "a/b.png?x=1" gives "png"; a segment without a dot gives "".
                string[] parts = _imgUrl.Split('?');
                if (parts.Length == 0)
                {
                    yield break;
                }

                string[] typeParts = parts[0].Substring(parts[0].LastIndexOf('/') + 1).Split('.');
                if (typeParts.Length == 0)
                {
                    yield break;
                }

                fileExtension = typeParts.Length > 1 ? typeParts[typeParts.Length - 1] : "";
            }
            else
            {
                fileExtension = _showImageData.FileExtension;
            }

            DateTime now = DateTime.Now;
            // The file name joins the current local time parts without separators or zero padding,
            // plus the extension; an empty extension leaves a trailing dot.
            string nowStr =
                $"{now.Year}{now.Month}{now.Day}{now.Hour}{now.Minute}{now.Second}.{fileExtension}";
            string fullPath = Path.Combine(savePath, nowStr);
            File.WriteAllBytes(fullPath, request.downloadHandler.data);
            // The listener is registered before the native save so its result message is caught,
            // and OnSaveToAlbumFinish removes it again.
            AMessageProcess.AddMessageListenerStr((int) MobileFunction.MBF_FUN_SAVE_IMAGE_TO_ALBUM,
                OnSaveToAlbumFinish);
            RALBETOR.SaveImageToAlbum(fullPath);
        }
        else
        {
            Debugger.Log("Error downloading  asset: " + request.error);
        }
    }

    private void OnSaveToAlbumFinish(string param)
    {
        AMessageProcess.DelMessageListenerStr((int) MobileFunction.MBF_FUN_SAVE_IMAGE_TO_ALBUM, OnSaveToAlbumFinish);
        var bagdata = JsonConvert.DeserializeObject<SDKBackData>(param);
        // The SDK's message is shown only for code 0; any other code, or a null result from
        // deserialization, shows a fixed failure text.
        UIHallUtils.ShowToast(bagdata is {code: 0} ? bagdata.message : "保存失败");
    }
}
