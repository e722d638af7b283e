/*
 * While enabled and given a non-empty Tag, listens for light-manager messages and switches this
 * object's Light on or off when the JSON payload's lightList names that Tag.
 */
using Newtonsoft.Json;
using UnityEngine;

public class DirectLightBehaviour : MonoBehaviour
{
    public string Tag = "";

    private void OnEnable()
    {
        if(!string.IsNullOrEmpty(Tag))
        {
            AMessageEvent.AddMessageListenerStr((int)AgoraEventCode.ONLIGHTMANAGER, OnFinish);
        }
    }

    private void OnDisable()
    {
        if (!string.IsNullOrEmpty(Tag))
        {
            AMessageEvent.DelMessageListenerStr((int)AgoraEventCode.ONLIGHTMANAGER, OnFinish);
        }
    }
    
    private void OnFinish(string response)
    {
        var result = JsonConvert.DeserializeObject<DirectLightManagerData>(response);

        // Objects whose Tag is absent from the list keep their current light state.
        if (result.lightList.Contains(Tag))
        {
            var light = gameObject.GetComponent<Light>();
            if (light != null)
            {
                gameObject.GetComponent<Light>().enabled = result.isEnable;
            }
        }
    }
}
