using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameCode.Scripts.Manager;
using Svga;

public class SvgaComponent : MonoBehaviour {
    private SvgaPlayer Player;
    public string url = "";
    public bool isAutoPlay = false;
    public bool isNewLoadMode = true;
    public bool isScale;
    private Action complete = null;
    public int Times = 0;
    public float Scale = 1;
    private bool isLoad = false;
    private int loadTime = 0;
    public float Width = 0;
    public bool ScaleBySize = false;
    public Material overrideMat;

    private List<Selrevio.AttrResponse> AttrList = new List<Selrevio.AttrResponse>();

    public int atlasMaxSize = 1024;

    private void Awake()
    {
        isLoad = false;
        Player = gameObject.GetComponent<SvgaPlayer>();
        if (Player == null)
        {
            Player = gameObject.AddComponent<SvgaPlayer>();
            Player.m = new Material(HttpLoad.inst.GetSvgaMaterial());
            Player.Scale = Scale;
        }

        if (!isAutoPlay)
        {
            url = "";
        }
    }

    private void Start()
    {
        if (isAutoPlay)
        {
            if (Player != null && Player.m != null)
            {
                if (!string.IsNullOrEmpty(url))
                {
                    PlaySvga(url);
                }
            }
        }
    }

    IEnumerator ReadAttr()
    {
        if (AttrList == null || AttrList.Count == 0) yield break;
        for (var i = 0; i < AttrList.Count; i++)
        {
            var attrData = AttrList[i];
            if (!string.IsNullOrEmpty(attrData.data.pic))
            {
                string imageurl = HttpMgr.ReplacePathNoMark(attrData.data.pic);
                string imagepath = imageurl + string.Format("?random=20240605&x-oss-process=image/resize,m_fill,h_{0},w_{1}/circle,r_100/format,png",attrData.data.height,attrData.data.width);
                WWW www_avatarLeft = new WWW(imagepath);
                yield return www_avatarLeft;
                while (!www_avatarLeft.isDone)
                {
                    yield return Yielders.EndOfFrame;
                }

                var iamgeBuff = www_avatarLeft.bytes;
                Player.SetImage(iamgeBuff, AttrList[i].skey);
            }

            if (!string.IsNullOrEmpty(attrData.data.title))
            {
                SetText(attrData.skey, attrData.data.title, attrData.data.color, attrData.data.size);
            }
        }
    }

    IEnumerator ReadData(string path, int startFrame = -1, int endFrame = -1)
    {
        byte[] _gifBytes = null;
        FilePathName filePathName = FilePathName.Instance;
        string localPath = filePathName.GetDownloadedSVGASaveFullPath("",path);
        string fileName = filePathName.GetFileName(path);


        yield return StartCoroutine(ReadAttr());
        if (filePathName.FileDic.ContainsKey(fileName))
        {
            _gifBytes = filePathName.ReadFileToBytes(localPath);
        }

        if (_gifBytes != null)
        {
            SetBytes(_gifBytes, startFrame, endFrame);
        }
        else
        {
            using (UnityEngine.Networking.UnityWebRequest web = UnityEngine.Networking.UnityWebRequest.Get(path))
            {
                yield return web.SendWebRequest();
                if (web.result != UnityEngine.Networking.UnityWebRequest.Result.Success)
                {
                    yield break;
                }
                _gifBytes = web.downloadHandler.data;
                SetBytes(_gifBytes, startFrame, endFrame);
                var isSuccess = filePathName.FileStreamTo(localPath, _gifBytes);
                if (isSuccess)
                {
                    filePathName.FileDic.TryAdd(fileName, 2);
                }
            }
        }
    }

    void SetBytes(byte[] bytes, int startFrame = -1, int endFrame = -1)
    {
        using (Stream BG = new MemoryStream(bytes))
        {
            if (Player != null)
            {
                Player.LoadSvgaFileData(BG, atlasMaxSize);
                OnLoadOk(startFrame, endFrame);
            }
        }
    }

    protected virtual void OnLoadOk(int startFrame = -1, int endFrame = -1)
    {
        isLoad = true;
        if (startFrame == -1 && endFrame == -1)
        {
            Player.Play(Times, complete);
        }
        else
        {
            Player.PlayRange(Times, complete, startFrame, endFrame);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
#if DEBUG_LOCAL
                    PlaySvga("https://img.media-cdn.example/uploads/repayment/20220207/20220207_1644226280_75855.svga");
#else
            PlaySvga("https://img.media-cdn.example/uploads/repayment/20220207/20220207_1644226280_75855.svga");
#endif
        }
    }

    /// <param name="_url">link</param>
    /// <param name="times">times：播放次数，默认无限循环，除非播放完毕自己停掉</param>
    public void PlaySvga(string _url, List<Selrevio.AttrResponse> list = null, int times = 0,
        Action finishCallback = null)
    {
        PlaySvgaRange(_url, list, times, finishCallback);
    }

    public void PlaySvgaRange(string _url, List<Selrevio.AttrResponse> list = null, int times = 0,
        Action finishCallback = null, int startFrame = -1, int endFrame = -1)
    {
        if (string.IsNullOrEmpty(_url))
        {
            return;
        }

        if (!_url.EndsWith("svga"))
        {
            var list1 = _url.Split("?");
            _url = list1[0];
        }

        _url = HttpMgr.ReplacePath(_url);
        if (url == _url && isLoad)
        {
            if (!Player._isPlaying)
            {
                complete = finishCallback;
                Times = times;
                OnLoadOk(startFrame, endFrame);
            }
        }
        else
        {
            AttrList = list;
            loadTime++;
            url = _url;
            isLoad = false;
            complete = finishCallback;
            Times = times;
            if (gameObject.activeInHierarchy)
            {
                if (isNewLoadMode)
                {
                    Debugger.Log("Svga 新加载方式");
                    Player.LoadSvgaFileDataNew(url, AttrList, atlasMaxSize, () =>
                    {
                        OnLoadOk(startFrame, endFrame);
                    });
                }
                else
                {
                    Debugger.Log("Svga 老加载方式");
                    StartCoroutine(ReadData(url, startFrame, endFrame));
                }
            }
        }
    }


    public void PlayLocalSvga(string url, int times = 0, Action finishCallback = null)
    {
        if (string.IsNullOrEmpty(url))
        {
            return;
        }

        complete = finishCallback;
        Times = times;
        StartCoroutine(ReadData(url));
    }

    public bool IsPlaying()
    {
        if (Player == null)
        {
            return false;
        }

        return Player._isPlaying;
    }

    public void SetText(string key, string text, string s_color, int size)
    {
        if (ColorUtility.TryParseHtmlString(s_color, out var color))
        {
            Player.SetText(
                new Assets.SvgaPlayer.TextConfig()
                {
                    Font = HttpLoad.inst.GetCustomSvgaFont(),
                    Text = text,
                    TextColor = color,
                    BackgroundColor = new Color(0, 0, 0, 0)
                }, key);
        }
    }

    public void Pause()
    {
        if (Player != null)
        {
            Player.Pause();
        }
    }

    void OnEnable()
    {
        if (Player != null && Player._isPlaying)
        {
        }
        else
        {
            if (isLoad)
            {
                Player.Play(Times, complete);
            }
        }
    }

    void OnDisable()
    {
        Pause();
    }

    private void OnDestroy()
    {
        AttrList?.Clear();
        if (loadTime >= 10)
        {
            loadTime = 0;
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }
    }

    public void Enable()
    {
        isAutoPlay = true;
        OnEnable();
    }

    public void Disable()
    {
        OnDisable();
    }
}
