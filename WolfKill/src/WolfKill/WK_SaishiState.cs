/*
 * State reported as SAISHI that routes by SaishiMod.kCurModeId. The main route and the matching
 * route of each kind share one branch. On entry it calls ChangeDayNight(true), sets the WebSocket
 * mode to Room and opens the main view of the jinbiao, langwang or haohua module. Any other route
 * opens the type-selection dialog, or stops the game when the route info has no match list. Exit
 * clears enterSaishi, closes the current route's dialogs and always closes the selection dialog.
 */
using IxsaRa;

namespace WolfKill
{
    public class WK_SaishiState : IGameState
    {
        public EWKStates State { get { return EWKStates.SAISHI; } }

        public void Enter()
        {
            Singleton<SceneMod>.Inst.ChangeDayNight(true);
            Singleton<WebSocketManager>.Inst.mState = WebGameSate.Room;
            SaishiMod saishiMod = Singleton<SaishiMod>.Inst;

            switch (saishiMod.kCurModeId)
            {
                case SaishiMod.MatchRouteEnum.JinBiaoSaiMain:
                case SaishiMod.MatchRouteEnum.JinBiaoPiPei:
                    JinBiaoSaiMod jinbiaoMod = Singleton<JinBiaoSaiMod>.Inst;
                    // The main view opens only while needShowWin is false; otherwise entry opens
                    // nothing for this route.
                    if(jinbiaoMod.needShowWin == false)
                    {
                        jinbiaoMod.OpenJinbiaosaiMain();
                    }
                    break;
                case SaishiMod.MatchRouteEnum.LangWSMain:
                case SaishiMod.MatchRouteEnum.LangWSPiPei:
                    Singleton<LangWangSaiMod>.Inst.OpenLangwangsaiMain();
                    break;
                case SaishiMod.MatchRouteEnum.HaoHuaSYMain:
                case SaishiMod.MatchRouteEnum.HaoHuaSYPiPei:
                    Singleton<HaoHuaShengYanMod>.Inst.OpenHaoHuaShengYanMain();
                    break;
                default:
                    // A null or empty match list stops the game and returns, so neither the DaDian
                    // record nor the selection dialog happens.
                    if (saishiMod.kMatchRouteInfo.MatchList == null || saishiMod.kMatchRouteInfo.MatchList.Count < 1)
                    {//没有找到合适赛制：进入时没有合适赛制
                        WolfKillGame.Instance.StopGame();
                        return;
                    }
                    // Reports an enter_saishi record just before the selection dialog opens.
                    DaDianSystem.DaDian(new { type = "enter_saishi" }, "wolfkill_match", "wolfkill_match", "");
                    DlgWkSaiShi_SelectType._ins.Open(null, null, true);
                    break;
            }
        }

        public void Exit()
        {
            SaishiMod saishiMod = Singleton<SaishiMod>.Inst;
            // Cleared before the switch, so it is reset for every route.
            saishiMod.enterSaishi = false;
            switch (saishiMod.kCurModeId)
            {
                case SaishiMod.MatchRouteEnum.JinBiaoSaiMain:
                case SaishiMod.MatchRouteEnum.JinBiaoPiPei:
                    // The matching flag is reset along with closing all four jinbiao dialogs,
                    // including the cost and revive tips and the win view.
                    Singleton<JinBiaoSaiMod>.Inst.isPipei = false;
                    DlgWkJinBiaoSai_Main._ins.Close();
                    DlgWkJinBiaoSai_Tips_Cost._ins.Close();
                    DlgWkJinBiaoSai_Tips_Revive._ins.Close();
                    DlgWkJinBiaoSai_Win._ins.Close();
                    break;
                case SaishiMod.MatchRouteEnum.LangWSMain:
                case SaishiMod.MatchRouteEnum.LangWSPiPei:
                    DlgWkLangWangSai_Main._ins.Close();
                    break;
                case SaishiMod.MatchRouteEnum.HaoHuaSYMain:
                case SaishiMod.MatchRouteEnum.HaoHuaSYPiPei:
                    DlgWkHaoHuaShengYan_Main._ins.Close();
                    break;
                default:
                    break;
            }
            // Closed for every route, since entry's default branch is the one that opens it.
            DlgWkSaiShi_SelectType._ins.Close();
        }
    }
}
