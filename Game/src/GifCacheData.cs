/*
 * Holds one cached GIF: its source URL, raw bytes, decoded frame textures, decode metadata and
 * load status, plus a reference count and lock that decide when it may be freed. Assigning
 * BytesData marks the load successful and fires a one-shot callback. Release destroys the frames'
 * Unity objects and clears the data and callbacks.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GifCacheData
{
    /// <summary>
    /// Shared by all instances: each constructor takes the current value and then increments it, so
    /// IDs run 0, 1, 2 in creation order.
    /// </summary>
    public static int Index;

    public List<GifTexture> GifTexList = new List<GifTexture>(10);

    public string URL;
    public int FileType = -1;
    public int LoopCount;
    public int Width;
    public int Height;
    public ProGifDecoder.GifInfo GifInfo;
    public int TotalFrame;
    public bool IsComplete;
    public enum DataLoadStatus
    {
        None,
        Success,
        Fail,
    }

    public DataLoadStatus LoadStatus = DataLoadStatus.None;

    public int ID;
    public GifCacheData()
    {
        ID = Index++;
    }

    private byte[] _BytesData;
    public byte[] BytesData
    {
        get => _BytesData;
        // Any assignment, even null, sets Success and fires the pending callback once, then clears
        // it so later assignments do not fire it again.
        set
        {
            _BytesData = value;
            LoadStatus = DataLoadStatus.Success;
            OnByteDataLoadedCallback?.Invoke();
            OnByteDataLoadedCallback = null;
        }
    }

    /// <summary>
    /// 引用计数 不为0 表示引用中
    /// </summary>
    public int ReferenceCount;

    /// <summary>
    /// 锁定 true为锁定中
    /// </summary>
    public bool IsLock;
    /// <summary>
    /// A count of 1 blocks release; after RemoveReference brings it to 0, the data is releasable
    /// only if IsLock is false.
    /// </summary>
    public bool IsRelease => ReferenceCount <= 0 && !IsLock;
    /// <summary>
    /// 增加引用计数
    /// </summary>
    public void AddReference()
    {
        ReferenceCount++;
    }
    /// <summary>
    /// 减少引用计数
    /// </summary>
    public void RemoveReference()
    {
        ReferenceCount--;
    }

    /// <summary>
    /// 锁定gif数据以防被清理
    /// </summary>
    public void Lock()
    {
        IsLock = true;
    }

    public void UnLock()
    {
        IsLock = false;
    }

    public ByteDataLoadedCallback OnByteDataLoadedCallback;
    public GifCacheCompleteCallback OnCompleteCallback;
    public GifCacheFrameLoadCallback OnFrameLoadCallback;
    /// <summary>
    /// ID, ReferenceCount, IsLock and the size and frame fields are left unchanged.
    /// </summary>
    public void Release()
    {
        foreach (var texture in GifTexList)
        {
            if (texture.m_texture2d != null)
            {
                Object.Destroy(texture.m_texture2d);
                texture.m_texture2d = null;
            }
            if (texture.m_Sprite != null)
            {
                Object.Destroy(texture.m_Sprite);
                texture.m_Sprite = null;
            }

            texture.m_Colors = null;
        }

        URL = null;
        GifTexList.Clear();
        _BytesData = null;
        GifInfo = null;
        LoadStatus = DataLoadStatus.None;
        IsComplete = false;
        OnByteDataLoadedCallback = null;
        OnCompleteCallback = null;
        OnFrameLoadCallback = null;
    }
}
