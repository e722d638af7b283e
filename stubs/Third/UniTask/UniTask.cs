// Stand-in of Cysharp's UniTask: UniTask and UniTask<T> wrap a Task (async methods returning
// UniTask<T> are built on the Task builder), UniTaskCompletionSource wraps a TaskCompletionSource,
// and the frame waits resume on the engine's main thread at the next frame.
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Cysharp.Threading.Tasks
{
    /// <summary>
    /// Only UniTask&lt;T&gt; carries a method builder here, so an async method cannot return plain
    /// UniTask, which UniTask allows.
    /// </summary>
    public readonly struct UniTask
    {
        readonly Task m_Task;

        public UniTask(Task task)
        {
            m_Task = task;
        }

        internal Task AsTask() => m_Task ?? Task.CompletedTask;

        /// <summary>
        /// Being backed by a Task, this can be awaited more than once, which a real UniTask does
        /// not allow.
        /// </summary>
        public TaskAwaiter GetAwaiter() => AsTask().GetAwaiter();

        /// <summary>Resumes at the next frame of the engine's loop.</summary>
        public static UniTask NextFrame()
        {
            var done = new TaskCompletionSource<bool>();
            SynchronizationContext context = SynchronizationContext.Current;
            // With no SynchronizationContext this completes at once, whereas UniTask waits for the
            // next frame of the player loop either way.
            if (context == null) done.SetResult(true);
            else context.Post(_ => done.SetResult(true), null);
            return new UniTask(done.Task);
        }

        public static UniTask WaitForEndOfFrame() => NextFrame();
    }

    [AsyncMethodBuilder(typeof(CompilerServices.AsyncUniTaskMethodBuilder<>))]
    public readonly struct UniTask<T>
    {
        readonly Task<T> m_Task;

        public UniTask(Task<T> task)
        {
            m_Task = task;
        }

        internal Task<T> AsTask() => m_Task ?? Task.FromResult(default(T));

        public TaskAwaiter<T> GetAwaiter() => AsTask().GetAwaiter();
    }

    public class UniTaskCompletionSource
    {
        readonly TaskCompletionSource<bool> m_Source = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

        public UniTask Task => new UniTask(m_Source.Task);

        public bool TrySetResult() => m_Source.TrySetResult(true);
    }

    public class UniTaskCompletionSource<T>
    {
        readonly TaskCompletionSource<T> m_Source = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);

        public UniTask<T> Task => new UniTask<T>(m_Source.Task);

        public bool TrySetResult(T result) => m_Source.TrySetResult(result);
    }
}

namespace Cysharp.Threading.Tasks.CompilerServices
{
    public struct AsyncUniTaskMethodBuilder<T>
    {
        AsyncTaskMethodBuilder<T> m_Builder;

        public static AsyncUniTaskMethodBuilder<T> Create() => new AsyncUniTaskMethodBuilder<T> { m_Builder = AsyncTaskMethodBuilder<T>.Create() };

        public UniTask<T> Task => new UniTask<T>(m_Builder.Task);

        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine => m_Builder.Start(ref stateMachine);

        public void SetStateMachine(IAsyncStateMachine stateMachine) => m_Builder.SetStateMachine(stateMachine);

        public void SetResult(T result) => m_Builder.SetResult(result);

        public void SetException(Exception exception) => m_Builder.SetException(exception);

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine
            => m_Builder.AwaitOnCompleted(ref awaiter, ref stateMachine);

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine
            => m_Builder.AwaitUnsafeOnCompleted(ref awaiter, ref stateMachine);
    }
}
