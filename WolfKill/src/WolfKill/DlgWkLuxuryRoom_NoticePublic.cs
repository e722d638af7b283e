/*
 * Shows a scrolling list of public notices in a recycling wrap content, marks unread ones and
 * opens their links. OnShow tells the wrap content how many rows there are. The wrap content then
 * raises Update events, and OnItemUpdate binds each visible row transform to the notice at the
 * given index, using the dictionaries that NoticePublicItem builds. itemTransDic records which
 * index each recycled row currently shows, so a click that clears a red point can redraw just the
 * rows showing that notice.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace WolfKill { 
public class DlgWkLuxuryRoom_NoticePublic : global::DlgBase
{
    public static readonly DlgWkLuxuryRoom_NoticePublic _ins = new DlgWkLuxuryRoom_NoticePublic();
    private const string UIName = "DlgWkLuxuryRoom_NoticePublic";
    private List<PicWallNotice> publicNoticeList = new List<PicWallNotice>();
    /// <summary>
    /// Keys are the row dictionaries from NoticePublicItem.Make and values are the notice index
    /// last drawn into that row. A row's value is replaced each time the wrap content reuses it.
    /// </summary>
    private Dictionary<object, int> itemTransDic = new Dictionary<object, int>();
    private GameObject _popWindow;
    private UIImage _blackBg;
    private UIWrapContent _wrapContent;

    public override void Open(Action closeF, Transform trs, object param) {
        publicNoticeList = (List<PicWallNotice>) param;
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
        _wrapContent = related_GameObjects[2].GetComponent<UIWrapContent>();
        CommonUIUtils.DoPopShowAnimation(_popWindow, _blackBg);
    }

    private void InitUIEvent() {
        SetEvent((int) MuiKey.DESC, (int) MuiEvent.Click, OnCloseBtnClick);
        SetEvent((int) MuiKey.DESC, (int) MuiEvent.ItemClick, OnPublicNoticeItemBtnClick);
        SetEvent((int) MuiKey.BUTTON_URL, (int) MuiEvent.ItemClick, OnPublicNoticeItemBtnUrlClick);
        SetEvent((int) MuiKey.WRAP_CONTENT, (int) MuiEvent.Update, OnItemUpdate);
    }

    public override void OnShow() {
        base.OnShow();
        _wrapContent.SetDataNum(publicNoticeList.Count, 0);
    }

    public override void Clear() {
        base.Clear();
        publicNoticeList.Clear();
        itemTransDic.Clear();
    }
    
    private void OnCloseBtnClick(int a, object b) {
        CommonUIUtils.DoPopCloseAnimation(_popWindow, _blackBg, Close);
    }

    private void OnPublicNoticeItemBtnClick(int a, object b) {
        // b is taken as the notice index. The notice is reported as checked on every click, but
        // rows are redrawn only when its red point was still set.
        int index = Convert.ToInt32(b);
        LuxuryRoomMod.Inst.CheckPictureWall_PublicNotice(publicNoticeList[index].noticeId);
        if (publicNoticeList[index].redPoint) {
            publicNoticeList[index].redPoint = false;
            foreach (KeyValuePair<object, int> item in itemTransDic) {
                if (item.Value == index) {
                    // SetItem redraws the row with redPoint now false, so the title loses its bold
                    // tags and the red point is hidden.
                    NoticePublicItem.SetItem(item.Key as Dictionary<string, object>, publicNoticeList[index], index);
                }
            }
        }
    }

    private void OnPublicNoticeItemBtnUrlClick(int a, object b) {
        // b holds the link that SetItem put on the row button from the notice's linkUrl.
        var url = b.ToString();
        LuxuryRoomMod.Inst.LuxuryRoomJumpToByUrl(url);
    }

    private void OnItemUpdate(int a, object b) {
        object[] args = b as object[];
        int index = (int)args[0];
        Transform item_trs = (Transform)args[1];
        // The row registry under bagTrs is created on first use and then shared by all rows.
        if (!m_Cmp.ContainsKey("bagTrs")) {
            m_Cmp["bagTrs"] = MakeWrapContent.CreateList();
        }
        Dictionary<string, object> item = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs"], item_trs);
        // A row dictionary is built once per transform and reused whenever the wrap content
        // recycles that transform.
        if (item == null) {
            item = NoticePublicItem.Make(item_trs);
            MakeWrapContent.AddNewItem(m_Cmp["bagTrs"], item);
        }
        PicWallNotice data = null;
        // An index past the end of the list leaves the row's old content in place, but the index
        // is still recorded in itemTransDic.
        if (publicNoticeList != null && index < publicNoticeList.Count) {
            data = publicNoticeList[index];
        }
        if (data != null)
        {
            NoticePublicItem.SetItem(item, data, index);
        }
        if (!itemTransDic.ContainsKey(item)) {
            itemTransDic.Add(item, index);
        }
        else {
            itemTransDic[item] = index;
        }
    }
}

internal class NoticePublicItem {
    public static Dictionary<string, object> Make(Transform tr) {
        Dictionary<string, object> item = new Dictionary<string, object> {
            {"trs", tr},
            {"Title", tr.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIText>()},
            {"Date", tr.GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIText>()},
            {"RedPoint", tr.GetComponent<UIItem>().relatedGameObject[2].gameObject},
            {"Button",tr.GetComponent<UIButton>()},
        };
        return item;
    }

    public static void SetItem(Dictionary<string, object> aItem, PicWallNotice notice, int aIndex) {
        // Unread notices get the title wrapped in bold tags. The timestamp is converted and shown
        // in yyyy-MM-dd form.
        Tp<UIText>.Get(aItem["Title"]).SetText(notice.redPoint ? "<b>" + notice.title + "</b>" : notice.title);
        DateTime date = WKDateTimeConvert.FromTimetag(notice.date);
        Tp<UIText>.Get(aItem["Date"]).SetText(date.ToString("yyyy-MM-dd"));        
        Tp<GameObject>.Get(aItem["RedPoint"]).SetActive(notice.redPoint);
        Tp<UIButton>.Get(aItem["Button"]).url = notice.linkUrl;
        // The index stored in the button's value lets a row click be mapped back to its notice.
        Tp<UIButton>.Get(aItem["Button"]).value = aIndex;
    }
}
}
