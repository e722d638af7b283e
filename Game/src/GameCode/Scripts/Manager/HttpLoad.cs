/*
 * Resolves image URLs and loads them into UI images, sprites and textures, through a scene-wide
 * instance published as inst once Awake runs. Placeholder keys in a URL are swapped for prefixes
 * from a lookup table. The work then goes either to a GifTextureContent component on the target
 * image or to TextureLoader, whose completion callback reads the downloaded file and stores it in
 * TextureCacheMgr. Each TextureLoader path checks the cache before queueing and again when the
 * file arrives, so a URL already cached is reused. Start must have run before LoadGifForAvatar so
 * the default head sprite exists, and the cache is destroyed when the application quits.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using System.Linq;

using Selrevio.Mgr;
using UnityEngine.Events;
using Object = UnityEngine.Object;

namespace GameCode.Scripts.Manager
{
    /// <summary>
    /// Unity component; calls made through inst before any instance has run Awake see null.
    /// </summary>
    public class HttpLoad : MonoBehaviour
    {
        /// <summary>
        /// Asset name of the placeholder head sprite that Start loads and LoadGifForAvatar shows
        /// while the real avatar loads.
        /// </summary>
        public static string Icon_DefaultHead = "DefaultHead_dynamic";//默认头像

        public static HttpLoad inst { get; private set; }

        /// <summary>
        /// Public so it can be set in the inspector; GetSvgaMaterial loads "SVGAMaterial" only
        /// while this is still null.
        /// </summary>
        public Material  Matial_SVGA = null;
        private Font      CustomSvgaFont;
        private Sprite    DefaultHeadSprite;
        /// <summary>
        /// Reads HttpMgr.UserAvatarUrls, not the UserAvatarUrls field of this class. Only the first
        /// key found in iconPath is applied, and every occurrence of that key is replaced. For
        /// example, "#u4#12/a.png" becomes the #u4# prefix followed by "12/a.png". With no match
        /// the input comes back unchanged. iconPath must not be null because Contains is called on
        /// it.
        /// </summary>
        public string ReplacePath(string iconPath)
        {
            var _localUrl = iconPath;
            foreach (var kv in HttpMgr.UserAvatarUrls)
            {
                if (iconPath.Contains(kv.Key))
                {
                    _localUrl = iconPath.Replace(kv.Key, kv.Value);
                    return _localUrl;
                }
            }

            return _localUrl;
        }

        void Awake()
        {
            inst = this;
        }
        void Start()
        {
            // Loaded once here, so an avatar requested through LoadGifForAvatar before Start gets
            // a null placeholder.
            DefaultHeadSprite = ResourceManager.instance.LoadAsset<Sprite>(Icon_DefaultHead, 1, nameof(HttpLoad), true);
        }

        public UnityEngine.Material GetSvgaMaterial()
        {
            if(Matial_SVGA == null)
            {
                Matial_SVGA = ResourceManager.instance.LoadMaterial("SVGAMaterial", "SVGAMaterial", false);
            }
            return Matial_SVGA;
        }
        
        /// <summary>
        /// Loaded on the first request and cached in the field for later calls.
        /// </summary>
        public Font GetCustomSvgaFont()
        {
            if (CustomSvgaFont == null)
            {
                CustomSvgaFont = ResourceManager.instance.LoadFont("9","9", false);
            }
            return CustomSvgaFont;
        }
        /// <summary>
        /// Adds a GifTextureContent to the image's object when it lacks one, so both branches hand
        /// the mapped URL to that component with the same arguments. A null or empty URL does
        /// nothing.
        /// </summary>
        public void LoadImage(string url, UIImage image)
        {
            if (string.IsNullOrEmpty(url))
                return;
            var gifeContent = image.gameObject.GetComponent<GifTextureContent>();
            if (gifeContent != null)
            {
                url = ReplacePath(url);
                gifeContent.LoadGif(url, null, true, null, false);
            }
            else
            {
                url = ReplacePath(url);
                gifeContent = image.gameObject.AddComponent<GifTextureContent>();
                gifeContent.LoadGif(url, null, true, null, false);
            }
        }

        /// <summary>
        /// An empty URL loads the "Total_Head" sprite asset instead. A mapped URL that does not
        /// start with http is treated as an asset name and loaded through ResourceManager. Only
        /// http URLs take LoadSprite's download and cache path. index is passed back untouched so
        /// callers can match each result to its request.
        /// </summary>
        [Obsolete("推荐使用新方法，HotUtils.LoadSprite(url,Action<Sprite> callback)")]
        public void DownSprite(string url, int index, Action<int, Sprite> callback)
        {
            url = string.IsNullOrEmpty(url) ? url : ReplacePath(url);
            if (string.IsNullOrEmpty(url))
            {
                Debugger.Log("url 为空");
                ResourceManager.instance.CreateLoader(AssetType.Sprite, "Total_Head", "Total_Head", (Object sp) =>
                {
                    callback.Invoke(index, sp as Sprite);
                });
                return;
            }
            else if (!url.StartsWith("http"))
            {
                ResourceManager.instance.CreateLoader(AssetType.Sprite, url, url, (Object sp) =>
                {
                    callback.Invoke(index, sp as Sprite);
                });
                return;
            }

            LoadSprite(url,index,callback);
        }

        /// <summary>
        /// A cached sprite is returned at once; otherwise a download task is queued and the
        /// callback fires when the file is read. An empty path or a fileType of 1 ends without
        /// calling the callback, so callers cannot count on it running.
        /// </summary>
        void LoadSprite(string url, int index, Action<int, Sprite> callback)
        {
            if(TextureCacheMgr.Inst.TryGetSprite(url,out var sprite))
            {
                callback?.Invoke(index, sprite); 
                return;
            }

            var filePathName = FilePathName.Instance;

            TextureLoader.Inst.AddNewLoadTask(url, false, (u, fileType, path) =>
            {
                if (string.IsNullOrEmpty(path)) return;

                var bytes = filePathName.ReadFileToBytes(path);

                if (fileType == 1) // gif 格式不对
                {
                    Debugger.LogWarning("图片格式不对，" + url);
                    return;
                }

                // Checked again because the cache may have gained this URL while the task was
                // pending, for example from another request for it; that entry is reused instead
                // of adding a second.
                if (TextureCacheMgr.Inst.TryGetSprite(url, out var sprite))
                {
                    callback?.Invoke(index, sprite);
                    return;
                }


                var _innerCacheData = TextureCacheMgr.Inst.AddToCache(url, bytes);
                // Null is passed to the callback when AddToCache returns no entry.
                callback?.Invoke(index, _innerCacheData?.GetSprite());
            });
        }

        /// <summary>
        /// Unlike the UIImage overload, no empty check runs before ReplacePath, so url must be
        /// non-null.
        /// </summary>
        public void LoadImage(string url, CustomUIImage image)
        {
            url = ReplacePath(url);
            LoadImageTexture(url, image);
        }

        /// <summary>
        /// Follows the same cache, download, recheck and store steps as LoadSprite, but pushes the
        /// texture straight into the image. On an empty path or fileType 1 the image keeps whatever
        /// it showed before.
        /// </summary>
        void LoadImageTexture(string url, CustomUIImage image)
        {
            if (TextureCacheMgr.Inst.TryGetTexture(url, out var tex))
            {
                image.SetTexture(tex);
                return;
            }

            var filePathName = FilePathName.Instance;
            TextureLoader.Inst.AddNewLoadTask(url, false, (u, fileType, path) =>
            {
                if (string.IsNullOrEmpty(path)) return;

                var bytes = filePathName.ReadFileToBytes(path);

                if (fileType == 1) // gif 格式不对
                {
                    Debugger.LogWarning("图片格式不对，" + url);
                    return;
                }

                if(TextureCacheMgr.Inst.TryGetTexture(url, out var tex1))
                {
                    image.SetTexture(tex1);
                    return;
                }
                var _innerCacheData = TextureCacheMgr.Inst.AddToCache(url, bytes);
                image.SetTexture(_innerCacheData?.texture);
            });
        }

        /// <summary>
        /// Logs at error level on every call, then follows the same cached-then-download flow as
        /// LoadImageTexture, delivering the texture through callback.
        /// </summary>
        [Obsolete("推荐使用新方法，HotUtils.LoadTexture2D(url,Action<Texture2D> callback)")]
        public void LoadTextureAsync(string url, int width = 10, int height = 10,
                                     Action<Texture2D> callback = null)
        {
            Debugger.LogError("LoadTextureAsync:" + url);

            if (TextureCacheMgr.Inst.TryGetTexture(url, out var tex))
            {
                callback?.Invoke(tex);
                return;
            }

            var filePathName = FilePathName.Instance;
            TextureLoader.Inst.AddNewLoadTask(url, false, (u, fileType, path) =>
            {
                if (string.IsNullOrEmpty(path)) return;

                var bytes = filePathName.ReadFileToBytes(path);

                if (fileType == 1) // gif 格式不对
                {
                    Debugger.LogWarning("图片格式不对，" + url);
                    return;
                }
                if(TextureCacheMgr.Inst.TryGetTexture(url,out var tex1))
                {
                    callback?.Invoke(tex1);
                    return;
                }
                var _innerCacheData = TextureCacheMgr.Inst.AddToCache(url, bytes);
                callback?.Invoke(_innerCacheData?.texture);
            });
        }



        /// <summary>
        /// Maps the URL through HttpMgr.ReplacePath and delegates to an existing GifTextureContent,
        /// passing isForce along. No component is added here: when it is missing, callback runs at
        /// once without a load. A null or empty URL, a null image or an inactive image returns
        /// without invoking callback.
        /// </summary>
        public void LoadGif(string url, UIImage image, Action callback = null, bool isForce = false)
        {
            if (string.IsNullOrEmpty(url))
            {
                Debugger.Log("url 为空");
                return;
            }

            url = HttpMgr.ReplacePath(url);

            if (image == null || image.gameObject.activeInHierarchy == false)
            {
                //由于http 消息回调为异步，这里做防错处理，
                return;
            }
            GifTextureContent content = image.gameObject.GetComponent<GifTextureContent>();
            if (content != null)
            {
                content.LoadGif(url, null, true, callback, isForce);
            }
            else
            {
                callback?.Invoke();
            }
        }

        /// <summary>
        /// Shows DefaultHeadSprite first so the image is not blank while loading, then runs
        /// callback when GifTextureContent.LoadGifForAvatar reports back. image must be non-null
        /// here. Without a GifTextureContent, callback is never run.
        /// </summary>
        public void LoadGifForAvatar(string url, UIImage image, Action callback = null)
        {
            if (string.IsNullOrEmpty(url))
            {
                Debugger.Log("url 为空");
                return;
            }

            url = HttpMgr.ReplacePath(url);

            if (image.gameObject.activeInHierarchy == false)
            {
                //由于http 消息回调为异步，这里做防错处理，
                return;
            }
          

            image.sprite = DefaultHeadSprite;

            GifTextureContent content = image.gameObject.GetComponent<GifTextureContent>();
            if (content != null)
            {
                content.LoadGifForAvatar(url, (tex) =>
                {
                    callback?.Invoke();
                });
            }
        }

        /// <summary>
        /// Releases the shared texture cache when the application exits.
        /// </summary>
        public void OnApplicationQuit()
        {
            TextureCacheMgr.Inst.Destory();
        }
        /// <summary>
        /// APP服务器分配的头像URL
        /// </summary>
        public Dictionary<string, string> UserAvatarUrls = new Dictionary<string, string>
        {
            {"#u1#", "https://img3.imagecdn.example/uploads/repayment/"},//土豪值返回分享二维码地址域名
            {"#u2#", "https://res.appportal.example/templet/play/images/app/"},//APP模板相关图片域名
            {"#u3#", "https://img3.imagecdn.example/uploads/play/"},//APP图片相关域名
            {"#u4#", "https://ucavatar.appportal.example/data/avatar/"},//用户头像URL
            {"#u5#", "https://ucavatar2.appportal.example/data/avatar/"},//用户头像URL
            {"#u6#", "https://ucavatar3.appportal.example/data/avatar/"},//用户头像URL
            {"#u7#", "https://img3.imagecdn.example/uploads/play2/banner/"},//咸鱼活动BANNER等图片相关域名
            {"#u8#", "https://img3.imagecdn.example/uploads/chatroom/"},//APP 语聊房图片相关域名
            {"#u9#", "https://img1.imagecdn.example/im/"},//火山图片相关域名
            {"#u10#", "https://ucavatar1.appportal.example/data/avatar/"}//用户头像URL
        };


    }
}
