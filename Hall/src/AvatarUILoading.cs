/*
 * Shows a loading overlay after a delay. Setting isLoading true activates the object and schedules
 * loadingObjs to appear interval seconds later in Update, and setting it false hides them and
 * deactivates the object. Update also forces it off maxT seconds after enabling, and all timing
 * uses realtimeSinceStartup, so timeScale has no effect.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AvatarUILoading : MonoBehaviour
{
    public List<GameObject> loadingObjs = new List<GameObject>();

    private float showT;
    private float interval;


    /// <summary>
    /// 是否加载中
    /// </summary>
    private bool _isLoading;
    public bool isLoading
    {
        set
        {
            _isLoading = value;
            if (_isLoading)
            {
                // Example: with interval 0.5 at time 100, the indicators show from 100.5; a load
                // that ends sooner never shows them.
                showT = Time.realtimeSinceStartup + interval;
            }
            else
            {
                SetShow(_isLoading);
            }
            this.gameObject.SetActive(_isLoading);
        }
    }

    private bool curLoading;

    void SetShow(bool isShow)
    {
        curLoading = isShow;
        foreach (GameObject go in loadingObjs)
        {
            go.SetActive(isShow);
        }
    }


    private float maxDurT;
    public float maxT = 10;

    void Awake()
    {
        interval = IxsaRa.ParamUtils.GetFloat(4, 0);
    }

    void OnEnable()
    {
        // The 10-second cap counts from enabling, so setting isLoading true again while already
        // active does not extend it.
        maxDurT = Time.realtimeSinceStartup + maxT;
    }

    void OnDisable()
    {
        _isLoading = false;
        curLoading = false;
    }

    void Update()
    {
        if (maxDurT < Time.realtimeSinceStartup)
        {
            isLoading = false;
        }
        if (!_isLoading)
            return;
        // curLoading keeps SetShow from running every frame once the indicators are shown.
        if (Time.realtimeSinceStartup >= showT && !curLoading)
        {
            SetShow(true);
        }
    }
}
