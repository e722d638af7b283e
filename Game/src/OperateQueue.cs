/// <summary>
/// Runs operations synchronously. Each Update starts up to maxCount waiting operations in priority
/// order, and OnExecuteOperate ends each one right after StartOperate, so the running list is empty
/// again before the next one starts.
/// </summary>
public class OperateQueue : OperateQueueBase
{
    public OperateHandler Add(IOperate operate, int priority = maxPriority)
    {
        if (isDisposed)
        {
            return null;
        }
        IOperateHandler opHandler = new OperateHandler();
        opHandler.Init(this, operate, priority);
        AddOperaterHandler(opHandler);
        return opHandler as OperateHandler;
    }

    public override void Update()
    {
        if (isDisposed) return;

        int minCount = System.Math.Min(waitingOps.Count, maxCount);
        if (minCount > 0)
        {
            for (int i = 0; i < minCount; i++)
            {
                ExecuteNext();
            }
        }
    }

    protected override void OnExecuteOperate(IOperateHandler operateHandler)
    {
        base.OnExecuteOperate(operateHandler);
        OnOver(operateHandler);
    }
}
