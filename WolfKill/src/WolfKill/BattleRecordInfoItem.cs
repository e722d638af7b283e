/*
 * Renders one row of the battle-record list and opens that game's replay when tapped. Init copies
 * the outcome's game id, role, mode description and start time into the row. SetItemInfo then
 * picks a matching set of background, result and divider sprites and one text color. The stored
 * battleId is what the click handler sends, so it belongs to whichever outcome last called Init on
 * this recycled row.
 */
using UnityEngine;
using UnityEngine.UI;
using WolfKill.Config;

namespace WolfKill
{
    public class BattleRecordInfoItem : MonoBehaviour
    {
        [SerializeField]
        private UIButton btnItem;

        [SerializeField]
        private UIImage imgBackground;

        [SerializeField]
        private UIImage imgIcon;

        [SerializeField]
        private UIText txtTitle;

        [SerializeField]
        private UIText txtRole;

        [SerializeField]
        private UIText txtTime;

        [SerializeField]
        private GameObject objMvp;

        [SerializeField]
        private UIImage imgResult;

        [SerializeField]
        private UIImage imgLine;

        private string battleId;

        private const string InvalidBgSprite = "battle_record_invalid";
        private const string RestartBgSprite = "battle_record_restart";
        private const string WinBgSprite = "battle_record_win";
        private const string LoseBgSprite = "battle_record_lose";

        private const string InvalidResultSprite = "txt_battle_record_invalid";
        private const string RestartResultSprite = "txt_battle_record_replay";
        private const string WinResultSprite = "txt_battle_record_win";
        private const string LoseResultSprite = "txt_battle_record_lose";

        private const string InvalidLineSprite = "img_record_line_invalid";
        private const string RestartLineSprite = "img_record_line_replay";
        private const string WinLineSprite = "img_record_line_win";
        private const string LoseLineSprite = "img_record_line_lose";

        private const string InvalidColor = "#808897";
        private const string RestartColor = "#66795B";
        private const string WinColor = "#66511A";
        private const string LoseColor = "#61728E";

        private void OnEnable()
        {
            // Subscribing in OnEnable and clearing in OnDisable keeps exactly one handler while
            // the row is active; RemoveAllListeners also drops any other listeners on this button.
            btnItem.onClick.AddListener(OnItemClick);
        }

        private void OnDisable()
        {
            btnItem.onClick.RemoveAllListeners();
        }

        private void OnItemClick()
        {
            Debugger.Log("battleId = " + this.battleId);
            BattleReplayMod.Inst.OnRequestBattleRecord(battleId);
        }

        public void Init(OutComeList msg)
        {
            // Kept for OnItemClick, which requests the replay by this id.
            battleId = msg.gameId;
            txtRole.text = msg.roleName;
            ConfTableRoleBase roleBase = ConfTableRoleBase.Get(msg.roleId);
            // When no config row exists for roleId, the icon keeps its previous sprite.
            if (roleBase != null)
            {
                imgIcon.SetSprite(roleBase.roleHeadshot);
            }
            objMvp.SetActive(msg.mvp > 0);
            txtTitle.text = msg.gameTypeDesc;

            // The start time is parsed from its string form, and on failure timestamp stays 0.
            // Dividing by 1000 before formatting treats the value as milliseconds, so 5000 is
            // formatted as 5.
            long.TryParse(msg.gameStartTime.ToString(), out var timestamp);
            txtTime.text = Utils.GetFormatTimeString(timestamp / 1000);

            SetItemInfo(msg.gameOverType, msg.outcome == 1);
        }

        /// <summary>
        /// gameOverType -1 selects the invalid style and 1 the restart style, whatever the outcome.
        /// Any other value falls through to win or lose, where win means outcome equals 1. Each
        /// branch sets all four values, so every one is assigned before use.
        /// </summary>
        private void SetItemInfo(int gameOverType, bool win)
        {
            string bgSprite;
            string resultSprite;
            string lineSprite;
            string hex;

            switch (gameOverType)
            {
                case -1:
                    bgSprite = InvalidBgSprite;
                    resultSprite = InvalidResultSprite;
                    lineSprite = InvalidLineSprite;
                    hex = InvalidColor;
                    break;

                case 1:
                    bgSprite = RestartBgSprite;
                    resultSprite = RestartResultSprite;
                    lineSprite = RestartLineSprite;
                    hex = RestartColor;
                    break;

                default:
                    bgSprite = win ? WinBgSprite : LoseBgSprite;
                    resultSprite = win ? WinResultSprite : LoseResultSprite;
                    lineSprite = win ? WinLineSprite : LoseLineSprite;
                    hex = win ? WinColor : LoseColor;
                    break;
            }

            imgBackground.SetSprite(bgSprite);
            imgResult.SetSprite(resultSprite);
            imgLine.SetSprite(lineSprite);
            // One parsed color is applied to all three texts so they match the chosen style.
            Color color = Utils.HexToColor(hex);
            txtRole.color = color;
            txtTitle.color = color;
            txtTime.color = color;
        }
    }
}
