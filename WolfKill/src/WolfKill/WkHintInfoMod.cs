/*
 * Shows in-game hint messages raised by Events.TableBoard.OnHintParamInfo. It subscribes in Init
 * and unsubscribes in Dispose, and it calls Clear whenever the game state changes to anything
 * other than GAME.
 */
using IxsaRa;

namespace WolfKill
{
    public class WkHintInfoMod : ModuleBase<WkHintInfoMod>
    {
        public override void Init()
        {
            base.Init();
            Events.TableBoard.OnHintParamInfo += OnHintParamInfo;
        }

        void OnHintParamInfo(int showTime, int strSN, PhaseParamInfo paramInfo)
        {
            long endTime = paramInfo.EndTime;
            // A hint whose EndTime is already behind the server time is logged and dropped; an
            // EndTime of 0 or less skips this check.
            if (TimerManager.ServerTime > endTime && endTime > 0)
            {
                Debugger.LogError("提示超时了------");
                return;
            }

            string showStr = WkStrHelper.GetStrDictionary(strSN, paramInfo);
            DlgWkMessage._ins.Open(null, null, new object[] { showStr, 1 });
        }


        public override void Dispose()
        {
            Events.TableBoard.OnHintParamInfo -= OnHintParamInfo;
            base.Dispose();
        }


        public override void OnStateChange()
        {
            base.OnStateChange();
            if (GameState.CurrentState.State != WolfKill.EWKStates.GAME)
            {
                Clear();
            }
        }
    }
}
