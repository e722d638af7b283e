/*
 * Loads a Spine skeleton from three URLs (atlas text, PNG texture, skeleton JSON), caches each
 * file under persistentDataPath/SpineCache/<folder>/, and shows the skeleton as a looping child
 * object of this GameObject. SetSpineUrl checks and stores the URLs, resets the state to 0 and
 * calls CheckAndPlaySpine, which starts DownloadFile on Boot.instance. DownloadFile loads the
 * atlas, then the texture, then the JSON, reading the cache first and requesting only files that
 * are missing; any failed request sets the state to -1 and stops. On success it sets the state to
 * 2 and calls CheckAndPlaySpine again, which builds the runtime assets and object if they are
 * missing and plays the first animation.
 */
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class ILDownloadSpine : MonoBehaviour
{
    public Shader shader;

    /// <summary>
    /// Scale and sorting order are applied only when the skeleton object is created, so changing
    /// them later leaves an existing object as it was.
    /// </summary>
    [SerializeField]
    private Vector3 _localScale = new Vector3(0.33f,0.33f,1);//Spine大小
    [SerializeField]
    private int _sortingOrder = 5;//Spine层级



    private TextAsset _skeletonJson;
    private TextAsset _atlasText;
    private Texture2D[] _textures;
    private SpineAtlasAsset _runtimeAtlasAsset;
    private SkeletonDataAsset _runtimeSkeletonDataAsset;
    [HideInInspector]
    public SkeletonAnimation RuntimeSkeletonAnimation;
    private string _atlasUrl;
    private string _jsonUrl;
    private string _pngUrl;
    private string _folderName;
    /// <summary>
    /// Base name shared by the cache files, the runtime assets and the spawned object; SetSpineUrl
    /// replaces this default.
    /// </summary>
    private string _spineName = "defaultKey";
    private Spine.Skin _defaultSkin;
    private global::Spine.Animation _defaultAnimation;
    private Vector2 _originalPosition;
    private Action _onComplete;
    private int _progressState;
    /// <summary>
    /// The coroutine runs on Boot.instance, not on this component, so destroying this object does
    /// not stop it; OnDestroy has to stop it explicitly.
    /// </summary>
    private Coroutine _downloadCoroutine;
    List<string> SpecialList;
    public ILDownloadSpine()
    {
        // URLs containing any of these substrings are ignored by the one-argument SetSpineUrl.
        List<string> strList = new List<string>();
        strList.Add("goodmanframe");
        strList.Add("wolfframe");
        strList.Add("spine-xingguangrumeng");
        strList.Add("spine-zhihechuanqing");
        strList.Add("spine-tulongwangzhe");
        this.SpecialList = strList;
    }

    public void OnDestroy()
    {
        if (this._downloadCoroutine != null)
        {
            Boot.instance.StopCoroutine(this._downloadCoroutine);
            _downloadCoroutine = null;

        }


    }

    public void CheckAndPlaySpine()
    {
        // State 1 (downloading) falls to default and does nothing, so repeated calls during a
        // download start no second one; -1 and 0 start the download again, and 2 shows the
        // animation.
        switch (_progressState)
        {
            case -1:
            case 0:
                //如果当前正在下载任务，需要把之前的任务停止
                if (this._downloadCoroutine != null)
                {
                    Boot.instance.StopCoroutine(this._downloadCoroutine);
                }
                this._downloadCoroutine = Boot.instance.StartCoroutine(DownloadFile());
                break;
            case 2:
                PlayAnim();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// -1,失败，0，还未开始，1，下载中，2，下载成功
    /// </summary>
    /// <returns></returns>
    public int GetSpineState()
    {
        return _progressState;
    }

    public bool JudgeIsSke(string url)
    {
        bool check = false;
        // Plain substring test against every entry, so any URL containing "wolfframe" returns
        // true; a null url throws.
        for (int index = 0; index < SpecialList.Count; index++)
        {
            if (url.Contains(SpecialList[index]))
            {
                check = true;
                break;
            }
        }
        return check;
    }
    /// <summary>
    /// 获得Spine资源
    /// </summary>
    /// <param name="url"></param>
    public void SetSpineUrl(string url)
    {
        if (JudgeIsSke(url)) 
        {
            return; 
        }
        var atlasUrl = url + ".atlas";
        var pngUrl = url + ".png";
        var jsonUrl = url + ".json";
        SetSpineUrl(atlasUrl, jsonUrl, pngUrl, null);
    }

    /// <summary>
    /// 获得Spine资源
    /// </summary>
    /// <param name="atlasUrl"></param>
    /// <param name="jsonUrl"></param>
    /// <param name="pngUrl"></param>
    /// <param name="action">下载结束回调，会在下载失败也会回调的。具体需要看情况自己判断是否成功再后续处理</param>
    public void SetSpineUrl(string atlasUrl, string jsonUrl, string pngUrl, Action action)
    {
        //判断链接是否为空，否则不处理
        if (string.IsNullOrWhiteSpace(atlasUrl) || string.IsNullOrWhiteSpace(jsonUrl) || string.IsNullOrWhiteSpace(pngUrl))
        {
            Debugger.LogError("SetSpineUrl 222 " + atlasUrl +" "+ jsonUrl + " " + pngUrl);
            return;
        }

        var atlasFolderName = GetFolderNameFromUrl(atlasUrl);
        var jsonFolderName = GetFolderNameFromUrl(jsonUrl);
        var pngFolderName = GetFolderNameFromUrl(pngUrl);
        if (string.IsNullOrWhiteSpace(atlasFolderName) || string.IsNullOrWhiteSpace(jsonFolderName) || string.IsNullOrWhiteSpace(pngFolderName))
        {
            Debugger.LogError("SetSpineUrl 222 " + atlasFolderName + " " + jsonFolderName + " " + pngFolderName);
            return;
        }

        // Rejected only when both pairs differ: folders a,a,b or a,b,b pass, while a,b,c fails.
        if (atlasFolderName != jsonFolderName && jsonFolderName != pngFolderName)
        {
            Debugger.LogError("SetSpineUrl 333");
            return;
        }

        // Resetting to 0 makes CheckAndPlaySpine run DownloadFile even after an earlier success or
        // failure, and it also stops a download that is still tracked; a repeat run reads the
        // cached files.
        this._progressState = 0;
        // A new spine drops what was built from the old one; the same URLs keep it.
        if (atlasUrl != _atlasUrl || jsonUrl != _jsonUrl || pngUrl != _pngUrl)
        {
            if (RuntimeSkeletonAnimation != null)
            {
                Destroy(RuntimeSkeletonAnimation.gameObject);
                RuntimeSkeletonAnimation = null;
            }
            _runtimeAtlasAsset = null;
            _runtimeSkeletonDataAsset = null;
        }

        // The cache directory and the spawned object's name both use the atlas folder.
        this._folderName = atlasFolderName;
        this._atlasUrl = atlasUrl;
        this._jsonUrl = jsonUrl;
        this._pngUrl = pngUrl;
        // Removing ".json" leaves the base name used for all three cache files, so the atlas and
        // PNG are cached under the JSON's name even if their own URLs name them differently.
        this._spineName = StringUtil.ExtractFieldFromUrl(jsonUrl).Replace(".json", "");
        this._onComplete = action;

        CheckAndPlaySpine();
    }
    /// <summary>
    /// 下载Spine资源
    /// </summary>
    /// <returns></returns>
    IEnumerator DownloadFile()
    {
        _progressState = 1;

        // 获取本地缓存路径
        var cachePath = Application.persistentDataPath + "/SpineCache/" + _folderName + "/";

        // 如果文件夹不存在，则创建文件夹
        if (!System.IO.Directory.Exists(cachePath))
        {
            System.IO.Directory.CreateDirectory(cachePath);
        }

        // The cache path uses _folderName and _spineName, so files with the same name from different
        // folders keep separate cache entries.
        var atlasPath = cachePath + _spineName + ".atlas";
        // 下载文件
        if (System.IO.File.Exists(atlasPath))
        {
            _atlasText = new TextAsset(System.IO.File.ReadAllText(atlasPath));
            _atlasText.name = _spineName;
        }
        else
        {
            UnityWebRequest request = UnityWebRequest.Get(_atlasUrl);
            // The timeout is 3 seconds. On failure the state becomes -1 and the later files are
            // skipped, but files already cached in this run remain for the next attempt.
            request.timeout = 3;
            yield return request.SendWebRequest();

            if (request.result == UnityWebRequest.Result.Success)
            {
                Debugger.Log("Download Atlas Success");
                var textData = request.downloadHandler.text;
                _atlasText = new TextAsset(textData);
                _atlasText.name = _spineName;
                // 保存到本地缓存路径
                System.IO.File.WriteAllText(atlasPath, textData);
            }
            else
            {
                _progressState = -1;
                Debugger.LogError("Error downloading atlasText asset: " + request.error);
                yield break;
            }
        }
        var texturePath = cachePath + _spineName + ".png";
        // 下载文件
        if (System.IO.File.Exists(texturePath))
        {
            // 从本地缓存路径加载贴图
            byte[] textureBytes = System.IO.File.ReadAllBytes(texturePath);
            // 2x2 is only a starting size; LoadImage replaces the size and pixels with those of
            // the decoded image.
            Texture2D texture = new Texture2D(2, 2);
            texture.LoadImage(textureBytes);
            texture.name = _spineName;
            _textures = new Texture2D[1] { texture };
        }
        else
        {
            UnityWebRequest request = UnityWebRequestTexture.GetTexture(_pngUrl);
            request.timeout = 3;
            yield return request.SendWebRequest();

            if (request.result == UnityWebRequest.Result.Success)
            {
                _textures = new Texture2D[1];
                _textures[0] = DownloadHandlerTexture.GetContent(request);
                _textures[0].name = _spineName;

                // 保存到本地缓存路径
                byte[] textureBytes = _textures[0].EncodeToPNG();
                System.IO.File.WriteAllBytes(texturePath, textureBytes);
            }
            else
            {
                _progressState = -1;
                Debugger.LogError("Error downloading image asset: " + request.error);
                yield break;
            }
        }

        var jsonPath = cachePath + _spineName + ".json";
        // 下载文件
        if (System.IO.File.Exists(jsonPath))
        {
            _skeletonJson = new TextAsset(System.IO.File.ReadAllText(jsonPath));
            _skeletonJson.name = _spineName;
        }
        else
        {

            UnityWebRequest request = UnityWebRequest.Get(_jsonUrl);
            request.timeout = 3;
            yield return request.SendWebRequest();
            if (request.result == UnityWebRequest.Result.Success)
            {
                var jsonData = request.downloadHandler.text;

                // 保存到本地缓存路径
                System.IO.File.WriteAllText(jsonPath, jsonData);

                _skeletonJson = new TextAsset(jsonData);
                _skeletonJson.name = _spineName;
            }
            else
            {
                _progressState = -1;
                Debugger.LogError("Error downloading json asset: " + request.error);
                yield break;
            }
        }

        // State 2 must be set before CheckAndPlaySpine so that it takes the PlayAnim branch.
        // _onComplete runs only here, after all three files have loaded.
        _progressState = 2;
        _onComplete?.Invoke();

        CheckAndPlaySpine();
    }

    /// <summary>
    /// 创建spine动画
    /// </summary>
    private void CreateRuntimeAssetsAndGameObject()
    {
        // Each asset is built once per spine URL, and later calls reuse the existing ones.
        if (_runtimeAtlasAsset == null)
        {
            _runtimeAtlasAsset = SpineAtlasAsset.CreateRuntimeInstance(_atlasText, _textures, new Material(shader), true);
        }
        if (_runtimeSkeletonDataAsset == null)
        {
            _runtimeSkeletonDataAsset = SkeletonDataAsset.CreateRuntimeInstance(_skeletonJson, _runtimeAtlasAsset, true);
        }

        if (RuntimeSkeletonAnimation == null)
        {
            RuntimeSkeletonAnimation = SkeletonAnimation.NewSkeletonAnimationGameObject(_runtimeSkeletonDataAsset);
            RuntimeSkeletonAnimation.transform.localScale = _localScale;

            GameObject spineObj = RuntimeSkeletonAnimation.gameObject;
            spineObj.name = "Spine-" + _folderName + "-" + _spineName;
            // Assigning transform.parent keeps the world transform, so the scale set above stays
            // the world scale and the local scale is recomputed against the parent. The position
            // is then matched to this object.
            spineObj.transform.parent = gameObject.transform;
            spineObj.layer = LayerMask.NameToLayer("UI");
            RuntimeSkeletonAnimation.GetComponent<Renderer>().sortingOrder = _sortingOrder;
            RuntimeSkeletonAnimation.transform.position = transform.position;

            // The skin and setup pose are applied after Initialize because they act on the
            // Skeleton it builds.
            RuntimeSkeletonAnimation.Initialize(false);
            if (_defaultSkin != null)
            {
                RuntimeSkeletonAnimation.Skeleton.SetSkin(_defaultSkin.Name);
            }
            RuntimeSkeletonAnimation.Skeleton.SetSlotsToSetupPose();
        }
    }

    /// <summary>
    /// Plays the first animation in the skeleton data on track 0, looping; with no animations the
    /// object is shown but not animated.
    /// </summary>
    private void PlayAnim()
    {
        CreateRuntimeAssetsAndGameObject();

        if (RuntimeSkeletonAnimation != null) //播放动画
        {
            var skeletonData = _runtimeSkeletonDataAsset.GetSkeletonData(false);
            if (skeletonData != null && skeletonData.Animations != null && skeletonData.Animations.Count > 0)
            {
                //default, normal
                _defaultAnimation = skeletonData.Animations.Items[0];
                RuntimeSkeletonAnimation.AnimationState.SetAnimation(0, _defaultAnimation.Name, true);
            }
        }
    }

    public static string GetFolderNameFromUrl(string url)
    {
        // Only the URL path is used, so the host and query string are ignored; a relative or
        // malformed URL makes new Uri throw.
        string path = new System.Uri(url).AbsolutePath;
        int lastSlashIndex = path.LastIndexOf('/');
        // Example: "/res/spine/hero.json" has its last slash at 10 and the one before at 4, giving
        // "spine"; "/hero.json" has a single slash at 0 and gives the empty string. The > 0 check
        // avoids searching from -1.
        int secondLastSlashIndex = lastSlashIndex > 0 ? path.LastIndexOf('/', lastSlashIndex - 1) : -1;

        if (secondLastSlashIndex != -1 && lastSlashIndex != -1)
        {
            return path.Substring(secondLastSlashIndex + 1, lastSlashIndex - secondLastSlashIndex - 1);
        }
        return string.Empty;
    }
}
