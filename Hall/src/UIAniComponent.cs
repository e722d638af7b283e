/*
 * Hosts a list of scripted UI animations on one GameObject and drives them from its own Unity
 * callbacks. AddAni constructs an animation, binds it to this component through the private IUIAni
 * interface and stores it. Update, OnEnable, OnDisable and OnDestroy forward to every stored
 * entry, and the lookup methods search the list by type or id. Subclasses of UIAni see only
 * protected hooks and public Play, Pause and Stop, because Init and the per-frame and lifecycle
 * calls are implemented explicitly on the private interface.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAniComponent : MonoBehaviour
{
    public abstract class UIAni : IUIAni
    {
        /// <summary>
        /// Set during Init from the host. It is null if the host's transform is not a
        /// RectTransform.
        /// </summary>
        public RectTransform transform { get; private set; }
        public GameObject gameObject { get; private set; }
        public int id { get; private set; }
        public AniPlayMode playMode { get; set; }
        public bool isPlaying { get; protected set; }
        public float speed { get; set; }

        protected UIAniComponent aniComponent { get; private set; }

        #region family
        protected virtual void OnInit() { }
        protected virtual void OnUpdate() { }
        /// <summary>
        /// Reachable only through IUIAni, so only this component can bind an animation. OnInit runs
        /// last, after transform, gameObject and id are set.
        /// </summary>
        void IUIAni.Init(UIAniComponent aniComponent)
        {
            this.aniComponent = aniComponent;
            transform = aniComponent.transform as RectTransform;
            gameObject = aniComponent.gameObject;
            // Ids come from the host's own counter, so they are unique within one component only.
            id = aniComponent.NewId();
            OnInit();
        }

        void IUIAni.Update()
        {
            OnUpdate();
        }
        void IUIAni.Enable()
        {
            OnEnable();
        }
        void IUIAni.Disable()
        {
            OnDisable();
        }
        void IUIAni.Destroy()
        {
            OnDestroy();
        }
        #endregion

        public abstract void Play();
        public abstract void Pause();
        public abstract void Stop();
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }

    }

    List<IUIAni> uiAnis = new List<IUIAni>();
    int nextCreateId = 0;

    /// <summary>
    /// add a ui ani
    /// </summary>
    public T AddAni<T>(AniPlayMode playMode, float speed = 1) where T : UIAni, new()
    {
        var ani = new T();
        ((IUIAni)ani).Init(this);
        // playMode and speed are assigned after Init, so an OnInit override still sees their
        // defaults, Once and 0.
        ani.playMode = playMode;
        ani.speed = speed;
        uiAnis.Add(ani);
        // An animation added to an already active object would miss Unity's OnEnable, so it is
        // enabled here directly.
        if (gameObject.activeInHierarchy)
        {
            ((IUIAni)ani).Enable();
        }
        return ani;
    }

    public T GetAni<T>() where T : UIAni
    {
        foreach (var item in uiAnis)
        {
            if (item is T)
            {
                return item as T;
            }
        }
        // For a class type, default is null.
        return default;
    }

    public List<T> GetAnis<T>() where T : UIAni
    {
        List<T> res = null;
        foreach (var item in uiAnis)
        {
            if (item is T)
            {
                if (res == null)
                    res = new List<T>();
                res.Add(item as T);
            }
        }

        // Returns null, not an empty list, when nothing matches.
        return res;
    }

    public T GetAniById<T>(int id) where T : UIAni
    {
        foreach (var item in uiAnis)
        {
            if (item.id == id)
            {
                // A matching id with the wrong type gives null.
                if (item is T)
                {
                    return item as T;
                }
                return default;
            }
        }

        return default;
    }

    public void RemoveAni<T>(T ani) where T : UIAni
    {
        // Removes without calling Disable or Destroy on the animation.
        uiAnis.Remove(ani);
    }

    public void RemoveAniAtId(int id)
    {
        for (int i = 0; i < uiAnis.Count; i++)
        {
            if (uiAnis[i].id == id)
            {
                uiAnis.RemoveAt(i);
                return;
            }
        }
    }

    protected virtual void Update()
    {
        // Walking backwards means an entry that removes itself during its update does not stop the
        // loop from reaching every earlier entry.
        for (int i = uiAnis.Count - 1; i >= 0; i--)
        {
            uiAnis[i]?.Update();
        }
    }

    int NewId()
    {
        // Ids start at 0 and rise by one per AddAni on this component.
        var t = nextCreateId;
        nextCreateId++;
        return t;
    }

    public void StopAll()
    {
        for (int i = uiAnis.Count - 1; i >= 0; i--)
        {
            uiAnis[i]?.Stop();
        }
    }

    protected void OnEnable()
    {
        for (int i = uiAnis.Count - 1; i >= 0; i--)
        {
            uiAnis[i]?.Enable();
        }
    }

    protected void OnDisable()
    {
        for (int i = uiAnis.Count - 1; i >= 0; i--)
        {
            uiAnis[i]?.Disable();
        }
    }

    protected void OnDestroy()
    {
        for (int i = uiAnis.Count - 1; i >= 0; i--)
        {
            uiAnis[i]?.Destroy();
        }
    }

    private interface IUIAni
    {
        int id { get; }
        AniPlayMode playMode { get; set; }
        bool isPlaying { get; }
        float speed { get; set; }
        void Init(UIAniComponent aniComponent);
        void Play();
        void Pause();
        void Stop();
        void Update();
        void Enable();
        void Disable();
        void Destroy();
    }

    public enum AniPlayMode
    {
        Once,
        Loop,
        YoYo,
    }
}
