/*
 * Scene-level UI root that exposes itself through the static instance and toggles fixed entries of
 * Objs by index: 1 the background, 2 the splash, 3 the second splash and 4 the iOS quit screen.
 * Every toggle checks the array length and a null slot first, so a short or partly filled array is
 * tolerated. It also listens for the game-exit message and relays red-dot refreshes to every
 * descendant.
 */
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public GameObject[] Objs;
    public Transform[] m_LayerTrs;
    public static UIRoot instance;
    public Camera m_UICamera;
    void Awake()
    {
        instance = this;
        // Paired with the removal in OnDestroy so a destroyed root is not called back.
        AMessageEvent.AddMessageListenerStr((int)AMessageType.GameExit, OnGameExit);
    }

    private void OnDestroy()
    {
        AMessageEvent.DelMessageListenerStr((int)AMessageType.GameExit, OnGameExit);
    }
    public void OnGameExit(string response)
    {
        if (response == "IosQuit")
        {
            ShowIosQuit(true);
        }
    }
    public Camera GetUICamera()
    {
        return m_UICamera;
    }
    public static void RefresgAllRed()
    {
        if (instance != null)
        {
            // Reaches this object and all its descendants; objects without a RefreshRed method are
            // skipped.
            instance.transform.BroadcastMessage("RefreshRed", SendMessageOptions.DontRequireReceiver);
        }
    }
    public void ResetSplash()
    {
        // When AppConst.IsImport is true, the splash is left as it is.
        if (AppConst.IsImport)
        {
        }
        else if (Objs.Length > 2 && Objs[2] != null)
        {
            Objs[2].SetActive(false);
        }
    }
    public void ShowBg() => ShowBg(true);

    public void ShowBg(bool isShow)
    {        
        if (Objs.Length > 1 && Objs[1] != null)
        {
            Objs[1].SetActive(isShow);
        }
        if (!isShow)
        {
            ResetSplash();
        }
    }
    public void ShowIosQuit(bool isShow)
    {
        if (Objs.Length > 4 && Objs[4] != null)
        {
            Objs[4].SetActive(isShow);
        }
    }
    public void ShowSpalsh(bool isShow)
    {
        if (Objs.Length > 2 && Objs[2] != null)
        {
            Objs[2].SetActive(isShow);
        }
    }    
    public void ShowWolfSpalsh(bool isShow)
    {
        if (Objs.Length > 3 && Objs[3] != null)
        {
            Objs[3].SetActive(isShow);
        }
    }
}
