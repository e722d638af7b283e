/*
 * Loads a prefab asset by name and tracks load state for a scene object. Load moves the status
 * from NONE to WAIT and asks the resource manager for a loader. The callback sets OK or ERROR, and
 * on success runs the virtual OnLoadRes(string) hook for subclasses. Setting Name resets the
 * status so the next Load starts a fresh load. Destroy and OnLeaveScene clear the loaders and
 * leave the object DESTROYED, after which Load and the Name setter throw.
 */
using System;
using UnityEngine;

namespace SelveVia
{
    public class ObjectRes : ComponentObject
    {
        /// <summary>
        /// NONE means not yet requested, WAIT means the loader is running, OK or ERROR is set by
        /// the callback, and DESTROYED is final.
        /// </summary>
        protected ResStatus mResStatus = ResStatus.NONE;
        protected UnityEngine.Object mObject = null;
        /// <summary>
        /// mResLoader keeps the loader of the last successful load, and mTempLoader holds the one
        /// still in flight.
        /// </summary>
        private ResLoader mResLoader = null;
        private ResLoader mTempLoader = null;
        private bool isPoolObj = false;
        public string Name
        {
            get => mName;
            set
            {
                if (mResStatus == ResStatus.DESTROYED)
                    throw new Exception("Entity already destroyed");
                // Resetting to NONE lets the next Load start again for the new name, even after an
                // earlier OK or ERROR.
                mResStatus = ResStatus.NONE;
                mName = value;
            }
        }

        public ResStatus ResStatus => mResStatus;

        public Action OnLoadResource { get; set; }
        public void Load(bool fromPool=false)
        {
            if (mResStatus == ResStatus.DESTROYED)
                throw new Exception("Entity already destroyed");
            // An empty name counts as loaded with no asset: the status becomes OK and no loader is
            // created.
            if (string.IsNullOrEmpty(Name))
            {
                mResStatus = ResStatus.OK;
                return;
            }
            
            // Only NONE goes on, so a load that is waiting, done or failed is not restarted until
            // Name is set again.
            if (mResStatus != ResStatus.NONE) return;
            mResStatus = ResStatus.WAIT;
            isPoolObj = fromPool;
            LoadRes(Name, OnLoadRes);
        }

        private void LoadRes(string name, Action<UnityEngine.Object> callback)
        {
            // Any pending loader from an earlier request is cleared before a new one replaces it.
            if (mTempLoader != null)
            {
                mTempLoader.Clear();
                mTempLoader = null;
            }

            // isPoolObj travels to the loader as its only extra argument, and OnLoadRes(Object) is
            // the completion callback.
            mTempLoader = ResourceManager.instance.CreateLoader(AssetType.Prefab, name, ModuleName, OnLoadRes, new object[] { isPoolObj });
        }
        
        private void OnLoadRes(UnityEngine.Object obj)
        {
            mObject = obj;
            // On a null result the status stays ERROR, and a retry needs Name to be set again.
            if (obj == null)
            {
                mResStatus = ResStatus.ERROR;
                Debugger.LogError("Load Res Name:" + mName + " failed");
                return;
            }

            // After a success the old kept loader is released and the in-flight one takes its
            // place, so only one loader is held.
            if (mResLoader != null)
            {
                mResLoader.Clear();
                mResLoader = null;
            }

            mResLoader = mTempLoader;
            mTempLoader = null;
            mResStatus = ResStatus.OK;
            // The status is already OK when the subclass hook runs.
            OnLoadRes(Name);
        }

        protected virtual void OnLoadRes(string name)
        {

        }

        internal override void Destroy()
        {
            base.Destroy();
            DestoryObject();
        }

        protected virtual void DestoryObject()
        {
            if (mResLoader != null)
            {
                mResLoader.Clear();
                mResLoader = null;
            }

            if (mTempLoader != null)
            {
                mTempLoader.Clear();
                mTempLoader = null;
            }
            mObject = null;
            mResStatus = ResStatus.DESTROYED;
        }

        internal virtual void OnLeaveScene()
        {
			// Leaving the scene does the same release as Destroy, so the object ends DESTROYED.
			DestoryObject();
        }

        private string mName = string.Empty;
        private string ModuleName = "EntityRes";
    }
}
