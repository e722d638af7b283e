/*
 * Runs coroutines on one hidden host GameObject that is created the first time it is needed and
 * kept across scene loads, so code without its own MonoBehaviour can start and stop them through
 * static calls. Starting always goes through the lazy Instance getter. Stopping does nothing when
 * no host exists or the application is quitting. A static quit flag, set in OnApplicationQuit and
 * cleared in Awake, decides whether disabling the host is reported as an error.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoroutineManager : MonoBehaviour
{
    
    static CoroutineManager _instance;
    static CoroutineManager Instance 
    {
        get 
        {
            // Unity's overloaded == also treats a destroyed component as null, so a host destroyed
            // elsewhere is replaced by a fresh one here.
            if (_instance == null) {
                var go = new GameObject("__CoroutineManager");
                _instance = go.AddComponent<CoroutineManager>();
                DontDestroyOnLoad(go);
            }
            return _instance;
        }
    }

    static bool applicationQuiting = false;
    
    [DisplayName("CoroutinesCount")]
    int _coroutinesCount = 0;
    
    Dictionary<Coroutine, IEnumerator> runningCoroutines = new Dictionary<Coroutine, IEnumerator>();
    
    /// <summary>
    /// 开启带监管的协程
    /// </summary>
    public static Coroutine StartTrackedCoroutine(IEnumerator originalCoroutine)
    {
        return Instance.SelfStartTrackedCoroutine(originalCoroutine);
    }
    /// <summary>
    /// 终止带监管的协程
    /// </summary>
    public static void StopTrackedCoroutine(Coroutine coroutine)
    {

        // Reads _instance instead of Instance because the getter would create a host; a stop call
        // can therefore never build a new GameObject during shutdown.
        if (!applicationQuiting && _instance != null)
        {
            Instance.SelfStopTrackedCoroutine(coroutine);
        }


    }

    void Awake()
    {
        // The flag is static, so a newly created host clears a true value left over from an
        // earlier quit.
        applicationQuiting = false;
    }

    Coroutine SelfStartTrackedCoroutine(IEnumerator originalCoroutine)
    {
        return StartCoroutine(originalCoroutine);
    }

    void SelfStopTrackedCoroutine(Coroutine coroutine)
    {
        // A null handle returns early and reaches no Unity call.
        if (coroutine == null)
        {
            return;
        }
        {
            StopCoroutine(coroutine);
        }
    }

    void StopAllTrackedCoroutines()
    {
        StopAllCoroutines();
        foreach (Coroutine coroutine in runningCoroutines.Keys)
        {
            StopCoroutine(coroutine);
        }
        runningCoroutines.Clear();
    }

    int GetRunningCoroutinesCount()
    {
        return runningCoroutines.Count;
    }

    private void OnDisable()
    {
        // The error is skipped while quitting, because Unity also disables components during
        // shutdown.
        if(!applicationQuiting) Debug.LogError("!!!!CoroutineManager被设置为Disable，会导致挂载的协程失效");
    }


    void OnApplicationQuit()
    {
        applicationQuiting = true;
    }
}
