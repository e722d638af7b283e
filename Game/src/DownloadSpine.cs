/*
 * Downloads a Spine atlas, texture and skeleton JSON from the URLs given by SetSpineUrl, builds
 * runtime Spine assets from them and spawns a looping SkeletonAnimation object that follows this
 * transform. Spawned objects are cached in a static dictionary keyed by the name taken from the
 * URL, so an instance using the same name reuses the object instead of downloading again.
 * SetSpineUrl has to run before Start, which chooses between reuse and download. The enable and
 * disable callbacks show and hide the cached object.
 */
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class DownloadSpine : MonoBehaviour
{
    public Shader shader;

    private TextAsset _skeletonJson;
    private TextAsset _atlasText;
    private Texture2D[] _textures;

    private SpineAtlasAsset _runtimeAtlasAsset;
    private SkeletonDataAsset _runtimeSkeletonDataAsset;

    private string _atlasUrl;
    private string _jsonUrl;
    private string _pngUrl;

    private Spine.Skin _defaultSkin;
    private Spine.Animation _defaultAnimation;

    private string _spineName = "defaultKey";
    /// <summary>
    /// Shared by every instance, with one SkeletonAnimation per spine name. Clearing it drops the
    /// references without destroying the objects.
    /// </summary>
    private static readonly Dictionary<string, SkeletonAnimation> SkeletonAniDic = new Dictionary<string, SkeletonAnimation>();

    private Vector2 _originalPosition;

    private void Start()
    {
        if (SkeletonAniDic.TryGetValue(_spineName, out var skeletonAnimation))
        {
            skeletonAnimation.gameObject.SetActive(true);
            var position = transform.position;
            skeletonAnimation.transform.position = position;
            _originalPosition = position;
        }
        else
        {
            StartCoroutine(DownloadFile());
        }
    }

    public static void ClearSkeletonAniDic()
    {
        SkeletonAniDic.Clear();
    }
    
    private void Update()
    {
        // Only x and y are compared, so a change in z alone is not passed on, though the copy
        // itself includes z.
        if(_originalPosition == (Vector2)transform.position) return;
        if (!SkeletonAniDic.TryGetValue(_spineName, out var skeletonAnimation)) return;
        var currentPosition = transform.position;
        skeletonAnimation.transform.position = currentPosition;
        _originalPosition = currentPosition;
    }

    public void SetSpineUrl(string url)
    {
        _atlasUrl = url + ".atlas";
        _jsonUrl = url + ".json";
        _pngUrl = url + ".png";
        // The key comes from the URL, so instances with different URLs but the same extracted name
        // share one object.
        _spineName = StringUtil.ExtractFieldFromUrl(url);
    }

    private void OnDisable()
    {
        if (SkeletonAniDic.TryGetValue(_spineName, out var skeletonAnimation))
        {
            skeletonAnimation.gameObject.SetActive(false);
        }
    }


    private void OnEnable()
    {
        if (!SkeletonAniDic.TryGetValue(_spineName, out var skeletonAnimation)) return;
        skeletonAnimation.gameObject.SetActive(true);
        skeletonAnimation.transform.position = transform.position;
    }

    // 这是定义的协程方法
    IEnumerator DownloadFile()
    {
        // 定义一个UnityWebRequest 
        //下载Atlas文件(UI图片集)
        UnityWebRequest request = UnityWebRequest.Get(_atlasUrl);
        // The three files are fetched one after another. A failure is logged and the next download
        // still runs, and PlayAnim is called in every case.
        yield return request.SendWebRequest();
        if (request.result == UnityWebRequest.Result.Success)
        {
            Debugger.Log("Download Atlas Success");
            _atlasText = new TextAsset(request.downloadHandler.text)
            {
                name = _spineName
            };
        }
        else
        {
            Debugger.Log("Error downloading atlasText asset: " + request.error);
        }

        //重新定义request
        //下载PNG文件(图片资源)
        request = UnityWebRequestTexture.GetTexture(_pngUrl);
        yield return request.SendWebRequest();
        if (request.result == UnityWebRequest.Result.Success)
        {
            // The atlas is built from this single page texture.
            _textures = new Texture2D[1];
            _textures[0] = DownloadHandlerTexture.GetContent(request);
            _textures[0].name = _spineName;
        }
        else
        {
            Debug.Log("Error downloading image asset: " + request.error);
        }

        //重新定义request
        //下载Json文件
        request = UnityWebRequest.Get(_jsonUrl);
        yield return request.SendWebRequest();
        if (request.result == UnityWebRequest.Result.Success)
            _skeletonJson = new TextAsset(request.downloadHandler.text)
            {
                name = _spineName
            };
        else
            Debug.Log("Error downloading json asset: " + request.error);

        PlayAnim();
    }

    private void CreateRuntimeAssetsAndGameObject()
    {
        var _material = new Material(shader);
        // The material uses the shader set in the inspector, and the skeleton data is read with a
        // scale of 0.01.
        _runtimeAtlasAsset = SpineAtlasAsset.CreateRuntimeInstance(_atlasText, _textures, _material, true);
        _runtimeSkeletonDataAsset = SkeletonDataAsset.CreateRuntimeInstance(_skeletonJson, _runtimeAtlasAsset, true, 0.01f);
    }

    void PlayAnim()
    {
        CreateRuntimeAssetsAndGameObject();
        var data = _runtimeSkeletonDataAsset.GetSkeletonData(false);
        if (data.Skins != null && data.Skins.Count > 0) //如果资源包含皮肤，那么获取新创建的特效对象默认存在的第一个皮肤状态
        {
            _defaultSkin = data.Skins.Items[0];
        }

        if (data.Animations != null && data.Animations.Count > 0) //如果资源包含动画，那么获取新创建的特效对象默认存在的第一个动画状态
        {
            _defaultAnimation = data.Animations.Items[0];
        }

        var skeletonAnimation = SkeletonAnimation.NewSkeletonAnimationGameObject(_runtimeSkeletonDataAsset, false);

        // Registered before setup, so this instance's Update and later instances find it by name.
        SkeletonAniDic[_spineName] = skeletonAnimation;
        skeletonAnimation.transform.localScale = new Vector3(0.33f, 0.33f, 1);
        var spineGameObject = skeletonAnimation.gameObject;
        spineGameObject.name = "Spine-" + _spineName;
        spineGameObject.layer = LayerMask.NameToLayer("UI");
        skeletonAnimation.GetComponent<Renderer>().sortingOrder = 5;
        skeletonAnimation.transform.position = transform.position;
        // Initialised after position and scale are set. The skin is applied next and the slots are
        // reset to the setup pose so the skin's attachments show.
        skeletonAnimation.Initialize(false, false);
        if (_defaultSkin != null)
            skeletonAnimation.Skeleton.SetSkin(_defaultSkin.Name);
        skeletonAnimation.Skeleton.SetSlotsToSetupPose();
        if (_defaultAnimation != null)
        {
            // Loops the data's first animation on track 0, if there is one.
            skeletonAnimation.AnimationState.SetAnimation(0, _defaultAnimation.Name, true);
        }
    }
}
