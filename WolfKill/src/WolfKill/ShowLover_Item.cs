/*
 * Fills one row of the pairs display with two players by seat, each shown with a head image and a
 * seat-number sprite. SetLoversInfo orders the pair, and the two side setters look up each player
 * by seat in TablePlayerMod.
 */
using IxsaRa;
using UnityEngine;

namespace WolfKill
{
    public class ShowLover_Item : MonoBehaviour
    {
        public UIImage imgHead_L;
        public UIImage imgFrame_L;
        public UIImage imgSeatNum_L;
        public UIImage imgHead_R;
        public UIImage imgFrame_R;
        public UIImage imgSeatNum_R;

        public void SetLoversInfo(HandingResult resultInfo)
        {
            // The lower seat goes on the left: seats 7 and 3 put 3 left and 7 right. Equal seats
            // take the else branch.
            if (resultInfo.SeatId1 < resultInfo.SeatId2)
            {
                this.SetLoversInfo_L(resultInfo.SeatId1);
                this.SetLoversInfo_R(resultInfo.SeatId2);
            }
            else
            {
                this.SetLoversInfo_L(resultInfo.SeatId2);
                this.SetLoversInfo_R(resultInfo.SeatId1);
            }
        }

        public void SetLoversInfo_L(int seatId)
        {
            TablePlayerMod player = IxsaRa.Singleton<TablePlayerMod>.Inst;
            // The head icon URL comes from the player found at that seat and is loaded into the
            // left image.
            string headIcon_L = player.GetPlayerBySeatID(seatId).HeadIcon;
            GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(headIcon_L, imgHead_L, null);
            // The sprite name is built from the seat; for example, seat 3 uses "seatIndex_3".
            imgSeatNum_L.SetSprite("seatIndex_" + seatId);
        }

        public void SetLoversInfo_R(int seatId)
        {
            TablePlayerMod player = IxsaRa.Singleton<TablePlayerMod>.Inst;
            string headIcon_R = player.GetPlayerBySeatID(seatId).HeadIcon;
            // Same lookup and load as the left side, into the right-hand images.
            GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(headIcon_R, imgHead_R, null);
            imgSeatNum_R.SetSprite("seatIndex_" + seatId);
        }
    }
}
