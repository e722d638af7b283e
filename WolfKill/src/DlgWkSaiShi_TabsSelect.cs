/*
 * Builds paged match entries from a MatchRouteInfo: SetData clones pageObj per match, registers
 * each clone with pageMgr by index, fills its button and texts, then shows page 0.
 */
using UnityEngine;
using WolfKill;

public class DlgWkSaiShi_TabsSelect : MonoBehaviour
{
    public GameObject panelSelect;
    public PageMgr pageMgr;
    public GameObject pageObj;
    public Transform pageContent;
    public void InitInfo()
    {
        // SetData only appends, so call this first to drop pages and clones left from earlier
        // data.
        pageMgr.Clear();
        pageMgr.pageLst.Clear();
        Utils.ClearChild(pageContent);
    }

    public void SetData(MatchRouteInfo routeInfo)
    {
        int pageCount = routeInfo.MatchList.Count;
        for (int i = 0; i < pageCount; i++)
        {
            GameObject mItem = Instantiate(pageObj, pageContent);
            pageMgr.AddChild(i, mItem.transform);
            mItem.SetActive(true);

            MatchInfo matchInfo = routeInfo.MatchList[i];
            SetPageInfo(mItem.GetComponent<UIItem>(), matchInfo);
        }
        pageMgr.Page2Index(0, false);
    }

    private void SetPageInfo(UIItem pageItem, MatchInfo info)
    {
        GameObject[] items = pageItem.relatedGameObject;
        //0--btnJoin, 1--txtName, 2--txtDes
        if (info.CanJoin)
        {
            items[0].GetComponent<UIButton>().value = info.MatchType;
        }
        else
        {
            // Matches that cannot be joined get -1 on the join button instead of their MatchType.
            items[0].GetComponent<UIButton>().value = -1;
        }

        items[1].GetComponent<UIText>().SetText(info.MatchName);
        items[2].GetComponent<UIText>().SetText(info.MatchDes);
    }
}
