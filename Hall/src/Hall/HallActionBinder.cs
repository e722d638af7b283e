/*
 * Exposes the player's currency values, user id, captain flag and a return-to-hall action as
 * public delegates. The constructor wires each delegate to a default method that reads
 * TW_PlayerMod's cached player data and falls back to zero, or "0" for gold, while that data is
 * not loaded.
 */
using Common;
using SelveVia;
using IxsaRa;
using System;
using UnityEngine;

namespace Hall
{
    public class HallActionBinder : Singleton<HallActionBinder>
    {
        public Action<string> BackToHallAct;
        public Func<int> GetUserIDFunc;
        public Func<string> GetUserGoldFunc;
        public Func<long> GetDiamondFunc;
        public Func<int> GetAmethystFunc;
        public Func<double> GetCurrencyFunc;
        public Func<int> GetCoinFunc;
        public Func<int> GetUserCaptainFunc;

        /// <summary>
        /// Defaults only: any caller may reassign a delegate to replace where a value comes from.
        /// </summary>
        public HallActionBinder()
        {
            BackToHallAct = BackToHall;
            GetUserIDFunc = GetUserID;
            GetUserGoldFunc = GetGoldNum;
            GetDiamondFunc = GetDiamond;
            GetAmethystFunc = GetAmethyst;
            GetCurrencyFunc = GetCurrency;
            GetCoinFunc = GetCoin;
            GetUserCaptainFunc = GetUserCaptain;
        }
        /// <summary>
        /// Gold is returned as the preformatted coins_str text, while GetCoin returns the numeric
        /// coins field from the same info.
        /// </summary>
        private string GetGoldNum()
        {
            if (TW_PlayerMod.Inst.m_IndexInfo != null)
            {
                return TW_PlayerMod.Inst.m_IndexInfo.coins_str;
            }
            return "0";
        }

        private int GetCoin()
        {
            if (TW_PlayerMod.Inst.m_IndexInfo != null)
            {
                return TW_PlayerMod.Inst.m_IndexInfo.coins;
            }
            return 0;
        }

        private long GetDiamond()
        {
            if (TW_PlayerMod.Inst.m_IndexInfo != null)
            {
                return TW_PlayerMod.Inst.m_IndexInfo.diamond;
            }

            return 0;
        }
        /// <summary>
        /// Amethyst is read from the number_show field of the index info.
        /// </summary>
        private int GetAmethyst()
        {
            if (TW_PlayerMod.Inst.m_IndexInfo != null)
            {
                return TW_PlayerMod.Inst.m_IndexInfo.number_show;
            }
            return 0;
        }

        private double GetCurrency()
        {
            if (TW_PlayerMod.Inst.m_IndexInfo != null)
            {
                return TW_PlayerMod.Inst.m_IndexInfo.currency;
            }
            return 0d;
        }
        /// <summary>
        /// Reads a different cached object than the other getters, so it can be 0 while the other
        /// values are already loaded.
        /// </summary>
        private int GetUserID()
        {
            if (TW_PlayerMod.Inst.m_SelfUserInfo != null)
            {
                return TW_PlayerMod.Inst.m_SelfUserInfo.uid;
            }
            return 0;
        }
        private int GetUserCaptain()
        {
            if (TW_PlayerMod.Inst.m_IndexInfo != null)
            {
                return TW_PlayerMod.Inst.m_IndexInfo.is_captain;
            }
            return 0;
        }

        /// <summary>
        /// Clears the UI stack and resets the game type, in-game index and camera size before
        /// loading the Hall scene, then dispatches UI_GAME_CLOSE with the given string.
        /// </summary>
        private void BackToHall(string n)
        {
            UIManager.instance.GetWolfKillUIController().ClearStack();
            AppConst.gameType = EGameType._SKIPHALL;
            ILCodeMain.msInGameIndex = 0;
            CameraAdjust.Instance.ResetSize();
            SkRoot.Scene.LoadScene("Hall");
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_GAME_CLOSE", n);
            Debugger.Log("回到了大厅");
        }
    }
}
