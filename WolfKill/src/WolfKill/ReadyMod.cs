/*
 * Reacts to "UI_AVATAR_ONCLOSE" by reopening the mid page or moving the game to the ROOM state
 * after a short delay. It also sends "UI_QUIT_AVATAR", which NetMod triggers on normal game entry.
 * At most one delayed transition is pending, because each new one clears the previous timer.
 */
using System;
using DG.Tweening;
using IxsaRa;
using UnityEngine;

namespace WolfKill
{
    public class ReadyMod : ModuleBase<ReadyMod>
    {

        private GmTimer _gmTimer;

        public override void Init()
        {
            base.Init();
            LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_AVATAR_ONCLOSE", OnAvatarClose);
        }

        public override void Dispose()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_AVATAR_ONCLOSE", OnAvatarClose);
            base.Dispose();
            // Clears any pending timer, so no ROOM transition fires after disposal.
            ClearTimer();
        }

        private void OnAvatarClose(object b)
        {
            // A null payload opens the plain mid page, the same as any unmatched type.
            if (b == null)
            {
                DlgWkMidPage._ins.Open();
                return;
            }

            // Convert.ToInt32 accepts boxed numbers and numeric strings; a non-numeric value
            // throws.
            var type = System.Convert.ToInt32(b);
            if (type == 9)
            {
                // Type 9 opens the mid page with the "OpenLibao" argument.
                DlgWkMidPage._ins.Open(null, null, "OpenLibao");
                return;
            }
            if (type == 10)
            {
                // Types 10 and 8 behave the same: a one-shot timer enters ROOM after 0.1 s. A
                // second close within that window restarts the delay.
                ClearTimer();
                _gmTimer = TimerManager.Instance.CreateTimer(TimerType.scaledTime, false, 0.1f, () =>
                {
                    GameState.EnterState(EWKStates.ROOM);
                });
                return;
            }
            if (type == 8)
            {
                ClearTimer();
                _gmTimer = TimerManager.Instance.CreateTimer(TimerType.scaledTime, false, 0.1f, () =>
                {
                    GameState.EnterState(EWKStates.ROOM);
                });
                return;
            }
            DlgWkMidPage._ins.Open();
        }

        public void StartHeartBeat()
        {
         
        }

        public void StopHeartBeat()
        {
           
        }

        public void DispatchQuitAvatar()
        {
            // The payload is the int value of EQuitAvatarType.mid.
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_QUIT_AVATAR", (int)EQuitAvatarType.mid);
        }

        public void ClearTimer()
        {
            // The null check makes repeated calls do nothing.
            if (null != _gmTimer)
            {
                TimerManager.Instance.RemoveTimer(_gmTimer);
                _gmTimer = null;
            }
        }
    }
}
