/*
 * Runs the panel for reporting one seated player. Awake asks CreditScoreMode for the reason list,
 * the "ReportReason" event delivers it, and one CreditScoreInfoItem is cloned per reason. The
 * "ReportReasonSelect" event that those items raise records the chosen reason code. Submit sends
 * the room id, the target's user id and seat, and that code through CreditScoreMode.Report, then
 * closes. DlgWKCreditScore calls InitUI with the target seat when shown, and both event
 * subscriptions last only while the panel is enabled.
 */
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class CreditScoreInfo : MonoBehaviour
    {
        public UIButton btnBackground;
        public UIButton btnClose;
        public UIButton btnSubmit;
        public UIImage imgSex;
        public UIText txtName;
        public UIText txtNumber;
        public GameObject objParent;
        public GameObject objItem;

        private SeatInfo _seatInfo;

        /// <summary>
        /// Chosen reason code. It stays 0 until an item is picked, and submit refuses any value of
        /// 0 or below.
        /// </summary>
        private int _reason;

        private void Awake()
        {
            CreditScoreMode.GetReportInfo();
        }

        private void OnEnable()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("ReportReason", OnReportReason);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("ReportReasonSelect", OnReportReasonSelect);
        }

        private void OnDisable()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("ReportReason", OnReportReason);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("ReportReasonSelect", OnReportReasonSelect);
        }

        public void btnCloseOnClick(int a, object b)
        {
            DlgWKCreditScore.Ins.Close();
        }

        public void btnSubmitOnClick(int a, object b)
        {
            // No reason picked: show message string 10190048 and keep the panel open.
            if (_reason <= 0)
            {
                DlgWkMessage._ins.Open(null, null, WkStrHelper.GetSafeStr(10190048));
                return;
            }

            // With no target seat the panel closes without sending a report.
            if (_seatInfo != null)
            {
                Singleton<CreditScoreMode>.Inst.Report(Singleton<RoomMod>.Inst.RoomID.ToString(), _seatInfo.UserID, _reason,
                    _seatInfo.SeatID);
            }

            DlgWKCreditScore.Ins.Close();
        }

        private void OnReportReason(object obj)
        {
            // Ignores payloads that are not a CreditScoreReportResponse.
            if (!(obj is CreditScoreReportResponse repBase))
            {
                return;
            }

            foreach (var reasonVo in repBase.data.reportReasonVos)
            {
                GameObject obj1 = Instantiate(objItem, objParent.transform);
                obj1.GetComponent<CreditScoreInfoItem>().Init(reasonVo);
            }

            // The clones are made first, then the template itself is hidden so only the clones
            // show.
            objItem.SetActive(false);
        }

        private void OnReportReasonSelect(object arg)
        {
            _reason = (int) arg;
        }

        public void InitUI(SeatInfo seatInfo)
        {
            _seatInfo = seatInfo;
            // A null seat leaves the name, icon and seat texts untouched.
            if (_seatInfo == null)
            {
                return;
            }

            txtName.text = _seatInfo.NickName;
            imgSex.SetSprite(_seatInfo.Gender == 1 ? "male" : "female");
            txtNumber.text = string.Format("{0}号", _seatInfo.SeatID);
        }
    }
}
