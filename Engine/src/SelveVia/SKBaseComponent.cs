/*
 * Base lifecycle for components hosted by a ComponentObject: empty virtual hooks for subclasses,
 * plus two flags whose setters fire hooks only on an actual change. Setting Enable false calls
 * OnDisabled, and setting it back to true calls OnEnable. Setting LifeOver true calls Destroy
 * once, and setting it false again calls nothing.
 */
namespace SelveVia
{
    /// <summary>
    /// 游戏组件基类
    /// </summary>
    public class SKBaseComponent
    {
        internal ComponentObject Owner { get; set; }

        protected bool mLifeOver = false;
        internal bool LifeOver { get { return mLifeOver; } set { SetLifeOver(value); } }

        // 自身启停控制是否执行逻辑
        protected bool mEnable = true;
        /// <summary>
        /// Enable starts true, so no OnEnable runs at creation. ComponentObject skips Update and
        /// FixedUpdate for disabled components.
        /// </summary>
        internal bool Enable { get { return mEnable; } set { SetEnable(value); } }

        internal virtual void Start() { }
        internal virtual void Update() { }
        internal virtual void FixedUpdate() { }
        internal virtual void Destroy() { }
        internal virtual void OnEnable() { }
        internal virtual void OnDisabled() { }

        #region Internal

        private void SetEnable(bool bEnable)
        {
            if (mEnable == bEnable) return;
            mEnable = bEnable;
            if (mEnable)
            {
                OnEnable();
            }
            else
            {
                OnDisabled();
            }
        }

        private void SetLifeOver(bool bLifeOver)
        {
            if (mLifeOver == bLifeOver) return;
            mLifeOver = bLifeOver;
            if (bLifeOver)
            {
                Destroy();
            }
        }
        #endregion
    }
}
