/*
 * Fetches the wallet from the game server, parses the numeric balances, and keeps both the numbers
 * and the server's display strings. The UI_RefreshTopInfoCoin event then tells pages to redraw. An
 * empty reply, a nonzero code or missing data leaves the kept values untouched and sends no event.
 */
using IxsaRa;
using Newtonsoft.Json;

namespace WolfKill
{
    /// <summary>
    /// The player's wallet: GetWallInfo asks the game server's wallet/info, keeps the balances and
    /// their display texts, and tells the pages that show them (UI_RefreshTopInfoCoin).
    /// </summary>
    public class WkCurrencyMod : ModuleBase<WkCurrencyMod>
    {
        public long DiamondCount { get; set; }
        public string DiamondCountStr { get; private set; }
        public long CoinCount { get; set; }
        public string CoinCountStr { get; private set; }

        public void GetWallInfo()
        {
            Selrevio.HttpRequestUtil.AsyncGet(LE_API_WolfKill.WalletInfo, "", (json) =>
            {
                if (string.IsNullOrEmpty(json)) return;
                var response = JsonConvert.DeserializeObject<WalletInfoResponse>(json);
                if (response == null || response.code != 0 || response.data == null) return;
                SetWallet(response.data);
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshTopInfoCoin", null);
            });
        }

        private void SetWallet(WalletInfo wallet)
        {
            // An unparsable or null balance becomes 0 rather than failing; for example, "12a"
            // gives 0.
            long.TryParse(wallet.diamonds, out long diamonds);
            long.TryParse(wallet.coins, out long coins);
            DiamondCount = diamonds;
            CoinCount = coins;
            // The display strings are kept exactly as the server formats them, independent of the
            // parsed numbers.
            DiamondCountStr = wallet.diamondStr;
            CoinCountStr = wallet.coinStr;
        }

        public override void Clear()
        {
            // This resets to the state before any fetch: zero balances and null display strings.
            DiamondCount = 0;
            CoinCount = 0;
            DiamondCountStr = null;
            CoinCountStr = null;
            base.Clear();
        }
    }
}
