/*
 * Shows a local image file, whose path is passed to Open, as a resized thumbnail. OnShow starts a
 * short realtime timer and then loads the file. The file is read asynchronously, decoded, resized
 * on the GPU against a 750 by 1624 bound and set as a new sprite on the UIImage. The last sprite
 * set is kept so that the next load can destroy it together with its texture. The add-expression
 * button passes the same path to the room module.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

public class DlgShowLocalImage : DlgBase
{
    public static DlgShowLocalImage _ins = new DlgShowLocalImage();
    private UIImage showImage;
    private string _imgUrl;
    private RectTransform root;
    private Vector2 rootV2;

    private ShowImageData _showImageData;
    private Sprite _thumbnailSprite;

    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgShowLocalImage", closeF, trs, "");
        if (param != null)
        {
            _imgUrl = param as string;
        }

        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    /// <summary>
    /// Stretches the dialog to its parent with zero offsets, then caches the size of the fit area
    /// for Scale.
    /// </summary>
    public override void OnInit(GameObject Go)
    {
        var rect = Go.transform.rectTransform();
        rect.offsetMin = new Vector2(0, 0);
        rect.offsetMax = new Vector2(0, 0);
        var baseGos = m_Dlg.relatedGameObject;
        showImage = baseGos[1].GetComponent<UIImage>();
        root = baseGos[2].transform.rectTransform();
        rootV2 = root.rect.size;
        SetEvent(10, -1, OnCloseButtonClick);
        SetEvent(10, 100, OnCloseButtonClick);
        SetEvent(10, 200, OnDownLoadBtnClick);
        SetEvent(10, 300, OnAddExpressionBtnClick);
    }

    public override void OnShow()
    {
        base.OnShow();
        // A one-shot realtime timer of 0.033 seconds starts the load with a bound of 750 by 1624.
        TimerManager.Instance.CreateTimer(TimerType.OnceTimeRealtime, false, 0.033f,
            () => { LoadThumbnailToImage(showImage, _imgUrl, 750, 1624); });
    }

    /// <summary>
    /// Sizes the image to fit inside the cached root size at the aspect ratio of the current
    /// sprite's texture.
    /// </summary>
    void OnShowImgLoaded(Texture2D texture)
    {
        Vector2 temp = Scale(rootV2.x, rootV2.y, showImage.sprite.texture.width, showImage.sprite.texture.height);
        showImage.transform.rectTransform().sizeDelta = temp;
        showImage.transform.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, temp.x);
        showImage.transform.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, temp.y);
    }

    /// <summary>
    /// Returns null when the file is missing or cannot be decoded; otherwise it returns a new
    /// texture that the caller owns.
    /// </summary>
    public async Task<Texture2D> LoadThumbnailAsync(string filePath, int maxWidth, int maxHeight)
    {
        if (!File.Exists(filePath))
        {
            Debugger.LogError("文件 " + filePath + " 不存在。");
            return null;
        }

        var imageData = await File.ReadAllBytesAsync(filePath);
        // The 2 by 2 size is only a placeholder; LoadImage resizes the texture to the decoded
        // image.
        Texture2D originalTexture = new Texture2D(2, 2);
        originalTexture.name = $"{nameof(DlgShowLocalImage)}_{Path.GetFileNameWithoutExtension(filePath)}";
        if (!originalTexture.LoadImage(imageData))
        {
            Debugger.LogError("无法加载图片 " + filePath + "。");
            UnityEngine.Object.Destroy(originalTexture);
            return null;
        }

        // 按比例计算大小
        float aspectRatio = (float)originalTexture.width / originalTexture.height;
        int width, height;
        // The longer side is set to its bound and the other side follows the ratio. For example,
        // 4000 by 2000 has ratio 2 and gives 750 by 375, while 1000 by 2000 has ratio 0.5 and
        // gives 812 by 1624. Square images take the height branch, and smaller images are enlarged
        // up to the bound.
        if (originalTexture.width > originalTexture.height)
        {
            width = maxWidth;
            height = Mathf.RoundToInt(maxWidth / aspectRatio);
        }
        else
        {
            height = maxHeight;
            width = Mathf.RoundToInt(maxHeight * aspectRatio);
        }

        Texture2D thumbnailTexture = new Texture2D(width, height);
        thumbnailTexture.name = $"{nameof(DlgShowLocalImage)}_thumbnail";
        // The GPU copies the decoded image into the new size, and the full-size texture is then
        // destroyed.
        Graphics.ConvertTexture(originalTexture, thumbnailTexture);
        UnityEngine.Object.Destroy(originalTexture);
        return thumbnailTexture;
    }

    /// <summary>
    /// A null result leaves the current sprite as it is.
    /// </summary>
    public async void LoadThumbnailToImage(UIImage targetImage, string filePath, int maxWidth, int maxHeight)
    {
        Texture2D thumbnailTexture = await LoadThumbnailAsync(filePath, maxWidth, maxHeight);

        if (thumbnailTexture != null)
        {
            // 创建一个新的Sprite并将缩略图应用到UI Image中
            Sprite thumbnailSprite = Sprite.Create(thumbnailTexture,
                new Rect(0, 0, thumbnailTexture.width, thumbnailTexture.height), Vector2.one * 0.5f);
            // The previous sprite and its texture are destroyed before the swap, so repeated loads
            // keep only one thumbnail alive.
            if (_thumbnailSprite != null)
            {
                UnityEngine.Object.Destroy(_thumbnailSprite.texture);
                UnityEngine.Object.Destroy(_thumbnailSprite);
            }
            targetImage.sprite = thumbnailSprite;
            _thumbnailSprite = thumbnailSprite;
        }
    }

    /// <summary>
    /// Returns the largest size with the image's ratio that fits the rect, using the smaller of the
    /// two ratios. For a 750 by 1334 rect and a 1500 by 1000 image the ratios are 0.5 and 1.334,
    /// giving 750 by 500.
    /// </summary>
    private Vector2 Scale(float rect_widght, float rect_height, float width, float height)
    {
        float rect_scale = rect_widght / width;
        float rect1_scale = rect_height / height;
        float scale = (rect_widght / width) <= (rect_height / height)
            ? (rect_widght / width)
            : (rect_height / height);
        return new Vector2(width * scale, height * scale);
    }

    /// <summary>
    /// Pops the name stack only when this dialog is on top; if the stack empties, TopUIName keeps
    /// its old value.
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

    public override void NativeBackBtnEvent(object b)
    {
        if (TopUIName == mz_Name)
        {
            OnCloseButtonClick(0, null);
        }
    }

    private void OnDownLoadBtnClick(int a, object b)
    {
    }

    /// <summary>
    /// Hands the original local path, not the thumbnail, to the room module.
    /// </summary>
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
}
