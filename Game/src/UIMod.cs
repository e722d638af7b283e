/*
 * Base component for UI panels. It forwards lifecycle and input events to script code through the
 * shared static ILParams lists and ILCodeHelper.DoFunc, and it keeps a static registry of red-dot
 * nodes. Each forwarding call clears ILParams, fills it in a fixed order and then invokes the
 * named script function, so the script side reads parameters by position. Resource getters pass
 * their requests to resUtility. Red-dot state is set through SetRedPoint, which triggers a refresh
 * across the UI root, and OnRedEvent then shows or hides each badge object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[DisallowMultipleComponent]
[RequireComponent(typeof(ResModuleUtility))]
public class UIMod : MonoBehaviour
{
    public string uiName = "";
    public bool multiTouchEnabled = false;
    public GameObject[] relatedChildPanelRoots;
    public GameObject[] relatedGameObject;
    [HideInInspector]
    public ResModuleUtility resUtility;

    // 缓存特效
    public Dictionary<string, List<GameObject>> m_EffectPool = new Dictionary<string, List<GameObject>>();

    protected virtual void Awake()
    {
        // The default name comes from the object name: "Shop(Clone)" and "Shop (Clone)" both
        // become "Shop".
        if (uiName == "")
            uiName = gameObject.name.Replace("(Clone)", "").TrimEnd(' ');
    }
    

    protected virtual void OnDestroy()
    {
        // ILParams is shared static state, so it is cleared before filling to drop values left by
        // an earlier call.
        ILParams.Clear();
        ILParams.ms_SysParamList.Add(uiName);
        if (ILCodeHelper.Get() != null)
            ILCodeHelper.Get().DoFunc("UIOnDestroy");
    }



    public static bool ms_isASync = false;    

    public virtual bool InputValid()
    {
        // With multi-touch off, input is rejected while two or more fingers touch the screen.
        if (!multiTouchEnabled && Input.touchCount > 1)
            return false;

        return true;
    }


    /// <summary>
    /// Values are passed by position: the int list holds eventID then controlID, and the other list
    /// holds uiName then value.
    /// </summary>
    /// <summary>
    /// Several values go to the script side together, as one object[] value.
    /// </summary>
    public void OnEvent(int eventID, int controlID, params object[] values)
    {
        // The cast selects the single-object overload; without it, this call would bind to itself
        // and recurse.
        OnEvent(eventID, controlID, (object)values);
    }

    public virtual void OnEvent(int eventID, int controlID, object value)
    {
        ILParams.Clear();
        ILParams.ms_IntParamList.Add(eventID);
        ILParams.ms_IntParamList.Add(controlID);
        ILParams.ms_SysParamList.Add(uiName);
        ILParams.ms_SysParamList.Add(value);
        if (ILCodeHelper.Get() != null)
            ILCodeHelper.Get().DoFunc("UIOnEvent");
    }

    public Texture GetTexture(string reskeyname,bool isTry=false)
    {
        return resUtility.LoadTexture(reskeyname, isTry);
    }

    public UnityEngine.Object GetObject(String reskeyname, bool isTry = false)
    {
        return resUtility.LoadObject(reskeyname, isTry);
    }
    public Sprite GetSprite(string resName, bool isTry = false)
    {
        return resUtility.LoadSprite(resName, isTry);
    }

    public GameObject GetPrefab(string resName, bool instantiate = false, bool isTry = false)
    {
        return resUtility.LoadPrefab(resName, instantiate, isTry);
    }
    public Material GetMaterial(string resName, bool isTry = false)
    {
        return resUtility.LoadMaterial(resName, isTry);
    }

    public void OnRedEvent(string name,GameObject Go)
    {
        // Unregistered names leave Go untouched.
        if (!UIMod.ms_RedPointDic.ContainsKey(name)) return;
        if (!UIMod.ms_RedPointDic[name].IsShow())
            Go.SetActive(false);
        else
        {
            Go.SetActive(true);
        }
    }


    //注册子红点
    public static void RegRedPoint(string pName, string cName)
    {
        // Parent and child are created on demand, so either may be registered first.
        if(!String.IsNullOrEmpty(pName)&& !ms_RedPointDic.ContainsKey(pName))
        {
            ms_RedPointDic[pName] =new RedPoint();           
        }
        if (!String.IsNullOrEmpty(cName) && !ms_RedPointDic.ContainsKey(cName))
        {
            ms_RedPointDic[cName] = new RedPoint();            
        }

        if(!String.IsNullOrEmpty(cName)) ms_RedPointDic[pName].AddChild(cName);

    }
    //设置红点是否有影响力
    public static void SetRedPoint(string Name,bool isShow)
    {
        // Only a leaf node's flag affects IsShow; a node with children ignores its own flag.
        if (!String.IsNullOrEmpty(Name) && ms_RedPointDic.ContainsKey(Name))
        {
            ms_RedPointDic[Name].m_isShow = isShow;
            // Each successful set refreshes every badge under the UI root at once.
            UIRoot.RefresgAllRed();
        }
        else
        {
            Debugger.LogError(string.Format("set redpoint err red name={0} isShow={1}",Name,isShow));
        }
    }
    
    /// <summary>
    /// Static, so red-dot state is shared by all panels and outlives any one of them.
    /// </summary>
    public static Dictionary<string, RedPoint> ms_RedPointDic = new Dictionary<string, RedPoint>();
}
