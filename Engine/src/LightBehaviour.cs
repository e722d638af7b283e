/*
 * Shows or hides this object on a JSON message. A non-empty Tag subscribes at start and
 * unsubscribes on destroy, and isEnable applies when the message's light list contains Tag.
 */
using AOT;
using Newtonsoft.Json;
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class LightBehaviour : MonoBehaviour
{
    public string Tag = "";
    // Start is called before the first frame update
    void Start()
    {
        if (!string.IsNullOrEmpty(Tag))
        {
            AMessageEvent.AddMessageListenerStr((int)AgoraEventCode.SetDirectLightEnable, OnFinish);
        }
    }
    private void OnDestroy()
    {
        if (!string.IsNullOrEmpty(Tag))
        {
            AMessageEvent.DelMessageListenerStr((int)AgoraEventCode.SetDirectLightEnable, OnFinish);
        }
    }

    void OnFinish(string response)
    {
        DirectLightManagerData data = JsonConvert.DeserializeObject<DirectLightManagerData>(response);

        if (data.lightList.Contains(Tag))
        {
            // The listener stays registered while the object is inactive, so a later message can
            // reactivate it.
            gameObject.SetActive(data.isEnable);
        }
    }
}
