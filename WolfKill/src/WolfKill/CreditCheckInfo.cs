/*
 * Fills and handles the complaint-confirmation panel. InitUI stores an SCRoomComplaintResp and
 * shows the reported player, the reporter and the reason. The two answer buttons send that
 * report's identifiers back through CreditScoreMode.RequestSureInfo with a verdict flag, then
 * close the dialog. DlgWKCreditCheck wires the buttons and calls InitUI on show, so InitUI must
 * run before either answer button is pressed.
 */
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class CreditCheckInfo : MonoBehaviour
    {
        public UIButton btnBackground;
        public UIButton btnClose;
        public UIButton btnNotSure;
        public UIButton btnSure;
        public UIImage imgSex1;
        public UIText txtName1;
        public UIText txtNumber1;
        public UIImage imgSex2;
        public UIText txtName2;
        public UIText txtNumber2;
        public UIText txtReason;
        private SCRoomComplaintResp sCRoomComplaintResp;

        public void btnCloseOnClick(int a, object b)
        {
            DlgWKCreditCheck.Ins.Close();
        }

        /// <summary>
        /// Sends 0 as the last argument for disagree; btnSureOnClick sends the same fields with 1.
        /// The int and object parameters come from the SetEvent handler signature and are not used.
        /// </summary>
        public void btnNotSureOnClick(int a, object b)
        {
            Debugger.Log("点了不同意 ");
            Singleton<CreditScoreMode>.Inst.RequestSureInfo(Singleton<RoomMod>.Inst.RoomID.ToString(),
                sCRoomComplaintResp.Reporter.UserId, sCRoomComplaintResp.BeReported.UserId,
                sCRoomComplaintResp.ReportId, sCRoomComplaintResp.BeReported.SeatNo, 0);
            DlgWKCreditCheck.Ins.Close();
        }

        public void btnSureOnClick(int a, object b)
        {
            Debugger.Log("点同意 ");
            Singleton<CreditScoreMode>.Inst.RequestSureInfo(Singleton<RoomMod>.Inst.RoomID.ToString(),
                sCRoomComplaintResp.Reporter.UserId, sCRoomComplaintResp.BeReported.UserId,
                sCRoomComplaintResp.ReportId, sCRoomComplaintResp.BeReported.SeatNo, 1);
            DlgWKCreditCheck.Ins.Close();
        }

        public void InitUI(SCRoomComplaintResp msg)
        {
            sCRoomComplaintResp = msg;

            // Row 1 shows the reported player and row 2 the reporter. Gender 1 picks the "male"
            // sprite and any other value picks "female"; seat 5 shows as "5号".
            txtName1.text = msg.BeReported.NickName;
            imgSex1.SetSprite(msg.BeReported.Gender == 1 ? "male" : "female");
            txtNumber1.text = string.Format("{0}号", msg.BeReported.SeatNo);

            txtName2.text = msg.Reporter.NickName;
            imgSex2.SetSprite(msg.Reporter.Gender == 1 ? "male" : "female");
            txtNumber2.text = string.Format("{0}号", msg.Reporter.SeatNo);

            txtReason.text = msg.ReportInfo;
        }
    }
}
