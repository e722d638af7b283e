using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

/// <summary>
/// One background thread that runs queued work in order, such as UpdateManager's file checks.
/// Boot stops it once the resource update is over.
/// </summary>
public class ThreadManager : MonoBehaviour
{
    public static ThreadManager instance;

    private readonly BlockingCollection<Action> _events = new BlockingCollection<Action>();
    private Thread _thread;

    private void Awake()
    {
        instance = this;
        _thread = new Thread(Run) { IsBackground = true, Name = "ThreadManager" };
        _thread.Start();
    }

    /// <summary>
    /// Queues work for the thread; after Stop it is refused.
    /// </summary>
    public bool AddEvent(Action work)
    {
        return _events.TryAdd(work);
    }

    private void Run()
    {
        foreach (var work in _events.GetConsumingEnumerable())
        {
            try
            {
                work();
            }
            catch (Exception e)
            {
                Debugger.LogError("<ThreadManager> " + e);
            }
        }
    }

    /// <summary>
    /// Takes no more work; what is queued still runs.
    /// </summary>
    public void Stop()
    {
        if (!_events.IsAddingCompleted) _events.CompleteAdding();
    }

    private void OnDestroy()
    {
        Stop();
    }
}
