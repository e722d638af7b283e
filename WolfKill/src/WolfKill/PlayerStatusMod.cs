/*
 * Applies per-phase avatar visibility rules read from ConfTableBoardPhase. A phase start comes
 * from a phase-ID change, or from a snapshot change, which re-applies the current phase. A phase
 * end comes from OnPhaseEnd. Start uses avatarRule and end uses avatarRule2; values not defined in
 * their enums are ignored. Every rule is skipped while any in-game player has a timeline running.
 */
using System;
using IxsaRa;
using UnityEngine;
using WolfKill.Config;

namespace WolfKill
{
    // 对游戏过程中一些流程状态的监听，包括头像状态处理
    public class PlayerStatusMod : ModuleBase<PlayerStatusMod>
    {
        public override void Init()
        {
            base.Init();
            // Dispose makes the same check, so subscribing and unsubscribing match as long as
            // IsLuxury keeps its value between them.
            if (WolfKillGame.Instance.IsLuxury) return;
            Events.TableBoard.OnSnapDataChanged += OnSnapDataChanged;
            Events.TableBoard.OnPhaseIDChanged += OnPhaseIDChanged;
            Events.TableBoard.OnPhaseEnd += OnPhaseEnd;
        }

        public override void Dispose()
        {
            if (WolfKillGame.Instance.IsLuxury) return;
            Events.TableBoard.OnSnapDataChanged -= OnSnapDataChanged;
            Events.TableBoard.OnPhaseIDChanged -= OnPhaseIDChanged;
            Events.TableBoard.OnPhaseEnd -= OnPhaseEnd;
            base.Dispose();
        }

        public override void Clear()
        {
            base.Clear();
        }

        private void OnSnapDataChanged()
        {
            var curPhaseConfigID = Singleton<TableBoardMod>.Inst.GetCurPhaseConfigID();
            // A negative ID means there is no current phase, so nothing is applied.
            if (curPhaseConfigID < 0) return;
            OnPhaseStart(curPhaseConfigID);
        }

        private void OnPhaseIDChanged(int phaseID)
        {
            OnPhaseStart(phaseID);
        }

        private bool IsPlayTimeLine()
        {
            foreach (var kvp in Singleton<TablePlayerMod>.Inst.GetPlayersInGamIng())
            {
                var tablePlayer = kvp.Value;
                // One player with TimeLineID > 0 is enough to suppress avatar changes.
                if (tablePlayer.TimeLineID > 0)
                    return true;
            }

            return false;
        }

        private void OnPhaseStart(int phaseID)
        {
            Debugger.Log($"===================OnPhaseStart ---- phaseConfigID = {phaseID}");
            var phaseConfig = ConfTableBoardPhase.Get(phaseID);
            if (phaseConfig == null) return;
            var intRule = phaseConfig.avatarRule;
            // Config values outside the enum return here silently and never reach the switch.
            if (!Enum.IsDefined(typeof(EPhaseStartAvatarRule), intRule))
                return;

            var rule = (EPhaseStartAvatarRule)intRule;
            DoPhaseStart(rule, phaseID);
        }

        private void OnPhaseEnd(int phaseConfigID, int id)
        {
            Debugger.Log($"===================OnPhaseEnd ---- phaseConfigID = {phaseConfigID}");
            var phaseConfig = ConfTableBoardPhase.Get(phaseConfigID);
            if (phaseConfig == null) return;
            var intRule = phaseConfig.avatarRule2;
            if (!Enum.IsDefined(typeof(EPhaseEndAvatarRule), intRule))
                return;

            var rule = (EPhaseEndAvatarRule)intRule;
            DoPhaseEnd(rule, phaseConfigID);
        }

        private void DoPhaseStart(EPhaseStartAvatarRule rule, int phaseID)
        {
            // A running timeline takes precedence over every start rule.
            if (IsPlayTimeLine()) return;

            switch (rule)
            {
                case EPhaseStartAvatarRule.NOSHOW:
                    Singleton<TablePlayerMod>.Inst.HideAll(true);
                    break;
                case EPhaseStartAvatarRule.SHOWSELF:
                    Singleton<TablePlayerMod>.Inst.ShowSelf();
                    break;
                case EPhaseStartAvatarRule.SKILL:
                    // SKILL, SPEACH and NOOPR leave the avatars unchanged.
                    break;
                case EPhaseStartAvatarRule.SPEACH:
                    break;
                case EPhaseStartAvatarRule.NOOPR:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(rule), rule, null);
            }
        }

        private void DoPhaseEnd(EPhaseEndAvatarRule rule, int phaseID)
        {
            // A running timeline also blocks every end rule.
            if (IsPlayTimeLine()) return;

            switch (rule)
            {
                case EPhaseEndAvatarRule.SHOWSELF:
                    Singleton<TablePlayerMod>.Inst.ShowSelf();
                    break;
                case EPhaseEndAvatarRule.NONE:
                    break;
                case EPhaseEndAvatarRule.CLEAR:
                    Singleton<TablePlayerMod>.Inst.HideAll(true);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(rule), rule, null);
            }
        }

        public override void OnStateChange()
        {
            base.OnStateChange();
            // Leaving the GAME state calls Clear, which here only runs the base behaviour.
            if (GameState.CurrentState.State != EWKStates.GAME) Clear();
        }
    }
}
