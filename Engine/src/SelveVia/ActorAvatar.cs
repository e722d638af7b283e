/*
 * Loads avatar part prefabs by resource name and binds them onto an owner actor's main
 * CharacterElement, one group at a time. AddParts filters a request and starts one AvatarPartData
 * load per new name. The per-frame Update waits until every pending load has reported back and no
 * group is binding, then hands the whole batch to BindAll. Each part's BindMain callback lands in
 * OnBindFinished, which counts completions; once the group is complete it records the parts,
 * rebinds the owner and fires the queued callbacks. DelParts and Release unload parts through
 * AvatarPartData.Release.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using SelveVia.Utils;

namespace SelveVia
{
    /// <summary>
    /// Holds one part's load state: its loader, the loaded GameObject and its CharacterElement.
    /// IsLoaded becomes true once the load callback has run, whether or not that callback produced
    /// a usable object.
    /// </summary>
    public class AvatarPartData
    {
        public string ResName;
        public string defName;
        public ResLoader ResLoader;
        public bool IsLoaded;
        public GameObject PartGo;
        /// <summary>
        /// The type comes from CharElement, which is set after load and again by BindAll; a part
        /// without one counts as NONE.
        /// </summary>
        public EAvatarPartType PartType
        {
            get
            {
                if (CharElement != null)
                {
                    return CharElement.AvatarPartType;
                }
                return EAvatarPartType.NONE;
            }
        }
        public CharacterElement CharElement;

        /// <summary>
        /// Fixed world position that a freshly loaded part is moved to before it is bound.
        /// </summary>
        private Vector3 TempPos = new Vector3(100, 100, 100);
        public void Load()
        {
            // The loader is stored so that Release can clear it later; completion arrives in
            // OnLoadFinish.
            ResLoader = ResourceManager.instance.CreateLoader(AssetType.ModelPrefab, ResName, ResName, OnLoadFinish, null, defName);
        }

        private void OnLoadFinish(UnityEngine.Object obj)
        {
            if (obj == null)
            {
                Debugger.LogError("Load Obj is Error Name :" + ResName);
                // IsLoaded is set even on failure so Update does not wait on this part forever;
                // BindAll later drops the part because PartGo is null.
                IsLoaded = true;
                return;
            }

            PartGo = obj as GameObject;
            if (PartGo == null)
            {
                Debugger.LogError("Cast GameObject Error Name :" + ResName);
                IsLoaded = true;
                return;
            }
            PartGo.SetLayer(20, true);
            PartGo.transform.position = TempPos;
            // GetComponent looks only at the root object; BindAll later searches the children and
            // overwrites CharElement.
            CharElement = PartGo.GetComponent<CharacterElement>();
            IsLoaded = true;
        }

        /// <summary>
        /// Unbinds the element and clears the loader. CharElement is kept, so PartType still
        /// reports the last type after release.
        /// </summary>
        public void Release()
        {
            if (CharElement != null)
            {
                CharElement.RemoveBind();
            }
            if (ResLoader != null)
            {
                ResLoader.Clear();
                ResLoader = null;
            }

            IsLoaded = false;
            PartGo = null;
        }

    }

    /// <summary>
    /// Parts pass through three stages: _curLoadingPartDic (keyed by resource name) while loading,
    /// then _curLoadedDic as the group being bound, then _curPartDic (one part per type) and
    /// _curPartListDic (keyed by element) once bound.
    /// </summary>
    public class ActorAvatar 
    {
        /// <summary>
        /// 要绑定的个数
        /// </summary>
        int _bindCount = 0;
        /// <summary>
        /// 是否正在绑定
        /// </summary>
        bool _isBinding = false;
        /// <summary>
        /// 一组绑定完成回调
        /// </summary>
        Action<EBindBoneStatus> _onBindBoneAct;
        /// <summary>
        /// 已经加载好的配件
        /// </summary>
        Dictionary<EAvatarPartType, AvatarPartData> _curPartDic = new Dictionary<EAvatarPartType, AvatarPartData>();

        /// <summary>
        /// 正在加载中的配件
        /// </summary>
        Dictionary<string, AvatarPartData> _curLoadingPartDic = new Dictionary<string, AvatarPartData>();
        /// <summary>
        /// 加载好正要偷偷绑定中的配件
        /// </summary>
        List<AvatarPartData> _curLoadedDic = new List<AvatarPartData>();
        
        /// <summary>
        /// 绑定好已经显示出来的配件
        /// </summary>
        Dictionary<CharacterElement, AvatarPartData> _curPartListDic = new Dictionary<CharacterElement, AvatarPartData>();
        /// <summary>
        /// 所有部位加载完成后的回调
        /// </summary>
        List<Action> _onPartLoaded = new List<Action>();
        /// <summary>
        /// 本组部分加载完成时的回调
        /// </summary>
        public Action onAllPartLoadOK;
        /// <summary>
        /// 拥有者
        /// </summary>
        private readonly ISKActorEntity _ownerEntity;

        /// <summary>
        /// Returns the object of the part bound for this type, or null if no part of that type has
        /// finished binding.
        /// </summary>
        public GameObject GetAvatarPartGo(EAvatarPartType partType)
        {
            if (_curLoadedDic != null && _curPartDic.ContainsKey(partType))
            {
                return _curPartDic[partType].PartGo;
            }
            return null;
        }

        /// <summary>
        /// Resolved on every access and null until the owner reports ResStatus.OK; in that case
        /// BindAll logs an error and binds nothing.
        /// </summary>
        private CharacterElement MainCharacterElement
        {
            get
            {
                if (_ownerEntity == null)
                {
                    return null;
                }

                if (_ownerEntity.ResStatus == ResStatus.OK)
                {
                    return _ownerEntity.GameObject.GetComponentInChildren<CharacterElement>(); ;
                }
                return null;
            }
        }

        /// <summary>
        /// With a null entity the owner stays null, so MainCharacterElement always returns null.
        /// </summary>
        public ActorAvatar(ISKActorEntity entity)
        {
            if (entity == null)
            {
                Debugger.LogError("Create ActorAvatar is Error : Owner Entity is Null");
                return;
            }

            _ownerEntity = entity;
        }

        /// <summary>
        /// Replaces any earlier handler; it fires after every completed group, after that group's
        /// per-request callbacks.
        /// </summary>
        public void RegAllPartLoadOK(Action act)
        {
            this.onAllPartLoadOK = act;
        }

        /// <summary>
        /// Drops blank names and repeated names, keeping the first occurrence with its defName.
        /// Example: [("a","x"), ("a","y"), ("","z"), ("b","w")] becomes [("a","x"), ("b","w")].
        /// </summary>
        public void AddParts(List<(string name, string defName)> addElements, Action onPartLoaded = null)
        {
            if (addElements == null || addElements.Count == 0)
            {
                return;
            }

            HashSet<string> filter = new HashSet<string>();
            List<(string name, string defName)> cleanAddElements = new List<(string name, string defName)>();
            for (int i = 0; i < addElements.Count; i++)
            {
                var name = addElements[i].Item1;
                if (string.IsNullOrEmpty(name) || filter.Contains(name))
                    continue;
                filter.Add(addElements[i].Item1);
                cleanAddElements.Add(addElements[i]);
            }
            // GetLoadingInfo trims this same list in place before starting any loads.
            GetLoadingInfo(onPartLoaded, ref cleanAddElements);
        }

        /// <summary>
        /// Matches parts by resource name. Parts still loading are released and dropped at once;
        /// bound parts in _curPartDic whose ResName matches are removed and released.
        /// </summary>
        public void DelParts(List<string> delElements)
        {
            if (delElements == null || delElements.Count == 0)
            {
                return;
            }

            if (_curLoadingPartDic.Count > 0)
            {
                for (int i = 0; i < delElements.Count; i++)
                {
                    var delResName = delElements[i];
                    AvatarPartData delData = null;

                    if (_curLoadingPartDic.TryGetValue(delResName, out delData))
                    {
                        _curLoadingPartDic.Remove(delResName);
                        delData.Release();
                    }
                }
            }

            if (_curPartDic.Count > 0)
            {
                // Keys are collected first because removing from _curPartDic while enumerating it
                // would throw.
                List<EAvatarPartType> resetDelPartList = new List<EAvatarPartType>();
                for (int i = 0; i < delElements.Count; i++)
                {
                    var delResName = delElements[i];
                    foreach (var item in _curPartDic)
                    {
                        if (delResName == item.Value.ResName)
                        {
                            if (!resetDelPartList.Contains(item.Key))
                            {
                                resetDelPartList.Add(item.Key);
                            }
                        }
                    }
                }

                if (resetDelPartList.Count > 0)
                {
                    for (int i = 0; i < resetDelPartList.Count; i++)
                    {
                        AvatarPartData delData = null;
                        if (_curPartDic.TryGetValue(resetDelPartList[i], out delData))
                        {
                            _curPartDic.Remove(resetDelPartList[i]);
                            delData.Release();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Activates the owner's bind point objects by name; blank names and names with no bind
        /// point are skipped.
        /// </summary>
        public void ShowParts(List<string> showParts)
        {
            for (int i = 0; i < showParts.Count; i++)
            {
                if (!string.IsNullOrEmpty(showParts[i]))
                {
                    Transform point = _ownerEntity.GetBindPoint(showParts[i]);
                    if (point != null)
                    {
                        point.gameObject.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of ShowParts: deactivates the named bind point objects, with the same skipping
        /// rules.
        /// </summary>
        public void HideParts(List<string> hideParts)
        {
            for (int i = 0; i < hideParts.Count; i++)
            {
                if (!string.IsNullOrEmpty(hideParts[i]))
                {
                    Transform point = _ownerEntity.GetBindPoint(hideParts[i]);
                    if (point != null)
                    {
                        point.gameObject.SetActive(false);
                    }
                }
            }
        }


        /// <summary>
        /// The handler receives BIND_BEFORE when a group starts binding and BIND_AFTER once all of
        /// its parts have finished.
        /// </summary>
        public void SetBindBineAct(Action<EBindBoneStatus> bindBoneStatus)
        {
            _onBindBoneAct = bindBoneStatus;
        }

        /// <summary>
        /// Removes names that are already loading or already bound, then starts a load for each
        /// remaining name that the ResourceManager reports as a ModelPrefab asset.
        /// </summary>
        private void GetLoadingInfo(Action onPartLoaded, ref List<(string, string)> addElements)
        {
            if (_curLoadingPartDic != null && _curLoadingPartDic.Count > 0)
            {
                // Iterating backwards lets RemoveAt run without skipping the entry that follows.
                for (int i = addElements.Count - 1; i >= 0; i--)
                {
                    if (_curLoadingPartDic.ContainsKey(addElements[i].Item1))
                    {
                        addElements.RemoveAt(i);
                    }
                }
            }

            if (_curPartDic != null && _curPartDic.Count > 0)
            {
                foreach (var curPart in _curPartDic)
                {
                    for (int i = addElements.Count - 1; i >= 0; i--)
                    {
                        if (curPart.Value.ResName == addElements[i].Item1)
                        {
                            addElements.RemoveAt(i);
                        }
                    }
                }
            }
            if (addElements.Count > 0)
            {
                foreach (var addItem in addElements)
                {
                    if (ResourceManager.instance.IsHasAssets(AssetType.ModelPrefab, addItem.Item1))
                    {
                        AvatarPartData data = new AvatarPartData
                        {
                            ResName = addItem.Item1,
                            defName = addItem.Item2,
                        };
                        // Add cannot hit a duplicate key here: AddParts removed repeated names and
                        // the loop above removed names already loading.
                        _curLoadingPartDic.Add(addItem.Item1, data);
                        data.Load();
                    }
                }
                // The callback is queued once per request that still had names after filtering,
                // even if none of them exist as assets. It runs when the next group completes; a
                // null callback is allowed.
                _onPartLoaded.Add(onPartLoaded);
            }
        }

        /// <summary>
        /// The caller drives this every frame. Nothing happens until every pending load reports
        /// IsLoaded and the previous group has finished binding; then all pending parts become one
        /// group. Example: with three loads pending and two done, it returns. If the third finishes
        /// while a group is binding, it waits; after BIND_AFTER, the next call binds all three
        /// together.
        /// </summary>
        public void Update()
        {
            if (_curLoadingPartDic.Count > 0)
            {
                foreach (var partData in _curLoadingPartDic)
                {
                    if (!partData.Value.IsLoaded)
                    {
                        return;
                    }
                }

                if (_isBinding)
                {
                    return;
                }
                foreach (var loadedPartData in _curLoadingPartDic)
                {
                    _curLoadedDic.Add(loadedPartData.Value);
                }
                // Emptying the pending set means parts added from now on form the next group.
                _curLoadingPartDic.Clear();

                BindAll();
            }
        }

        /// <summary>
        /// Binds the current group to the owner's main element. It returns before BIND_BEFORE if
        /// the owner is not ready or no part in the group is valid.
        /// </summary>
        private void BindAll()
        {
            if (_curLoadedDic != null && _curLoadedDic.Count > 0)
            {
                var mainElement = MainCharacterElement;
                if (mainElement == null)
                {
                    Debugger.LogError("MainElement is null ");
                    return;
                }
                // Parts that cannot be bound are released and left out of the group, so the
                // finished count can reach the group size.
                for (int i = _curLoadedDic.Count - 1; i >= 0; i--)
                {
                    var part = _curLoadedDic[i];
                    if (part.PartGo == null || part.PartGo.GetComponentInChildren<CharacterElement>() == null)
                    {
                        Debugger.LogError("Bind Part is Invalid Name:" + part.ResName);
                        part.Release();
                        _curLoadedDic.RemoveAt(i);
                    }
                }
                if (_curLoadedDic.Count == 0)
                {
                    return;
                }
                // _isBinding stops Update from starting another group until OnBindFinished has
                // counted every part.
                _isBinding = true;
                // OnBindFinished clears _curLoadedDic when the group completes; looping over a
                // copy keeps this loop valid if BindMain calls back before it returns.
                List<AvatarPartData> curLoadedDic = new List<AvatarPartData>();
                foreach (var item in _curLoadedDic)
                {
                    curLoadedDic.Add(item);
                }

                // Fires once per group, before any BindMain call.
                _onBindBoneAct?.Invoke(EBindBoneStatus.BIND_BEFORE);

                foreach (var item in curLoadedDic)
                {
                    GameObject bindPart = item.PartGo;
                    if (bindPart == null)
                    {
                        Debugger.LogError("Bind Go is Null Name:" + item.ResName);
                        continue;
                    }
                    CharacterElement characterElement = bindPart.GetComponentInChildren<CharacterElement>();

                    if (characterElement == null)
                    {
                        Debugger.LogError("PartGo Can Not Find CharacterElement Name :" + item.ResName);
                        return;
                    }
                    // CharElement must be set before OnBindFinished, which files the part under
                    // this element's type and under the element itself.
                    item.CharElement = characterElement;

                    //获取BlendShapeController组件  初始化
                    BlendShapeController blendShapeController = bindPart.GetComponentInChildren<BlendShapeController>();
                    if (blendShapeController != null)
                    {
                        blendShapeController.Init();
                    }

                    // Each completion reports the element that finished binding, and that element
                    // drives OnBindFinished.
                    characterElement.BindMain(mainElement, (boundElement) => {
                        OnBindFinished(boundElement);
                    });
                }
            }
        }

        /// <summary>
        /// Walks up to the root of the new element's hierarchy, then destroys every other
        /// CharacterElement under that root with the same part type. If such an element was
        /// recorded as a bound part, its AvatarPartData is released first.
        /// </summary>
        private void ClearCharacterElement(CharacterElement characterElement)
        {
            Transform self = characterElement.transform;
            Transform rootTransform = self;
            // When the loop ends, rootTransform holds the topmost ancestor, because self becomes
            // null just after it.
            while (self != null)
            {
                rootTransform = self;
                self = self.parent;
            }
            var characterElementRootList = rootTransform.GetComponentsInChildren<CharacterElement>();
            if (characterElementRootList != null)
            {
                foreach (var item in characterElementRootList)
                {
                    if (item != characterElement)
                    {
                        if (item.AvatarPartType == characterElement.AvatarPartType)
                        {
                            AvatarPartData avatarData = null;
                            if (_curPartListDic.TryGetValue(item, out avatarData))
                            {
                                if (avatarData != null)
                                {
                                    avatarData.Release();
                                }
                                _curPartListDic.Remove(item);
                            }
                            GameObject.Destroy(item.gameObject);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counts one finished part, first releasing any part already bound for the same type.
        /// Example with a group of two: the first callback sets the count to 1 and does nothing
        /// more. The second sets it to 2, commits both parts, calls Rebind on the owner, runs the
        /// callbacks, resets the counters and sends BIND_AFTER. ClearCharacterElement runs on every
        /// callback, after the commit if this was the last one.
        /// </summary>
        private void OnBindFinished(CharacterElement characterElement)
        {
            var partType = characterElement.AvatarPartType;
            AvatarPartData oldData = null;
            if (_curPartDic.TryGetValue(partType, out oldData))
            {
                _curPartDic.Remove(partType);
                oldData.Release();
            }
            _bindCount++;
            //包装一下 然后回收
            if (_bindCount == _curLoadedDic.Count)
            {
                foreach (var loaded in _curLoadedDic)
                {
                    // Assigning through the indexer overwrites any entry for the type, so
                    // _curPartDic keeps one part per type.
                    _curPartDic[loaded.PartType] = loaded;
                    _curPartListDic[loaded.CharElement] = loaded;
                }
                _curLoadedDic.Clear();
                _ownerEntity.Rebind();
                CallPartLoadedFunc();
                _isBinding = false;
                _bindCount = 0;
                _onBindBoneAct?.Invoke(EBindBoneStatus.BIND_AFTER);
            }
            ClearCharacterElement(characterElement);
            
        }

        /// <summary>
        /// Releases pending and bound parts, then resets the binding counter and flag.
        /// </summary>
        public void Release()
        {
            if (_curLoadingPartDic.Count > 0)
            {
                foreach (var data in _curLoadingPartDic)
                {
                    data.Value.Release();
                }
                _curLoadingPartDic.Clear();
            }
            if (_curPartDic.Count > 0)
            {
                foreach (var data in _curPartDic)
                {
                    data.Value.Release();
                }
                _curPartDic.Clear();
            }
            if (_curLoadingPartDic.Count > 0)
            {
                foreach (var data in _curLoadingPartDic)
                {
                    data.Value.Release();
                }
                _curLoadingPartDic.Clear();
            }
            _bindCount = 0;
            _isBinding = false;
        }

        /// <summary>
        /// Runs and then empties the per-request callbacks, so each one fires once; onAllPartLoadOK
        /// is kept and fires for every group.
        /// </summary>
        private void CallPartLoadedFunc()
        {
            for (int i = 0; i < _onPartLoaded.Count; i++)
            {
                _onPartLoaded[i]?.Invoke();
            }
            _onPartLoaded.Clear();
            onAllPartLoadOK?.Invoke();
        }
    }
}
