/*
 * Gift player contract: set up from a SimpleJSON node and GameObjects, then played, with a
 * completion callback.
 */
using System;
using SimpleJSON;
using UnityEngine;

public interface IGiftPlayer
{
    void Init(JSONNode jsonNode, GameObject[] relatedGameObject);
    void Play();
    void OnCompleted(Action onCompleted);
}
