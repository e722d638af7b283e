/*
 * Pools byte arrays by size in one instance that survives scene loads. Get rounds the requested
 * length up to an aligned size, then reuses a queued array of exactly that size or allocates a new
 * one, and records it as rented with a tag. Return accepts only arrays that are currently rented,
 * queues them under their length and nulls the caller's reference. Running byte and count totals
 * follow each move and can be read through GetMemoryStats or shown on screen by OnGUI. Neither
 * path clears an array, so reused arrays may still hold old data.
 */
using System.Collections.Generic;
using UnityEngine;

public class ByteArrayPool : MonoBehaviour
{
    static ByteArrayPool _instance;
    /// <summary>
    /// Created on first access as a new GameObject that is kept across scene loads. The final line
    /// re-enters the getter, which now returns the stored instance.
    /// </summary>
    public static ByteArrayPool Instance
    {
        get
        {
            if (_instance != null)
            {
                return _instance;
            }

            GameObject go = new GameObject("__ByteArrayPool");

            _instance = go.AddComponent<ByteArrayPool>();

            DontDestroyOnLoad(go);
                                
            return Instance;
        }
    }

    void Awake()
    {

    }
    /// <summary>
    /// Rounds up to a multiple of a power-of-two step that grows with size, so nearby requests
    /// share one pool queue. For example, 100 uses step 32 and gives 128, 1000 uses 128 and gives
    /// 1024, 5000 uses 512 and gives 5120, and 0 stays 0.
    /// </summary>
    int AlignmentLength(int length)
    {
        int alignment;
        if (length <= 64)
        {
            alignment = 8;
        }
        else if (length <= 128)
        {
            alignment = 32;
        }
        else if (length <= 256)
        {
            alignment = 64;
        }
        else if (length <= 1024)
        {
            alignment = 128;
        }
        else if (length < 4096)
        {
            alignment = 256;
        }
        else
        {
            alignment = 512;
        }

        // Adding step−1 and then clearing the low bits rounds up; this works only because every
        // step is a power of two.
        int newLength = (length + alignment - 1) & ~(alignment - 1);
        return newLength;
    }

    /// <summary>
    /// Keys compare by reference, so each rented array is one entry regardless of its contents.
    /// </summary>
    Dictionary<byte[], BufferInfo> _rentedArrays = new Dictionary<byte[], BufferInfo>();
    /// <summary>
    /// Queues of free arrays, keyed by exact length.
    /// </summary>
    Dictionary<int, Queue<byte[]>> _pool = new Dictionary<int, Queue<byte[]>>();

    [DisplayName("total")]
    long _totalAllocatedBytes = 0;

    [DisplayName("used")]
    long _usedBytes = 0;

    [DisplayName("unused")]
    long _unusedBytes = 0;

    [DisplayName("bufferUsed")]
    int _bufferUsed = 0;

    [DisplayName("bufferUnused")]
    int _bufferUnused = 0;

    public bool _showGUI = false;

    struct BufferInfo
    {
        public int tag;
    }

    public byte[] Get(int length, int tag = 0)
    {
        length = AlignmentLength(length);

        byte[] buffer;

        Queue<byte[]> q;
        // A request is served only from the queue of its aligned length; arrays in other queues
        // are never used for it.
        if (_pool.TryGetValue(length, out q) && q.Count > 0)
        {
            buffer = q.Dequeue();
            _unusedBytes -= length;
            _bufferUnused--;
        }
        else
        {
            buffer = new byte[length];
            _totalAllocatedBytes += length;
        }

        if (_rentedArrays != null)
        {
            // Add throws if the array is already present. That cannot happen for arrays taken from
            // the queues, because Return removed them from this table.
            _rentedArrays.Add(buffer, new BufferInfo { tag = tag });
        }

        _usedBytes += length;

        _bufferUsed++;

        return buffer;
    }

