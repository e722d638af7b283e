/*
 * Runs queued operations that finish in their own time. Each Update starts at most one waiting
 * operation, and only while fewer than maxCount are running. A started operation stays in the
 * running list until Over is called with its handler or its operation; that call removes it, fires
 * its onOver callback and disposes the handler.
 */
using UnityEngine;

/// <summary>
///     异步操作队列
/// </summary>
public class OperateAsyncQueue : OperateQueueBase
{

    /// <summary>
    ///     向队列中添加操作
    /// </summary>
    /// <param name="operate"></param>
    /// <param name="priority"></param>
    /// <returns></returns>
    public OperateAsyncHandler Add(IOperate operate, int priority = maxPriority)
    {
        if (isDisposed)
        {
            return null;
        }
        IOperateHandler opHandler = new OperateAsyncHandler();
        opHandler.Init(this, operate, priority);
        AddOperaterHandler(opHandler);
        return opHandler as OperateAsyncHandler;
    }

    public void Over(OperateAsyncHandler operateHandler)
    {
        if (isDisposed) return;

        operateHandler.Over();
    }

    /// <summary>
    ///     完成正在执行中的操作
    /// </summary>
    /// <param name="operate"></param>
    public void Over(IOperate operate)
    {
        if (isDisposed) return;

        OperateAsyncHandler ophandler = null;
        // The search starts from the newest running entry, so if the same operation is running
        // twice, the later one is ended, and only that one.
        for (int i = runningOps.Count - 1; i >= 0; i--)
        {
            ophandler = runningOps[i] as OperateAsyncHandler;
            if (ophandler.operate == operate)
            {
                Over(ophandler);
                break;
            }
        }
    }

    public override void Update()
    {
        if (isDisposed) return;

        if (waitingOps.Count > 0 && runningOps.Count < maxCount)
        {
            ExecuteNext();
        }
    }
}
