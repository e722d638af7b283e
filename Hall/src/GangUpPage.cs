/*
 * Drives a paged, pull-to-refresh list of rooms for one category, nav. Reload resets paging and
 * requests page 0, and RequestNext asks for the following page. Each response appends one page to
 * datas and adds its size to totalCount, which is the item count given to the LoopListView3. On
 * page 0, unless nav.quickType is 1, it then fetches quick entries and banners, and each adds one
 * row when non-empty. OnUpdateItem maps list indices to the quick row, the banner row or a room
 * through GetBannerIndex and GetData. RefreshTouchState turns drag distance into reload or
 * next-page calls, and any failed request clears everything and shows the reload button.
 */
using System;
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using Newtonsoft.Json;
using IxsaRa;
using SuperScrollView;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class GangUpPage : MonoBehaviour
{
    [SerializeField] LoopListView3 loopList;
    [SerializeField] UIUpdateEffectItem topEffect;
    [SerializeField] UIUpdateEffectItem bottomEffect;
    /// <summary>
    /// Drag threshold compared with the dis value from the list callback: below it the indicator
    /// shows state 0, and past it the indicator shows state 1 and releasing triggers a refresh.
    /// </summary>
    [SerializeField] private float refreshDis = 50;
    /// <summary>
    /// Page size; a response shorter than this, such as 7 of 10, sets noMore.
    /// </summary>
    int limit = 10;

    private GangUpTypeData nav;

    int quickCount => quickDatas == null ? 0 : quickDatas.Count;

    int bannerCount => banners == null ? 0 : banners.Count;

    int dataCount => datas == null ? 0 : datas.Count;

    [SerializeField] private GameObject reloadObj;

    void Awake()
    {
        // The reload button shows the loading overlay and restarts from page 0.
        reloadObj.transform.Find("ReloadBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 1);
            Reload();
        });
    }

    /// <summary>
    /// Blocks overlapping requests; each response and OnRequestError clears it.
    /// </summary>
    bool isRequesting = false;
    List<GangUpGameTypeData> quickDatas;
    /// <summary>
    /// One inner list per loaded page, in page order; GetData walks them cumulatively.
    /// </summary>
    List<List<GangUpListItemData>> datas;
    List<BannerResponse> banners;
    /// <summary>
    /// -1 means nothing is loaded yet or a reload is pending.
    /// </summary>
    int currentPageIndex;
    /// <summary>
    /// Rooms loaded so far, plus one for the quick row and one for the banner row when each is
    /// non-empty.
    /// </summary>
    int totalCount;
    bool noMore;

    /// <summary>
    /// Must run before Open. Leaving currentPageIndex at -1 makes the first Open load page 0.
    /// </summary>
    public void Init(GangUpTypeData nav)
    {
        this.noMore = false;
        totalCount = 0;
        quickDatas = new List<GangUpGameTypeData>();
        datas = new List<List<GangUpListItemData>>();
        banners = new List<BannerResponse>();
        this.nav = nav;
        loopList.AutoUpdateSize = true;
        loopList.InitListView(0, OnUpdateItem);
        loopList.OnRefreshStateChanged += RefreshTouchState;
        currentPageIndex = -1;
    }

    public void Open()
    {
        // Only the first Open after Init loads; later opens keep the list that is already shown.
        if (currentPageIndex == -1)
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 1);
            Reload();
        }
    }

    protected virtual LoopListViewItem3 OnUpdateItem(LoopListView3 loopList, int index)
    {
        if (index < 0 || index >= totalCount)
        {
            return null;
        }

        LoopListViewItem3 item = null;
        // Slot 0 holds the quick row when quick entries exist; otherwise it is the first room.
        if (index == 0)
        {
            if (quickDatas.Count > 0)
            {
                item = loopList.NewListViewItem("UIPanel_quick");
                SetQuickActive(item.gameObject);
            }
            else
            {
                item = loopList.NewListViewItem("GangUpHotListItem");
                var hotItem = item.gameObject.GetOrAddComponent<GangUpPagePlayerItem>();
                hotItem.init();
                hotItem.SetItem(index, GetData(index), EnterRoomType.KaiHei);
                hotItem.SetEnterLabel(nav.quickType == 1 ? "加入" : "上车");
            }
        }
        else if (index == GetBannerIndex())
        {
            // The banner row reuses the quick-row prefab and fills it with banner buttons.
            item = loopList.NewListViewItem("UIPanel_quick");
            SetBannerActive(item.gameObject);
        }
        else
        {
            var data = GetData(index);
            if (data == null)
            {
                return null;
            }

            item = loopList.NewListViewItem("GangUpHotListItem");
            var hotItem = item.gameObject.GetOrAddComponent<GangUpPagePlayerItem>();
            hotItem.init();
            hotItem.SetItem(index, data, EnterRoomType.KaiHei);
            hotItem.SetEnterLabel(nav.quickType == 1 ? "加入" : "上车");
        }

        return item;
    }


    public void RequestNext()
    {
        Request(currentPageIndex + 1);
    }

    public void Reload()
    {
        noMore = false;
        totalCount = 0;
        currentPageIndex = -1;
        Request(0);
    }

    void Request(int index)
    {
        // Stops further paging once a short page arrived. Reload clears noMore and sets
        // currentPageIndex to -1 first, so it always passes.
        if (noMore && currentPageIndex != -1)
        {
            currentEffect.SafeActive(false);
            return;
        }

        // A Reload arriving here is dropped, but it has already set currentPageIndex to -1, so the
        // in-flight response sees that and requests page 0.
        if (isRequesting)
        {
            return;
        }

        this.isRequesting = true;

        // Stops scroll momentum so the list does not keep sliding while items are reset.
        loopList.ScrollRect.StopMovement();
        Singleton<TW_MidPageMod>.Inst.GetGangUpList(nav.id, index, limit, (list) =>
        {
            // A page other than 0 arriving after a reload is stale; load page 0 instead.
            if (currentPageIndex == -1 && index != 0)
            {
                this.isRequesting = false;
                Request(0);
                return;
            }

            currentEffect.SafeActive(false);
            this.isRequesting = false;
            // Old data is cleared here rather than in Reload, so the previous items stay visible
            // until page 0 arrives.
            if (currentPageIndex == -1)
            {
                quickDatas.Clear();
                datas.Clear();
                banners.Clear();
            }

            int c = list == null ? 0 : list.Count;
            if (c < limit)
            {
                noMore = true;
            }

            datas.Add(list);
            totalCount += c;
            currentPageIndex = index;

            // For page 0 the item count is only reset after both the quick list and the banner
            // list have arrived, so those rows are counted in totalCount before the list is
            // rebuilt.
            if (index == 0 && nav.quickType != 1)
            {
                Singleton<TW_MidPageMod>.Inst.GetGangUpGameTypeList(nav.id, typeList =>
                {
                    quickDatas = typeList ?? new List<GangUpGameTypeData>();
                    totalCount += quickDatas == null || quickDatas.Count <= 0 ? 0 : 1;
                    Singleton<TW_MidPageMod>.Inst.GetGangUpPageBannerList(nav.id, activityList =>
                    {
                        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 0);
                        banners = activityList ?? new List<BannerResponse>();
                        totalCount += banners == null || banners.Count <= 0 ? 0 : 1;
                        loopList.ResetItemCount(totalCount);
                    }, OnRequestError);
                }, OnRequestError);
            }
            else
            {
                // Later pages only hide the loading overlay and grow the list.
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 0);
                loopList.ResetItemCount(totalCount);
            }
        }, OnRequestError);
    }

    /// <summary>
    /// Shared failure handler for all three requests: it returns to the unloaded state and shows
    /// the reload button.
    /// </summary>
    void OnRequestError()
    {
        this.noMore = false;
        this.currentPageIndex = -1;
        this.totalCount = 0;
        this.isRequesting = false;
        loopList.ResetItemCount(0, true);
        quickDatas.Clear();
        datas.Clear();
        banners.Clear();
        reloadObj.SafeActive(true);
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 0);
    }

    
    /// <summary>
    /// Removes the banner slot and the quick slot from the index, then finds the room across pages.
    /// Example: a quick row, banners and 10 rooms give a banner at 3; index 5 becomes 4, then 3, so
    /// the result is room 3. With a quick row, index 0 becomes -1 and returns null.
    /// </summary>
    protected virtual GangUpListItemData GetData(int index)
    {
        if (GetBannerIndex() != -1 && index > GetBannerIndex())
        {
            index--;
        }

        if (quickDatas.Count > 0)
        {
            index--;
        }

        if (index < 0)
        {
            return null;
        }

        // Example: with pages of 10 and 10, index 13 skips the first page (cur = 10) and returns
        // element 3 of the second.
        int cur = 0;
        foreach (var d in datas)
        {
            int c = d.Count;
            if (index >= cur + c)
            {
                cur += c;
            }
            else
            {
                return d[index - cur];
            }
        }

        return null;
    }

    /// <summary>
    /// Places the banner after two rooms: at index 2 without a quick row and at 3 with one. When
    /// the list is shorter it moves to the last slot; for example, a quick row, a banner and one
    /// room give totalCount 3, so 3 becomes 2.
    /// </summary>
    private int GetBannerIndex()
    {
        if (bannerCount == 0)
        {
            return -1;
        }

        int bannerIndex = 0;
        if (quickCount == 0)
        {
            bannerIndex = 2;
        }
        else
        {
            bannerIndex = 3;
        }

        if (bannerIndex >= totalCount)
        {
            bannerIndex = totalCount - 1;
        }

        return bannerIndex;
    }

    /// <summary>
    /// Shows one button per quick entry and hides the rest. Listeners are removed first because
    /// list items are reused.
    /// </summary>
    void SetQuickActive(GameObject quick)
    {
        var btns = quick.GetComponent<UIItem>().relatedGameObject;
        int count = quickDatas == null ? 0 : quickDatas.Count;
        for (int i = 0; i < btns.Length; i++)
        {
            if (i < count)
            {
                var quickData = quickDatas[i];
                btns[i].SetActive(true);
                UIImage icon = btns[i].transform.Find("Mask/UIImage").GetComponent<UIImage>();
                HttpLoad.inst.LoadImage(quickData.icon, icon);
                var uiBtn = btns[i].GetComponent<UIButton>();
                uiBtn.value = quickDatas[i].typeid;
                uiBtn.onClick.RemoveAllListeners();
                // Copied to a local that the click closure captures, so each button keeps its own
                // type.
                int clickType = quickData.click_type;
                uiBtn.onClick.AddListener(() =>
                {
                    // Type 1 checks whether the game can be joined, type 2 requests a quick start,
                    // adds the returned fleet and enters its room, and type 3 requests a
                    // find-people match and enters the returned room. The chat room dialog is
                    // closed when the target room differs from the current Cid.
                    switch (clickType)
                    {
                        case 1:
                            Singleton<TW_RoomMod>.Inst.GetWKQuickCanJoin(nav.id, clickType.ToString());
                            break;
                        case 2:
                            Singleton<TW_MidPageMod>.Inst.GangUpQuickStart(nav.id, clickType, (data) =>
                            {
                                Singleton<TW_RoomMod>.Inst.AddFleet(data.cid, data.fid, data.fleet_num, data.token,
                                    null,
                                    EnterRoomType.None);
                                if (data.cid != Singleton<TW_RoomMod>.Inst.Cid)
                                {
                                    DlgChatRoom._ins.Close();
                                }

                                Singleton<TW_RoomMod>.Inst.GetRoomInfo(data.cid, true, null, false, 0,
                                    EnterRoomType.KaiHei_Block);
                            });
                            break;
                        case 3:
                            Singleton<TW_MidPageMod>.Inst.GangUpFindPeople(nav.id, clickType, (data) =>
                            {
                                if (data.cid != Singleton<TW_RoomMod>.Inst.Cid)
                                {
                                    DlgChatRoom._ins.Close();
                                }

                                Singleton<TW_RoomMod>.Inst.GetRoomInfo(data.cid, true, null, false, 0,
                                    EnterRoomType.KaiHei_Block);
                            });
                            break;
                        default:
                            Debugger.LogError($"未经处理的QuickActive:{clickType}");
                            break;
                    }
                });
            }
            else
            {
                btns[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Same pattern for banners: each visible button opens its banner's value in a web view.
    /// </summary>
    void SetBannerActive(GameObject banner)
    {
        var btns = banner.GetComponent<UIItem>().relatedGameObject;
        int count = banners == null ? 0 : banners.Count;
        for (int i = 0; i < btns.Length; i++)
        {
            if (i < count)
            {
                var data = banners[i];
                btns[i].SetActive(true);
                UIImage icon = btns[i].transform.Find("Mask/UIImage").GetComponent<UIImage>();
                HttpLoad.inst.LoadImage(data.pic, icon);
                var uiBtn = btns[i].GetComponent<UIButton>();
                string url = data.value;
                uiBtn.onClick.RemoveAllListeners();
                uiBtn.onClick.AddListener(() => { UIHallUtils.OpenWebView(url); });
            }
            else
            {
                btns[i].SetActive(false);
            }
        }
    }

    #region 刷新

    UIUpdateEffectItem currentEffect = null;

    /// <summary>
    /// Entering and Ending drive the bottom indicator and the next page, while Positive and
    /// Reversed drive the top indicator and a reload. Ending and Reversed only act when the release
    /// distance exceeds refreshDis.
    /// </summary>
    void RefreshTouchState(TouchRefreshState state, float dis)
    {
        switch (state)
        {
            case TouchRefreshState.Entering:
                // No bottom indicator appears once the last page has been loaded.
                if (noMore)
                {
                    return;
                }

                RefreshState(bottomEffect, dis < refreshDis ? 0 : 1);
                break;
            case TouchRefreshState.Positive:
                RefreshState(topEffect, dis < refreshDis ? 0 : 1);
                break;
            case TouchRefreshState.None:
                currentEffect.SafeActive(false);
                break;
            case TouchRefreshState.Ending:
                if (dis > refreshDis)
                {
                    RefreshState(bottomEffect, 2);
                    RequestNext();
                }
                else
                {
                    currentEffect.SafeActive(false);
                }

                break;
            case TouchRefreshState.Reversed:
                if (dis > refreshDis)
                {
                    RefreshState(topEffect, 2);
                    Reload();
                }
                else
                {
                    currentEffect.SafeActive(false);
                }

                break;
        }
    }

    /// <summary>
    /// Remembers the active indicator so later hides, including those in the response handlers,
    /// target it.
    /// </summary>
    protected void RefreshState(UIUpdateEffectItem effect, int state)
    {
        currentEffect = effect;
        currentEffect.SafeActive(true);
        currentEffect.RefreshState(state);
    }

    #endregion
}
