/*
 * Turns avatar outfits into cached PNG portraits under persistentDataPath/avatarImg and shows them
 * on UI Images. GetSprite queues requests, and DoSet runs them one at a time through the shared
 * cur field. SetSprite either loads an existing file at once or asks DlgAvatar to dress the 3D
 * model. When the model's onModelLoaded callback fires, CaptureScreenshot runs, the models are
 * cleared, and LoadNext resumes the queue. Init prunes the cache down to the default outfits'
 * files, while TakePhoto separately captures a color-plus-mask image through CaptureCharacter and
 * uploads it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System;

public class AvatarCaptureScreenshot : MonoBehaviour
{
    public Camera captureCamera;
    public Transform womanPos;
    public Transform manPos;
    public SAvatarShow3D manShow;
    public SAvatarShow3D womanShow;
    public float resolutionRatio = 1.5f;
    /// <summary>
    /// width and height size both the textures loaded from the cache and the captured frames, so
    /// cached files are cut to this rect when shown.
    /// </summary>
    public int width = 270;
    public int height = 635;

    /// <summary>
    /// image and path hold the target of the capture in progress; SetSprite sets them on a cache
    /// miss and CaptureScreenshot reads them.
    /// </summary>
    private Image image;
    private string path;

    /// <summary>
    /// Backslashes become forward slashes so these paths match the normalized FileInfo names
    /// compared in Init.
    /// </summary>
    private static string dir => (Application.persistentDataPath + "/avatarImg").Replace("\\", "/");

    private Transform CreateObj(GameObject orgObj, Transform root)
    {
        Transform tr = Instantiate(orgObj).transform;
        tr.parent = root;
        tr.localPosition = Vector3.zero;
        tr.localRotation = Quaternion.identity;
        return tr;
    }

    public SAvatarShow3D SetGameObject(bool isMan, GameObject orgObj)
    {
        manShow.gameObject.SetActive(isMan);
        womanShow.gameObject.SetActive(!isMan);
        return isMan ? manShow : womanShow;
    }

    public static string GetImgPath(SaveAvatarData data)
    {
        var str = new System.Text.StringBuilder();
        // Sorts the caller's list in place so the same set of parts always yields the same file
        // name; tabs {3→12, 1→5} become ".../avatarImg/1-5_3-12_.png".
        data.avatarTabsList.Sort((a, b) => { return a.avatarTabsSn - b.avatarTabsSn; });
        foreach (var item in data.avatarTabsList)
        {
            str.Append($"{item.avatarTabsSn}-{item.avatarPartSn}_");
        }
        return $"{dir}/{str}.png";
    }

    class Data
    {
        public Image image;
        public SaveAvatarData data;
        public string path;
        /// <summary>
        /// exists is sampled when the request is queued, not when it is processed.
        /// </summary>
        public bool exists;
        public Data(Image image, SaveAvatarData data)
        {
            this.image = image;
            this.data = data;
            this.path = GetImgPath(data);
            this.exists = File.Exists(this.path);
        }
    }

    List<Data> list = new List<Data>();

    public void GetSprite(Image image, SaveAvatarData data)
    {
        list.Add(new Data(image, data));
        DoSet();
    }

    public void Init(DressData defaultDressData)
    {
        ConfirmPath();
        var hashSet = new HashSet<string>();
        if (defaultDressData.manMatchingList != null)
        {
            foreach (var item in defaultDressData.manMatchingList)
            {
                hashSet.Add(GetImgPath(item));
            }
        }
        if (defaultDressData.womanMatchingList != null)
        {
            foreach (var item in defaultDressData.womanMatchingList)
            {
                hashSet.Add(GetImgPath(item));
            }
        }
        var files = new DirectoryInfo(dir).GetFiles();
        if (files != null)
        {
            for (int i = files.Length - 1; i >= 0; i--)
            {
                // Any file whose normalized full path is not one of the default outfits' paths is
                // deleted, so only default portraits survive a call to Init.
                if (!hashSet.Contains(files[i].FullName.Replace("\\", "/")))
                {
                    File.Delete(files[i].FullName);
                }
            }
        }
    }

    /// <summary>
    /// The request being processed; null means DoSet may start the next one.
    /// </summary>
    Data cur;
    /// <summary>
    /// Starts the oldest queued request only when none is in progress, so captures never overlap on
    /// the shared image and path fields.
    /// </summary>
    void DoSet()
    {
        if (cur == null && list.Count > 0)
        {
            cur = list[0];
            list.RemoveAt(0);
            SetSprite(cur.image, cur);
        }
    }

    void ConfirmPath()
    {
        if (!Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }
    }

    const float wait = 0.3f;
    void SetSprite(Image image, Data data)
    {
        // A request with no parts is dropped and the queue moves on.
        if (data == null || data.data.avatarTabsList.Count < 1)
        {
            cur = null;
            DoSet();
            return;
        }
        ConfirmPath();
        if (data.exists)
        {
            var bytes = FileUtil.GetDataFromFile(data.path);
            if (bytes != null)
            {
                var tex = new Texture2D(width, height);
                tex.name = "texture_SetSprite";
                tex.LoadImage(bytes);
                // The cached PNG is shown synchronously, so the queue advances at once without any
                // model load.
                image.sprite = Sprite.Create(tex, new Rect(0, 0, width, height), Vector2.one * 0.5f);
            }
            cur = null;
            DoSet();
        }
        else
        {
            // On a cache miss the capture waits for the model's onModelLoaded callback, which
            // leads to CaptureScreenshot using these two values.
            this.image = image;
            this.path = data.path;
            DlgAvatar._ins.SaveDressCloth(data.data.avatarTabsList);
        }
    }

    public void CaptureScreenshot()
    {
        if (image == null)
        {
            Debugger.LogError("AvatarCaptureScreenshot image == null");
            return;
        }

        // Renders the capture camera once into a temporary target and reads it back; the camera
        // target and the active texture are reset before the render texture is destroyed.
        var renderTexture = new RenderTexture(width, height, 24);
        captureCamera.targetTexture = renderTexture;
        captureCamera.Render();
        RenderTexture.active = renderTexture;
        var texture = new Texture2D(width, height, TextureFormat.RGB24, false);
        texture.name = "texture_screenshot";
        texture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        texture.Apply();
        captureCamera.targetTexture = null;
        RenderTexture.active = null;
        Destroy(renderTexture);
        image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        // Overwrites any existing file at path, so later requests for this outfit load it from the
        // cache.
        File.WriteAllBytes(path, texture.EncodeToPNG());
    }
    public static void ClearChild(Transform parentTransform)
    {
        foreach (Transform item in parentTransform)
        {
            // Destroy is deferred to the end of the frame, so the children stay in the hierarchy
            // until then.
            Destroy(item.gameObject);
        }
    }

    void OnModelLoaded(int id)
    {
        CaptureScreenshot();
        ClearChild(manShow.transform);
        ClearChild(womanShow.transform);
        // The wait runs on UIManager's coroutine runner rather than on this component.
        UIManager.instance.StartCoroutine(LoadNext());
    }

    IEnumerator LoadNext()
    {
        // A freshly captured outfit gets a 0.3 s pause before the next request starts.
        if (!cur.exists)
        {
            yield return new WaitForSeconds(wait);
        }
        cur = null;
        DoSet();
    }

    private void OnEnable()
    {
        // Enabling or disabling drops pending requests and rewires the model callbacks, so a
        // request queued before a disable never completes.
        list.Clear();
        cur = null;
        manShow.onModelLoaded = OnModelLoaded;
        womanShow.onModelLoaded = OnModelLoaded;
    }

    private void OnDisable()
    {
        list.Clear();
        cur = null;
        manShow.onModelLoaded = null;
        womanShow.onModelLoaded = null;
    }

    public const string takePhotoDir = "TakePhoto";

    public IEnumerator TakePhoto(string fileName, float delay, Action action)
    {
        // Photo size comes from ParamUtils, independently of the width and height fields.
        int width = IxsaRa.ParamUtils.GetInt(9, 426);
        int height = IxsaRa.ParamUtils.GetInt(10, 768);
        yield return new WaitForSeconds(delay);
        captureCamera.enabled = true;
        Texture2D captureTexure = new Texture2D(width, height, TextureFormat.RGB24, false);
        // Capture fills the left half with color and the right half with the mask, so the saved
        // PNG holds both side by side.
        CaptureCharacter.Capture(captureCamera, ref captureTexure);
        captureTexure.name = "texture_screenshot";
        // Saved into the cache folder, so the next Init deletes it unless its name matches a
        // default outfit path.
        fileName = dir + "/" + fileName + ".png";
        File.WriteAllBytes(fileName, captureTexure.EncodeToPNG());
        captureCamera.enabled = false;
        AliyunFileUploader.UploadFile(fileName, takePhotoDir, (progress) =>
        {
            Debugger.Log("Upload progress: " + progress);
        }, (result) =>
        {
            Debugger.Log("Upload result: " + result);
        }, true);
        // action runs right after UploadFile is called; the two callbacks only log progress and
        // result.
        action?.Invoke();
    }
}
