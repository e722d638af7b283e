/*
 * Shows a pop-up list of event notices grouped under date headers. Open takes the notice list and
 * loads the prefab. OnInit binds the close click, caches the container and the two row templates
 * from the dialog's related objects, and plays the pop-in animation. OnShow builds the rows by
 * cloning those templates, with EventItem and DateItem each wrapping one clone. Clear destroys
 * every clone and empties the lists, so a later show starts from nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WolfKill {
public class DlgWkLuxuryRoom_NoticeEvent : DlgBase {
    public static readonly DlgWkLuxuryRoom_NoticeEvent _ins = new DlgWkLuxuryRoom_NoticeEvent();
    private const string UIName = "DlgWkLuxuryRoom_NoticeEvent";
    /// <summary>
    /// Open sets this to the object it receives, so it is the caller's list itself and not a copy.
    /// A param of any other type makes the cast in Open throw.
    /// </summary>
    private List<PicWallNotice> eventNoticeList = new List<PicWallNotice>();
    private List<EventItem> eventItemList = new List<EventItem>();
    private List<DateItem> dateItemList = new List<DateItem>();

    private GameObject _popWindow;
    private UIImage _blackBg;
    private Transform _contentTrans;
    private Transform _eventItemTrans;
    private Transform _dateItemTrans;

    /// <summary>
    /// Day of the most recent date header, compared against each notice in RefreshView.
    /// </summary>
    private System.DateTime lastDateTime;

    public override void Open(System.Action closeF, Transform trs, object param) {
        eventNoticeList = (List<PicWallNotice>) param;
        LoadPrefab(UIName, closeF, trs);
    }

    public override void OnInit(GameObject go) {
        base.OnInit(go);

        InitUIEvent();
        InitUIObjs();
    }

    private void InitUIObjs() {
        GameObject[] related_GameObjects = m_Dlg.relatedGameObject;
        _popWindow = related_GameObjects[0];
        _blackBg = related_GameObjects[1].GetComponent<UIImage>();
        _contentTrans = related_GameObjects[2].transform;
        _eventItemTrans = related_GameObjects[3].transform;
        _dateItemTrans = related_GameObjects[4].transform;
        CommonUIUtils.DoPopShowAnimation(_popWindow, _blackBg);
    }

    private void InitUIEvent() {
        SetEvent((int)MuiKey.DESC, (int)MuiEvent.Click, OnCloseBtnClick);
    }

    public override void OnShow() {
        base.OnShow();
        RefreshView();       
    }

    public override void Clear() {
        base.Clear();
        // Each clone is destroyed before the list is emptied. Without this the rows would stay
        // under the container, and a later RefreshView would add a second set.
        for (int i = eventItemList.Count - 1; i >= 0; i--) {
            eventItemList[i].Destroy();
        }
        eventItemList.Clear();

        for (int i = dateItemList.Count - 1; i >= 0; i--) {
            dateItemList[i].Destroy();
        }
        dateItemList.Clear();

        // Open keeps the caller's list, so this also empties that list.
        eventNoticeList.Clear();
    }
    
    private void OnCloseBtnClick(int a, object b) {
        CommonUIUtils.DoPopCloseAnimation(_popWindow, _blackBg, Close);
    }

    private void RefreshView() {
        // Element 0 is read before the loop, so an empty list shows no rows.
        if (eventNoticeList.Count == 0) return;
        lastDateTime = WKDateTimeConvert.FromTimetag(eventNoticeList[0].date);
        EventItem _eventItem;
        DateItem _dateItem;
        for (int i = 0; i < eventNoticeList.Count; i++) {
            System.DateTime _thisDateTime = WKDateTimeConvert.FromTimetag(eventNoticeList[i].date);
            // A header is added whenever the calendar day differs from the last header's day.
            // Example: notices dated day A, A, B give header A, row, row, header B, row. Only
            // year, month and day are compared, so notices on the same day share one header.
            if (i == 0 || _thisDateTime.Year != lastDateTime.Year || _thisDateTime.Month != lastDateTime.Month || _thisDateTime.Day != lastDateTime.Day) {
                // The clone is not placed in the container until SetParent, which runs after
                // SetData.
                _dateItem = new DateItem(Object.Instantiate(_dateItemTrans).transform);
                _dateItem.SetData(WKDateTimeConvert.ToSelrevioMsgTimeStrFromMsTimestamp(eventNoticeList[i].date, false, false));
                _dateItem.SetParent(_contentTrans);
                dateItemList.Add(_dateItem);
                lastDateTime = WKDateTimeConvert.FromTimetag(eventNoticeList[i].date);
            }
            
            _eventItem = new EventItem(Object.Instantiate(_eventItemTrans).transform);
            _eventItem.SetData(eventNoticeList[i].tag, eventNoticeList[i].title);
            _eventItem.SetParent(_contentTrans);
            eventItemList.Add(_eventItem);
        }
    }


}

internal class EventItem {
    Transform _trans;
    RectTransform rectTrans;
    UIText txtTitle;

    public EventItem(Transform trans) {
        _trans = trans;
        rectTrans = _trans.GetComponent<RectTransform>();
        txtTitle = _trans.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIText>();
    }

    public void SetData(string tagStr, string titleStr) {
        _trans.gameObject.SetActive(true);
        txtTitle.text = $"【{tagStr}】{titleStr}";
        // Width is fixed at 700 and height follows the text's preferred height, so a long title
        // wraps into a taller row. The text is set first so preferredHeight reflects it. Example:
        // tag A and title B show as 【A】B.
        rectTrans.sizeDelta = new Vector2(700, txtTitle.preferredHeight);       
    }

    public void SetParent(Transform parent) {
        _trans.SetParent(parent);
        // SetParent keeps the world transform, which can change the local scale, so the scale is
        // reset to one under the new parent.
        _trans.localScale = Vector3.one;
    }

    public void Destroy() {
        Object.Destroy(_trans.gameObject);
    }
}

internal class DateItem {
    Transform _trans;
    UIText txtDate;

    public DateItem(Transform trans) {
        _trans = trans;
        txtDate = _trans.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIText>();        
    }

    public void SetData(string dateStr) {
        _trans.gameObject.SetActive(true);
        txtDate.text = dateStr;
    }

    public void SetParent(Transform parent) {
        _trans.SetParent(parent);
        _trans.localScale = Vector3.one;
    }

    public void Destroy() {
        Object.Destroy(_trans.gameObject);
    }
}
}
