/*
 * A generic pool built on TW.Pool's BasePool that also exposes its cache as an enumerable. The
 * constructor is protected, so outside code gets instances through Build, which forwards the sizes
 * and callbacks and then calls Init.
 */
using System;
using System.Collections.Generic;
using TW.Pool;

public class CSharpPool<T> : BasePool<T>
{
    public IEnumerable<T> Cache { get { return _Cache; } }

    public static CSharpPool<T> Build(int initSize, int maxSize, Func<T> creator, Action<T> onBorrow, Action<T> onReturn, Action<T> onDestroy)
    {
        var pool = new CSharpPool<T>(initSize, maxSize, creator, onBorrow, onReturn, onDestroy);
        pool.Init();
        return pool;
    }

    protected CSharpPool(int initSize, int maxSize, Func<T> creator, Action<T> onBorrow, Action<T> onReturn, Action<T> onDestroy) : base(initSize, maxSize, creator, onBorrow, onReturn, onDestroy) { }
}
