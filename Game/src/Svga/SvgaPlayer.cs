/*
 * Plays SVGA animations inside a Unity UI hierarchy. The zlib-compressed file is inflated and
 * parsed into a protobuf MovieEntity. Its images are packed into one atlas, and each frame's
 * per-sprite transform and alpha are packed into a point-filtered data texture that the material m
 * reads by frame index. One child with a svgaAltasImage and a ShaderPropertyController is made per
 * sprite whose image was packed, and a coroutine pushes the frame index to the material and the
 * children. The network path downloads through SvgaWebReader and stores the result in a static,
 * URL-keyed cache that is also written to disk as JSON, while loadingDict merges concurrent loads
 * of one URL.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Profiling;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using GameCode.Scripts.Manager;
using Object = UnityEngine.Object;
using Selrevio;
using S.Utility;
using Assets.SvgaPlayer;
namespace Svga
{
    /// <summary>
    /// svga格式参考
    /// 播放原理:依赖于自定义的shader材质SVGAShader
    /// 1.解析svga文件，获取各个切片的图片，透明度数据，把切片图片打包成一张图
    /// 2.将所有切片的透明度数据打包成一张纹理,用作顶点动画
    /// 3.根据切片应该显示的区域计算UV 给到shader来截取像素显示
    /// VAT(Vertex Animation Texture)将动画数据保存在纹理中，运行时通过读取纹理来应用动画。这种方式允许预先计算动画数据，并存储在纹理中，而不是实时计算，从而显著提高性能。
    /// </summary>

    public class SvgaPlayer : MonoBehaviour
    {
        /// <summary>
        /// Each ID is resolved once per type and reused for every SetTexture, SetInteger and
        /// SetVector call that this class makes on m.
        /// </summary>
        public static int m_FrameIndexID = Shader.PropertyToID("_FrameIndex");
        public static int m_HeightID = Shader.PropertyToID("_Height");
        public static int m_ScaleID = Shader.PropertyToID("_Scale");
        public static int m_ViewBoxWidthID = Shader.PropertyToID("_ViewBoxWidth");
        public static int m_OffsetID = Shader.PropertyToID("_Offset");

        /// <summary>
        /// _MainTex receives the packed atlas and _VATTex the frame data texture. _FrameCount
        /// receives the frame count of the first sprite with a packed image.
        /// </summary>
        public static int m_MainTexID = Shader.PropertyToID("_MainTex");
        public static int m_VATTexID = Shader.PropertyToID("_VATTex");
        public static int m_FrameCountID = Shader.PropertyToID("_FrameCount");
        public static int m_PivotDataID = Shader.PropertyToID("_PivotData");

        /// <summary>
        /// Maps an image key to a texture that PackageTextureToAtlas uses in place of the embedded
        /// image with the same key. SetImage and SetText fill it and Clear empties it.
        /// Dictionary.Add throws on a repeated key, so each key can be set only once per load.
        /// </summary>
        private Dictionary<string, Texture2D> ReplaceImages = new Dictionary<string, Texture2D>();
        /// <summary>
        /// Renders the strings given to SetText(TextConfig) into textures. Each player has its own
        /// renderer.
        /// </summary>
        private TextToTexture textToTexture = new TextToTexture();
        /// <summary>
        /// Holds only the children that have at least one frame without a ClipPath. DrawFrame
        /// forwards every frame index to each of them.
        /// </summary>
        private readonly List<ShaderPropertyController> _subSpritesList = new List<ShaderPropertyController>();

        /// <summary>
        /// InitSizeAndOffset replaces this default with zero and sends it to the shader as _Offset.
        /// Each child's anchoredPosition is then set from it.
        /// </summary>
        public Vector2 m_Offset = new Vector2(0, 1);
        /// <summary>
        /// Holds one entry per child, equal to 1/scale, in the order the children are set up. Clear
        /// empties it.
        /// </summary>
        public List<float> scaleList = new List<float>();
        

        /// <summary>
        /// Records where one image landed in the atlas. m_UV is the packed rect in 0–1 atlas
        /// coordinates, m_Rect is the same rect in pixels, and m_ImageSize is the source image size
        /// before packing.
        /// </summary>
        struct TextInfo
        {
            public Rect m_Rect;
            public Vector4 m_UV;
            public Vector2Int m_ImageSize;
            public TextInfo(Rect aRect, Vector2Int atlasSize, Vector2Int imageSize)
            {
                // Example: rect (0.5, 0.25, 0.25, 0.5) in a 1024×512 atlas gives m_UV (0.5, 0.25,
                // 0.25, 0.5) and m_Rect (512, 128, 256, 256).
                m_UV = new Vector4(aRect.x, aRect.y, aRect.width, aRect.height);
                m_Rect = new Rect(aRect.x * atlasSize.x, aRect.y * atlasSize.y, aRect.width * atlasSize.x, aRect.height * atlasSize.y);
                m_ImageSize = imageSize;
            }
        }


        /// <summary>
        /// One cached, decoded movie shared by every player that loads the same URL. The four
        /// JsonProperty fields form the disk copy: atlas info, inflated file bytes and the two
        /// textures as PNG bytes. Live textures, the parsed MovieEntity, the user set and the
        /// last-use time are JsonIgnore and rebuilt by ToUse. Every getter refreshes the last-use
        /// time that the idle scan checks.
        /// </summary>
        [Serializable]
        private class SvgaCache
        {
            [JsonProperty("atlasInfo")]
            private Dictionary<string, TextInfo> atlasInfo;
            [JsonProperty("inflatedBytes")]
            private byte[] inflatedBytes;

            [JsonProperty("atlasBytes")]
            private byte[] atlasBytes;
            
            [JsonProperty("vatBytes")]
            private byte[] vatBytes;
            //使用缓存的对象
            [JsonIgnore]
            private HashSet<SvgaPlayer> userHashSet;
            [JsonIgnore]
            private Texture2D atlasTexture;
            [JsonIgnore]
            private Texture2D vatTexture;
            [JsonIgnore]
            private MovieEntity movieEntity;
            [JsonIgnore]
            public int UserCount => userHashSet == null ? 0 : userHashSet.Count;

            //最后使用时间
            [JsonIgnore]
            private DateTime lastUseTime;
            /// <summary>
            /// 初次从数据生成
            /// </summary>
            public SvgaCache Init(byte[] inflatedBytes, MovieEntity movieEntity, Texture2D atlasTexture, Texture2D vatTexture, Dictionary<string, TextInfo> atlasInfo)
            {
                // Init is used for data built in this session, where the textures and MovieEntity
                // are already live, so ToUse is not needed. The user set starts empty, and the
                // caller registers itself with AddUser.
                userHashSet = new HashSet<SvgaPlayer>();
                this.movieEntity = movieEntity;
                this.inflatedBytes = inflatedBytes;
                this.atlasTexture = atlasTexture;
                this.vatTexture = vatTexture;
                this.atlasInfo = atlasInfo;
                UpdateUseTime();
                return this;
            }
            /// <summary>
            /// Every add or remove counts as use and resets the idle clock. The set counts a player
            /// added twice only once, and a null player is ignored without touching the clock.
            /// </summary>
            public void AddUser(SvgaPlayer user)
            {
                if (user == null) return;
                UpdateUseTime();
                userHashSet.Add(user);
            }
            public void RemoveUser(SvgaPlayer user)
            {
                if (user == null) return;
                UpdateUseTime();
                userHashSet.Remove(user);
            }

            /// <summary>
            /// Rebuilds runtime state after JSON deserialization. LoadImage replaces each 2×2
            /// placeholder with the PNG's own size. The VAT texture is linear and point-filtered so
            /// its packed bytes are read as written. The byte arrays are then dropped to free
            /// memory. Texture creation needs the main thread, which is why LoadJson calls this
            /// after its await.
            /// </summary>
            public void ToUse()
            {
                Profiler.BeginSample("Svga_New_DeserializeObject");
                if (userHashSet != null) userHashSet.Clear();
                else userHashSet = new HashSet<SvgaPlayer>();

                atlasTexture = new Texture2D(2, 2);
                atlasTexture.LoadImage(atlasBytes);

                vatTexture = new Texture2D(2, 2, TextureFormat.RGBA32, false, true) { filterMode = FilterMode.Point };
                vatTexture.LoadImage(vatBytes);

                atlasBytes = null;
                vatBytes = null;
                inflatedBytes = null;
                UpdateUseTime();
                Profiler.EndSample();
            }

            private async Task<string> ToJson()
            {
                atlasBytes = atlasTexture.EncodeToPNG();
                vatBytes = vatTexture.EncodeToPNG();
                string json = null;
                await Task.Run(() =>
                {
                    JsonSerializerSettings settings = new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }; // 忽略引用循环
                    json = JsonConvert.SerializeObject(this, settings);
                });
                return json;
            }
            /// <summary>
            /// Returns to the caller at the await. PNG encoding runs on the calling thread.
            /// Serialization, clearing of the byte arrays and the write request run on a worker
            /// thread.
            /// </summary>
            public async void Save(string localPath)
            {
                UpdateUseTime();

                atlasBytes = atlasTexture.EncodeToPNG();
                vatBytes = vatTexture.EncodeToPNG();
                await Task.Run(() =>
                {
                    JsonSerializerSettings settings = new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }; // 忽略引用循环
                    string json = JsonConvert.SerializeObject(this, settings);
                    // The arrays are dropped right after serializing, so the entry keeps no
                    // encoded copies. inflatedBytes goes too, so a later Save of this entry would
                    // write null for it.
                    atlasBytes = null;
                    vatBytes = null;
                    inflatedBytes = null;
                    FileSystem.instance.WriteTextAsync(localPath, json);

                });
            }
            /// <summary>
            /// Empty input gives the callback null at once. Any exception during deserialization,
            /// protobuf parsing or texture rebuild is logged and also gives null. Parsing runs on a
            /// worker thread, and ToUse runs after the await.
            /// </summary>
            public static async void LoadJson(string json, Action<SvgaCache> callBack)
            {
                if (!string.IsNullOrEmpty(json))
                {
                    SvgaCache cache = null;
                    try
                    {
                        await Task.Run(() =>
                        {
                            cache = JsonConvert.DeserializeObject<SvgaCache>(json);
                            // The MovieEntity is not stored in the JSON, so it is parsed again
                            // from the inflated bytes that were saved with it.
                            cache.movieEntity = MovieEntity.Parser.ParseFrom(cache.inflatedBytes);
                        });
                        cache?.ToUse();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                        cache = null;
                    }
                    callBack?.Invoke(cache);
                }
                else callBack?.Invoke(null);
            }
            public Texture2D GetAtlasTexture()
            {
                UpdateUseTime();
                return atlasTexture;
            }

            public Texture2D GetVatTexture()
            {
                UpdateUseTime();
                return vatTexture;
            }
            public Dictionary<string, TextInfo> GetInfo()
            {
                UpdateUseTime();
                return atlasInfo;
            }
            public MovieEntity GetMovieEntity()
            {
                UpdateUseTime();
                return movieEntity;
            }
            //获取空闲时间 秒
            public int GetIdleTime()
            {
                // Returns whole seconds since the last Init, ToUse, Save, AddUser, RemoveUser or
                // getter call. The value is truncated: 119.9 s gives 119.
                return (int)(DateTime.Now - lastUseTime).TotalSeconds;
            }
            private void UpdateUseTime()
            {
                lastUseTime = DateTime.Now;
            }
            /// <summary>
            /// Destroys both textures, so any material still pointing at them loses them. Clearing
            /// the MovieEntity collections affects every holder of that same object. Only RemoveKey
            /// calls this, and only for entries found in the pool.
            /// </summary>
            public void Destroy()
            {
                Object.Destroy(atlasTexture);
                Object.Destroy(vatTexture);
                atlasInfo?.Clear();
                if (movieEntity != null)
                {
                    movieEntity.Images?.Clear();
                    movieEntity.Sprites?.Clear();
                    movieEntity.Audios?.Clear();
                    movieEntity = null;
                }
                inflatedBytes = null;
                atlasBytes = null;
                vatBytes = null;
            }
        }
        /// <summary>
        /// A static pool of SvgaCache entries keyed by the URL as passed in by OnLoad, plus the
        /// disk path derived from that URL. The static constructor runs on first use of the class
        /// and registers ScanIdleCache with TimerManager, passing scanTime.
        /// </summary>
        private static class SvgaCacheMgr
        {
            public static int Count => pool == null ? 0 : pool.Count;
            private static Dictionary<string, SvgaCache> pool;

            /// <summary>
            /// ScanIdleCache removes an entry once it has no users and has been idle for at least
            /// maxIdleTime seconds.
            /// </summary>
            const int maxIdleTime = 120;
            const int scanTime = 30;

            static List<string> waitDeleteKey;

            static SvgaCacheMgr()
            {
                pool = new Dictionary<string, SvgaCache>();
                waitDeleteKey = new List<string>();
                TimerManager.Instance.CreateTimer(TimerType.LOCAL, true, scanTime, ScanIdleCache);
            }
            /// <summary>
            /// 扫描空闲缓存的
            /// </summary>
            private static void ScanIdleCache()
            {
                // Keys are collected first and removed after the loop, because removing from a
                // Dictionary while enumerating it throws.
                waitDeleteKey.Clear();
                foreach (var kv in pool)
                {
                    // !(idle < 120) means idle ≥ 120 seconds. An entry with any user is kept
                    // however long it has been idle.
                    if (kv.Value.UserCount == 0 && !(kv.Value.GetIdleTime() < maxIdleTime))
                    {
                        waitDeleteKey.Add(kv.Key);
                    }
                }
                foreach (var s in waitDeleteKey)
                {
                    RemoveKey(s);
                }
                waitDeleteKey.Clear();
            }
            /// <summary>
            /// A hit in memory calls back synchronously. A miss reads the disk copy and calls back
            /// later, adding the loaded entry to the pool. A failed read, an empty file or a failed
            /// parse gives null, and OnLoad then downloads.
            /// </summary>
            public static void GetCache(string url, Action<SvgaCache> callback)
            {
                SvgaCache cache = null;
                if (pool.TryGetValue(url, out cache))
                {
                    // A stored null value is removed, so the lookup falls through to the disk
                    // read.
                    if (cache == null)
                    {//过期的清掉
                        RemoveKey(url);
                    }
                }
                if (cache == null)
                {
                    //将图片与框格上的属性合起来 然后存起来作为缓存
                    FileSystem.instance.ReadTextCallBack(GetSaveFullPath(url), async (args) =>
                    {
                        if (args.success && !string.IsNullOrEmpty(args.data))
                        {
                            Debugger.Log("Svga Cache 读本地:" + url);
                            string json = args.data;
                            SvgaCache.LoadJson(json, (SvgaCache localCache) =>
                            {
                                // AddPoolCache ignores the entry if another load pooled this URL
                                // first, but the callback still receives the entry read from disk.
                                if (localCache != null) AddPoolCache(url, localCache);
                                callback?.Invoke(localCache);
                            });
                        }
                        else callback?.Invoke(null);
                    });
                }
                else
                {
                    Debugger.Log("Svga Cache 读缓存：" + url);
                    callback?.Invoke(cache);
                }
            }
            /// <summary>
            /// If the URL is already pooled, the existing entry is returned and the passed textures
            /// and data are not stored. Otherwise the new entry is pooled at once and written to
            /// disk in the background, so the next GetCache finds it in memory.
            /// </summary>
            public static SvgaCache SaveCache(string url, byte[] inflatedBytes, MovieEntity movieEntity, Texture2D atlasTexture, Texture2D vatTexture, Dictionary<string, TextInfo> atlasInfo)
            {
                if (pool.ContainsKey(url)) return pool[url];
                SvgaCache cache = new SvgaCache().Init(inflatedBytes, movieEntity, atlasTexture, vatTexture, atlasInfo);
                var p = GetSaveFullPath(url);
                cache.Save(p);
                AddPoolCache(url, cache);
                return cache;
            }
            /// <summary>
            /// The first entry for a URL wins, and later ones are ignored.
            /// </summary>
            public static void AddPoolCache(string url, SvgaCache cache)
            {
                if (pool.ContainsKey(url)) return;
                pool[url] = cache;
            }
            /// <summary>
            /// Removing also destroys the entry's textures. The whole pool state is then logged.
            /// </summary>
            private static void RemoveKey(string key)
            {
                SvgaCache cache = null;
                if (pool.Remove(key, out cache))
                {
                    cache?.Destroy();
                }
                Debugger.Log(GetCacheInfo());
            }
            private static string GetCacheInfo()
            {
                StringBuilder stringBuilder = new StringBuilder(string.Format("Svga Cache Count:{0}\n", Count));
                if (Count > 0)
                {
                    foreach (var item in pool)
                    {
                        stringBuilder.AppendLine(string.Format("{0} [ UserCount:{1} ] [ IdleTime:{2} ]", item.Key, item.Value.UserCount, item.Value.GetIdleTime()));
                    }
                }
                return stringBuilder.ToString();
            }
            /// <summary>
            /// The disk path is the save directory plus "/SVGA_NEW/", the URL's string hash and
            /// ".bytes". The file holds the JSON text written by Save.
            /// </summary>
            public static string GetSaveFullPath(string url = "")
            {
                return FilePathName.Instance.GetSaveDirectory(false) + "/SVGA_NEW/" + GetFileName(url) + ".bytes";
            }
            public static string GetFileName(string url = "")
            {
                return url.GetHashCode().ToString();
            }
        }

        /// <summary>
        /// MovieParams, TotalFrame and Sprites all read through MovieEntity. They are null or 0
        /// until a file is parsed or taken from a cache.
        /// </summary>
        public MovieEntity MovieEntity { get; set; }
        private MovieParams MovieParams => MovieEntity?.Params;
        private int TotalFrame => MovieParams?.Frames ?? 0;
        private RepeatedField<SpriteEntity> Sprites => MovieEntity?.Sprites;

        /// <summary>
        /// One reader is kept per player. A new network load stops the previous one before reusing
        /// it.
        /// </summary>
        private SvgaWebReader webReader;
        /// <summary>
        /// This is the shared entry in which this player is registered as a user, which keeps the
        /// idle scan from removing it. Clear drops the registration.
        /// </summary>
        private SvgaCache cache;

        /// <summary>
        /// Starts every attribute picture request, then the main file request, all running
        /// concurrently. It reports completion once the main reply has arrived and every attribute
        /// has been counted. Results arrive through UnityWebRequest completion events. After Stop,
        /// late replies only dispose their requests.
        /// </summary>
        private class SvgaWebReader
        {
            /// <summary>
            /// Counts attributes finished so far, including empty and failed ones. CheckOver
            /// compares it with attrCount.
            /// </summary>
            int attrOverCount = 0;
            private string url;
            private List<AttrResponse> attrList;
            private Action<byte[]> mainCallBack;

            private Action<AttrResponse, byte[]> attrCallBack;
            private Action callBack;
            private Action onStop;
            private int attrCount;
            private bool mainOver;

            private bool isStop;
            /// <summary>
            /// Resets the counters and flags so one reader can serve several loads. Play must
            /// follow.
            /// </summary>
            public void Init(string url, List<AttrResponse> AttrList, Action<byte[]> mainCallBack, Action<AttrResponse, byte[]> attrCallBack, Action callBack, Action onStop)
            {
                this.url = url;
                attrList = AttrList;
                this.mainCallBack = mainCallBack;
                this.attrCallBack = attrCallBack;
                this.callBack = callBack;
                this.onStop = onStop;
                attrCount = attrList == null ? 0 : attrList.Count;
                attrOverCount = 0;
                mainOver = false;
                isStop = false;
            }
            public void Play()
            {
                if (isStop) return;
                // Attribute requests start before the main request. An attribute with an empty
                // picture completes synchronously here and counts toward attrOverCount before any
                // network reply.
                if (attrCount > 0)
                {
                    for (int i = 0; i < attrCount; i++)
                    {
                        if (isStop) return;
                        AttrResponse attrData = attrList[i];
                        if (string.IsNullOrEmpty(attrData.data.pic)) //空数据跳过
                        {
                            OnAttrCompleted(null, attrData);
                            continue;
                        }
                        // The request URL adds processing parameters, built from the attribute's
                        // height and width, to the normalized picture path.
                        var url = HttpMgr.ReplacePathNoMark(attrData.data.pic);
                        var realUrl = $"{url}?random=20240605&x-oss-process=image/resize,m_fill,h_{attrData.data.height},w_{attrData.data.width}/circle,r_100/format,png";
                        UnityWebRequest web = UnityWebRequest.Get(realUrl);
                        UnityWebRequestAsyncOperation request = web.SendWebRequest();
                        request.completed += p =>
                        {
                            OnAttrCompleted(web, attrData);
                        };
                    }

                }
                // The main file is requested even when there are no attributes. With attrCount 0,
                // the main reply alone completes the load.
                UnityWebRequest mainWeb = UnityWebRequest.Get(url);
                UnityWebRequestAsyncOperation mainRequest = mainWeb.SendWebRequest();
                mainRequest.completed += p =>
                {
                    if (isStop)
                    {
                        mainWeb.Dispose();
                    }
                    else
                    {
                        // A failed request passes null to mainCallBack, which leaves InflatedBytes
                        // null. The final callback treats that as failure.
                        byte[] bytes = string.IsNullOrEmpty(mainWeb.error) ? mainWeb.downloadHandler.data : null;
                        mainWeb.Dispose();
                        mainCallBack?.Invoke(bytes);
                        // mainOver is set after mainCallBack, so inflation has finished before
                        // completion can be signalled.
                        mainOver = true;
                        CheckOver();
                    }
                };
            }
            /// <summary>
            /// Only the first call has an effect, and onStop runs only then. Clear keeps callBack
            /// and onStop, but OnCompleted checks isStop before calling back.
            /// </summary>
            public void Stop()
            {
                if (isStop) return;
                isStop = true;
                Clear();
                onStop?.Invoke();
            }
            private void OnAttrCompleted(UnityWebRequest web, AttrResponse attr)
            {
                if (isStop)
                {
                    web?.Dispose();
                }
                else
                {
                    // A failed picture is counted and passed on only for its title, so its slot
                    // keeps the image embedded in the file.
                    byte[] bytes = web == null || !string.IsNullOrEmpty(web.error) ? null : web.downloadHandler.data;
                    web?.Dispose();
                    if (bytes != null || !string.IsNullOrEmpty(attr.data.title))
                    {
                        attrCallBack?.Invoke(attr, bytes);
                    }
                    // The count rises even when nothing is passed on, so an empty or failed
                    // attribute never holds back completion.
                    attrOverCount++;
                    CheckOver();
                }
            }
            private void CheckOver()
            {
                // Runs after the main reply and after each attribute, and fires only on the last
                // of them. Example: with 3 attributes and the main file done after 2, nothing
                // happens until the third attribute replies.
                if (mainOver && attrOverCount == attrCount)
                {
                    OnCompleted();
                }

            }
            private void OnCompleted()
            {
                Clear();
                if (!isStop) callBack?.Invoke();
            }
            private void Clear()
            {
                url = null;
                attrList = null;
                mainCallBack = null;
                attrCallBack = null;
            }
        }


        /// <summary>
        /// A single material is shared by all child images. Every texture and shader value of this
        /// player is written to it, so it must be assigned before any load.
        /// </summary>
        public Material m;

        /// <summary> 当前帧 </summary>
        private int _currentFrame;

        /// <summary> 是否播放状态 </summary>
        public bool _isPlaying;


        /// <summary>
        /// The synchronous path, which uses no cache. isNewLoadMode false makes Clear destroy the
        /// old children, and InitialView then creates new ones. Order matters: the atlas info must
        /// exist before InitialView and CreateVAT filter sprites by it. The passed stream is
        /// disposed by InflateSvgaFile.
        /// </summary>
        public void LoadSvgaFileData(Stream svgaFileBuffer, int atlasMaxSize = 1024)
        {
            isNewLoadMode = false;
            Clear();
            Profiler.BeginSample("Svga_Old");
            InflateSvgaFile(svgaFileBuffer);
            GetMovieEntity();
            PackageTextureToAtlas(atlasMaxSize);
            UpdateReplaceImages();
            InitSizeAndOffset();
            InitialView();
            CreateVAT();
            Profiler.EndSample();
        }

        /// <summary>
        /// The cached network path. The URL is normalized first, so the pool, the disk name and
        /// loadingDict all use one key. If another player is already loading it, this player waits
        /// through LoadOver; otherwise it loads itself. callBack runs once the view is built, but
        /// not for the loading player when its download fails.
        /// </summary>
        public void LoadSvgaFileDataNew(string url, List<AttrResponse> AttrList, int atlasMaxSize, System.Action callBack)
        {
            isNewLoadMode = true;
            Clear();
            url = HttpLoad.inst.ReplacePath(url);
            // TryGetValue also succeeds when the stored value is null, which means a load is
            // running with no waiters yet.
            if (loadingDict.TryGetValue(url, out var load))
            {
                if (load != null) load += LoadOver;
                else load = LoadOver;
                loadingDict[url] = load;
            }
            else
            {
                OnLoad(url, AttrList, atlasMaxSize, callBack);
            }

            // A waiter that receives null retries with its own load, or joins a retry already
            // running.
            void LoadOver(SvgaCache cache)
            {
                if (cache == null)
                {
                    if (loadingDict.ContainsKey(url)) loadingDict[url] += LoadOver;
                    else OnLoad(url, AttrList, atlasMaxSize, callBack);
                }
                else
                {
                    ReadCache(cache);
                    callBack?.Invoke();
                }
            }
        }

        /// <summary>
        /// Marks the URL as loading with no waiters, then asks the cache. Waiters receive the cache
        /// only after this player has built its own view from it.
        /// </summary>
        private void OnLoad(string url, List<AttrResponse> AttrList, int atlasMaxSize, System.Action callBack)
        {
            loadingDict.Add(url, null);
            SvgaCacheMgr.GetCache(url, (SvgaCache cache) =>
            {
                if (cache != null)
                {
                    ReadCache(cache);
                    callBack?.Invoke();
                    // The waiter chain is read and the key removed before invoking, so a waiter
                    // that starts a new load for this URL finds no leftover entry.
                    var waiting = loadingDict[url];
                    loadingDict.Remove(url);
                    waiting?.Invoke(cache);
                }
                else
                {
                    // Stopping the previous download runs its onStop, which removes that
                    // download's URL from loadingDict.
                    if (webReader == null) webReader = new SvgaWebReader();
                    else webReader.Stop();
                    Debugger.Log("读网络：" + url);
                    webReader.Init(url, AttrList, (byte[] bytes) =>
                    {
                        if (bytes != null)
                        {
                            using (Stream stream = new MemoryStream(bytes))
                            {
                                InflateSvgaFile(stream);
                            }
                        }
                    }, (AttrResponse attrData, byte[] bytes) =>
                    {
                        // A downloaded picture becomes a replacement under the attribute's skey.
                        if (bytes != null)
                        {
                            SetImage(bytes, attrData.skey);
                        }
                        // Both go under the same key, so the title is used only without a picture.
                        else if (!string.IsNullOrEmpty(attrData.data.title))
                        {
                            SetText(attrData.skey, attrData.data.title, attrData.data.color, attrData.data.size);
                        }
                    }, () =>
                    {
                        // InflatedBytes is null when the main download failed. Waiters then get
                        // null and each retries with its own load.
                        if (InflatedBytes == null)
                        {
                            if (loadingDict.ContainsKey(url))
                            {
                                var failedWaiting = loadingDict[url];
                                loadingDict.Remove(url);
                                failedWaiting?.Invoke(null);
                            }
                            return;
                        }
                        Profiler.BeginSample("Svga_New");
                        GetMovieEntity();
                        PackageTextureToAtlas(atlasMaxSize);
                        UpdateReplaceImages();
                        InitSizeAndOffset();
                        InitialViewNew();
                        CreateVAT();
                        // The textures read back from m are the ones PackageTextureToAtlas and
                        // CreateVAT just set, and the new entry shares them with later players. If
                        // the URL was already pooled, SaveCache returns that entry instead, and
                        // this player keeps its own textures on m.
                        cache = SvgaCacheMgr.SaveCache(url, InflatedBytes, MovieEntity, m.GetTexture(m_MainTexID) as Texture2D, m.GetTexture(m_VATTexID) as Texture2D, m_arrAtlasInfo);
                        this.cache = cache;
                        this.cache.AddUser(this);
                        Profiler.EndSample();
                        callBack?.Invoke();
                        if (loadingDict.ContainsKey(url))
                        {
                            var waiting = loadingDict[url];
                            loadingDict.Remove(url);
                            waiting?.Invoke(cache);
                        }
                    }, () =>
                    {
                        // A stopped load removes the URL from loadingDict without calling its
                        // waiters.
                        if (loadingDict.ContainsKey(url))
                        {
                            loadingDict.Remove(url);
                        }
                    });
                    webReader.Play();
                }
            });
        }

        /// <summary>
        /// Shared by all players. A key means a load of that URL is running, and the value is its
        /// chain of waiters, or null when there are none.
        /// </summary>
        private static Dictionary<string, Action<SvgaCache>> loadingDict = new Dictionary<string, Action<SvgaCache>>();

        private int PlayedCount { get; set; }

        /// <summary>
        /// The frame index goes to the shader, which reads this frame's data from the VAT. Each
        /// driven child then updates itself for the same frame, using Scale.
        /// </summary>
        private void DrawFrame(int currentFrame)
        {
            m.SetInteger(m_FrameIndexID, currentFrame);
            foreach (var sprite in _subSpritesList)
            {
                sprite.DrawFrame(currentFrame, Scale);
            }
        }

        /// <summary>
        /// A start or end of -1 selects the first or last frame, and times 0 loops forever. Unlike
        /// Play, a running playback is replaced rather than ignored, and no activeInHierarchy check
        /// is made.
        /// </summary>
        public void PlayRange(int times, Action callBack, int startFrame = -1, int endFrame = -1)
        {
            if (startFrame == -1) startFrame = 0;
            if (endFrame == -1) endFrame = TotalFrame - 1;
            _currentFrame = startFrame;
            PlayedCount = 0;
            _isPlaying = true;
            LoopCount = times;
            _currentFrame = startFrame;
            if (svgaCorutine != null) StopCoroutine(svgaCorutine);
            svgaCorutine = StartCoroutine(UpdateFrameRange(callBack, startFrame, endFrame));
        }

        /// <summary>
        /// The current frame is redrawn on every rendered frame. The index advances once 0.03 s of
        /// delta time has built up, and any leftover time is discarded. At 60 fps, deltas of about
        /// 0.0167 s add up to 0.033 s every second frame, so each animation frame shows twice. With
        /// times 2 and frames 0–9, the loop plays 0–9 twice and then calls back without drawing
        /// frame 0 again.
        /// </summary>
        protected virtual IEnumerator UpdateFrameRange(Action callback, int startFrame, int endFrame)
        {
            float dtm = 0;
            while (PlayedCount < LoopCount || LoopCount == 0)
            {
                if (_currentFrame > endFrame)
                {
                    _currentFrame = startFrame;
                    PlayedCount += 1;
                    if (PlayedCount >= LoopCount && LoopCount != 0)
                    {
                        _isPlaying = false;
                        callback?.Invoke();
                        yield break;
                    }
                }
                DrawFrame(_currentFrame);
                dtm += Time.deltaTime;
                if (dtm >= 0.03f)
                {
                    dtm = 0;
                    _currentFrame++;
                }
                // Pause, Clear or any external reset of _isPlaying ends the coroutine after the
                // current draw.
                if (!_isPlaying) yield break;
                yield return null;
            }
        }

        
        /// <summary>
        /// Ignored while already playing. A negative times shows only the ending. If the object is
        /// inactive, no coroutine starts but _isPlaying stays true, so later Play calls are ignored
        /// until Pause or Clear resets it.
        /// </summary>
        public void Play(int times = 0, Action callback = null)
        {
            if (_isPlaying) return;
            PlayedCount = 0;
            _isPlaying = true;
            LoopCount = times;
            _isPlaying = true;
            _currentFrame = 0;
            if (svgaCorutine != null)
            {
                StopCoroutine(svgaCorutine);
            }
            if (gameObject.activeInHierarchy)
            {
                svgaCorutine = StartCoroutine(UpdateFrame(callback));
            }
        }

        /// <summary>
        /// 0 means endless, a negative value means show the ending only, and a positive value
        /// counts full cycles.
        /// </summary>
        private int LoopCount { get; set; }

        private IEnumerator UpdateFrame(Action callback)
        {
            // Draws the second-to-last frame, waits for the end of the frame, then draws the last
            // frame and finishes.
            if (LoopCount < 0)
            {
                _currentFrame = TotalFrame - 2;
                DrawFrame(_currentFrame);
                yield return new WaitForEndOfFrame();
                _currentFrame = TotalFrame - 1;
                DrawFrame(_currentFrame);
                _isPlaying = false;
                callback?.Invoke();
                yield break;
            }
            float dtm = 0;
            while (PlayedCount < LoopCount || LoopCount == 0)
            {
                // Example: with TotalFrame 50 and times 1, frames 0–49 play. Index 50 then wraps
                // to 0, PlayedCount becomes 1 and the callback runs.
                if (_currentFrame > TotalFrame - 1)
                {
                    _currentFrame = 0;
                    PlayedCount += 1;
                    if (PlayedCount >= LoopCount && LoopCount != 0)
                    {
                        _isPlaying = false;
                        callback?.Invoke();
                        yield break;
                    }
                }
                DrawFrame(_currentFrame);
                dtm += Time.deltaTime;
                if (dtm >= 0.03f)
                {
                    dtm = 0;
                    _currentFrame++;
                }
                if (!_isPlaying) yield break;
                yield return null;
            }
        }

        
        /// <summary>
        /// Passed unchanged to each child's DrawFrame. It stays 0 unless a caller sets it.
        /// </summary>
        public float Scale { get; set; }
        /// <summary>
        /// _currentFrame is kept, but Play restarts at frame 0, and PlayRange sets its own start.
        /// </summary>
        public void Pause()
        {
            _isPlaying = false;
            if (svgaCorutine != null)
            {
                StopCoroutine(svgaCorutine);
                svgaCorutine = null;
            }
        }

        /// <summary>
        /// Replaces the embedded image with this key when the atlas is packed. LoadImage resizes
        /// the 1×1 texture to the decoded picture, so the child's size follows the new picture. It
        /// must be set between Clear and packing.
        /// </summary>
        public void SetImage(byte[] buffer, string imageKey)
        {
            Texture2D replaceImg = new Texture2D(1, 1);
            replaceImg.LoadImage(buffer);
            ReplaceImages.Add(imageKey, replaceImg);
        }

        /// <summary>
        /// If the color string cannot be parsed, nothing is set for the key, and size is not used.
        /// The text is drawn in the font from HttpLoad on a transparent background.
        /// </summary>
        public void SetText(string key, string text, string s_color, int size)
        {
            if (ColorUtility.TryParseHtmlString(s_color, out var color))
            {
                SetText(new Assets.SvgaPlayer.TextConfig()
                {
                    Font = HttpLoad.inst.GetCustomSvgaFont(),
                    Text = text,
                    TextColor = color,
                    BackgroundColor = new Color(0, 0, 0, 0),
                }, key);
            }
        }

        /// <summary>
        /// Stores the rendered texture under the image key, just as SetImage does, and throws the
        /// same way on a repeated key.
        /// </summary>
        public void SetText(TextConfig textConfig, string imageKey)
        {
            Texture2D replaceImg = textToTexture.GetTextTexture(textConfig.Font, textConfig.Text, textConfig.TextWidth, textConfig.TextHeight,
                textConfig.DrawOffsetX, textConfig.DrawOffsetY, textConfig.TextGap, textConfig.TextSpaceGap, textConfig.TextColor,
                textConfig.BackgroundColor);
            ReplaceImages.Add(imageKey, replaceImg);
        }

        private void UpdateReplaceImages()
        {
        }

        private byte[] InflatedBytes { get; set; }//解压后的文件数据
        /// <summary>
        /// DeflateStream reads raw deflate data, so seeking past the two-byte zlib header is what
        /// lets it decode. The stream must be seekable. Disposing the DeflateStream also disposes
        /// the stream that was passed in.
        /// </summary>
        private void InflateSvgaFile(Stream svgaFileBuffer)
        {

            //字节流必须从 2 开始解压缩
            svgaFileBuffer.Seek(2, SeekOrigin.Begin);
            using (var zip = new DeflateStream(svgaFileBuffer, CompressionMode.Decompress))//解压后的文件流
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    zip.CopyTo(memoryStream);
                    InflatedBytes = memoryStream.ToArray();
                }
            }

        }

        //读svga文件返回报文
        private void GetMovieEntity()
        {
            // When InflatedBytes is null, the previous MovieEntity is kept.
            if (InflatedBytes != null)
            {
                MovieEntity = MovieEntity.Parser.ParseFrom(InflatedBytes);
            }

        }

        /// <summary>
        /// 将浮点数转为Color32对象
        /// </summary>
        /// <param name="fValue"></param>
        private static Color32 ConvertFloatToColor32(float fValue)
        {
            // Packs a float into four bytes. R holds bits above 255 of the integer part, kept to 7
            // bits, plus 128 for a negative sign. G holds the integer part mod 256, B the fraction
            // in 1/256 steps, and A the rest in 1/65536 steps. Example: -300.5 gives R 1+128=129,
            // G 300 mod 256=44, B 0.5×256=128 and A 0. Magnitudes of 32768 or more wrap in R.
            float fAbsValue = Mathf.Abs(fValue);
            int nLeftValue = (int)fAbsValue / 256 & 0x7f;
            nLeftValue = nLeftValue + (fValue >= 0 ? 0 : 128);

            int nMiddleVale = (int)fAbsValue % 256;
            int nXiaoShu = (int)((fAbsValue - (int)fAbsValue) / (1 / 256f));
            int nRight = (int)(((fAbsValue - (int)fAbsValue) % (1 / 256f)) / (1 / (float)(256 * 256)));
            return new Color32((byte)nLeftValue, (byte)nMiddleVale, (byte)nXiaoShu, (byte)nRight);

        }

        /// <summary>
        /// Set by each load method before it calls Clear. It decides whether Clear destroys the
        /// children or only hides them for reuse.
        /// </summary>
        bool isNewLoadMode;

        /// <summary>
        /// Maps an image key to its atlas placement. The key set decides which sprites get a child
        /// and VAT data. It may be the same dictionary object that a cache entry holds.
        /// </summary>
        private Dictionary<string, TextInfo> m_arrAtlasInfo { get; set; }

        /// <summary>
        /// Builds the view from a shared entry without decoding anything: textures and atlas info
        /// come from the entry, and children come from InitialViewNew. An entry without images
        /// unregisters this player and leaves the view empty, though this.cache still points to it.
        /// </summary>
        private void ReadCache(SvgaCache cache)
        {
            Profiler.BeginSample("Svga_New_ReadCache");
            this.cache = cache;
            cache.AddUser(this);
            MovieEntity = cache.GetMovieEntity();
            var imageCount = MovieEntity != null && MovieEntity.Images != null ? MovieEntity.Images.Count : 0;
            if (imageCount == 0)
            {
                cache.RemoveUser(this);
                return;
            }
            m_arrAtlasInfo = cache.GetInfo();
            m.SetTexture(m_MainTexID, cache.GetAtlasTexture());
            InitSizeAndOffset();
            InitialViewNew();
            // Uses the frame count of the first sprite with a packed image. That is the sprite
            // whose data CreateVAT writes first, so both paths give the shader the same value.
            int frameCount = 0;
            for (int i = 0; i < Sprites.Count; i++)
            {
                if (!m_arrAtlasInfo.ContainsKey(Sprites[i].ImageKey)) continue;
                frameCount = Sprites[i].Frames.Count;
                break;
            }
            m.SetTexture(m_VATTexID, cache.GetVatTexture());
            m.SetInteger(m_FrameCountID, frameCount);
            Profiler.EndSample();
        }
        /// <summary>
        /// 把切片图片打包成一张图
        /// </summary>
        private void PackageTextureToAtlas(int atlasMaxSize)
        {
            // Only images that are packed get an entry here. Sprites whose key is missing are
            // skipped everywhere else. A new dictionary each time, as the previous one can be held
            // by a cache entry.
            m_arrAtlasInfo = new Dictionary<string, TextInfo>();

            if (MovieEntity == null) return;
            MapField<string, ByteString> imageDic = MovieEntity?.Images;
            if (imageDic == null) return;
            int pixel_num = 0;
            List<KeyValuePair<string, Texture2D>> texData = new List<KeyValuePair<string, Texture2D>>();
            foreach (var item in imageDic)
            {
                Texture2D texture2D = null;
                // A replacement texture takes precedence. Otherwise the embedded bytes are decoded
                // into a new texture.
                ReplaceImages.TryGetValue(item.Key, out texture2D);
                if (texture2D == null)
                {
                    byte[] byteArr = item.Value.ToByteArray();
                    texture2D = new Texture2D(1, 1);
                    texture2D.LoadImage(byteArr);
                }
                texData.Add(new KeyValuePair<string, Texture2D>(item.Key, texture2D));

                pixel_num += texture2D.width * texture2D.height;
            }
            Texture2D temp_texture = new Texture2D(2, 2, TextureFormat.RGBA32, false);
            // PackTextures with 2 px padding and the given maximum size returns one rect per
            // input, in input order and in 0–1 coordinates. Inputs are shrunk if they do not fit.
            var arrRect = temp_texture.PackTextures(texData.Select(s => s.Value).ToArray(), 2, atlasMaxSize);//把每个切片图片打包成一张图片

            // The packed result is copied into an RGBA32 texture with bilinear filtering, and the
            // packing texture is then destroyed.
            Texture2D atlasTexture = new Texture2D(temp_texture.width, temp_texture.height, TextureFormat.RGBA32, false, false) { filterMode = FilterMode.Bilinear };
            atlasTexture.SetPixels(temp_texture.GetPixels());
            atlasTexture.Apply(true);
            DestroyImmediate(temp_texture);


            //设置材质主贴图
            m.SetTexture(m_MainTexID, atlasTexture);



            //记录每个切片的坐下信息
            int textLength = arrRect.Length;

            Vector2Int atlasSize = new Vector2Int(atlasTexture.width, atlasTexture.height);
            // texData and arrRect share indices. The stored size is the source texture's size, not
            // its possibly shrunk packed size.
            for (int i = 0; i < textLength; i++)
            {
                TextInfo atlasInfo = new TextInfo(arrRect[i], atlasSize, new Vector2Int(texData[i].Value.width, texData[i].Value.height));
                m_arrAtlasInfo.Add(texData[i].Key, atlasInfo);
            }
            foreach (var kv in texData)
            {
                // Source textures are destroyed once copied, except replacements, which
                // ReplaceImages still holds.
                if (!(ReplaceImages.TryGetValue(kv.Key, out var replaced) && replaced == kv.Value)) Destroy(kv.Value);
            }

        }

        /// <summary>
        /// 创建脚本自加载的材质
        /// </summary>
        private void CreateVAT()
        {
            // Every field here is zero. This matrix is written for ClipPath frames, with alpha 0,
            // and for frames that have no Transform, with their own alpha.
            Transform IDENTITY = new Transform();
            IDENTITY.A = 0;
            IDENTITY.B = 0;
            IDENTITY.C = 0;
            IDENTITY.D = 0;
            IDENTITY.Tx = 0;
            IDENTITY.Ty = 0;
            //把每个切片的透明度和位移信息放到列表里
            //一个切片是一个列表 全部切片是一个大列表
            List<List<KeyValuePair<Transform, float>>> sprite_params = new List<List<KeyValuePair<Transform, float>>>();
            // Sprites are filtered by the same atlas-key test as InitialView and InitialViewNew.
            // The k-th block of data therefore belongs to the child with m_nIndex k.
            RepeatedField<SpriteEntity> sprites = Sprites;
            for (int i = 0; i < sprites.Count; i++)
            {
                //纹理里没有对应 过滤掉
                if (!m_arrAtlasInfo.ContainsKey(sprites[i].ImageKey)) continue;
                List<KeyValuePair<Transform, float>> frameParams = new List<KeyValuePair<Transform, float>>();
                for (int j = 0; j < sprites[i].Frames.Count; j++)
                {
                    //过滤Mask信息

                    if (!string.IsNullOrEmpty(sprites[i].Frames[j].ClipPath))
                    {
                        // ClipPath frames still get an entry, so there is exactly one entry per
                        // frame and a frame index maps straight to an offset within the sprite's
                        // block.
                        frameParams.Add(new KeyValuePair<Transform, float>(IDENTITY, 0));
                    }
                    else
                    {
                        Transform tran = sprites[i].Frames[j].Transform == null ? IDENTITY : sprites[i].Frames[j].Transform;

                        float v3 = sprites[i].Frames[j].Alpha;
                        frameParams.Add(new KeyValuePair<Transform, float>(tran, v3));
                    }
                }
                sprite_params.Add(frameParams);
            }

            //定义要创建的vat数据
            List<Color32> floatList = new List<Color32>();

            //每帧的VAT
            for (int i = 0; i < sprite_params.Count; i++)
            {
                //计算每个切片在帧数里的信息
                List<KeyValuePair<Transform, float>> trans_info = sprite_params[i];

                //计算每帧的信息
                foreach (KeyValuePair<Transform, float> info1 in trans_info)
                {
                    //取出第一个信息（Transform）
                    Transform m_tran = info1.Key;

                    float[] arrData = new float[6];
                    //都为正或都为负是 B与C值取反 不然动画有问题
                    float B = ((m_tran.A > 0 && m_tran.D < 0) || (m_tran.A < 0 && m_tran.D > 0)) ? -1 * m_tran.B : m_tran.B;
                    float C = ((m_tran.A > 0 && m_tran.D < 0) || (m_tran.A < 0 && m_tran.D > 0)) ? -1 * m_tran.C : m_tran.C;
                    arrData[0] = m_tran.A;
                    arrData[1] = B;
                    arrData[2] = C;
                    arrData[3] = m_tran.D;
                    arrData[4] = m_tran.Tx;
                    arrData[5] = m_tran.Ty;


                    if (transform != null && MovieEntity != null)
                    {
                        //构建矩阵数据
                        Matrix4x4 vatMatrix = new Matrix4x4(
                            new Vector4(arrData[0], arrData[2], 0, 0),
                            new Vector4(arrData[1], arrData[3], 0, 0),
                            new Vector4(0, 0, 0, 0),
                            new Vector4(arrData[4], arrData[5], 0, 1));
                        //放旋转值
                        Color32 Color32_Float1 = ConvertFloatToColor32(vatMatrix.m00);
                        floatList.Add(Color32_Float1);
                        Color32 Color32_Float2 = ConvertFloatToColor32(vatMatrix.m01);
                        floatList.Add(Color32_Float2);
                        Color32 Color32_Float3 = ConvertFloatToColor32(vatMatrix.m10);
                        floatList.Add(Color32_Float3);
                        Color32 Color32_Float4 = ConvertFloatToColor32(vatMatrix.m11);
                        floatList.Add(Color32_Float4);
                        //放平移值
                        Color32 Color32_Float5 = ConvertFloatToColor32(vatMatrix.m03);
                        floatList.Add(Color32_Float5);
                        Color32 Color32_Float6 = ConvertFloatToColor32(vatMatrix.m13);
                        floatList.Add(Color32_Float6);
                        //放透明度
                        float floatA = info1.Value;
                        Color32 Color32_Float7 = ConvertFloatToColor32(floatA);
                        floatList.Add(Color32_Float7);
                    }

                }
            }

            //把VAT数据塞给材质
            int textureWidth = 1024;

            // Example: 3 sprites × 100 frames × 7 = 2100 texels, giving height 3. The remaining
            // 972 of 3072 texels are filled with zeros, so SetPixels32 receives exactly width ×
            // height colors.
            int textureHeight = Mathf.CeilToInt(floatList.Count / (float)textureWidth);

            // Linear color space, point filtering and no mipmaps keep each texel's bytes exactly
            // as written when the shader samples them.
            Texture2D texture2D = new Texture2D(textureWidth, textureHeight, TextureFormat.RGBA32, false, true) { filterMode = FilterMode.Point };
            int count = floatList.Count;
            int sum = textureWidth * textureHeight;
            for (int i = count; i < sum; i++)
            {
                floatList.Add(new Color32(0, 0, 0, 0));
            }
            texture2D.SetPixels32(floatList.ToArray());
            texture2D.Apply(false);
            m.SetTexture(m_VATTexID, texture2D);
            // The count is taken from the first kept sprite. sprite_params[0] requires at least
            // one sprite with a packed image.
            m.SetInteger(m_FrameCountID, sprite_params[0].Count);
        }

        /// <summary>
        /// The RectTransform is sized to the movie's view box. Without a RectTransform nothing else
        /// is set, including _Offset.
        /// </summary>
        private void InitSizeAndOffset()
        {
            Vector2 sizeDelta = new Vector2(MovieParams.ViewBoxWidth, MovieParams.ViewBoxHeight);
            RectTransform rt = GetComponent<RectTransform>();
            if (null == rt) return;
            rt.sizeDelta = sizeDelta;
            m_Offset = Vector2.zero;

            m.SetVector(m_OffsetID, new Vector4(m_Offset.x, m_Offset.y, 0, 0));
        }

        private void InitialView()
        {
            // Always creates new children, one per sprite with a packed image. m_nIndex counts
            // only those sprites, matching the VAT data order.
            scaleList.Clear();
            //创建各个切片的物体
            int count = 0;
            RepeatedField<SpriteEntity> sprites = Sprites;
            for (int i = 0; i < sprites.Count; i++)
            {
                if (!m_arrAtlasInfo.ContainsKey(sprites[i].ImageKey)) continue;
                GameObject spriteObj = new GameObject(sprites[i].ImageKey, typeof(svgaAltasImage));
                svgaAltasImage altasImage = spriteObj.GetComponent<svgaAltasImage>();
                altasImage.material = m;
                altasImage.m_UV = m_arrAtlasInfo[sprites[i].ImageKey].m_UV;
                altasImage.m_nIndex = count;
                count += 1;
                spriteObj.AddComponent<ShaderPropertyController>();
                spriteObj.transform.SetParent(transform);
                altasImage.raycastTarget = false;

                //设置切片大小、位置
                RectTransform rect = spriteObj.GetComponent<RectTransform>();
                rect.anchorMin = new Vector2(0, 1);
                rect.anchorMax = new Vector2(0, 1);
                rect.pivot = new Vector2(0f, 1f);
                rect.localScale = Vector3.one;
                rect.anchoredPosition = m_Offset;
                Vector2 rectSize = (Vector2)m_arrAtlasInfo[sprites[i].ImageKey].m_ImageSize;
                rect.sizeDelta = rectSize;
                float scale = 1;
                // The child is scaled so one side fills the view box: by width when the box is
                // taller than wide, otherwise by height. Example: a 750×1334 box and an image 375
                // wide give scale 2, and scaleList receives 0.5.
                if (MovieParams.ViewBoxHeight > MovieParams.ViewBoxWidth) scale = MovieParams.ViewBoxWidth / rectSize.x;
                else scale = MovieParams.ViewBoxHeight / rectSize.y;
                rect.localScale = Vector3.one * scale;
                scaleList.Add(1 / scale);
                List<FrameEntity> frameEntities = new List<FrameEntity>();
                foreach (var item in sprites[i].Frames)
                {
                    // ClipPath frames are left out of the child's list, unlike in the VAT. A child
                    // left with no frames is not driven by DrawFrame.
                    if (!string.IsNullOrEmpty(item.ClipPath)) continue;
                    frameEntities.Add(item);
                }
                var spc = spriteObj.GetComponent<ShaderPropertyController>();
                spc.frameEntities = frameEntities;
                if (spc.frameEntities.Count > 0)
                {
                    _subSpritesList.Add(spc);
                }

                _isStageInited = true;
            }
        }
        private bool _isStageInited;

        public void Clear()
        {
            // This is read before cache is reset. A MovieEntity obtained from a cache entry must
            // survive this player's Clear.
            var usesCache = cache != null;
            scaleList.Clear();
            // The download is stopped and the cache registration dropped before any state is
            // reset, so no late reply writes into the new load and the idle scan no longer counts
            // this player.
            webReader?.Stop();
            cache?.RemoveUser(this);
            webReader = null;
            cache = null;
            _isPlaying = false;
            InflatedBytes = null;
            _subSpritesList.Clear();
            ReplaceImages?.Clear();
            // A MovieEntity that a cache holds is left untouched, and in the new mode children are
            // only hidden so InitialViewNew can reuse them.
            if (!isNewLoadMode)
            {
                if (MovieEntity != null && !usesCache)
                {
                    MovieEntity.Images.Clear();
                    MovieEntity.Sprites.Clear();
                    MovieEntity = null;
                }
                Utils.ClearChild(transform);
            }
            else Utils.SetActiveAllChild(transform, false);
        }

        Coroutine svgaCorutine;

        /// <summary>
        /// Clear also stops the reader, and that second Stop returns early.
        /// </summary>
        private void OnDestroy()
        {
            webReader?.Stop();
            Clear();
        }

        /// <summary>
        /// Children are reused by position: the k-th sprite with a packed image takes child k, and
        /// missing children are created. Children beyond the needed count stay hidden from Clear.
        /// </summary>
        private void InitialViewNew()
        {
            int count = 0;
            RepeatedField<SpriteEntity> sprites = Sprites;
            for (int i = 0; i < sprites.Count; i++)
            {
                if (!m_arrAtlasInfo.ContainsKey(sprites[i].ImageKey)) continue;
                ShaderPropertyController sp = null;
                // Reused children are renamed, re-offset and rescaled here. Size and material are
                // set in SetShaderProperty.
                if (count < transform.childCount)
                {
                    var rect = transform.GetChild(count) as RectTransform;
                    rect.anchoredPosition = m_Offset;
                    Vector2 rectSize = m_arrAtlasInfo[sprites[i].ImageKey].m_ImageSize;
                    float scale = MovieParams.ViewBoxHeight > MovieParams.ViewBoxWidth ? MovieParams.ViewBoxWidth / rectSize.x : MovieParams.ViewBoxHeight / rectSize.y;
                    rect.localScale = Vector3.one * scale;
                    scaleList.Add(1 / scale);
                    sp = rect.GetComponent<ShaderPropertyController>();
                    rect.name = sprites[i].ImageKey;
                }
                else
                {
                    sp = CreateChild(sprites[i].ImageKey);

                }
                // Sets the image's material, UV, index and size, then rebuilds the child's frame
                // list.
                SetShaderProperty(sp, m_arrAtlasInfo[sprites[i].ImageKey], sprites[i].Frames, count);
                sp.gameObject.SetActive(true);
                _isStageInited = true;
                count++;
            }

        }

        /// <summary>
        /// The frame list is cleared and refilled, so a reused child keeps no frames from the
        /// previous movie. ClipPath frames are dropped, as in InitialView.
        /// </summary>
        private void SetShaderProperty(ShaderPropertyController sp, TextInfo info, RepeatedField<FrameEntity> frames, int index)
        {
            svgaAltasImage altasImage = sp.GetComponent<svgaAltasImage>();
            altasImage.material = m;
            altasImage.m_UV = info.m_UV;
            altasImage.m_nIndex = index;
            altasImage.rectTransform.sizeDelta = info.m_ImageSize;

            if (sp.frameEntities == null)
            {
                sp.frameEntities = new List<FrameEntity>();
            }
            else sp.frameEntities.Clear();
            foreach (var frame in frames)
            {
                if (!string.IsNullOrEmpty(frame.ClipPath)) continue;
                sp.frameEntities.Add(frame);
            }
            if (sp.frameEntities.Count > 0)
            {
                _subSpritesList.Add(sp);
            }
        }

        /// <summary>
        /// The child is anchored and pivoted at the top-left, placed at m_Offset and scaled as in
        /// InitialView. Material, UV and index are set afterwards by SetShaderProperty, which also
        /// sets the size again.
        /// </summary>
        private ShaderPropertyController CreateChild(string name)
        {
            GameObject spriteObj = new GameObject(name, typeof(svgaAltasImage));
            spriteObj.GetComponent<svgaAltasImage>().raycastTarget = false;
            spriteObj.transform.SetParent(transform);
            //设置切片大小、位置
            RectTransform rect = spriteObj.GetComponent<RectTransform>();
            rect.anchorMin = new Vector2(0, 1);
            rect.anchorMax = new Vector2(0, 1);
            rect.pivot = new Vector2(0f, 1f);
            rect.localScale = Vector3.one;
            rect.anchoredPosition = m_Offset;
            Vector2 rectSize = m_arrAtlasInfo[name].m_ImageSize;
            rect.sizeDelta = rectSize;
            float scale = 1;
            if (MovieParams.ViewBoxHeight > MovieParams.ViewBoxWidth) scale = MovieParams.ViewBoxWidth / rectSize.x;
            else scale = MovieParams.ViewBoxHeight / rectSize.y;
            rect.localScale = Vector3.one * scale;
            scaleList.Add(1 / scale);
            ShaderPropertyController spc = spriteObj.AddComponent<ShaderPropertyController>();
            return spc;
        }
    }
}
