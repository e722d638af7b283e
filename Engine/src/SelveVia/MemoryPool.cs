using System.Collections.Generic;

namespace SelveVia
{
    /// <summary>
    /// Keeps freed instances for reuse, up to a fixed count. Alloc gives null when the pool is
    /// empty, and the caller then makes a new instance; a Free past the count drops the instance.
    /// </summary>
    public class MemoryPool<T> where T : class
    {
        private readonly int mMaxCount;
        private readonly Stack<T> mFree = new Stack<T>();

        public MemoryPool(int maxCount)
        {
            mMaxCount = maxCount;
        }

        public T Alloc()
        {
            return mFree.Count > 0 ? mFree.Pop() : null;
        }

        public void Free(T obj)
        {
            if (obj == null || mFree.Count >= mMaxCount || mFree.Contains(obj))
                return;
            mFree.Push(obj);
        }
    }
}