    public bool Return(ref byte[] array)
    {
        if (array == null)
        {
            return false;
        }

        if (_rentedArrays != null)
        {
            BufferInfo info;
            // Rejects arrays this pool did not hand out or has already taken back, so returning
            // the same array twice yields false and changes no counters.
            if (!_rentedArrays.TryGetValue(array, out info))
            {
                return false;
            }
        }

        // The length is already aligned, because only arrays from Get pass the check above, so it
        // matches the queue Get will look in.
        int length = array.Length;

        if (_rentedArrays != null)
        {
            _rentedArrays.Remove(array);
        }

        _usedBytes -= length;

        if (!_pool.ContainsKey(length))
        {
            _pool[length] = new Queue<byte[]>();
        }

        _pool[length].Enqueue(array);

        _unusedBytes += length;

        _bufferUsed--;
        _bufferUnused++;

        // Clears the caller's variable so it cannot keep using a buffer that may be handed out
        // again.
        array = null;

        return true;
    }

    public void GetMemoryStats(out long totalAllocated, out long used, out long unused)
    {
        totalAllocated = _totalAllocatedBytes;
        used = _usedBytes;
        unused = _unusedBytes;
    }

    void OnDestroy() 
    { 

    }

    /// <summary>
    /// Logs, as errors, how many rented arrays with the given tag exist per length, plus their
    /// total bytes; a tag with none logs nothing. For three 128-byte arrays with tag 5, it prints
    /// length:128 with count:3.
    /// </summary>
    void DumpByTag(int tag)
    {
        if (_rentedArrays == null)
        {
            return;
        }

        Dictionary<int, int> count = new Dictionary<int, int>();
        int totalCount = 0;
        int totalLength = 0;

        foreach (var kvp in _rentedArrays)
        {
            byte[] arr = kvp.Key;
            if (kvp.Value.tag == tag)
            {
                int c;
                // A missing length leaves c at 0, so the first array of that length counts as 1.
                if (count.TryGetValue(arr.Length, out c))
                {
                }

                count[arr.Length] = ++c;
                totalCount++;
                totalLength += arr.Length;
            }
        }

        if (totalCount > 0)
        {
            Debug.LogError("==================DumpByTag Begin " + tag + " Count: " + totalCount + " Length: " + string.Format("{0:N}", totalLength));

            string s = string.Empty;

            foreach (var kvp in count)
            {
                s += string.Format("length:{0}\tcount:{1}\n", kvp.Key, kvp.Value);
            }

            Debug.LogError(s);

            Debug.LogError("==================DumpByTag End " + tag);
        }            
    }

    /// <summary>
    /// The buttons only serve as large labels; clicking them does nothing. The X toggle at the
    /// bottom turns the panel off by clearing _showGUI.
    /// </summary>
    void OnGUI()
    {
        if (_showGUI)
        {
            GUIStyle _style1 = new GUIStyle();
            _style1.alignment = TextAnchor.MiddleLeft;
            _style1.fontSize = 64;
            _style1.normal.textColor = Color.green;

            float offset = 0;
            float height = 60;

            GUI.Box(new Rect(0, 0, 1000, height * 6), string.Empty);

            if (GUI.Button(new Rect(0, offset, 1000, height), string.Format("Total:{0:N0}", _totalAllocatedBytes), _style1))
            {
            }

            offset += height;

            if (GUI.Button(new Rect(0, offset, 1000, height), string.Format("Used:{0:N0}", this._usedBytes), _style1))
            {

            }

            offset += height;

            if (GUI.Button(new Rect(0, offset, 1000, height), string.Format("Unused:{0:N0}", this._unusedBytes), _style1))
            {

            }

            offset += height;

            if (GUI.Button(new Rect(0, offset, 1000, height), string.Format("UsedNum:{0:N0}", this._bufferUsed), _style1))
            {

            }

            offset += height;

            if (GUI.Button(new Rect(0, offset, 1000, height), string.Format("UnusedNum:{0:N0}", this._bufferUnused), _style1))
            {

            }

            offset += height;

            _showGUI = GUI.Toggle(new Rect(0, offset, 100, height), _showGUI, "X", _style1);
        }
    }
}
