/*
 * Starts and tracks timeline prefabs bound to an actor entity through one lazily created shared
 * instance. PlayTimeLine hands out an increasing id and creates a TimeLineItem that loads the
 * prefab through ResourceManager. If the actor is still loading, the item waits for the actor's
 * OnLoadResource event first. When the prefab loads, its TimeLineController binds the actor's
 * body, face and animators, and any camera in the prefab takes over the role image's render
 * texture. When the timeline reports that it has stopped, the item calls back into StopTimeLine
 * with its id, which stops the item, removes it and fires the manager's stop callback.
 */
using SelveVia;
using System;
using System.Collections.Generic;
using UnityEngine;
using Common;
using WolfKill;

public class WKTimelineMgr
{
    static WKTimelineMgr _instance;

    /// <summary>
    /// 资源管理器对应的模块名
    /// </summary>
    private const string MODULE_NAME = "TIMELINE";

	private const string TAGET_TRACKER_NAME  = "player";
	private const string ControlFaceTrack  = "face";
	private const string PlayerAnimatorTrack  = "player_animator";
	private const string FaceAnimatorTrack  = "face_animator";


	private Dictionary<int, TimeLineItem> _timeLineItems = new Dictionary<int, TimeLineItem>();

    public static WKTimelineMgr instance
	{
		get {
			if(_instance == null) {
				_instance = new WKTimelineMgr();
			}

			return _instance;
		}
	}
	/// <summary>
	/// Static, so ids keep rising across Destroy and a newly created instance, and an id handed out
	/// earlier is not reused.
	/// </summary>
	static private int _id = 0;

    /// <summary>
    /// A single shared callback: each PlayTimeLine overwrites it, so whichever timeline stops
    /// invokes the callback passed by the most recent PlayTimeLine.
    /// </summary>
    private Action _onStoppedAct;
    // 播放的时间线
    //bindTargetActor 用合适的对象去绑定
    public int PlayTimeLine(string resName, UI3DShow roleImage, ISKActorEntity targetBindActor, Action stoppedAct, EAvatarPartType avatarPartType = EAvatarPartType.Shoe, bool setParent = false,Action onloaded=null)
    {
        // Returns -1 without creating anything when there is no actor to bind.
        if (targetBindActor == null)
        {
            Debugger.Log("targetBind Actor is null");
            return -1;
        }
        // Pre-increment makes the first id 1.
        var id = ++_id;
        // The item reports its own id when its timeline stops, and this lambda routes that id back
        // to StopTimeLine.
        var timelineItem = new TimeLineItem(id, roleImage, resName, tmpId =>
           {
               StopTimeLine(tmpId);
           }, targetBindActor, avatarPartType, setParent, onloaded);

		_onStoppedAct = stoppedAct;
		
		if (!_timeLineItems.ContainsKey(id))
		{
			_timeLineItems.Add(id, timelineItem);
		}
        else
        {
            Debugger.Log("存在相同的key");
        }
		return id;
	}

	/// <summary>
	/// Timeline播放完成回调
	/// </summary>
	public void StopTimeLine(int id)
	{
	    Debugger.Log($"StopTimeline--- {id}");
        // Unknown or already-removed ids are ignored, so a repeated stop for the same id does
        // nothing.
        if (_timeLineItems.ContainsKey(id))
		{
			var item = _timeLineItems[id];
			if(item != null)
            {
				item.Stop();
				// Fires the shared callback only when a stored item was actually stopped.
				_onStoppedAct?.Invoke();
			}
			_timeLineItems.Remove(id);
		}
	}
	/// <summary>
	/// 清除
	/// </summary>
	public void Clear()
	{
        if (_timeLineItems.Count > 0)
        {
            // Stops every item without firing the stop callback, then drops them all and the
            // callback as well.
            foreach (KeyValuePair<int, TimeLineItem> kvp in _timeLineItems)
            {
                var item = kvp.Value;
                item.Stop();
            }
            _timeLineItems.Clear();
        }

        _onStoppedAct = null;
    }

	/// <summary>
	/// 销毁
	/// </summary>
	public void Destroy()
	{
		Clear();
		// Clears the cached instance so the next access to instance builds a fresh manager.
		_instance = null;
	}

    /// <summary>
    /// Owns the loading of one timeline prefab and its binding to one actor; Stop releases the
    /// loader and unsubscribes from the actor's load event.
    /// </summary>
    private class TimeLineItem
    {
        private ResLoader _resLoader;
        private UI3DShow _roleImage;
        private readonly ISKActorEntity _bindTargetActor;
        private readonly EAvatarPartType _avatarPart;
        private readonly Action<int> _onStoppedAct;
        private readonly Action onloaded;
        private readonly int _id;
        private readonly string _resName;
        /// <summary>
        /// Holds the setParent flag keyed by resource name until LoadRes reads it and removes it.
        /// </summary>
        private Dictionary<string,bool> setParentDic = new Dictionary<string, bool>();


