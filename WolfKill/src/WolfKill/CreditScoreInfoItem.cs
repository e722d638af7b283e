/*
 * One selectable report reason. Init stores its code and text, and a click broadcasts the code as
 * "ReportReasonSelect". Every enabled item hears that event and shows its highlight only when the
 * code matches its own, so picking one clears the highlight on items with other codes.
 * CreditScoreInfo records the same code.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class CreditScoreInfoItem : MonoBehaviour
    {
        public UIText txtInfo;
        public UIButton btnItem;
        public GameObject objSelected;

        /// <summary>
        /// 原因编码
        /// </summary>
        private int _code;

        private void OnEnable()
        {
            btnItem.onClick.AddListener(OnClickItem);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("ReportReasonSelect", OnReportReasonSelect);
        }

        private void OnDisable()
        {
            // Removes every listener on the button, not just OnClickItem; OnEnable adds
            // OnClickItem back.
            btnItem.onClick.RemoveAllListeners();
            LE_Single<LE_Event_Mgr>.Get().DelEvent("ReportReasonSelect", OnReportReasonSelect);
        }

        private void OnClickItem()
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ReportReasonSelect", _code);
        }

        private void OnReportReasonSelect(object arg)
        {
            int code = (int) arg;
            bool isSelect = _code == code;
            objSelected.SetActive(isSelect);
        }

        public void Init(CreditScoreReport_ReportReasonVo  msg)
        {
            _code = msg.opsCode;
            txtInfo.text = msg.opsDesc;
        }
    }
}
