/// <summary>
/// Keeps a capped, least-recently-used cache of textures and sprites under string keys, handed out
/// as ICacheData through one lazily created instance. The dictionary holds the entries, and the
/// linked list holds the same keys ordered from most recent at the front to least recent at the
/// back. Every add, hit, eviction and removal updates both collections together. Lookups go through
/// GetCacheData, which drops entries whose texture has become null and moves hits to the front.
/// Adds evict from the back until there is room for the new key.
/// </summary>
public class TextureCacheMgr
{
    /// <summary>
    /// Centre pivot used by the parameterless GetSprite.
    /// </summary>
    private static readonly UnityEngine.Vector2 defaultPivot = new UnityEngine.Vector2(0.5f, 0.5f);
    /// <summary>
    /// 缓存数据
    /// </summary>
    public interface ICacheData
    {
        UnityEngine.Texture2D texture { get;}
        /// <summary>
        /// 获取当前的2d图片
        /// </summary>
        /// <returns></returns>
        UnityEngine.Sprite GetSprite();
        /// <summary>
        /// 获取一个2d图片
        /// </summary>
        /// <param name="pivot">设置锚点 {0-1} {0.5,0.5}为中心点</param>
        /// <returns></returns>
        UnityEngine.Sprite GetSprite(UnityEngine.Vector2 pivot);
    }

    /// <summary>
    /// 缓存数据
    /// </summary>
    protected class CacheData : ICacheData
    {
        public UnityEngine.Texture2D texture { get; private set; }
        private UnityEngine.Sprite _sprite;
        public UnityEngine.Texture2D GetTexture()
        {
            return texture;
        }
        /// <summary>
        /// Converts the sprite pivot from pixels to the 0..1 range by dividing by the sprite rect
        /// size. For example, pivot (32,16) in a 64x64 rect gives (0.5,0.25). Entries built from a
        /// texture alone report (0,0).
        /// </summary>
        public UnityEngine.Vector2 spritePiviot
        {
            get
            {
                return _sprite == null ? new UnityEngine.Vector2(0f, 0f) : new UnityEngine.Vector2(_sprite.pivot.x / _sprite.rect.width, _sprite.pivot.y / _sprite.rect.height);
            }
        }

        public CacheData(UnityEngine.Texture2D texture)
        {
            this.texture = texture;
        }
        public CacheData(UnityEngine.Sprite sprite)
        {
            this._sprite = sprite;
            this.texture = _sprite.texture;
        }
        public UnityEngine.Sprite GetSprite()
        {
            return GetSprite(defaultPivot);
        }
        /// <summary>
        /// Returns the stored sprite only when one exists and the requested pivot matches its
        /// normalized pivot. Otherwise it builds a new sprite spanning the whole texture on every
        /// call, which is not stored, and it returns null when the texture is gone.
        /// </summary>
        public UnityEngine.Sprite GetSprite(UnityEngine.Vector2 pivot)
        {
            if (pivot == this.spritePiviot && _sprite != null)
            {
                return _sprite;
            }
            else if (texture == null)
                return null;
            UnityEngine.Sprite sp = UnityEngine.Sprite.Create(this.texture, new UnityEngine.Rect(0, 0, texture.width, texture.height), pivot);
            return sp;
        }

        /// <summary>
        /// Only drops this entry's references; the texture and sprite objects themselves are not
        /// destroyed here.
        /// </summary>
        public void Dispose()
        {
            texture = null;
            _sprite = null;
        }
    }

    /// <summary>
    /// 缓存的图片，根据短时间使用的次数，长时间未使用的情况等因素，来检查那些资源是可以释放
    /// </summary>
    private System.Collections.Generic.Dictionary<string, CacheData> cache;

    /// <summary>
    /// LRU 策略排序列表
    /// </summary>
    private System.Collections.Generic.LinkedList<string> lruList;