        public TimeLineItem(int id, UI3DShow roleImage, string resName, Action<int> stoppedAct,
            ISKActorEntity bindTargetActor = null, EAvatarPartType avatarPartType = EAvatarPartType.Shoe, bool setParent = false ,Action onloaded=null)
        {
            _roleImage = roleImage;
            _id = id;
            _resName = resName;
            _bindTargetActor = bindTargetActor;
            _avatarPart = avatarPartType;
            _onStoppedAct = stoppedAct;
            this.onloaded = onloaded;
            setParentDic[resName] = setParent;

            // If the actor is still loading, loading waits for the actor's OnLoadResource event;
            // otherwise it starts at once.
            if (bindTargetActor.ResStatus == ResStatus.Loading)
            {
                bindTargetActor.OnLoadResource += LoadRes;
            }
            else
            {
                LoadRes();
            }
        }

        private void LoadRes()
        {
            // Clears any earlier loader first, since the actor's load event can run LoadRes again.
            if (_resLoader != null)
            {
                _resLoader.Clear();
            }
            // The flag is taken and removed on the first LoadRes, so any later LoadRes for this
            // item loads with setParent false.
            bool setParent = false;
            if (setParentDic.ContainsKey(_resName))
            {
                setParent = setParentDic[_resName];
                setParentDic.Remove(_resName);
            }
            _resLoader = ResourceManager.instance.CreateLoader(AssetType.Prefab, _resName, MODULE_NAME,
                obj => { OnResLoaded(obj, setParent); },param:new object[] { false });
        }

        private void OnResLoaded(UnityEngine.Object obj ,bool setParent =false)
        {
            var go = obj as GameObject;
            if (go == null)
            {
                return;
            }

            // Reuses the controller already on the prefab or adds one. Its stop action passes this
            // item's id to the manager's callback.
            var timeLineController = go.TryGetOrAddComponent<TimeLineController>();
            //设置停止时的回调
            timeLineController.SetStopAction(() =>
            {
                _onStoppedAct?.Invoke(_id);
            });

            // Used for the animator tracks: it casts the bound track object to AnimatorTrack and
            // gives it the Animator found on the bound target.
            void SetAnimatorTrack(object o, GameObject target)
            {
                var controlTrack = (AnimatorTrack)o;
                controlTrack.animator = target.GetComponent<Animator>();
            }

            if (_bindTargetActor != null)
            {
                // With setParent, the prefab becomes a child of the actor with an identity local
                // transform. Otherwise it is only moved to the actor's world position.
                if (setParent)
                {
                    go.transform.SetParent(_bindTargetActor.GameObject.transform);
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                    go.transform.localRotation = Quaternion.identity;
                }
                else
                {
                    go.transform.position = _bindTargetActor.Position;
                }

                // Shoe selects the actor's whole resource object. Any other part type selects that
                // avatar part's object; if that is null, no tracks are bound.
                var timelineTarget =
  _avatarPart == EAvatarPartType.Shoe ? _bindTargetActor.ResGameObject : _bindTargetActor.GetAvatarPartGo(_avatarPart);
                if (timelineTarget != null)
                {
                    timeLineController.SetBindActor(_bindTargetActor);
                    timeLineController.SetBinding(TAGET_TRACKER_NAME, timelineTarget);
                    timeLineController.SetBindingFace( ControlFaceTrack, _bindTargetActor);
                    timeLineController.SetBinding(PlayerAnimatorTrack, timelineTarget, SetAnimatorTrack);
                    timeLineController.SetBindingFace( FaceAnimatorTrack, _bindTargetActor, SetAnimatorTrack);
                }
            }

            // A camera inside the prefab takes the role image's render texture and replaces m_Cam,
            // so the role image shows the timeline camera's view.
            var cam = go.GetComponentInChildren<Camera>();
            if (cam != null)
            {
                cam.targetTexture = _roleImage.m_Cam.targetTexture;
                _roleImage.m_Cam = cam;
            }

            // Plays only after binding and camera setup, then tells the caller loading has
            // finished.
            timeLineController.RePlay();
            this.onloaded?.Invoke();
        }

        public void Stop()
        {
            // Unsubscribes in case the actor was still loading, so a later actor load does not
            // start this stopped item.
            _bindTargetActor.OnLoadResource -= LoadRes;
            if (_resLoader != null)
            {
                _resLoader.Clear();
                _resLoader = null;
            }
        }
    }
}
