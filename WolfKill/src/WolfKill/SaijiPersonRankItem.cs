/*
 * Fills one row of the personal season ranking: rank number or a tips marker, avatar, name and
 * tier. SetDetail routes the rank through SetNumber. It then picks the tier either from the star
 * config table, when seasonRankLevel is 0 or more, or from the icon URL and level name sent with
 * the detail.
 */
using Spine;
using UnityEngine;
using UnityEngine.UI;
using GameCode.Scripts.Manager;
namespace WolfKill
{
    public class SaijiPersonRankItem : MonoBehaviour
    {
        public GameObject txtTipsGo;

        public UIText txtNumber;
        public Transform numberGroupTrans;
        public Transform numberTrans;
        public UIImage imgHead;
        public UIText txtName;
        public UIImage imgRank;
        public UIText txtRank;
        public UIText txtStarCount;
        
        private void Awake()
        {
            
        }

        public void SetDetail(RankDetail detail)
        {
            // An inRank value of 1 counts as ranked even when rank is 0.
            SetNumber(detail.inRank == 1, detail.rank);
            HttpLoad.inst.LoadGif(detail.headImg, imgHead);
            txtName.text = detail.userNick;
            if (detail.seasonRankLevel >= 0)
            {
                // The star table row is seasonRankLevel+1. For example, level 2 reads row 3 and
                // shows "x2".
                var rankInfo = Config.ConfTableRankStar.Get(detail.seasonRankLevel + 1);
                imgRank.SetSprite(rankInfo.levelicon);
                imgRank.SetNativeSize();
                txtRank.text = rankInfo.rating;

                txtStarCount.gameObject.SetActive(true);
                txtStarCount.text = "x" + detail.seasonRankLevel.ToString();
            }
            else
            {
                // Resizes only after the remote icon has loaded, since the sprite size is not
                // known before that.
                HttpLoad.inst.LoadGif(detail.rankIcon, imgRank, () => { imgRank.SetNativeSize(); });

                txtRank.text = detail.levelName;
                txtStarCount.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Shows the number when the row is ranked or the number is positive. For example, isInRank
        /// false with number 0 shows the tips object instead. Returns early if either text object
        /// is unassigned.
        /// </summary>
        public void SetNumber(bool isInRank, int number)
        {
            if (txtTipsGo == null || txtNumber == null)
            {
                return;
            }

            if (isInRank || number > 0)
            {
                txtTipsGo.SetActive(false);
                txtNumber.gameObject.SetActive(true);
                txtNumber.text = number.ToString();
            }
            else
            {
                txtTipsGo.SetActive(true);
                txtNumber.gameObject.SetActive(false);
            }
        }
    }
}
