/*
 * While enabled, plays soundPath as background music through AudioManager. On disable or destroy
 * it stops the music. Awake adds an AudioListener to this object when no active one is found.
 */
using UnityEngine;

public class PlayAudioHelper : MonoBehaviour
{
    public string soundPath;
    public bool isLoop;

    void Awake()
    {
        AudioListener[] array = FindObjectsByType<AudioListener>(FindObjectsInactive.Exclude, FindObjectsSortMode.None );

        if (array == null || array.Length < 1)
        {
            //添加音频监听
            gameObject.AddComponent<AudioListener>();
        }
    }

    void OnEnable()
    {
        if (!string.IsNullOrEmpty(soundPath))
        {
            AudioManager.instance.PlayBGM(soundPath, isLoop);
        }
    }

    void OnDisable()
    {
        if (!string.IsNullOrEmpty(soundPath))
        {
            AudioManager.instance.StopBGM();
        }
    }

    /// <summary>
    /// When an active object is destroyed, OnDisable has already run, so StopBGM is called twice.
    /// </summary>
    void OnDestroy()
    {
        if (!string.IsNullOrEmpty(soundPath))
        {
            AudioManager.instance.StopBGM();
        }
    }
}