    private static TextureCacheMgr _inst;
    /// <summary>
    /// Created on first access; the constructor is private, so this is the only way to obtain an
    /// instance.
    /// </summary>
    public static TextureCacheMgr Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new TextureCacheMgr();
            }
            return _inst;
        }
    }

    /// <summary>
    /// 缓存数量
    /// </summary>
    public int Count => cache == null ? 0 : cache.Count;

    /// <summary>
    /// 缓冲区大小
    /// </summary>
    private int capacity = 50;
    private TextureCacheMgr()
    {
        cache = new System.Collections.Generic.Dictionary<string, CacheData>();
        lruList = new System.Collections.Generic.LinkedList<string>();
    }

    /// <summary>
    /// 设置容量
    /// </summary>
    /// <param name="capacity"></param>
    public void SetCapacity(int capacity)
    {
        // Values below 1 are raised to 1, so at least one entry can be kept.
        if (capacity < 1) capacity = 1;
        this.capacity = capacity;
        // Evicts until the count is below the new capacity. For example, capacity 3 with 5 entries
        // evicts the 3 oldest and leaves 2, which is the same room AddToCache makes before
        // inserting.
        while (Count >= this.capacity)
        {
            //清理当前最不适用的资源
            EvictLRUEntry();
        }
    }

    /// <summary>
    /// 获取缓存数据
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    private CacheData GetCacheData(string key)
    {
        CacheData value = null;
        if (cache.TryGetValue(key, out value))
        {
            //value_ == null || value_.texture == null 可能会被因为状态改变导致无效
            if (value == null || value.texture == null)
            {
                // Stale entries are removed from both the dictionary and the LRU list, so the
                // caller sees a miss and can reload.
                Remove(key);
                value = null;
            }
        }
        if (value != null)
        {
            // A hit moves the key to the front, which protects it from the next eviction.
            UpdateLRU(key);
        }
        return value;
    }

    /// <summary>
    /// 尝试获取一个纹理
    /// </summary>
    /// <param name="key"></param>
    /// <param name="texture"></param>
    /// <returns>返回为false 时，load</returns>
    public bool TryGetTexture(string key, out UnityEngine.Texture2D texture)
    {
        var data = GetCacheData(key);
        if (data == null)
        {
            texture = null;
            return false;
        }
        texture = data.texture;
        // Reports false when the entry has no texture, so the caller should load it.
        return texture != null;
    }

    /// <summary>
    /// 尝试获取一个图片
    /// </summary>
    /// <param name="key"></param>
    /// <param name="sprite"></param>
    /// <returns>返回为false 时，load</returns>
    public bool TryGetSprite(string key, out UnityEngine.Sprite sprite)
    {
        var data = GetCacheData(key);
        if (data == null)
        {
            sprite = null;
            return false;
        }
        // Uses the centre pivot, so a sprite-backed entry whose pivot is not centred yields a
        // newly built sprite rather than the cached one.
        sprite = data.GetSprite();
        return sprite != null;
    }

    /// <summary>
    /// Exposes the entry itself so the caller can pick pivots later; it goes through GetCacheData,
    /// so it also refreshes recency.
    /// </summary>
    public bool TryGetCacheData(string key, out ICacheData cacheData)
    {
        cacheData = GetCacheData(key);
        return cacheData != null;
    }

    /// <summary>
    /// 获取一个图片
    /// </summary>
    /// <param name="key"></param>
    /// <param name="pivot"></param>
    /// <param name="sprite"></param>
    /// <returns>返回为false 时，load</returns>
    public bool TryGetSprite(string key, UnityEngine.Vector2 pivot, out UnityEngine.Sprite sprite)
    {
        var data = GetCacheData(key);
        if (data == null)
        {
            sprite = null;
            return false;
        }
        sprite = data.GetSprite(pivot);
        return sprite != null;
    }
    /// <summary>
    /// 新增一个缓存数据
    /// </summary>
    /// <param name="key"></param>
    /// <param name="texture"></param>
    /// <returns></returns>
    public ICacheData AddToCache(string key, UnityEngine.Texture2D texture)
    {
        if (texture == null) return null;
        // A duplicate key is rejected with a warning, and the existing entry is left untouched and
        // is not promoted.
        if (cache.ContainsKey(key))
        {
            Debugger.LogWarning("TextureCacheMgr AddToCache Error: key:" + key + " 已经存在！");
            return null;
        }
        if (capacity > 0)
        {
            // Makes room first so the count never exceeds capacity after insertion; the new key
            // starts at the front as most recent.
            while (Count >= capacity)
            {
                //清理当前最不适用的资源
                EvictLRUEntry();
            }
        }
        var cacheData = new CacheData(texture);
        cache[key] = cacheData;
        lruList.AddFirst(key);
        return cacheData;
    }
    /// <summary>
    /// 判断是否有此缓存
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public bool HasKey(string key)
    {
        if (string.IsNullOrEmpty(key))
            return false;
        return cache.ContainsKey(key);
    }

    /// <summary>
    /// 新增一个缓存数据
    /// </summary>
    /// <param name="key"></param>
    /// <param name="sprite"></param>
    /// <returns></returns>
    public ICacheData AddToCache(string key, UnityEngine.Sprite sprite)
    {
        if (sprite == null) return null;
        if (cache.ContainsKey(key))
        {
            Debugger.LogWarning("TextureCacheMgr AddToCache Error: key:" + key + " 已经存在！");
            return null;
        }
        if (capacity > 0)
        {
            while (Count >= capacity)
            {
                //清理当前最不适用的资源
                EvictLRUEntry();
            }
        }
        var cacheData = new CacheData(sprite);
        cache[key] = cacheData;
        lruList.AddFirst(key);
        return cacheData;
    }

    /// <summary>
    /// 新增一个缓存数据
    /// </summary>
    /// <param name="key"></param>
    /// <param name="bytes"></param>
    /// <returns></returns>
    public ICacheData AddToCache(string key, byte[] bytes)
    {
        if (bytes == null)
        {
            return null;
        }
        // LoadImage resizes this texture to the decoded image's dimensions, so the initial 2x2
        // size does not last. The texture then goes through the texture overload, including its
        // duplicate-key check.
        UnityEngine.Texture2D texture = new UnityEngine.Texture2D(2, 2);
        texture.LoadImage(bytes);
        return AddToCache(key, texture);
    }

    /// <summary>
    /// 更新排序列表
    /// </summary>
    private void UpdateLRU(string key)
    {
        // LinkedList.Remove(string) searches the list, so each promotion costs time proportional
        // to the number of cached keys.
        lruList.Remove(key);
        lruList.AddFirst(key);
    }

    /// <summary>
    /// 从缓存中，剔除最少使用的一条数据，并释放掉一些资源
    /// </summary>
    private void EvictLRUEntry()
    {
        if (Count == 0) return;
        // The tail of the list is the least recently added or used key, and it is removed from
        // both collections.
        var tailKey = lruList.Last.Value;
        lruList.RemoveLast();
        cache[tailKey]?.Dispose(); //释放资源
        cache.Remove(tailKey);
    }

    /// <summary>
    /// 移除资源
    /// </summary>
    /// <param name="key"></param>
    private void Remove(string key)
    {
        // Only called for keys already found in the dictionary; the indexer on cache would throw
        // for a missing key.
        this.lruList.Remove(key);
        this.cache[key]?.Dispose(); //释放资源
        this.cache.Remove(key);
    }

    /// <summary>
    /// 全部清除
    /// </summary>
    public void Clear()
    {
        // Disposes every entry before emptying both collections, keeping them consistent.
        foreach (var item in cache)
        {
            item.Value?.Dispose();
        }
        cache.Clear();
        lruList.Clear();
    }

    public void Destory()
    {
        Clear();
        // After this, Count reports 0 because it checks for a null dictionary.
        cache = null;
        lruList = null;
    }
}
