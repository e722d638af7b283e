/// <summary>
/// What a GifCacheData tells those waiting on it: its bytes arrived, all its frames are decoded,
/// or one more frame is.
/// </summary>
public delegate void ByteDataLoadedCallback();

public delegate void GifCacheCompleteCallback(GifCacheData data);

public delegate void GifCacheFrameLoadCallback(GifCacheData data, int frameIndex);
