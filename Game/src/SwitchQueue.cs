/*
 * Provides a double-buffered queue: producers Push into one queue under a lock, while one consumer
 * drains the other with Empty and Pop without locking. Switch swaps the two under the same lock so
 * that pushed items become visible, and Utility.Swap exchanges the references.
 */
using System.Collections;

public class Utility
{
    public static void Swap<QT>(ref QT t1, ref QT t2)
    {
        QT tmp = t2;
        QT v1 = t1;
        t1 = tmp;
        t2 = v1;
    }
}

// 原始版本，非线程安全
// 不得直接用lock来保护该结构，会造成Swap时发生等待；
// 应该把锁和此结构封装，即不关闭此结构本身的线程安全性，而封装其操作入口的安全性；
// 当然，目前客户端的用法是基本线程安全的。
public class SwitchQueue<T> where T : class
{
    private Queue mConsumeQueue; // For pop. 消费主要来源
    private Queue mProduceQueue; // For push. 响应网络层传入的数据（向队列队尾压数据
    private readonly object mLock = new object();
    
    public SwitchQueue()
    {
        mConsumeQueue = new Queue(16); // default.
        mProduceQueue = new Queue(16); // default.
    }

    public SwitchQueue(int capcity)
    {
        mConsumeQueue = new Queue(capcity);
        mProduceQueue = new Queue(capcity);
    }

    // pushing queue.
    // 响应网络层传入的数据（向队列队尾压数据
    public void Push(T obj)
    {
        lock (mLock)
        {
            mProduceQueue.Enqueue(obj);
        }
    }

    // poping queue, make sure not empty.
    // 消费主要来源,消费未处理过的消息（从对头拿数据
    public T Pop()
    {
        return (T) mConsumeQueue.Dequeue();
    }

    public bool Empty()
    {
        return mConsumeQueue.Count == 0;
    }

    public void Switch()
    {
        lock (mLock)
        {
            // Items left unconsumed move to the produce side, where later pushes queue behind them
            // until the next Switch.
            Utility.Swap(ref mConsumeQueue, ref mProduceQueue);
        }
    }

    public void Clear()
    {
        lock (mLock)
        {
            mConsumeQueue.Clear();
            mProduceQueue.Clear();
        }
    }
}
