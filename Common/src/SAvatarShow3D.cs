/*
 * Wraps a UIActor to display a layered 3D avatar in UI. The actor is created lazily on first use
 * or in Awake and released in OnDestroy. Callers load a model with SetModelRes and edit it with
 * AddParts, DelParts, ShowParts and HideParts. Names queued through AddHideList are hidden once,
 * after the next part update. A dependence mode discards models that finish loading after their
 * owner is gone.
 */
using Common;
using SelveVia;
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class SAvatarShow3D : MonoBehaviour
{
	public System.Action<int> onPartLoadedFunc
	{
		set
		{
			// Setting this replaces the actor's part-updated callback, so a later assignment drops
			// the earlier one. After the caller's callback runs, the pending hide list is applied
			// and cleared, so it is used up by the first update. _uiActor must already exist.
			_uiActor._onPartUpdated = (o) =>
			{
				value?.Invoke(o);
				if (hideList != null)
				{
					HideParts(hideList);
					hideList = null;
				}
			};
		}
	}

	public System.Action onAllPartLoadOK
	{
		set
		{
			// Also replaces any earlier callback; it likewise needs _uiActor to exist.
			_uiActor._onAllPartUpdated = () => { value?.Invoke(); };
		}
	}

	/// <summary>
	/// A value of 0 places the loaded model on layer 5 (Unity's built-in UI layer); any other value
	/// uses layer 20.
	/// </summary>
	public int mLayer; //底层为0  否则为1

	public SelveVia.ISKActorEntity actorEntity
	{
		get
		{
			if (_uiActor == null)
			{
				return null;
			}
			return _uiActor.actorEntity;
		}
	}

	public System.Action<int> onModelLoaded;

	UIActor _uiActor;
	public Transform childRoot;

	bool _isInited = false;

	public void SetCloseVisible()
	{
		_uiActor.closeVisible = true;
	}

	/// <summary>
	/// 给个隐藏清单，dependenceObj未设置时不加载，模型加载完成时候执行
	/// </summary>
	private bool isDependence;
	private GameObject dependenceObj;
	private List<string> hideList;

	public void ClearHideList()
	{
		hideList = null;
	}

	public void AddHideList(List<string> arr)
	{
		// The first call stores the caller's own list, so later AddRange calls grow that same list
		// object.
		if (hideList != null)
		{
			hideList.AddRange(arr);
		}
		else
		{
			hideList = arr;
		}
	}

	public bool HideListContains(string str)
	{
		return hideList != null && hideList.Contains(str);
	}

	public void HideListRemove(string str)
	{
		hideList?.Remove(str);
	}

	private void Init()
	{
		// Callbacks are registered before _isInited is set, so every later load reports back
		// through OnModelLoaded.
		_uiActor = new UIActor();
		_uiActor.SetTransInfo(childRoot, Vector3.zero, Vector3.zero);
		_uiActor.RegisterModelLoadedAct(OnModelLoaded);
		_uiActor.RegisterPartUpdatedAct(OnPartUpdated);
		_uiActor.RegisterAllPartUpdatedAct(OnAllPartUpdated);
		_isInited = true;
	}

	private void OnModelLoaded(int dressId)
	{
		// A destroyed owner compares equal to null under Unity's object rules, so a late model is
		// destroyed and onModelLoaded is not raised for it.
		if (isDependence && dependenceObj == null)
		{
			Destroy(_uiActor.ActorGo);
			return;
		}
		if (mLayer == 0)
		{
			SelveVia.Utils.GameObjectUtils.SetLayer(_uiActor.ActorGo, 5, true);
		}
		else
		{
			SelveVia.Utils.GameObjectUtils.SetLayer(_uiActor.ActorGo, 20, true);
		}

		onModelLoaded?.Invoke(dressId);
	}

	private void OnPartUpdated(int dressId)
	{
	}
	private void OnAllPartUpdated()
	{
	}

	public void SetModelRes(string resName, List<AvatarTabData> avatarTabsList, List<string> customParts = null, bool allDataOk = true, Action<Dictionary<int, int>> realDicAction = null, string specialIdleClipName = null)
	{
		// Initialises on demand. customParts is passed before the tab list, the reverse of this
		// method's own parameter order.
		if (!_isInited)
		{
			Init();
		}
		_uiActor.SetModelRes(resName,customParts, avatarTabsList, allDataOk, realDicAction, specialIdleClipName);
	}

	public void SetDependenceMode(bool isDependence, GameObject dependenceObj)
	{
		this.isDependence = isDependence;
		this.dependenceObj = dependenceObj;
	}

	public void AddParts(List<(string, string)> addParts, int dressId)
	{
		if (!_isInited)
		{
			Init();
		}
		_uiActor.AddParts(addParts, dressId);
	}

	public void DelParts(List<string> delParts)
	{
		if (!_isInited)
		{
			Init();
		}
		_uiActor.DelParts(delParts);
	}

	/// <summary>
	/// 显示到隐藏
	/// </summary>
	/// <param name="hideParts"></param>
	public void HideParts(List<string> hideParts)
	{
		// HideParts and ShowParts do not initialise, so they need Init to have run already.
		_uiActor.HideParts(hideParts);
	}

	/// <summary>
	/// 隐藏到显示
	/// </summary>
	/// <param name="showParts"></param>
	public void ShowParts(List<string> showParts)
	{
		_uiActor.ShowParts(showParts);
	}

	/// <summary>
	/// 播放换色材质的ps动画
	/// </summary>
	public void StartMarkUpEffect(EAvatarPartType partType, params object[] data)
	{
		_uiActor.StartMarkUpEffect(partType, data);
	}

	public void SetBlendShapeWeight(string blendShapeKey, float weight, EAvatarPartType partType)
	{
		_uiActor.SetBlendShapeWeight(blendShapeKey, weight, partType);
	}

	/// <summary>
	/// 播放动画
	/// </summary>
	public void SetTrigger(string trigger, EAvatarPartType partType = EAvatarPartType.Body)
	{
		// The null-conditional makes this a no-op before Init or after OnDestroy.
		_uiActor?.SetTrigger(trigger, partType);
	}

	public void SetCharacter(List<string> parts, List<AvatarTabData> avatarTabsList, int dressId = -1)
	{
		_uiActor.SetCharacter(parts, avatarTabsList, dressId);
	}

	//外部强制初始化调用
	public void ForceInit()
	{
		if (!_isInited)
		{
			Init();
		}
	}

	// 放重载放到Awake里  之前测试 手动经自行创建物体是没有Awake的
	void Awake()
	{
		// Skipped when ForceInit already ran, so the actor is created only once.
		if (!_isInited)
		{
			Init();
		}
	}

	//组件销毁  释放资源
	void OnDestroy()
	{
		if (_uiActor != null)
		{
			// Resetting _isInited lets a later call build a fresh actor instead of using a
			// released one.
			_uiActor.Release();
			_uiActor = null;
			_isInited = false;
		}
	}
}
