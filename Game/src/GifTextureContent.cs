/*
 * Shows a GIF from a URL on this object's UI image. It either reuses frames already held by a
 * ProGifPlayerTexture2D on the same object whose loadPath matches the URL, or asks PGif.iPlayGif
 * to fetch and play it. LoadGif sets the shared state (Url, isLoadinFinish and retryTime), Clear
 * resets it, and Reload reruns the automatic load. URLs ending in ".svga" are ignored by both load
 * methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class GifTextureContent : MonoBehaviour
{
    public string Url;
    public bool AutoPlay;
    public bool isThumbnail = false;
    public bool isShowFirst = false;
    public float slowSpeed = 1;
    public bool renderOffView = true;
    /// <summary>
    /// Counts consecutive forced loads. Any non-forced call resets it to 0, and the third forced
    /// call in a row (retryTime 3 &gt; 2) returns without loading.
    /// </summary>
    private int retryTime = 0;
    
    private void OnDestroy()
    {
        Clear();
    }

    public void Reload()
    {
        isLoadinFinish = false;
        AutoLoad();
    }

    void AutoLoad()
    {
        Image image = gameObject.GetComponent<Image>();
        // With no Url the image is made opaque white, so it does not stay transparent from an
        // earlier load.
        if (image && string.IsNullOrEmpty(Url))
        {
            image.color = Color.white;
        }
        if (!string.IsNullOrEmpty(Url))
        {
            LoadGif(Url);
        }   
    }

    void Awake()
    {
        if (AutoPlay)
        {
            AutoLoad();
        }
    }

    public void Clear()
    {
        isLoadinFinish = false;
        Url = "";
        retryTime = 0;
    }

    // Use this for initialization
    void Start()
    {
    }

    System.Action LoadCallbackBak = null;
    /// <summary>
    /// Completion action for the current load, invoked once and then cleared. Forced calls keep the
    /// stored action, so a retry still notifies the original caller.
    /// </summary>
    [HideInInspector] public System.Action LoadCallback = null;
    bool isLoadinFinish = false;

    public void LoadGif(string url, System.Action<Texture2D> onTextureLoaded = null, bool isLoadSkip = true, System.Action callback = null, bool isForce = false)
    {
        if (url.EndsWith(".svga"))
        {
            return;
        }

        // A finished, non-forced reload of the same Url on a non-AutoPlay object only runs the
        // callback.
        if (isLoadinFinish && !isForce && !AutoPlay && Url == url)
        {
            callback?.Invoke();
            return;
        }
        isLoadinFinish = false;
        if (isForce)
        {
            retryTime += 1;
        }
        else
        {
            retryTime = 0;
            LoadCallback = callback;
        }
        if (retryTime>2)
        {
            return;
        }
        Image image = gameObject.GetComponent<Image>();
        if (image)
        {
            // Transparent while loading, so the previous picture does not show until new frames
            // arrive.
            image.color = new Color(0, 0, 0, 0);
        }
        Url = url;
        ProGifPlayerTexture2D m_gifProGifPlayerListener = GetComponent<ProGifPlayerTexture2D>();
        // Reuse needs a matching loadPath plus both a sprite and frames; otherwise the GIF is
        // fetched again.
        if (m_gifProGifPlayerListener != null &&
            !string.IsNullOrEmpty(m_gifProGifPlayerListener.loadPath) &&
            m_gifProGifPlayerListener.loadPath.Equals(url) &&
            m_gifProGifPlayerListener._sprite != null &&
            m_gifProGifPlayerListener.gifTextures != null)
        {
            onTextureLoaded?.Invoke(m_gifProGifPlayerListener._gifTexture);
            GetComponent<UIImage>().sprite = m_gifProGifPlayerListener._sprite;
            GetComponent<UIImage>().color = Color.white;
            LoadCallback?.Invoke();
            LoadCallback = null;
        }
        else
        {
            // The text after the last '/' is passed as the third argument, so "a/b/c.gif" gives
            // "c.gif". With no '/', idx is -1 and the whole url is passed.
            int idx= url.LastIndexOf('/');
            PGif.iPlayGif(url, gameObject, url.Substring(idx+1), (texture2D) =>
            {
                // The finish flag is set only here, so the short-circuit above applies after an
                // asynchronous load, not after the reuse path.
                isLoadinFinish = true;
                onTextureLoaded?.Invoke(texture2D);
                if (onTextureLoaded != null && isLoadSkip)
                {
                    LoadCallback?.Invoke();
                    LoadCallback = null;
                }
                else
                {
                    if (texture2D == null)
                    {
                        LoadCallback?.Invoke();
                        LoadCallback = null;
                        return;
                    }

                    LoadCallback?.Invoke();
                    LoadCallback = null;
                }
            });
        }
    }

    /// <summary>
    /// Loads like LoadGif but without the finish flag, retry count, transparency or completion
    /// callback; only onTextureLoaded is reported.
    /// </summary>
    public void LoadGifForAvatar(string url, System.Action<Texture2D> onTextureLoaded = null)
    {
        if (url.EndsWith(".svga"))
        {
            return;
        }

        Url = url;
        ProGifPlayerTexture2D m_gifProGifPlayerListener = GetComponent<ProGifPlayerTexture2D>();
        if (m_gifProGifPlayerListener != null &&
            !string.IsNullOrEmpty(m_gifProGifPlayerListener.loadPath) &&
            m_gifProGifPlayerListener.loadPath.Equals(url) &&
            m_gifProGifPlayerListener._sprite != null &&
            m_gifProGifPlayerListener.gifTextures != null)
        {
            onTextureLoaded?.Invoke(m_gifProGifPlayerListener._gifTexture);
            GetComponent<UIImage>().sprite = m_gifProGifPlayerListener._sprite;
        }
        else
        {
            int idx= url.LastIndexOf('/');
            PGif.iPlayGif(url, gameObject, url.Substring(idx+1), (texture2D) =>
            {
                onTextureLoaded?.Invoke(texture2D);
                return;
            });
        }
    }
}
