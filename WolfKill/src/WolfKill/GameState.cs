/*
 * Keeps a static registry of game states and switches between them. States are registered through
 * AddStates. EnterState exits the current state, looks up the requested one by its State value and
 * enters it. It then tells every module of the manager passed to Init. Without Init, states still
 * switch but no module is notified.
 */
using System.Collections.Generic;
using IxsaRa;

namespace WolfKill
{
    public class GameState
    {
        public static IGameState CurrentState;

        public static IGameState PreState;
    
        private static HashSet<IGameState> _gameStates = new HashSet<IGameState>();

        private static ModuleManager _moduleManager;
    
        public static void Init(ModuleManager moduleManager)
        {
            _moduleManager = moduleManager;
        }
    
        public static void AddStates(IGameState gameState)
        {
            // Adding the same instance twice leaves the set unchanged.
            _gameStates.Add(gameState);
        }

        public static void EnterState(EWKStates state)
        {
            PreState = CurrentState;
            if (PreState != null)
            {
                PreState.Exit();
            }

            var currenState = GetStates(state);
            // If the lookup fails, the previous state has already been exited but stays in
            // CurrentState, and modules are not notified.
            if (currenState == null)
            {
                Debugger.LogError($"Can Not Find State Name : {state}");
                return;
            }

            CurrentState = currenState;
            if (CurrentState != null)
            {
                CurrentState.Enter();
            }

            OnStateChanged();
        }

        private static void OnStateChanged()
        {
            if(_moduleManager == null)
                return;
            if (_moduleManager.Modules == null || _moduleManager.Modules.Count == 0)
                return;

            foreach (var module in _moduleManager.Modules)
            {
                module.OnStateChange();
            }
        }
    
        private static IGameState GetStates(EWKStates state)
        {
            var states = _gameStates;
            foreach (var temp in states)
            {
                if (temp.State == state)
                {
                    return temp;
                }
            }
            return null;
        }
    }
}
