// Stand-in of Cysharp's UniTask: UniTask and UniTask<T> wrap a Task (async methods returning them
// are built on the Task builders), UniTaskCompletionSource wraps a TaskCompletionSource, and the
// frame waits resume on the engine's main thread at the next frame.
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Cysharp.Threading.Tasks
{
    [AsyncMethodBuilder(typeof(CompilerServices.AsyncUniTaskMethodBuilder))]
    public readonly struct UniTask
    {
        readonly Task m_Task;

        public UniTask(Task task)
        {
            m_Task = task;
        }

        internal Task AsTask() => m_Task ?? Task.CompletedTask;

        public TaskAwaiter GetAwaiter() => AsTask().GetAwaiter();

        public static UniTask CompletedTask => new UniTask(Task.CompletedTask);

        public static UniTask<T> FromResult<T>(T value) => new UniTask<T>(Task.FromResult(value));

        public static UniTask Delay(int millisecondsDelay, bool ignoreTimeScale = false, CancellationToken cancellationToken = default)
            => new UniTask(Task.Delay(millisecondsDelay, cancellationToken));

        /// <summary>Resumes at the next frame of the engine's loop.</summary>
        public static UniTask NextFrame()
        {
            var done = new TaskCompletionSource<bool>();
            SynchronizationContext context = SynchronizationContext.Current;
            if (context == null) done.SetResult(true);
            else context.Post(_ => done.SetResult(true), null);
            return new UniTask(done.Task);
        }

        public static UniTask Yield() => NextFrame();

        public static UniTask WaitForEndOfFrame() => NextFrame();

        public void Forget()
        {
            AsTask().ContinueWith(t => UnityEngine.Debug.LogException(t.Exception), TaskContinuationOptions.OnlyOnFaulted);
        }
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

        public void Forget()
        {
            AsTask().ContinueWith(t => UnityEngine.Debug.LogException(t.Exception), TaskContinuationOptions.OnlyOnFaulted);
        }

        public static implicit operator UniTask(UniTask<T> task) => new UniTask(task.AsTask());
    }

    public class UniTaskCompletionSource
    {
        readonly TaskCompletionSource<bool> m_Source = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

        public UniTask Task => new UniTask(m_Source.Task);

        public bool TrySetResult() => m_Source.TrySetResult(true);

        public bool TrySetException(Exception exception) => m_Source.TrySetException(exception);

        public bool TrySetCanceled(CancellationToken cancellationToken = default) => m_Source.TrySetCanceled(cancellationToken);
    }

    public class UniTaskCompletionSource<T>
    {
        readonly TaskCompletionSource<T> m_Source = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);

        public UniTask<T> Task => new UniTask<T>(m_Source.Task);

        public bool TrySetResult(T result) => m_Source.TrySetResult(result);

        public bool TrySetException(Exception exception) => m_Source.TrySetException(exception);

        public bool TrySetCanceled(CancellationToken cancellationToken = default) => m_Source.TrySetCanceled(cancellationToken);
    }
}

namespace Cysharp.Threading.Tasks.CompilerServices
{
    public struct AsyncUniTaskMethodBuilder
    {
        AsyncTaskMethodBuilder m_Builder;

        public static AsyncUniTaskMethodBuilder Create() => new AsyncUniTaskMethodBuilder { m_Builder = AsyncTaskMethodBuilder.Create() };

        public UniTask Task => new UniTask(m_Builder.Task);

        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine => m_Builder.Start(ref stateMachine);

        public void SetStateMachine(IAsyncStateMachine stateMachine) => m_Builder.SetStateMachine(stateMachine);

        public void SetResult() => m_Builder.SetResult();

        public void SetException(Exception exception) => m_Builder.SetException(exception);

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine
            => m_Builder.AwaitOnCompleted(ref awaiter, ref stateMachine);

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine
            => m_Builder.AwaitUnsafeOnCompleted(ref awaiter, ref stateMachine);
    }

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
