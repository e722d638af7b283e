/*
 * Wraps one ISKActorEntity as a dressed avatar. It holds a body resource name, a list of part
 * prefabs and a list of tab/part pairs, loads them onto the entity, and then applies colours,
 * blend shapes and makeup. Loading runs Load, then the entity's OnLoadResource, then
 * OnSkeletonLoaded, LoadPart, AddParts and finally OnPartLoaded. OnPartLoaded shows the model,
 * fires the model-loaded callback and, once after construction or after each public SetCharacter
 * call, applies the dress through the private SetCharacter. The constructors fill the part lists
 * from a character config or from player data, and ResetAvatarTabsList swaps unknown parts for
 * per-sex defaults.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using SelveVia;
using Common.Config;
using IConfig = Common.Config;

namespace Common
{
    public class Character : ICharacter
    {
        /// <summary>
        /// Entity this character works through: its load event is hooked in the constructor, and
        /// all part, visibility and effect calls go to it.
        /// </summary>
        private ISKActorEntity _actorEntity;
        private string _resName = null;
        private bool _isModelLoaded = false;
        /// <summary>
        /// Prefab names to attach as parts. When this is null no parts are loaded and the
        /// model-loaded callback receives -1.
        /// </summary>
        private List<string> _parts;

        protected Action _onSkeletonLoaded;
        protected Action<int> _onModelLoaded;
        protected Action<int> _onPartUpdate;
        protected Action _onAllPartUpdate;//批量部件加载完成

        /// <summary>
        /// True until OnPartLoaded has applied the dress once. The public SetCharacter sets it
        /// again, so the next part load reapplies the dress.
        /// </summary>
        bool needSetCharacter;

        private List<AvatarTabData> avatarTabsList;
        /// <summary>
        /// Receives the final tab-sn to part-sn map built by ResetAvatarTabsList.
        /// </summary>
        private Action<Dictionary<int, int>> realDicAction;

        public Character(ISKActorEntity entity)
        {
            _actorEntity = entity;
            // The entity's resource-loaded event drives the whole part-loading chain. The model
            // stays hidden until OnPartLoaded or OnPartUpdate shows it.
            _actorEntity.OnLoadResource += OnSkeletonLoaded;
            _actorEntity.RenderVisible = false;     // 模型显示标志

            needSetCharacter = true;
        }
        /// <summary>
        /// Takes the tab list and optional callbacks up front. Nothing loads until SetModelRes or
        /// Load is called.
        /// </summary>
        public Character(ISKActorEntity entity, List<AvatarTabData> avatarTabsList, Action<Dictionary<int, int>> realDicAction = null, string specialIdleClipName = null) : this(entity)
        {
            this.avatarTabsList = avatarTabsList;
            this.realDicAction = realDicAction;
            this._specialIdleClipName = specialIdleClipName;

            TestF();
        }
        void TestF()
        {
        }

        /// <summary>
        /// Returns the first default id whose leading decimal digit equals sex, or -1 when none
        /// matches. For defaultId {10001, 20001} and sex 2, "20001" starts with 2, so 20001 is
        /// returned.
        /// </summary>
        int GetDefaultId(ConfAvatarTabs conf,int sex)
        {
            for (int i = 0; i < conf.defaultId.Length; i++)
            {
                if (int.Parse(conf.defaultId[i].ToString().Substring(0, 1)) == sex)
                {
                    return conf.defaultId[i];
                }
            }
            return -1;
        }
        /// <summary>
        /// Replaces tab entries whose part sn has no ConfAvatarParts row with the tab's default
        /// part for the avatar's sex, or removes them, then reports the resulting map.
        /// </summary>
        void ResetAvatarTabsList()
        {
            if (this.avatarTabsList != null)
            {
                // The sex is taken from the cloth_gender of the first entry that has a part
                // config. If no entry has one, the list is left unchanged.
                var sex = -1;
                
                foreach (var v in avatarTabsList)
                {
                    var confAvatarParts = ConfAvatarParts.Get(v.avatarPartSn);
                    if (confAvatarParts != null)
                    {
                        sex = confAvatarParts.cloth_gender;
                        break;
                    }
                }
                if (sex == -1)
                {
                    //没有找到就不改动
                    return;
                }

                // Walks the list backwards so that RemoveAt does not shift entries still to be
                // visited.
                for (var i = avatarTabsList.Count - 1; i >= 0; i--)
                {
                    var v = avatarTabsList[i];
                    //判断分类
                    ConfAvatarTabs confTabs = null;
                    var confAvatarParts = ConfAvatarParts.Get(v.avatarPartSn);
                    if (confAvatarParts == null)
                    {
                        //每个分类都有默认装扮配置
                        confTabs = ConfAvatarTabs.Get(v.avatarTabsSn);
                        //这个装扮是由服务器配置的，不在配置表找
                        if (confTabs != null && confTabs.defaultId != null && confTabs.defaultId.Length > 1)
                        {
                            var defaultPartId = GetDefaultId(confTabs, sex);
                            if (defaultPartId < 0)
                            {
                                Debug.LogError(string.Format("tab {0} 的默认装备配置错误", confTabs.sn));
                                avatarTabsList.RemoveAt(i);
                                continue;
                            }
                            var conf = ConfAvatarParts.Get(defaultPartId);

                            if (conf != null)
                            {
                                // A default part's prefab is added to _parts only for tabs with
                                // change_type 1, and only when _parts already exists.
                                if (this._parts != null)
                                {
                                    if (confTabs.change_type == 1)//模型才有的
                                        _parts.Add(conf.prefab_name);
                                }

                                // The entry becomes (first cloth_type of the default part, its
                                // sn). A default part with no cloth_type keeps the old entry.
                                if (conf.cloth_type.Length > 0)
                                {
                                    avatarTabsList[i] = new AvatarTabData(conf.cloth_type[0], conf.sn);
                                }
                            }

                        }
                        else
                        {

                            Debug.Log(string.Format("part {0} 没有默认装备配装扮，已卸载", v.avatarTabsSn));
                            this.avatarTabsList.RemoveAt(i);
                            //找不到部件
                        }
                    }
                }

                if (realDicAction != null)
                {
                    Dictionary<int, int> calcAvatarDict = new Dictionary<int, int>();
                    // Iterating backwards means the earlier entry wins when a tab sn appears
                    // twice. For [(5, A), (5, B)], B is written first and then overwritten by A.
                    for (var i = avatarTabsList.Count - 1; i >= 0; i--)
                    {
                        var data = avatarTabsList[i];
                        calcAvatarDict[data.avatarTabsSn] = data.avatarPartSn;
                    }
                    realDicAction(calcAvatarDict);
                }
            }
        }

        /// <summary>
        /// Replaces the tab list and parts, then reapplies the dress. With parts, LoadPart attaches
        /// them and OnPartLoaded applies the dress because needSetCharacter was reset to true; with
        /// an empty list the dress is applied at once.
        /// </summary>
        public void SetCharacter(List<string> parts, List<AvatarTabData> avatarTabsList, int dressId)
        {
            this.avatarTabsList = avatarTabsList;

            // 防止属性没删掉
            needSetCharacter = true;

            _parts = parts;
            if (parts.Count > 0)
            {
                LoadPart(dressId);
            }
            else
            {
                SetCharacter();
            }
        }
        public void SetAvatarTabsList(List<AvatarTabData> avatarTabsList)
        {
            this.avatarTabsList = avatarTabsList;
        }
        /// <summary>
        /// Builds the part lists from player data. When characterPartId is set and its config
        /// exists, the body name, tab list, parts and an optional special idle clip all come from
        /// that config, and the constructor returns.
        /// </summary>
        public Character(ISKActorEntity entity, PlayerDataSC data) : this(entity)
        {
            _parts = new List<string>();

            if (data.data.characterPartId != 0)
            {
                var confAvatarCharacter = ConfAvatarCharacter.Get(data.data.characterPartId);
                if(confAvatarCharacter != null)
                {
                    string resName;
                    AvatarManager.SetAvatarCharacterData(confAvatarCharacter, out resName, out avatarTabsList, out _parts, true);
                    _resName = resName;

                    // Only idle clip names that are neither empty nor "stand" are kept, for
                    // ReplaceAnimatorIdle.
                    if (!string.IsNullOrEmpty(confAvatarCharacter.idel_clipname) && confAvatarCharacter.idel_clipname != "stand")
                    {
                        _specialIdleClipName = confAvatarCharacter.idel_clipname;  //先特别处理
                    }

                    return;
                }

                // An unknown characterPartId is only logged, and the code falls through to the
                // per-sex dress below.
                Debugger.LogError("没有找到 AvatarCharacter sn=" + data.data.characterPartId.ToString());
            }

            
            var list = new List<string>();
            // sex 1 picks the man list; any other value picks the woman list.
            avatarTabsList = data.data.sex == 1 ? data.data.manAvatarTabsList : data.data.womanAvatarTabsList;
            mAllPartDataOK = true;

            TestF();
            // Unknown parts are remapped or removed before the prefab names are collected below.
            ResetAvatarTabsList();

            foreach (var item in avatarTabsList)
            {
                var conf = ConfAvatarParts.Get(item.avatarPartSn);
                if(conf != null)
                {
                    _parts.Add(conf.prefab_name);
                }
                else
                {
                    // Entries of tab 2006 are not reported when their part sn has no
                    // ConfAvatarParts row; in SetCharacter, that tab's part sn is handled by
                    // ChangeMakeup.
                    if (item.avatarTabsSn != 2006)
                    {
                        list.Add(item.avatarPartSn.ToString());
                        Debugger.LogError("没有找到 Avatar sn=" + item.avatarPartSn.ToString());
                    }
                }
            }

            // Any unknown part sn sends the comma-joined list, such as "avatarSnErr=12,34,", to
            // DaDianSystem and dispatches OnAvatarSnErr with the ids. Setting mAllPartDataOK to
            // false keeps the model hidden after the parts load.
            if (list.Count > 0)
            {
                mAllPartDataOK = false;
                var idStrBuilder = "avatarSnErr=";

                for(int i = 0; i < list.Count; i++)
                {
                    idStrBuilder += list[i];
                    idStrBuilder += ",";
                }
                DaDianSystem.DaDian(new { name = "selrevio_error", value = idStrBuilder }, "selrevio_error", "selrevio_error", "");

                LE_Event_Mgr lE_Event_Mgr = LE_Single<LE_Event_Mgr>.Get();
                lE_Event_Mgr.DispatchEvent("OnAvatarSnErr", list);
            }

            // The sex-specific body becomes the entity's resource, and the face is attached as one
            // more part.
            var bodyResName = CommonUtils.GetAvatarBody(data.data.sex);
            var faceResName = CommonUtils.GetAvatarFace(data.data.sex);

            _parts.Add(faceResName);

            _resName = bodyResName;
        }

        /// <summary>
        /// Sets the body resource and parts and remaps unknown tab parts. Duplicates are then
        /// removed, after the remap has had the chance to add default prefabs, and loading starts.
        /// </summary>
        public void SetModelRes(string resName, List<string> parts = null)
        {
            _resName = resName;
            _parts = parts;

            ResetAvatarTabsList();

            //去重
            _parts = FixPartHashSet();

            Load();
        }
        public void SetModelConfig(string json)
        {
        }

        public void RegisterModelLoaded(Action<int> modelLoaded)
        {
            _onModelLoaded = modelLoaded;
        }

        public void RegisterPartsUpdated(Action<int> characterUpdateFinish)
        {
            _onPartUpdate = characterUpdateFinish;
        }

        /// <summary>
        /// Stores the callback and also passes it to the entity's RegAllPartLoadOK.
        /// </summary>
        public void RegisterAllPartsUpdateOK(Action allCharacterUpdateFinish)
        {
            _onAllPartUpdate = allCharacterUpdateFinish;
            _actorEntity.RegAllPartLoadOK(_onAllPartUpdate);
        }

        public void RegisterSkeletonLoaded(Action skeletonLoaded)
        {
            _onSkeletonLoaded = skeletonLoaded;
        }
        /// <summary>
        /// Attaches parts with explicit paths. When done, OnPartUpdate fires the update callback
        /// with dressId and shows the model, even when mAllPartDataOK is false.
        /// </summary>
        public void AddParts(List<(string part, string path)> addElements, int dressId)
        {
            _actorEntity.AddParts(addElements ,() => OnPartUpdate(dressId));
        }
        private void OnPartUpdate(int dressId)
        {
            _onPartUpdate?.Invoke(dressId);
            _actorEntity.RenderVisible = true;
        }
        public void DelParts(List<string> delElements)
        {
            _actorEntity.DelParts(delElements);
        }
        public void ShowParts(List<string> showParts)
        {
            _actorEntity.ShowParts(showParts);
        }
        public void HideParts(List<string> hideParts)
        {
            _actorEntity.HideParts(hideParts);
        }
        public void Release()
        {
        }


        public void Load()
        {
            // With no resource name nothing is loaded, so no skeleton or model callbacks fire.
            if (string.IsNullOrEmpty(_resName) == false)
            {
                _actorEntity.Name = _resName;
                _actorEntity.Load(false);
            }
        }

        /// <summary>
        /// Fires the skeleton callback first. Without a part list, the model callback receives -1
        /// at once and part loading is skipped.
        /// </summary>
        private void OnSkeletonLoaded()
        {
            _onSkeletonLoaded?.Invoke();

            if (this._parts == null)
            {
                //没有部件也有回调
                _onModelLoaded?.Invoke(-1);
                return;
            }

            LoadPart(-1);
        }

        /// <summary>
        /// Attaches the deduplicated parts with empty paths; OnPartLoaded runs when the entity
        /// reports them added.
        /// </summary>
        private void LoadPart(int dressId = -1)
        {
            var parts = FixPartHashSet();

            if (parts == null)
            {
                return;
            }

            var addElements = parts.Select(o => (o, string.Empty)).ToList();

            _actorEntity.AddParts(addElements, () => OnPartLoaded(dressId));
        }

        protected List<string> FixPartHashSet()
        {
            // Duplicates are removed through a HashSet, so the result's order follows HashSet
            // enumeration rather than the input order. A null list stays null.
            return _parts != null ? new HashSet<string>(_parts).ToList() : null;
        }


        private void OnPartLoaded(int dressId)
        {
            _isModelLoaded = true;

            // The model is shown unless some part sn was unknown, in which case it stays hidden.
            _actorEntity.RenderVisible = true;

            if(mAllPartDataOK == false)
            {
                _actorEntity.RenderVisible = false;
            }

            _onModelLoaded?.Invoke(dressId);

            // The dress is applied at most once per needSetCharacter reset, and only when a tab
            // list exists.
            if (needSetCharacter)
            {
                needSetCharacter = false;
                //set character
                if (this.avatarTabsList != null)
                    SetCharacter();
            }
        }


        /// <summary>
        /// Name of the special idle clip; when empty, the default idle is kept.
        /// </summary>
        private string _specialIdleClipName = null;

        /// <summary>
        /// 替换Idle动画为特殊动画 - 只针对特殊角色（待机状态）
        /// </summary>
        private void ReplaceAnimatorIdle()
        {
            // The clip holder prefab is shared through AvatarManager. When both its loader and its
            // object exist they are reused; otherwise a loader is created and stored there, and
            // the loaded object is cached before the clip swap.
            if (!string.IsNullOrEmpty(_specialIdleClipName))
            {
                Debugger.Log("#ReplaceAnimatorIdle _specialIdleClipName: " + _specialIdleClipName + "#");
                var path = "ReplaceAnimationClips";
                ResLoader loader = null;
                if (AvatarManager.instance.replaceAnimClipsGoResLoader != null && AvatarManager.instance.replaceAnimClipsGo != null)
                {
                    DoReplaceAnimatorIdle(AvatarManager.instance.replaceAnimClipsGo);
                    return;
                }
                loader = ResourceManager.instance.CreateLoader(AssetType.Prefab, path, path, (obj) =>
                {
                    AvatarManager.instance.replaceAnimClipsGo = obj as GameObject;
                    DoReplaceAnimatorIdle(AvatarManager.instance.replaceAnimClipsGo);
                });
                AvatarManager.instance.replaceAnimClipsGoResLoader = loader;
            }
        }

        /// <summary>
        /// Looks up the special clip on the ReplaceAnimationClips component and maps the "stand"
        /// clip to it. A null object, an empty name or an unknown clip does nothing.
        /// </summary>
        private void DoReplaceAnimatorIdle(GameObject clipsGo)
        {
            if (clipsGo != null)
            {

                string animationClipName = string.Empty;
                if (!string.IsNullOrEmpty(_specialIdleClipName))
                {
                    animationClipName = _specialIdleClipName;
                }
                if (string.IsNullOrEmpty(animationClipName))
                {
                    return;
                }

                AnimationClip animationClip = clipsGo.GetComponent<ReplaceAnimationClips>().GetClipByName(animationClipName);
                if (animationClip == null)
                {
                    return;
                }
                
                Dictionary<string, AnimationClip> replaceClipDic = new Dictionary<string, AnimationClip>();
                replaceClipDic.Add("stand", animationClip);

                Debugger.Log("#ReplaceAnimatorIdle DoReplaceAnimatorIdle #");
                _actorEntity.ReplaceAnimatorAnimationClip(replaceClipDic);
            }
        }
        
        /// <summary>
        /// Parses the first six hex digits as RGB bytes, scales them to 0–1 and uses an alpha of 1;
        /// "FF8000" gives (1, 0.502, 0). Extra characters are ignored, and fewer than six make
        /// Substring throw.
        /// </summary>
        public static UnityEngine.Color HexToColor(string hex)
        {
            byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
            byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
            byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
            return new UnityEngine.Color((float)r / 255f, (float)g / 255f, (float)b / 255f);
        }
        /// <summary>
        /// Maps a tab sn to the part and makeup slots its colour applies to; one tab yields two
        /// targets. Unlisted sns return null, which SetCharacter skips.
        /// </summary>
        public static (EAvatarPartType, EMakeUpType)[] GetEAvatarPartType(int i)
        {
            switch (i)
            {
                case 2001:
                    return new[] { (EAvatarPartType.Eye, EMakeUpType.head) };
                case 2007:
                    return new[] { (EAvatarPartType.Head, EMakeUpType.blush), (EAvatarPartType.Body, EMakeUpType.body) };
                case 2008:
                    return new[] { (EAvatarPartType.Head, EMakeUpType.brow) };
                case 2011:
                    return new[] { (EAvatarPartType.Head, EMakeUpType.eye) };
                case 2013:
                    return new[] { (EAvatarPartType.Head, EMakeUpType.lip) };
                default:
                    return null;
            }
        }
        /// <summary>
        /// 设置角色装扮
        /// </summary>
        private void SetCharacter()
        {
            // Every part named in any worn item's dis_part is hidden first, before colours and
            // makeup are applied.
            var disPartList = new List<string>();

            foreach (var olditem in avatarTabsList)
            {
                ConfAvatarParts conf = ConfAvatarParts.Get(olditem.avatarPartSn);
                if (conf == null)
                {
                    continue;
                }
                disPartList.AddRange(conf.dis_part);
            }

            HideParts(disPartList);

            foreach (var olditem in avatarTabsList)
            {
                ConfAvatarTabs conf = ConfAvatarTabs.Get(olditem.avatarTabsSn);
                if (conf != null)
                {
                    // Colour tabs look up ConfChangeColor by the entry's colorID. Only eye targets
                    // also receive the colour's intensity.
                    if (conf.color_show > 0)
                    {
                        var makeupEffects = GetEAvatarPartType(conf.sn);
                        var changeColor = ConfChangeColor.Get(olditem.colorID);

                        if (makeupEffects != null && changeColor != null)
                        {
                            var color = HexToColor(changeColor.color);

                            foreach (var v in makeupEffects)
                            {
                                if (v.Item1 == EAvatarPartType.Eye)
                                {
                                    _actorEntity.StartEffect(v.Item1, ERenderEffect.MakeUp, v.Item2, color, changeColor.intensity);
                                }
                                else
                                {
                                    _actorEntity.StartEffect(v.Item1, ERenderEffect.MakeUp, v.Item2, color);
                                }
                            }
                        }
                    }
                    // change_type 2 sets a head blend-shape weight from ConfFace. change_type 3
                    // loads the part's texture asynchronously and routes it by cloth type through
                    // ChangeTextureCD. Both are applied independently of the colour step above.
                    if (conf.change_type == 2)
                    {
                        var confcolor = ConfFace.Get(olditem.avatarPartSn);
                        if (confcolor != null)
                            _actorEntity.SetBlendShapeWeight(confcolor.key, confcolor.value, EAvatarPartType.Head);
                    }
                    else if (conf.change_type == 3)
                    {
                        var confcolor = ConfAvatarParts.Get(olditem.avatarPartSn);

                        if (confcolor != null)
                        {
                            ResourceManager.instance.CreateLoader(AssetType.Texture2D, confcolor.prefab_name, "DlgAvatar", obj =>
                            {
                                ChangeTextureCD(obj, confcolor, (a, b, c) =>
                                {
                                    this._actorEntity.StartEffect(a, ERenderEffect.MakeUp, b, c);
                                });
                            });
                        }

                    }

                    // For tab 2006 the part sn is used as a ConfMakeup id.
                    if (conf.sn == 2006)
                    {
                        this.ChangeMakeup(olditem.avatarPartSn);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the makeup texture, applies it with the rouge colour to the head's makeup slot,
        /// and sets the eye colour on the eyemakeup slot.
        /// </summary>
        private void ChangeMakeup(int id)
        {
            ConfMakeup confMakeup = IConfig.ConfMakeup.Get(id);
            if (confMakeup == null)
            {
                Debugger.Log($"ConfMakeup.Get({id}) == null");
                return;
            }

            ResLoader mLoader = null;
            mLoader = ResourceManager.instance.CreateLoader(AssetType.Texture2D, confMakeup.texture_name, "DlgAvatar", obj =>
            {
                 _actorEntity.StartEffect(EAvatarPartType.Head, ERenderEffect.MakeUp, EMakeUpType.makeup, HexToColor(confMakeup.color_rouge), (Texture2D)obj);
                 _actorEntity.StartEffect(EAvatarPartType.Head, ERenderEffect.MakeUp, EMakeUpType.eyemakeup, HexToColor(confMakeup.color_eye));

                // The loader is cleared once the effects are set. If the callback fires before
                // CreateLoader returns, mLoader is still null and nothing is cleared.
                if (mLoader != null)
                {
                    mLoader.Clear();
                    mLoader = null;
                }
            });
        }

        /// <summary>
        /// Set to false when the player data has unknown part sns; OnPartLoaded then keeps the
        /// model hidden.
        /// </summary>
        bool mAllPartDataOK = true;

        /// <summary>
        /// Applies a loaded texture to the head slot chosen by the part's first cloth type. Cloth
        /// types 2009, 2012 and 2013, and any type not listed, apply nothing. A null object is
        /// logged and skipped.
        /// </summary>
        public static void ChangeTextureCD(object obj, ConfAvatarParts conf, Action<EAvatarPartType, EMakeUpType, Texture2D> action)
        {
            if (obj == null)
            {
                Debugger.LogError("加载 " + conf.prefab_name + " == null");
                return;
            }

            switch (conf.cloth_type[0])
            {
                case 2014: //腮红
                    action?.Invoke(EAvatarPartType.Head, EMakeUpType.cheek, (Texture2D)obj);
                    break;
                case 2008:
                    action?.Invoke(EAvatarPartType.Head, EMakeUpType.brow, (Texture2D)obj);
                    break;
                case 2010:
                    action?.Invoke(EAvatarPartType.Head, EMakeUpType.hair, (Texture2D)obj);
                    break;
                case 20101:
                    action?.Invoke(EAvatarPartType.Head, EMakeUpType.partBangs, (Texture2D)obj);
                    break;
                case 20102:
                    action?.Invoke(EAvatarPartType.Head, EMakeUpType.partHair, (Texture2D)obj);
                    break;
                case 2011: //眼睛
                    action?.Invoke(EAvatarPartType.Head, EMakeUpType.eye, (Texture2D)obj);
                    break;
                case 2009:
                case 2012:  //眼妆
                case 2013: //唇色
                    break;
                default:
                    break;
            }
        }
    }

}
