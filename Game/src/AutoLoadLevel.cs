/*
 * Loads the scene named LevelName after a network reply reports success, and shows NetTip on the
 * fifteenth timer tick. LoopingCoroutine stops the splash screen and calls OnNetTimer once a
 * second. OnNetReturn parses a JSON reply, and when its code is 1 and IsAnimationFinish is set, it
 * raises needLoadScene. Update performs that load at most once. LoadLevel is a separate path that
 * waits DekayTime seconds and loads directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;

public class AutoLoadLevel : MonoBehaviour 
{
    bool NetState = false;
    bool IsAnimationFinish = true;

    public string LevelName = "";
    public float DekayTime = 0;
    public GameObject NetTip;
    int GetTime = 0;
	void Awake () 
    {
        

	}

    IEnumerator LoopingCoroutine()
    {
        SplashScreen.Stop(SplashScreen.StopBehavior.StopImmediate);
        yield return null;
        // OnNetTimer increments GetTime, so the loop ends after fifteen ticks, and the last tick
        // shows NetTip.
        while (GetTime < 15)
        {
            OnNetTimer();
            yield return new WaitForSeconds(1);
        }
    }

    void GetNetState()
    {

    }

    public void OnNetTimer()
    {
        GetTime += 1;
        if (GetTime < 15)
        {
            return;
        }

        if (NetTip != null)
        {
            NetTip.SetActive(true);
        }
    }

    public void QuitApp()
    {
        if (NetTip != null)
        {
            NetTip.SetActive(false);
        }
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// Only raises a flag; the scene load itself happens in the next Update.
    /// </summary>
    private void OnNetReturn(string response)
    {
        NativeInputData array_obj = JsonConvert.DeserializeObject<NativeInputData>(response);
        if (array_obj.code == 1)
        {
            NetState = true;
            if (IsAnimationFinish)
            {
                needLoadScene = true;
            }
        }
    }
    bool isFirst = true;
    bool needLoadScene = false;
    void Update()
    {
        // isFirst makes the load fire once, even if a later reply succeeds again.
        if (isFirst && needLoadScene)
        {
            isFirst = false;
            needLoadScene = false;
            LoadScene();
        }
    }

	IEnumerator LoadLevel()
	{
		yield return new WaitForSeconds(DekayTime);
		IsAnimationFinish = true;

		LoadScene();
	}

    void LoadScene()
    {
        // An empty LevelName makes this a no-op. Load exceptions are logged and not rethrown.
        if (!string.IsNullOrEmpty(LevelName))
        {
            try
            {
                SceneManager.LoadScene(LevelName);
            }
            catch (Exception ex)
            {
                Debug.Log("[Unity] Load Scene Error:" + ex.Message);
            }
        }
    }
}
