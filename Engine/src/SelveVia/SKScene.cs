/*
 * A scene model built in three layers. SKBaseScene owns the camera and the entity container,
 * forwards enter, leave and destroy to its scene components, and answers ground-height queries by
 * raycasting downward. SKScene loads scenes asynchronously: it leaves the current scene and
 * releases its resources, loads the empty scene, requests the target scene and then its navmesh
 * bytes, and only after that marks the scene loaded and runs OnEnter. IxsaRaScene adds entity,
 * actor and effect creation, and passes navmesh queries to DetourMgr.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace SelveVia
{
    public class SKBaseScene : ComponentObject
    {
        public SKCamera Camera { get;}
        
        protected SKSceneEntityContainer EntityContainer;

        public SKBaseScene()
        {
            // The components are added in the constructor, so they exist before any OnEnter call.
            // Only list entries that are SKSceneComponent get the enter, leave and destroy calls;
            // the as cast skips any others.
            Camera = AddComponent<SKCamera>();
            EntityContainer = AddComponent<SKSceneEntityContainer>();
        }

        /// <summary>
        /// 当SKScene 加载成功是回调
        /// </summary>
        internal virtual void OnEnter()
        {
            for (int i = 0; i < mListComponent.Count; i++)
            {
                SKSceneComponent temp = mListComponent[i] as SKSceneComponent;
                temp?.OnEnter();
            }
        }

        /// <summary>
        /// 当SKScene 准备卸载时回调
        /// </summary>
        internal virtual void OnLeave()
        {
            for (int i = 0; i < mListComponent.Count; i++)
            {
                SKSceneComponent temp = mListComponent[i] as SKSceneComponent;
                temp?.OnLeave();
            }
        }

        internal override void Destroy()
        {
            for (int i = 0; i < mListComponent.Count; i++)
            {
                SKSceneComponent temp = mListComponent[i] as SKSceneComponent;
                temp?.Destroy();
            }

            base.Destroy();
        }
        
        /// <summary>
        /// When a collider is hit, pos.y is overwritten with the hit height; otherwise pos is
        /// unchanged. pos.y is returned in both cases.
        /// </summary>
        public float GetHeight(ref Vector3 pos)
        {
            if(GetColliderPosHeight(pos, out var pos1, out _))
                pos.y = pos1.y;
            return pos.y;
        }
        
        

        

        private const float HEIGHT_OFFSET = 100f;
        private bool GetColliderPosHeight(Vector3 pos, out Vector3 castPoint, out Vector3 normalDir)
        {
            var heightOffset = HEIGHT_OFFSET;
            castPoint = Vector3.zero;
            normalDir = Vector3.zero;
            var formerHeight = Vector3.zero;
            // The ray starts 100 units above pos, so ground up to that height above the query
            // point is still found. With the default length of 1024, the ray reaches 924 below
            // pos; for example, y = 5 casts from 105 down to -919.
            var start = pos + Vector3.up * heightOffset;
            var ray = new Ray(start, Vector3.down);
            if (!GetIntersectPos(ray, out var target))
            {
                return false;
            }

            castPoint = target.point;
            normalDir = target.normal;
            if (formerHeight == Vector3.zero)
            {
                return true;
            }

            return Mathf.Abs(formerHeight.y - castPoint.y) > 1.5f;
        }

        /// <summary>
        /// This buffer is static and shared by every scene, and holds at most 10 hits per cast.
        /// </summary>
        static RaycastHit[] hits = new RaycastHit[10];
        
        /// <summary>
        /// The nearest hit within rayDistance is kept. The default mask, 4096, is 1 &lt;&lt; 12,
        /// the layer that SKLayerDef names Terrain. A default RaycastHit has a null collider, so no
        /// hit returns false.
        /// </summary>
        private static bool GetIntersectPos(Ray ray, out RaycastHit raycastHit, float rayDistance = 1024, int layerMask = 4096)
        {
            int num = Physics.RaycastNonAlloc(ray, hits, rayDistance, layerMask);
            float minDis = rayDistance;
            RaycastHit target = new RaycastHit();

            for (int i = 0; i < num; ++i)
            {
                var it = hits[i];
                if (it.distance < minDis)
                {
                    minDis = it.distance;
                    target = it;
                }
            }

            if (target.collider != null)
            {
                raycastHit = target;
                return true;
            }

            raycastHit = new RaycastHit();
            return false;
        }
    }
    
    /// <summary>
    /// This is the scene that game code works with. Every entity created here gets Scene set to
    /// this object and is registered in the entity container.
    /// </summary>
    public class IxsaRaScene : SKScene, ISKGameScene
    {
        private ISKActorEntity mHero;
        
        public ISKActorEntity AddActor(int ActorType)
        {
            SKActorEntity actor = new SKActorEntity(ActorType);
            AddEntity(actor);
            return actor;
        }

        public ISKActorEntity AddActor(string resName)
        {
            SKActorEntity actor = new SKActorEntity(resName);
            AddEntity(actor);
            return actor;
        }

        public IEntity AddEntity(string name)
        {
            Entity entity = new Entity(name);
            AddEntity(entity);
            return entity;
        }

        public IEntity AddEntity()
        {
            Entity entity = new Entity();
            AddEntity(entity);
            return entity;
        }

        public void SetHero(ISKActorEntity hero)
        {
            mHero = hero;
        }

        private void AddEntity(IEntity obj)
        {
            // A value that is an IEntity but not an Entity makes this cast throw. Scene is set
            // before the container registers the entity.
            Entity entity = (Entity)obj;
            entity.Scene = this;
            EntityContainer.AddEntity(entity);
        }
        
        public void DelEntity(IEntity obj)
        {
            // A value that is not an Entity becomes null, which DelEntity ignores.
            EntityContainer.DelEntity(obj as Entity);
        }
        
        private List<IEntity> mSceneEffectsEntities = new List<IEntity>();
        public IEntity AddEffect(string name, Vector3 pos, Quaternion rot, Vector3 scale, float time = -1)
        {
            // The entity gets its transform before Load(false) is called, and it is tracked so
            // that DelEffect can remove it.
            Entity e = AddEntity(name) as Entity;
            e.Position = pos;
            e.Rotation = rot;
            e.Scale = scale;

            e.Load(false);

            mSceneEffectsEntities.Add(e);
            return e;
        }

        public void DelEffect(IEntity entity)
        {
            mSceneEffectsEntities.Remove(entity);
            DelEntity(entity);
        }

        #region Rayasting
        public bool HorizontalRaycast(IDetourSender actor, Vector3 start, Vector3 end, out Vector3 hit, out Vector3 tangentDir)
        {
            // Locals are passed by ref, so any changes DetourMgr makes to start and end do not
            // reach the caller.
            return mDetourMgr.HorizontalRaycast(actor, ref start, ref end, out hit, out tangentDir);
        }

        public bool IsPositionWalkable(IDetourSender sender, Vector3 point, bool isAbsolute = false)
        {
            return mDetourMgr != null && mDetourMgr.IsPositionWalkable(sender, ref point, isAbsolute);
        }

        public bool IsPointInBlock(Vector3 point)
        {
            return mDetourMgr != null && mDetourMgr.IsPointInBlock(ref point);
        }

        public bool FindPath(IDetourSender actor, Vector3 start, Vector3 end, out List<Vector3> path)
        {
            return mDetourMgr.FindPath(actor, ref start, ref end, out path);
        }
        
        #endregion

        /// <summary>
        /// 当SKScene 加载成功是回调
        /// </summary>
        internal override void OnEnter()
        {
            base.OnEnter();
        }

        /// <summary>
        /// 当SKScene 准备卸载时回调
        /// </summary>
        internal override void OnLeave()
        {
            base.OnLeave();
            // Only the tracking list is emptied here; the effect entities themselves stay in the
            // entity container.
            mSceneEffectsEntities?.Clear();
        }
    }
    
    public class SKScene : SKBaseScene
    {
        /// <summary>
        /// The same name is used as the resource module name when the scene's references are
        /// released.
        /// </summary>
        private string mSceneName;
        private ResLoader mNaveMeshDataLoader;
        private const string ModuleName = "SceneNavMesh";
        public Action OnEnterScene { get; set; }
        public Action OnLeaveScene { get; set; }

        private bool mIsLoadOk = false;

        public SKScene()
        {
            // One DetourMgr is shared across all loads. It is initialised before each navmesh load
            // and unloaded whenever the scene is left.
            mDetourMgr = new DetourMgr();
        }

        private ResLoader mSceneLoader;
        protected DetourMgr mDetourMgr;
        /// <summary>
        /// 加载场景
        /// </summary>
        /// <param name="name"></param>
        /// <param name="loadSceneMode"></param>
        public void LoadScene(string name, LoadSceneMode loadSceneMode = LoadSceneMode.Single)
        {
            // Any pending scene request is dropped first, and the current scene is left before the
            // old module's references are released. The coroutine runs on SkRoot.root, so
            // SkRoot.Start must already have run.
            if (mSceneLoader != null)
            {
                mSceneLoader.Clear();
                mSceneLoader = null;
            }
            
            LeaveScene();
            mIsLoadOk = false;
            ResourceManager.instance.DelModuleRef(mSceneName);
            Resources.UnloadUnusedAssets();
            
            mSceneName = name;
            SkRoot.root.StartCoroutine(LoadEmptyScene(loadSceneMode));
        }

        /// <summary>
        /// 移除场景
        /// </summary>
        /// <param name="sceneName"></param>
        public void UnLoadScene(string sceneName)
        {
            // Nothing happens unless the name is the scene currently held.
            if (mSceneName != sceneName) return;
            if (mSceneLoader != null)
            {
                mSceneLoader.Clear();
                mSceneLoader = null;
            }
            
            LeaveScene();
            ResourceManager.instance.DelModuleRef(mSceneName);
            Resources.UnloadUnusedAssets();
        }

        #region LoadEmpty

        public void LoadEmpty()
        {
            if (mSceneLoader != null)
            {
                mSceneLoader.Clear();
                mSceneLoader = null;
            }
            LeaveScene();
            
            ResourceManager.instance.DelModuleRef(mSceneName);
            // The empty scene's name becomes the current name, so the next load releases that
            // module instead.
            mSceneName = SkRoot.EmptySceneName;

            Resources.UnloadUnusedAssets();
            SkRoot.root.StartCoroutine(LoadSingleEmpty());
        }

        IEnumerator LoadSingleEmpty()
        {
            yield return SceneManager.LoadSceneAsync(SkRoot.EmptySceneName);
            yield return null;
            System.GC.Collect();
        }

        IEnumerator LoadEmptyScene(LoadSceneMode loadSceneMode)
        {
            // LoadSceneAsync without a mode loads in Single mode, which drops the old scene before
            // unused assets are freed and a collection runs. Only after that is the target scene
            // requested, with the load mode passed along.
            yield return SceneManager.LoadSceneAsync(SkRoot.EmptySceneName);
            yield return null;
            yield return Resources.UnloadUnusedAssets();
            System.GC.Collect();
            yield return null;

            // With an empty name, nothing is requested, so OnEnter is never reached.
            if (!string.IsNullOrEmpty(mSceneName))
            {
                mSceneLoader = ResourceManager.instance.CreateLoader(AssetType.SCENE, mSceneName, mSceneName, OnSceneLoaded, new object[] { loadSceneMode });
            }
            
        }

        void OnSceneLoaded(UnityEngine.Object obj)
        {
            // The loaded object is ignored; the scene name is reused as the name of the navmesh
            // asset.
            LoadNavMeshData(mSceneName);
        }

        void LoadNavMeshData(string sceneName)
        {
            mNaveMeshDataLoader = ResourceManager.instance.CreateLoader(AssetType.BYTES, sceneName, ModuleName, OnNavMeshLoaded, null);
        }

        void OnNavMeshLoaded(UnityEngine.Object obj)
        {
            // A missing asset, or one that is not a TextAsset, skips navmesh setup but still marks
            // the scene loaded and enters it.
            if (obj != null)
            {
                TextAsset asset = obj as TextAsset;
                if (asset != null)
                {
                    mDetourMgr.Init();
                    bool bLoaded = mDetourMgr.LoadNavMesh(asset.bytes);
                    if (bLoaded == true)
                    {
                        // The pick extents are set only after LoadNavMesh reports success.
                        mDetourMgr.SetPolyPickExtern(2f, 4f, 2f);
                    }
                }
            }
            
            mIsLoadOk = true;
            EnterScene();
        }

        public bool IsSceneLoadOk => mIsLoadOk;

        void EnterScene()
        {
            OnEnter();
        }

        void LeaveScene()
        {
            // The navigation data loader of the scene being left is released, so a load still
            // pending cannot enter the next scene early.
            if (mNaveMeshDataLoader != null)
            {
                mNaveMeshDataLoader.Clear();
                mNaveMeshDataLoader = null;
            }
            OnLeave();
        }

        #endregion
        
        /// <summary>
        /// 当SKScene 加载成功是回调
        /// </summary>
        internal override void OnEnter()
        {
            // Scene components are notified first, and then the OnEnterScene callback runs.
            base.OnEnter();
            OnEnterScene?.Invoke();
        }

        /// <summary>
        /// 当SKScene 准备卸载时回调
        /// </summary>
        internal override void OnLeave()
        {
            base.OnLeave();
            // Navmesh data is unloaded after the components leave and before the OnLeaveScene
            // callback.
            mDetourMgr.UnLoad();
            OnLeaveScene?.Invoke();
        }
    }
}
