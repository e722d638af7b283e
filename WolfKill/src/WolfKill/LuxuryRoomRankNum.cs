/*
 * Shows a rank marker in one of three forms: a "new" image, a sprite for ranks 1 to 3, or number
 * text for higher ranks. SetRank toggles the child widgets so that at most one is visible, and
 * imgRankNormal is hidden in every case.
 */
using UnityEngine;

namespace WolfKill
{
    public class LuxuryRoomRankNum : MonoBehaviour
    {
        public UIImage imgRankSpecial;
        public UIImage imgRankNormal;
        public UIImage imgRankNew;
        public UIText textRank;

        private string prefixStr = "img_luxuryroomrank_";

        /// <summary>
        /// isNew wins over any rank value, and a rank of 0 or below hides every marker.
        /// </summary>
        public void SetRank(int rank, bool isNew = false)
        {
            if (isNew)
            {
                Utils.SafeActive(imgRankSpecial, false);
                Utils.SafeActive(imgRankNormal, false);
                Utils.SafeActive(textRank, false);
                Utils.SafeActive(imgRankNew, true);
                return;
            }

            if (rank <= 0)
            {
                Utils.SafeActive(imgRankSpecial, false);
                Utils.SafeActive(imgRankNormal, false);
                Utils.SafeActive(textRank, false);
                Utils.SafeActive(imgRankNew, false);
                return;
            }

            if (rank <= 3)
            {
                Utils.SafeActive(imgRankSpecial, true);
                Utils.SafeActive(imgRankNormal, false);
                Utils.SafeActive(textRank, false);
                Utils.SafeActive(imgRankNew, false);
                // The top three use a sprite built from the prefix and the rank, so rank 2 loads
                // "img_luxuryroomrank_2".
                imgRankSpecial.SetSprite(prefixStr + rank.ToString());
            }
            else
            {
                Utils.SafeActive(imgRankSpecial, false);
                Utils.SafeActive(imgRankNormal, false);
                Utils.SafeActive(textRank, true);
                Utils.SafeActive(imgRankNew, false);
                textRank.SetText(rank.ToString());
            }
        }
    }
}
