/*
 * Each time the object is enabled, restarts a SkeletonGraphic sequence. animA plays once on track
 * 0, animB is queued looping on track 1 after delayB, and delayEnableObj is hidden. A coroutine
 * then waits delayB seconds before dispatching eventName, showing delayEnableObj and hiding
 * delayDisableObj.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class WkSpineAnimatorController : MonoBehaviour
{
    [SpineAnimation]
    public string animA;
    [SpineAnimation]
    public string animB;


    public float delayB = 1f;
    public GameObject delayEnableObj;
    public GameObject delayDisableObj;
    public string eventName;
    

    IEnumerator DelayEnable()
    {
        if (delayB > 0)
        {
            // With delayB at zero or below, the event and object toggles happen without waiting.
            yield return new WaitForSeconds(delayB);
        }

        if (!string.IsNullOrEmpty(eventName))
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent(eventName);
        }

        if (delayEnableObj != null)
        {
            delayEnableObj.SetActive(true);
        }
        if (delayDisableObj != null)
        {
            delayDisableObj.SetActive(false);
        }

    }

    void OnEnable()
    {
        SkeletonGraphic skg = GetComponent<SkeletonGraphic>();
        // Without a SkeletonGraphic, nothing is reset and the delayed event and toggles never run.
        if (skg == null)
            return;
        skg.Clear();
      
        skg.AnimationState.SetAnimation(0, animA, false);

        if (!string.IsNullOrEmpty(animB))
        {
            // The same delayB is passed as animB's queue delay, so animB starts roughly when the
            // coroutine's toggles fire.
            skg.AnimationState.AddAnimation(1, animB, true, delayB);
        }

        if (delayEnableObj != null)
        {
            delayEnableObj.SetActive(false);
        }

        StartCoroutine(DelayEnable());
    }

}
