/*
 * Treats the object loaded by ObjectRes as a GameObject and marks the status ERROR when it is not
 * one. Its component lookups return null unless the status is OK and the object exists.
 */
namespace SelveVia
{
    public class GameObjectRes : ObjectRes
    {
        protected UnityEngine.GameObject mResGameObject = null;
        protected override void OnLoadRes(string name)
        {
            base.OnLoadRes(name);
            if (mObject != null)
            {
                // The as cast yields null for a non-GameObject asset, which the next check turns
                // into ERROR.
                mResGameObject = mObject as UnityEngine.GameObject;
            }
            if (mResGameObject == null)
            {
                mResStatus = ResStatus.ERROR;
            }
        }

        internal T EnsureUnityComponent<T>() where T : UnityEngine.Component
        {
            if (mResStatus != ResStatus.OK)
            {
                return default;
            }
            if (null == mResGameObject)
            {
                return default;
            }
            T component = TryGetUnityComponent<T>();
            if (null == component)
            {
                // Adds the component to the resource root only when TryGetUnityComponent found
                // none.
                component = mResGameObject.AddComponent<T>();
            }
            return component;
        }

        internal T TryGetUnityComponent<T>() where T : UnityEngine.Component
        {
            if (mResStatus != ResStatus.OK)
            {
                return default;
            }
            if (null == mResGameObject)
            {
                return default;
            }
            if (!mResGameObject.TryGetComponent<T>(out var component))
            {
                return default;
            }
            return component;
        }

        /// <summary>
        /// Virtual so Entity can search its own root instead; includeInactive defaults to false
        /// here.
        /// </summary>
        internal virtual T[] GetUnityComponentsInChildren<T>(bool includeInactive = false) where T : UnityEngine.Component
        {
            if (mResStatus != ResStatus.OK)
            {
                return default;
            }
            if (null == mResGameObject)
            {
                return default;
            }
            return mResGameObject.GetComponentsInChildren<T>(includeInactive);
        }

        internal T GetUnityComponentInChildren<T>() where T : UnityEngine.Component
        {
            if (mResStatus != ResStatus.OK)
            {
                return default;
            }
            if (null == mResGameObject)
            {
                return default;
            }
            // Always includes inactive children, unlike the array version's default.
            return mResGameObject.GetComponentInChildren<T>(includeInactive: true);
        }

        /// <summary>
        /// 系统调用，开发人员请勿使用
        /// </summary>
        internal override void Destroy()
        {
            // Only the reference is dropped here; the GameObject itself is not destroyed by this
            // method.
            mResGameObject = null;
            base.Destroy();
        }
    }
}
