/*
 * Plays a Spine effect on this object in three phases. A start clip is chained into a loop, then
 * an end clip runs, after which everything is torn down. On the first PlayStart the object is
 * activated and the named prefab is loaded through ResourceManager; the load callback parents it
 * here and starts playback. Later PlayStart calls replay on the existing instance. When the end
 * clip completes, DoClear destroys the instance, clears each loader and hides this object, so the
 * next PlayStart loads again. OnDestroy runs the same cleanup.
 */
using Spine;
using System.Collections.Generic;
using UnityEngine;

public class GamePlayerLoopSpineController : MonoBehaviour
{
    public string spineGoName;
    public string startAnimation;
    public string loopAnimation;
    public string endAnimation;

    private GameObject _spineGo;
    private Spine.Unity.SkeletonGraphic _skeletonGraphic;
    /// <summary>
    /// Kept so DoClear can release every loader it created.
    /// </summary>
    private List<ResLoader> _spineLoaders = new List<ResLoader>();

    private void OnDestroy()
    {
        DoClear();
    }

    public void PlayStart()
    {
        if (string.IsNullOrEmpty(spineGoName))
        {
            return;
        }
        gameObject.SetActive(true);
        if (_spineGo == null)
        {
            LoadOneSpineGo(spineGoName);
        }
        else
        {
            PlayStartAnim();
        }
    }

    private void LoadOneSpineGo(string prefab)
    {
        var loader = ResourceManager.instance.CreateLoader(AssetType.Prefab, prefab, prefab, obj =>
        {
            _spineGo = obj as GameObject;
            _spineGo.SetActive(true);
            _spineGo.transform.SetParent(this.transform);
            _spineGo.transform.localScale = Vector3.one;
            _spineGo.transform.localPosition = Vector3.zero;
            _skeletonGraphic = _spineGo.GetComponentInChildren<Spine.Unity.SkeletonGraphic>();
            PlayStartAnim();
        }, new object[] { false }, "");
        _spineLoaders.Add(loader);
    }

    private void PlayStartAnim()
    {
        if (_spineGo != null && _skeletonGraphic != null)
        {
            _spineGo.SetActive(true);
            var nowAnim = _skeletonGraphic.AnimationState;
            nowAnim.ClearTracks();
            // Clearing the tracks first means the start clip begins at once, with the loop queued
            // behind it on track 0.
            nowAnim.AddAnimation(0, startAnimation, false, 0);
            nowAnim.AddAnimation(0, loopAnimation, true, 0);
        }
    }

    public void PlayEnd()
    {
        // Does nothing until the load callback has run, so an early PlayEnd leaves the effect
        // unchanged.
        if (_spineGo != null && _skeletonGraphic != null)
        {
            var nowAnim = _skeletonGraphic.AnimationState;
            nowAnim.ClearTracks();
            var track = nowAnim.SetAnimation(0, endAnimation, false);
            track.Complete += OnEndAnimationComplete;
        }
    }

    private void OnEndAnimationComplete(TrackEntry trackEntry)
    {
        // Unsubscribes so the handler runs at most once per end clip.
        trackEntry.Complete -= OnEndAnimationComplete;
        DoClear();
    }

    private void DoClear()
    {
        if (_spineGo != null)
        {
            _spineGo.SetActive(false);
            Destroy(_spineGo);
            _spineGo = null;
            _skeletonGraphic = null;
        }
        if (_spineLoaders != null)
        {
            for(int i = 0; i < _spineLoaders.Count; i++)
            {
                _spineLoaders[i].Clear();
            }
            _spineLoaders.Clear();
        }
        gameObject.SetActive(false);
    }
}
