/*
 * Stores scene entities by DID and updates them each frame. Adds and deletes requested while that
 * update loop is running are queued and applied after the loop, so the dictionary is never changed
 * while it is being enumerated. Deleting an entity also destroys it.
 */
using System.Collections.Generic;

namespace SelveVia
{
    public class SKSceneEntityContainer : SKSceneComponent
    {
        private readonly List<Entity> mAdding = new List<Entity>();
        private readonly List<Entity> mDeling = new List<Entity>();
        private bool mIsUpdating;

        private Dictionary<int, Entity> mEntitiesDic = new Dictionary<int, Entity>();

        internal void AddEntity(Entity obj)
        {
            if (mIsUpdating)
            {
                mAdding.Add(obj);
            }
            else
            {
                int dID = obj.DID;
                // A duplicate DID is logged and the new entity is dropped without being stored or
                // destroyed.
                if (mEntitiesDic.ContainsKey(dID))
                {
                    Debugger.LogError("duplicate id");
                    return;
                }

                mEntitiesDic.Add(dID, obj);
            }
        }

        /// <summary>
        /// Null is ignored. Any other entity is destroyed even if it was never registered.
        /// </summary>
        internal void DelEntity(Entity obj)
        {
            if (obj != null)
            {
                if (mIsUpdating)
                {
                    mDeling.Add(obj);
                }
                else
                {
                    int dID = obj.DID;
                    
                    if (mEntitiesDic.ContainsKey(dID))
                    {
                        mEntitiesDic.Remove(dID);
                        obj.Destroy();
                    }
                    else
                    {
                        Debugger.LogError($"not find {obj.Name} {obj.DID}");
                        obj.Destroy();
                    }
                }
            }
        }

        internal override void Update()
        {
            base.Update();
            UpdateEntity();
        }

        void UpdateEntity()
        {
            if (mEntitiesDic.Count == 0)
            {
                return;
            }

            // While this flag is set, AddEntity and DelEntity calls made from inside an entity's
            // Update are queued.
            mIsUpdating = true;

            foreach (Entity item in mEntitiesDic.Values)
            {
                item.Update();
            }

            mIsUpdating = false;
            
            // Queued adds are applied before queued deletes. An entity added and then deleted in
            // the same update is therefore stored, then removed and destroyed.
            int count = mAdding.Count;

            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    AddEntity(mAdding[i]);
                }

                mAdding.Clear();
            }
            
            count = mDeling.Count;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    DelEntity(mDeling[i]);
                }

                mDeling.Clear();
            }
        }
        
        /// <summary>
        /// 当SKScene 准备卸载时回调
        /// </summary>
        internal override void OnLeave()
        {
            base.OnLeave();
            // Every entity is told the scene is being left, but all of them stay registered.
            foreach (var item in mEntitiesDic)
            {
                item.Value.OnLeaveScene();
            }
        }
    }
}
