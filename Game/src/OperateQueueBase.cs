/*
 * Provides the machinery shared by the operation queues: a waiting list kept sorted by priority
 * and a list of running handlers. A subclass creates and initialises a handler, AddOperaterHandler
 * inserts it, ExecuteNext moves it to running, and OnOver fires its callbacks and disposes it.
 * Priority changes and ToFirst reorder only handlers that are still waiting. After Dispose,
 * isDisposed makes each entry point return early.
 */
using System.Collections.Generic;

public abstract class OperateQueueBase
{
    public enum OperateState
    {
        Waiting,
        Runing,
        Over,
        Dispose,
    }

    protected interface IOperateHandler
    {
        OperateState state { get; }
        int priority { get; set; }
        IOperate operate { get; }
        System.Action onStart { get; set; }
        System.Action onOver { get; set; }
        void Init(OperateQueueBase opQueue, IOperate operate, int priority);
        void ToFirst();
        void OnStart();
        void OnOver();
        void Dispose();
    }

    public class OperateHandler : IOperateHandler
    {
        public OperateState state { get; private set; } = OperateState.Waiting;

        protected OperateQueueBase opQueue;

        protected int m_priority = -1;
        /// <summary>
        /// Lower values run earlier. Assigning clamps the value into 0..100, so 150 becomes 100 and
        /// -3 becomes 0. When the value changes, the queue reinserts the handler at its new place.
        /// </summary>
        public int priority
        {
            get { return m_priority; }
            set
            {
                if (value < 0)
                {
                    value = 0;
                }
                else if (value > maxPriority)
                {
                    value = maxPriority;
                }

                if (m_priority != value)
                {
                    m_priority = value;
                    opQueue.OnPriorityChanged(this);
                }
            }
        }

        public IOperate operate { get; protected set; }

        public System.Action onStart { get; set; }
        public System.Action onOver { get; set; }

        void IOperateHandler.Init(OperateQueueBase opQueue, IOperate operate, int priority)
        {
            this.opQueue = opQueue;
            this.operate = operate;
            // Init writes the field directly, so the starting priority is not clamped here;
            // AddOperaterHandler places the handler.
            this.m_priority = priority;
            state = OperateState.Waiting;
        }

        public void ToFirst()
        {
            // Writes the field rather than the property, so no sorted reinsertion happens; instead
            // the handler moves to the head of the waiting list, ahead of other priority-0
            // entries.
            m_priority = minPriority;
            opQueue.ToFirst(this);
        }

        void IOperateHandler.OnStart()
        {
            state = OperateState.Runing;
            if (onStart != null)
            {
                onStart();
            }
        }

        void IOperateHandler.OnOver()
        {
            state = OperateState.Over;
            if (onOver != null)
            {
                onOver();
            }
        }

        void IOperateHandler.Dispose()
        {
            state = OperateState.Dispose;
            onStart = null;
            onOver = null;
            opQueue = null;
            operate = null;
            m_priority = 0;
        }
    }
    public class OperateAsyncHandler : OperateHandler
    {
        public void Over()
        {
            // After the handler has been disposed, opQueue is null, so a second Over call does
            // nothing.
            if (opQueue == null) return;
            opQueue.OnOver(this);
        }
    }

    public bool isDisposed = false;
    public int maxCount = 10;
    protected const int minPriority = 0, maxPriority = 100;
    protected List<IOperateHandler> runningOps = new List<IOperateHandler>();
    protected LinkedList<IOperateHandler> waitingOps = new LinkedList<IOperateHandler>();

    public abstract void Update();

    public virtual void Dispose()
    {
        isDisposed = true;
        maxCount = 0;
        if (runningOps != null)
        {
            runningOps.Clear();
            runningOps = null;
        }

        if (waitingOps != null)
        {
            waitingOps.Clear();
            waitingOps = null;
        }
    }

    protected virtual void OnOver(IOperateHandler opHandler)
    {
        if (isDisposed) return;

        // Only running handlers are ended, so ending one that is waiting or already ended has no
        // effect.
        if (runningOps.Contains(opHandler))
        {
            runningOps.Remove(opHandler);
            opHandler.OnOver();
            opHandler.Dispose();
        }
    }

    protected void OnPriorityChanged(IOperateHandler opHandler)
    {
        if (isDisposed) return;

        // Running or finished handlers are not moved, and a lone waiting entry has nowhere to go.
        if (!waitingOps.Contains(opHandler)
            || waitingOps.Count <= 1)
        {
            return;
        }
        waitingOps.Remove(opHandler);
        AddOperaterHandler(opHandler);
    }

    protected void ToFirst(IOperateHandler opHandler)
    {
        if (isDisposed) return;

        if (!waitingOps.Contains(opHandler)
            || waitingOps.Count <= 1)
        {
            return;
        }
        waitingOps.Remove(opHandler);
        waitingOps.AddFirst(opHandler);
    }

    protected void AddOperaterHandler(IOperateHandler opHandler)
    {
        if (isDisposed) return;

        int priority = opHandler.priority;
        // Keeps the list in ascending priority order. A handler with maxPriority, or one added to
        // an empty list, goes to the tail. Otherwise the walk goes from the tail toward the head
        // and inserts after the first node whose priority is equal or lower, so equal priorities
        // keep their arrival order. Example: with [0, 5, 100], adding 5 passes 100 and gives [0,
        // 5, 5, 100]; adding -1 finds no lower node and goes first.
        if (priority == maxPriority
            || waitingOps.Count == 0)
        {
            waitingOps.AddLast(opHandler);
        }
        else
        {
            LinkedListNode<IOperateHandler> node = waitingOps.Last;
            bool isAdd = false;
            while (node != null)
            {
                if (node.Value.priority == priority)
                {
                    waitingOps.AddAfter(node, opHandler);
                    isAdd = true;
                    break;
                }
                if (node.Value.priority < priority)
                {
                    waitingOps.AddAfter(node, opHandler);
                    isAdd = true;
                    break;
                }

                node = node.Previous;
            }

            if (!isAdd)
            {
                waitingOps.AddFirst(opHandler);
            }
        }
    }

    protected void ExecuteNext()
    {
        if (isDisposed) return;

        if (!(waitingOps.Count > 0)) return;

        IOperateHandler ophandler = waitingOps.First.Value;
        waitingOps.RemoveFirst();
        // A handler whose operation is null is taken off the waiting list but never runs.
        // StartOperate is called before OnStart, so onStart sees an operation that has already
        // started.
        if (ophandler != null
            && ophandler.operate != null)
        {
            runningOps.Add(ophandler);
            ophandler.operate.StartOperate();
            OnExecuteOperate(ophandler);
        }
    }

    protected virtual void OnExecuteOperate(IOperateHandler operateHandler)
    {
        if (operateHandler == null) return;
        operateHandler.OnStart();
    }
}
