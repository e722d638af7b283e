/*
 * Accepts Action delegates through AddCallBack, alongside a separate Update method.
 */
using System;

namespace Selrevio.Rtc
{
    /// <summary>
    /// 响应事件
    /// </summary>
    public interface ISelrevioRtcCallBack
    {
        void AddCallBack(Action action);
        void Update();
    }
}
