using System;
using System.Collections.Generic;

namespace TW.Pool
{
    /// <summary>
    /// A pool of T made by creator; Init fills it with initSize items, and it keeps at most
    /// maxSize.
    /// </summary>
    public class BasePool<T>
    {
        protected readonly Stack<T> _Cache = new Stack<T>();
        protected readonly int _InitSize;
        protected readonly int _MaxSize;
        protected readonly Func<T> _Creator;
        protected readonly Action<T> _OnBorrow;
        protected readonly Action<T> _OnReturn;
        protected readonly Action<T> _OnDestroy;

        protected BasePool(int initSize, int maxSize, Func<T> creator, Action<T> onBorrow, Action<T> onReturn, Action<T> onDestroy)
        {
            _InitSize = initSize;
            _MaxSize = maxSize;
            _Creator = creator;
            _OnBorrow = onBorrow;
            _OnReturn = onReturn;
            _OnDestroy = onDestroy;
        }

        protected void Init()
        {
            while (_Cache.Count < _InitSize && _Cache.Count < _MaxSize)
            {
                _Cache.Push(_Creator());
            }
        }
    }
}
