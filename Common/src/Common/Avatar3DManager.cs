/*
 * Runs one 3D avatar show: it loads a prefab scene through ResourceManager, fetches a player's
 * avatar by user id, places that avatar in the scene and then drives its animators on request.
 * Loading the scene runs ChangeScene or LoadSongRoomAvatar3D, then OnLoadFinish, which places the
 * scene and finds its camera animator. Showing a player runs ChangeRole, then the HTTP reply, then
 * OnShowActor, then AvatarManager.LoadAvatar, then OnModelLoaded, which finds the body and head
 * animators and calls the caller's callback. The scene must finish loading before the role reply
 * arrives, because OnShowActor parents the actor to the loaded scene's rolePos. Clear removes the
 * entity, character and loader and drops the shared instance.
 */
using Cinemachine;
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Playables;
using SelveVia;
using Common;
using UnityEngine.Timeline;

namespace Common
{
    public class Avatar3DManager
    {
        /// <summary>
        /// Backing field for the lazy singleton. Clear sets it back to null, so the next read of
        /// instance builds and initializes a fresh manager.
        /// </summary>
        public static Avatar3DManager _instance;
        public static Avatar3DManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Avatar3DManager();
                    _instance.Init();
                }
                return _instance;
            }
        }
        /// <summary>
        /// Name of the scene prefab last requested. Both load methods compare against it to skip
        /// reloading the same prefab, and Clear empties it.
        /// </summary>
        string resName = "";
        private GameObject gameObject;
        private Avatar3D avatar3D;
        private DressData dressData;

        private ISKActorEntity _actorEntity;
        private Character MainCharacter;
        private Camera _camera;
        /// <summary>
        /// Lazily finds the first CinemachineBrain in the scene and caches its Camera. While no
        /// brain exists it returns null and searches again on every read.
        /// </summary>
        public Camera camera
        {
            get
            {
                if (_camera == null)
                {
                    CinemachineBrain brain = UnityEngine.Object.FindObjectOfType<CinemachineBrain>();
                    if (brain != null)
                    {
                        _camera = brain.GetComponent<Camera>();
                    }
                }
                return _camera;
            }
        }

        private ResLoader sceneResloader;
        private Animator bodyAnim;
        private Animator headAnim;

        public GameObject HeadObj
        {
            get
            {
                if(headAnim == null)
                {
                    return null;
                }

                return headAnim.gameObject;
            }
        }

        private Animator cameraAnim;

        /// <summary>
        /// Loader callback for the scene prefab. A null or non-GameObject result is only logged and
        /// leaves the earlier scene fields untouched.
        /// </summary>
        private void OnLoadFinish(UnityEngine.Object obj)
        {
            if(obj == null)
            {
                Debugger.Log("Avatar3DManager Load Obj is Error Name :" + resName);
                return;
            }

            gameObject = obj as GameObject;

            if(gameObject == null)
            {
                Debugger.Log("Cast GameObject Error Name :" + resName);
                return;
            }

            // Resets the scene root to the origin with no rotation before its Avatar3D marker
            // positions are used.
            gameObject.transform.position = Vector3.zero;
            gameObject.transform.rotation = Quaternion.identity;

            avatar3D = gameObject.GetComponent<Avatar3D>();

            // Expects the prefab to carry an Avatar3D component, and moves the camera to that
            // component's normal camera position.
            camera.transform.position = avatar3D.cameraNormalPos.localPosition;

            Animator[] anims = gameObject.GetComponentsInChildren<Animator>();

            if(anims != null)
            {
                // The camera animator is picked by its object name among the child animators. If
                // several match, the last one found is kept.
                foreach(var anim in anims)
                {
                    if(anim.name == "SRCamera")
                    {
                        cameraAnim = anim;
                    }
                }
            }


            // Switches the render setup to index 0 for the show; Clear switches it back to index
            // 1.
            UrpCamChangeRenderType.SetCamRenderIndex(0);

        }

        public void Init()
        {
        }

        public void Clear()
        {
            // Emptying resName lets a later load of the same prefab name go through instead of
            // returning early.
            resName = "";

            // 目前的实现逻辑原因，其实可以保留着，不会占用资源
            if(sceneResloader != null)
            {
                sceneResloader.Clear();
            }

            if (_actorEntity != null)
            {
                SkRoot.Scene.DelEntity(_actorEntity);
            }
            _actorEntity = null;

            if (MainCharacter != null)
            {
                MainCharacter.Release();
                MainCharacter = null;
            }

            // Drops the singleton, so the next instance access starts from a new, empty manager.
            _instance = null;
            UrpCamChangeRenderType.SetCamRenderIndex(1);
        }

        /// <summary>
        /// 包房
        /// </summary>
        public void LoadSongRoomAvatar3D(string name,Action<GameObject> callBack)
        {
            // An empty name, or a repeat of the current name, returns at once without invoking
            // callBack.
            if(string.IsNullOrEmpty(name) == true)
            {
                return;
            }

            if(name.Equals(resName) == true)
            {
                return;
            }

            resName = name;

            // The previous loader is cleared before a new one replaces it.
            if (sceneResloader != null)
            {
                sceneResloader.Clear();
            }

            sceneResloader = ResourceManager.instance.CreateLoader(AssetType.Prefab, resName, resName, (obj) =>
            {
                OnLoadFinish(obj);
                // callBack runs after OnLoadFinish and receives the object cast to GameObject.
                // That value is null when loading failed, and callBack is still invoked in that
                // case.
                callBack?.Invoke(obj as GameObject);
            });
        }

        static Vector3 WomanScale = Vector3.one * 0.95f;
        static Vector3 ManScale = Vector3.one * 0.93f;
        /// <summary>
        /// Euler angles that turn the actor 180 degrees about Y when it is placed at rolePos.
        /// </summary>
        static Vector3 PLAYER_ROT = new Vector3(0, 180, 0);

        public void ChangeScene(int ID = 0)
        {
            // prefabName starts empty, so the fallback always makes it "Avatar3D". Once that scene
            // is requested, further calls return early until Clear or LoadSongRoomAvatar3D changes
            // resName.
            string prefabName = "";

            if (string.IsNullOrEmpty(prefabName))
            {
                prefabName = "Avatar3D";
            }

            if (resName == prefabName)
            {
                return;
            }

            resName = prefabName;

            // 目前的实现逻辑原因，其实可以保留着，不会占用资源
            if (sceneResloader != null)
            {
                sceneResloader.Clear();
            }

            sceneResloader = ResourceManager.instance.CreateLoader(AssetType.Prefab, resName, resName, OnLoadFinish);
        }

        // 秀场场景
        private void OnShowActor(string str)
        {
            // Parses the player-data JSON from the HTTP reply. A sex of zero or below is replaced
            // by 2 before the avatar is built.
            PlayerDataSC playerData = DressDataBase<PlayerDataSC>.FromJson(str);
            if(playerData.data.sex <= 0)
            {
                playerData.data.sex = 2; // 通知前端的或默认显示女
            }

            //Scene场景里面的主角
            if (_actorEntity != null)
            {
                // Any previous actor is removed, so the block below always creates a new entity,
                // parented to the scene's rolePos at the local origin.
                SkRoot.Scene.DelEntity(_actorEntity);
                _actorEntity = null;
            }

            if (_actorEntity == null)
            {
                _actorEntity = SkRoot.Scene.AddActor(string.Empty);
                _actorEntity.Parent = avatar3D.rolePos;
                _actorEntity.LocalPosition = Vector3.zero;
                _actorEntity.Rotation = Quaternion.Euler(PLAYER_ROT);
            }

            // The old Character is released before AvatarManager builds a new one on the fresh
            // entity; OnModelLoaded runs when its model is ready.
            if(MainCharacter != null)
            {
                MainCharacter.Release();
            }
            MainCharacter = AvatarManager.instance.LoadAvatar(_actorEntity, playerData, OnModelLoaded);
        }

        /// <summary>
        /// Scans the actor's animators and picks the body and head ones by the CharacterElement
        /// part type on the same object. Animators without that component, or with other part
        /// types, are skipped, and a later match overwrites an earlier one.
        /// </summary>
        private void OnModelLoaded(int dressId)
        {
            Animator[] anims;

            anims = _actorEntity.GameObject.GetComponentsInChildren<Animator>();
            if (anims != null)
            {
                foreach(var anim in anims)
                {
                    var ele = anim.GetComponent<CharacterElement>();

                    if (ele == null)
                    {
                        continue;
                    }

                    switch (ele.AvatarPartType)
                    {
                        case EAvatarPartType.Body:
                            bodyAnim = anim;
                            break;
                        case EAvatarPartType.Head:
                            headAnim = anim;
                            break;
                    }

                }
            }

            // A missing animator is only logged: onloaded still fires, and the animation methods
            // below do nothing while an animator is null.
            if(bodyAnim == null || headAnim == null)
            {
                Debugger.LogError(string.Format("动画控制器出错 bodyAnim = {0} headAnim = {1}", bodyAnim, headAnim));
            }

            onloaded?.Invoke(_actorEntity.GameObject);
        }

        /// <summary>
        /// Callback for the latest ChangeRole call. A new call replaces it, so only the most recent
        /// caller is notified.
        /// </summary>
        private Action<GameObject> onloaded = null;

        public void ChangeRole(int uid,Action<GameObject> onloaded = null)
        {
            this.onloaded = onloaded;

            Debugger.LogWarning(string.Format("ChangeRole {0}",uid));

            // The user id goes into the query string, and the reply body is handed to OnShowActor.
            Selrevio.HttpRequestUtil.AsyncGet(LE_COMMON_API.getPlayerDataUrl + $"?toUserId={uid}", OnShowActor);
        }


        public void PlayAnim_head(string trigger)
        {
            headAnim?.SetTrigger(trigger);
        }


        public void PlayAnim_body(string trigger)
        {
            bodyAnim?.SetTrigger(trigger);
        }

        /// <summary>
        /// Sets the same bool on both the head and body animators, skipping whichever is missing.
        /// </summary>
        public void SetPlayAnimBool(string property, bool value)
        {
            if (headAnim != null)
            {
                headAnim.SetBool(property,value);
            }

            if (bodyAnim != null)
            {
                bodyAnim.SetBool(property, value);
            }
        }

        public void SetHeadBoolParameter(string name,bool val)
        {
            if(headAnim != null)
            {
                headAnim.SetBool(name,val);
            }
        }

        /// <summary>
        /// Tweens the body layer weight from its current value to weight over one second. Because
        /// weight is an int, only whole targets such as 0 or 1 are reachable;
        /// SetAnimLayerWeightDirect takes a float and applies it at once.
        /// </summary>
        public void SetAnimLayerWeight(int layer, int weight)
        {
            if (bodyAnim != null)
            {
                DOTween.To(() => bodyAnim.GetLayerWeight(layer), value => bodyAnim.SetLayerWeight(layer, value), (float)weight, 1f);
            }
        }

        /// <summary>
        /// Caches Animator.StringToHash per state name. The cache is shared by the body and head
        /// cross-fades, so a name hashed for one is reused by the other.
        /// </summary>
        Dictionary<string, int> _AnimName2Hash = new();
        
        public void CrossFadeBody(string name, int layer=0, float fadeTime = 0.2f)
        {
            if (bodyAnim != null)
            {
                // On a cache miss the hash is stored and then read back, so hash always holds the
                // cached value when CrossFade runs.
                if (!_AnimName2Hash.TryGetValue(name, out var hash))
                    _AnimName2Hash[name] = Animator.StringToHash(name);
                hash = _AnimName2Hash[name];
                // CrossFade's second argument is a normalized duration, so 0.1 blends over a tenth
                // of the current state's length.
                bodyAnim.CrossFade(hash, 0.1f, layer);
            }
        }

        /// <summary>
        /// Works like CrossFadeBody but on the head animator, with layer 1 as the default.
        /// </summary>
        public void CrossFadeHead(string name, int layer = 1, float fadeTime = 0.2f)
        {
            if (headAnim != null)
            {
                if (!_AnimName2Hash.TryGetValue(name, out var hash))
                    _AnimName2Hash[name] = Animator.StringToHash(name);
                hash = _AnimName2Hash[name];
                headAnim.CrossFade(hash, 0.1f, layer);
            }
        }

        public void SetAnimLayerWeightDirect(int layer, float weight)
        {
            if (bodyAnim != null)
            {
                bodyAnim.SetLayerWeight(layer, weight);
            }
        }

        public void SetAnimSpeed(float speed)
        {
            if (bodyAnim != null)
            {
                bodyAnim.speed = speed;
            }
        }

        public void SetLipAnimSpeed(float speed)
        {
            if (headAnim != null)
            {
                headAnim.speed = speed;
            }
        }

        /// <summary>
        /// A null or empty trigger falls back to the "Enter" trigger.
        /// </summary>
        public void PlayCameraAnim(string trigger ="")
        {
            if(cameraAnim != null)
            {
                cameraAnim.SetTrigger(string.IsNullOrEmpty(trigger) ? "Enter" : trigger);
            }
        }

        /// <summary>
        /// Plays the named state directly on the camera animator, without going through a trigger.
        /// </summary>
        public void PlayCameraAnimByName(string name)
        {
            if(cameraAnim != null)
            {
                cameraAnim.Play(name);
            }
        }
    }

    /// <summary>The 3D show's scenes (Avatar3DManager.ChangeScene's id): 0 the plain one.</summary>
    public enum Anim3DSceneType
    {
        Normal = 0,
    }
}
