/*
 * Binds one row of a room-activity daily task list. Make turns a row's UIItem into a name-keyed
 * dictionary of its widgets. SetItem takes that dictionary and one ActivityDailyTask and fills in
 * the title, progress, reward icons and claim state. Rows are reused, so SetItem clears earlier
 * listeners and reward clones before adding new ones. Reward icons finish loading asynchronously
 * and then call AdjustImageSize, which resizes each icon to a fixed width once its native size is
 * known.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameCode.Scripts;
using GameCode.Scripts.Manager;
using IxsaRa;
using WolfKill;
using UnityEngine;
using UnityEngine.UI;

public class RoomActivityDailyTaskItem
{
    
    /// <summary>
    /// Returns null when the transform has no UIItem; otherwise the ten widgets are read from
    /// relatedGameObject by position, so the key order here must match the prefab.
    /// </summary>
    public static Dictionary<string, object> Make(Transform tr)
    {
        var realItem = new Dictionary<string, object>();
        UIItem uiit = tr.GetComponent<UIItem>();
        if (uiit == null) return null;
        var root = uiit.relatedGameObject;
        var i = 0;
        realItem["UITextTitle"] = root[i++].GetComponent<UIText>();
                realItem["UITextProgress"] = root[i++].GetComponent<UIText>();
                realItem["TaskDetail"] = root[i++].GetComponent<Button>();
                realItem["UIScrollViewContent"] = root[i++];
                realItem["RoomHostRewardItem2"] = root[i++];
                realItem["RewardUnComplete"] = root[i++];
                realItem["RewardReceiveBtn"] = root[i++].GetComponent<UIButton>();
                realItem["RewardReceived"] = root[i++];
                realItem["RewardComplete"] = root[i++];
                realItem["RedDot"] = root[i];
                        
                 return realItem;
    }

    public static void SetItem(Dictionary<string, object> aItem, ActivityDailyTask data, int index, bool isOwner)
    {
        if(aItem == null) return;
        
        Tp<UIText>.Get(aItem["UITextTitle"])
            .SetText(data.taskDesc);
        // Progress is shown as current over total, e.g. 3/5.
        Tp<UIText>.Get(aItem["UITextProgress"])
            .SetText($"{data.curProgress}/{data.totalProgress}");

    var taskDetailBtn = Tp<Button>.Get(aItem["TaskDetail"]);
    // Clearing first keeps a reused row from also firing handlers bound for an earlier task.
    taskDetailBtn.onClick.RemoveAllListeners();
    taskDetailBtn.onClick.AddListener(() =>
    {
        // The detail data is read from DeluxeRoomMod when the button is clicked, not when the row
        // was bound. The button's world position is converted to screen space with the main camera
        // and passed in with Type 0.
        var dailyTaskRewardsData =  IxsaRa.Singleton<WolfKill.DeluxeRoomMod>.Inst.DailyTaskRewardsData;
        var dailyTaskDetailData =  dailyTaskRewardsData.dailyTaskDetailData;
        var screenPoint = RectTransformUtility.WorldToScreenPoint(Camera.main, taskDetailBtn.rectTransform().position);
        Debugger.Log("Test Btn  screen position:" + screenPoint.ToString());
        RoomActivityRewardDescData roomActivityRewardDescData  = new RoomActivityRewardDescData()
        {
            Type = 0,
            DailyTaskDetailData = dailyTaskDetailData,
            ScreenPoint = screenPoint,
        };
        DlgRoomActivityRewardDesc._ins.Open(null, null, roomActivityRewardDescData);
        Debugger.Log("TaskDetail OnClick");
    });

         var goContent = Tp<GameObject>.Get(aItem["UIScrollViewContent"]);
         //有必要清空 物品
         for (var index1 = goContent.transform.childCount - 1; index1 >= 0 ; index1--)
         {
             // Walking from the last child down keeps the indexes valid; Unity's Destroy takes
             // effect at the end of the frame, so the old children still exist until then.
             UnityEngine.Object.Destroy(goContent.transform.GetChild(index1).gameObject);
         }
         foreach (var rewardsData in data.rewards)
            {
                // Each reward clones the RoomHostRewardItem2 template into the content; the
                // clone's related list must hold the button at 0, the icon at 1 and the count text
                // at 2.
                GameObject item = UnityEngine.Object.Instantiate(Tp<GameObject>.Get(aItem["RoomHostRewardItem2"]), goContent.transform, false);
                var goItem =  item.GetComponent<UIItem>();
                var btn = goItem.relatedGameObject[0].GetComponent<Button>();
                btn.onClick.RemoveAllListeners();
                // The lambda captures this iteration's rewardsData, so each clone opens the tips
                // for its own reward.
                btn.onClick.AddListener(() =>
                {
                 var itemInfo = new ItemTipsInfo()
                 {
                     itemId = rewardsData.id,
                     itemType = rewardsData.type,
                     iconPath = rewardsData.icon,
                     itemName = rewardsData.title,
                     propType = rewardsData.propType,
                     goodsType = rewardsData.goodTypeName,
                     itemNumber = rewardsData.num.ToString(),
                     itemDescription = rewardsData.goodDesc,
                 };
                    DlgWKItemTips.Ins.Open(null, null, itemInfo);
                });
                
                // AdjustImageSize runs only after the icon has loaded, when the image's real size
                // is available.
                HttpLoad.inst.LoadGif(rewardsData.minIcon, goItem.relatedGameObject[1].GetComponent<UIImage>(), () =>
                {
                    AdjustImageSize(goItem);
                });
                goItem.relatedGameObject[2].GetComponent<UIText>().SetText($"{rewardsData.num}");
            }

            // A finished task still marked 0 is promoted on the data object itself, to 2 for the
            // owner and to 3 for everyone else; e.g. 5/5 with status 0 becomes 2 when isOwner is
            // true. Statuses 1–3 are left as given.
            if (data.curProgress >= data.totalProgress)
            {
                if (data.takenStatus == 0)
                {
                    data.takenStatus = isOwner ? 2 : 3;
                }
            }

            // Each status shows one of the four state widgets; a status outside 0–3 matches no
            // case and leaves them as they were.
            switch (data.takenStatus)
            {
                case 0://未完成
                    (Tp<GameObject>.Get(aItem["RewardUnComplete"])).SetActive(true);
                    Tp<UIButton>.Get(aItem["RewardReceiveBtn"]).gameObject.SetActive(false);
                    (Tp<GameObject>.Get(aItem["RewardReceived"])).SetActive(false);
                    (Tp<GameObject>.Get(aItem["RewardComplete"])).SetActive(false);
                    break;
                case 1://已领取
                    // A claimed reward shows as received to the owner but as complete to everyone
                    // else.
                    if (isOwner)
                    {
                        (Tp<GameObject>.Get(aItem["RewardUnComplete"])).SetActive(false);
                        Tp<UIButton>.Get(aItem["RewardReceiveBtn"]).gameObject.SetActive(false);
                        (Tp<GameObject>.Get(aItem["RewardReceived"])).SetActive(true);
                        (Tp<GameObject>.Get(aItem["RewardComplete"])).SetActive(false);
                    }
                    else
                    {
                        (Tp<GameObject>.Get(aItem["RewardUnComplete"])).SetActive(false);
                        Tp<UIButton>.Get(aItem["RewardReceiveBtn"]).gameObject.SetActive(false);
                        (Tp<GameObject>.Get(aItem["RewardReceived"])).SetActive(false);
                        (Tp<GameObject>.Get(aItem["RewardComplete"])).SetActive(true);
                    }
                break;
            case 2://可领取
                (Tp<GameObject>.Get(aItem["RewardUnComplete"])).SetActive(false);
                Tp<UIButton>.Get(aItem["RewardReceiveBtn"]).gameObject.SetActive(true);
                (Tp<GameObject>.Get(aItem["RewardReceived"])).SetActive(false);
                (Tp<GameObject>.Get(aItem["RewardComplete"])).SetActive(false);
                // The row index is stored as the claim button's value; the red dot is set only in
                // this branch and follows RoomMod's room-score flag.
                Tp<UIButton>.Get(aItem["RewardReceiveBtn"]).value = index;
                var red = IxsaRa.Singleton<RoomMod>.Inst.SCPermanentRoomScore.RedDot;
                (Tp<GameObject>.Get(aItem["RedDot"])).SetActive(red);
            
                break;
            case 3://不可领取
                (Tp<GameObject>.Get(aItem["RewardUnComplete"])).SetActive(false);
                Tp<UIButton>.Get(aItem["RewardReceiveBtn"]).gameObject.SetActive(false);
                (Tp<GameObject>.Get(aItem["RewardReceived"])).SetActive(false);
                (Tp<GameObject>.Get(aItem["RewardComplete"])).SetActive(true);
                break;
            }
    }

         /// <summary>
         /// Coroutine form of the icon load: it starts the same load-then-resize call and yields
         /// for one frame.
         /// </summary>
         private static IEnumerator LoadGif(UIItem goItem,string url)
         {
             HttpLoad.inst.LoadGif(url, goItem.relatedGameObject[1].GetComponent<UIImage>(),() =>
             {
                 AdjustImageSize(goItem);
             } );
             yield return null;
         }
         
         private static void AdjustImageSize(UIItem goItem)
         {
             // The load callback can arrive after the activity dialog has closed; in that case
             // nothing is resized.
             if (!DlgRoomActivity._ins.m_OnOpen){
                 return;
             }
             var image = goItem.GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIImage>();
             var contentSizeFitter = goItem.GetComponent<UIItem>().relatedGameObject[1].GetComponent<ContentSizeFitter>();
             
             // Rebuilding makes the ContentSizeFitter apply the loaded sprite's size before
             // sizeDelta is read.
             LayoutRebuilder.ForceRebuildLayoutImmediate(image.rectTransform);
             // 确保布局更新
             LayoutGroup[] layoutElements = image.rectTransform.GetComponentsInChildren<LayoutGroup>();
             if (layoutElements != null)
             {
                 for (int i = 0; i < layoutElements.Length; i++)
                 {
                     LayoutRebuilder.ForceRebuildLayoutImmediate(image.rectTransform);
                 }
             }
             Debugger.Log("SetPackItemDetailData===:" + image.rectTransform.sizeDelta);
             // Turning the fitter off stops it from overwriting the size set below.
             contentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
             contentSizeFitter.verticalFit = ContentSizeFitter.FitMode.Unconstrained;
             var oldSize = image.rectTransform.sizeDelta;
             // Scales to a fixed width of 97 and keeps the aspect ratio; e.g. a 194×150 icon
             // becomes 97×75.
             var height = oldSize.y / oldSize.x * 97;
             image.rectTransform.sizeDelta = new Vector2(97, height);
         }

}
