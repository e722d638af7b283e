/*
 * Component container plus the entity-side component base. ComponentObject keeps an ordered list
 * of SKBaseComponent, runs their Start, Update and FixedUpdate in list order, and destroys them
 * all. Adds and removes requested while its Update loop runs go into pending lists and are applied
 * after the loop, adds first, so these methods do not change the list mid-iteration.
 * SKEntityComponent reaches its owner as an Entity or SKActorEntity through Owner.
 */
using System.Collections.Generic;

namespace SelveVia
{

    /// <summary>
    /// 游戏实体组件类
    /// </summary>
    public class ComponentObject
    {
        //游戏实体对应的组件列表
        protected List<SKBaseComponent> mListComponent = new List<SKBaseComponent>();
        //正在添加中的游戏组件列表
        private List<SKBaseComponent> mAddingList = new List<SKBaseComponent>();
        //等待删除的组件列表
        private List<SKBaseComponent> mDelingList = new List<SKBaseComponent>();

        // 是否正在Update
        private bool mIsUpdating = false;

        /// <summary>
        /// 添加一个组件
        /// </summary>
        /// <returns></returns>
        public T AddComponent<T>() where T : SKBaseComponent, new()
        {
            // Start is not called on new components. Only ComponentObject.Start calls it, and only
            // for those in the list at that moment.
            T ret = new T();
            ret.Owner = this;

            if (mIsUpdating)
            {
                mAddingList.Add(ret);
                return ret;
            }

            // Recreates the list after Destroy has set it to null.
            if (mListComponent == null) mListComponent = new List<SKBaseComponent>();
            mListComponent.Add(ret);
            return ret;
        }
        /// <summary>
        /// 增加一个组件
        /// </summary>
        /// <param name="component"></param>
        public void AddComponent(SKBaseComponent component)
        {
            if (mIsUpdating)
            {
                component.Owner = this;
                mAddingList.Add(component);
                return;
            }

            if (mListComponent == null) mListComponent = new List<SKBaseComponent>();
            component.Owner = this;
            mListComponent.Add(component);
        }
        /// <summary>
        /// 移除一个组件
        /// </summary>
        /// <param name="component"></param>
        public void RemoveComponent(SKBaseComponent component)
        {
            if (mListComponent == null) return;
            if (component == null) return;

            // Deferred removal is applied after the current Update loop and after pending adds, so
            // a component added and removed in the same Update ends up removed.
            if (mIsUpdating)
            {
                mDelingList.Add(component);
                return;
            }

            // List.Remove drops only the first occurrence, so a component added twice stays in the
            // list once.
            mListComponent.Remove(component);
        }

        /// <summary>
        /// 获取当前游戏实体的某个游戏组件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T GetComponent<T>() where T : SKBaseComponent, new()
        {
            // Returns the first component in list order that is a T or derives from it, or null if
            // there is none.
            foreach (var element in mListComponent)
            {
                if (element is T)
                {
                    return element as T;
                }
            }
            return null;
        }
        /// <summary>
        /// 获取当前游戏实体的多个游戏组件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T[] GetComponents<T>() where T : SKBaseComponent
        {
            List<T> ret = new List<T>();
            foreach (var element in mListComponent)
            {
                if (element is T)
                {
                    ret.Add(element as T);
                }
            }

            return ret.ToArray();
        }

        /// <summary>
        /// 移除掉当前游戏实体的某个游戏组件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public void RemoveComponent<T>() where T : SKBaseComponent
        {
            // Matches only components already in the list; ones still pending from an add during
            // Update are not found.
            List<T> removeList = new List<T>();

            foreach (var element in mListComponent)
            {
                if (element is T)
                {
                    removeList.Add(element as T);
                }
            }

            if (removeList.Count == 0) return;

            if (mIsUpdating)
            {
                mDelingList.AddRange(removeList);
                return;
            }

            for (int index = 0; index < removeList.Count; ++index)
            {
                mListComponent.Remove(removeList[index]);
            }
        }

        /// <summary>
        /// 游戏实体开始
        /// </summary>
        public virtual void Start()
        {
            foreach (var element in mListComponent)
            {
                element.Start();
            }
        }

        /// <summary>
        /// 游戏实体更新
        /// </summary>
        public virtual void Update()
        {
            mIsUpdating = true;
            // mIsUpdating routes AddComponent and RemoveComponent calls made by component Updates
            // into the pending lists during this loop.
            foreach (var element in mListComponent)
            {
                // Disabled components are skipped but keep their place.
                if (element.Enable)
                {
                    element.Update();
                }
            }
            mIsUpdating = false;

            int count = 0;

            // Example: if component A's Update adds B and removes C, the loop finishes first. Then
            // B is appended and C removed, and B's first Update comes on the next call.
            count = mAddingList.Count;
            if (count > 0)
            {
                for (int index = 0; index < count; ++index)
                {
                    mListComponent.Add(mAddingList[index]);
                }
                mAddingList.Clear();
            }

            count = mDelingList.Count;
            if (count > 0)
            {
                for (int index = 0; index < count; ++index)
                {
                    mListComponent.Remove(mDelingList[index]);
                }
                mDelingList.Clear();
            }
        }

        /// <summary>
        /// Update后游戏实体更新
        /// </summary>
        public virtual void FixedUpdate()
        {
            // Same Enable filter as Update.
            foreach (var element in mListComponent)
            {
                if (element.Enable)
                {
                    element.FixedUpdate();
                }
            }
        }
        
        /// <summary>
        /// 销毁
        /// </summary>
        internal virtual void Destroy()
        {
            //List集合遍历时操作其中元素，倒序索引方式
            for (var i = mListComponent.Count - 1; i >= 0; --i)
            {
                // Reverse order destroys the most recently added component first.
                var element = mListComponent[i];
                if(element != null)
                {
                    // Destroy is called directly rather than through LifeOver, so each component's
                    // mLifeOver stays false.
                    element.Destroy();
                }
            }
           
            mAddingList.Clear();
            mDelingList.Clear();
            mListComponent.Clear();

            mListComponent = null;
        }
    }

    /// <summary>
    /// 游戏实体的组件
    /// </summary>
    public class SKEntityComponent : SKBaseComponent
    {
        /// <summary>
        /// 组件所属实体
        /// </summary>
        public Entity Entity => Owner as Entity;

        /// <summary>
        /// 组件所属角色实体
        /// </summary>
        public SKActorEntity Actor => this.Entity as SKActorEntity;

        /// <summary>
        /// Empty hook. SKEntityACComponent overrides it to find its Animator once the entity's
        /// GameObject exists.
        /// </summary>
        public virtual void OnLoadGameObject()
        {
        }

        internal override void Destroy()
        {
            base.Destroy();
            // Setting Enable false here fires OnDisabled if the component was still enabled, and
            // keeps ComponentObject from updating it again.
            Enable = false;
        }
    }
}
