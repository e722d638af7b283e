using IxsaRa;

namespace ILCode.Common
{
    /// <summary>
    /// 游戏启动相关的适配器
    /// </summary>
    public interface IGameAdapter
    {
        /// <summary>
        /// 开始游戏
        /// </summary>
        void StartGame();

        /// <summary>
        /// 每次更新
        /// </summary>
        void Update();

        /// <summary>
        /// 结束游戏
        /// </summary>
        void StopGame();

        /// <summary>
        /// This property has only a getter, so callers cannot replace the manager through this
        /// interface.
        /// </summary>
        ModuleManager ModuleManager { get; }

        /// <summary>
        /// 注册监听事件
        /// </summary>
        void RegisterEvent(params object[] param);
    }
}
