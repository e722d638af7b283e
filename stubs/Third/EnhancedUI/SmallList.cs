// Stand-in of EnhancedUI's SmallList: a growable list with its items in an array.
using System;

namespace EnhancedUI
{
    public class SmallList<T>
    {
        public T[] data = new T[0];
        public int Count;

        public T this[int i]
        {
            get => data[i];
        }

        public void Add(T item)
        {
            if (Count == data.Length) Array.Resize(ref data, Math.Max(4, data.Length * 2));
            data[Count++] = item;
        }

        public void Clear()
        {
            Array.Clear(data, 0, data.Length);
            Count = 0;
        }
    }
}
