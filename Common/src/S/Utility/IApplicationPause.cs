/*
 * Lets an object receive the application pause flag on each change.
 */
using UnityEngine;

namespace S.Utility
{
    /// <summary>
    /// 应用暂停事件
    /// </summary>
    public interface IApplicationPause
    {
        void OnApplicationPause(bool pauseStatus);
    }
}
