/*
 * Shows one of three indicator objects for a pull-to-refresh edge and moves them with the drag.
 * Awake fills two parallel lists in StateType order, so each list index equals a state number.
 * Callers then drive UpdateTipPos with drag progress and RefreshState with the state, where
 * Updating tweens the indicators back into place.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;


public class UIUpdateEffectItem : MonoBehaviour
{
    public enum EffectItemType
    {
        Top,
        Bottom
    }

    /// <summary>
    /// The states RefreshState shows, by index: the pull tip, release to refresh, refreshing.
    /// </summary>
    public static class StateType
    {
        public const int Relase = 0;
        public const int TopDragOk = 1;
        public const int Updating = 2;
    }

    public EffectItemType type = EffectItemType.Top;
    [Tooltip("固定物体 提示继续可刷新，需要移动")]
    public GameObject tipObj;
    [Tooltip("固定物体 提示松开可刷新")]
    public GameObject reachPointObj;
    [Tooltip("固定物体 提示刷新中")]
    public GameObject updateObj;

    List<GameObject> allStateObjs = new List<GameObject>();
    List<RectTransform> allStateTrans = new List<RectTransform>();

    /// <summary>
    /// Half the item's height, negative for the Top item; this is the offset applied at full drag
    /// progress.
    /// </summary>
    float slideMoveDistance;

    void Awake()
    {
        allStateObjs.Add(tipObj);
        allStateObjs.Add(reachPointObj);
        allStateObjs.Add(updateObj);
        
        //滑动距离为自身高度的一半
        slideMoveDistance = gameObject.GetComponent<RectTransform>().rect.height * 0.5f;

        allStateTrans.Add(tipObj.GetComponent<RectTransform>());
        allStateTrans.Add(reachPointObj.GetComponent<RectTransform>());
        allStateTrans.Add(updateObj.GetComponent<RectTransform>());

        if(type == EffectItemType.Top) 
            slideMoveDistance *= -1;
        
        UpdateTipPos(0);
        // Starts with every indicator hidden, since no index matches -1.
        RefreshState(-1);
    }

    public void RefreshState(int state)
    {
        for(int i = 0;i < allStateObjs.Count;i++)
        {
            allStateObjs[i].SetActive(i == state);
        }

        if(state == 2)
        {
            for(int i=0;i < allStateTrans.Count;i++)
            {
                allStateTrans[i].DOAnchorPos(Vector2.zero, 0.3f).SetEase(Ease.OutCirc);
            }
        }
        else
        {
            for (int i = 0; i < allStateTrans.Count; i++)
            {
                // Other states stop any running return tween so that drag positioning takes over.
                allStateTrans[i].DOKill();
            }
        }
    }

    public void UpdateTipPos(float posNormalized)
    {
        for (int i = 0; i < allStateTrans.Count; i++)
        {
            // For a Top item 200 high, progress 0.5 gives a y of -50.
            allStateTrans[i].anchoredPosition = new Vector2(0,slideMoveDistance) * posNormalized;
        }
    }
}
