/*
 * Overrides the chat room dialog's entry points for complaints and gift animations. The complaint
 * page receives a flag saying whether the current user holds seat 2. While the H5Game layout is
 * active, both gift handlers also pass the gift dialogs a vertical fraction of the screen below
 * the H5 window.
 */
using Cysharp.Threading.Tasks;
using GameCode.Scripts.Manager;
using Selrevio.Const;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Selrevio;

public partial class DlgChatRoom
{
    /// <summary>
    /// Seat 2 is the host seat that OnPlayerClick guards. Whether the user holds it goes to the
    /// complaint dialog as canSkip.
    /// </summary>
    protected override void OnGoComplaintPage(int a, object b)
    {
        GoToComplaint = true;
        bool canSkip = false;
        foreach (var item in TW_RoomMod.Inst.m_WheatList)
        {
            if (item.Key == 2 && item.Value.uid == Store.userData.uid)
            {
                canSkip = true;
                break;
            }
        }
        DlgMessageComplaint._ins.Open(null, null, new object[] { null, canSkip });
    }


    protected override void DoChatGiftToOtherAnim(object b)
    {
        if (!CanShowEffect())
        {
            return;
        }

        ShowGiftResponse response = b as ShowGiftResponse;

        // percent is the share of the height below the H5 window. Example: root height 1800 with
        // the window at y -100 and height 900 gives remainH 800. With offsetMax.y -120, sumH is
        // 1920 and percent is about 0.42.
        if (layoutType == LayoutType.H5Game)
        {
            var height = -Root.offsetMax.y;
            float rootHeight = Root.rect.height;
            
            RectTransform anp = h5Game.GetComponent<RectTransform>();
            float remainH = rootHeight + anp.anchoredPosition.y - anp.rect.height;
            
            float sumH = rootHeight + height;
            float percent = remainH / sumH;

            DlgShowNativeGift._ins.Open(null, null, new object[] { response, wheatPosDic, true, percent });
        }
        else
        {
            DlgShowNativeGift._ins.Open(null, null, new object[] { response, wheatPosDic });
        }
    }

    protected override void OnTotalRoomGift(object b)
    {
        if (!CanShowEffect())
        {
            return;
        }

        // The response data is deserialized with Newtonsoft.Json. The H5Game branch repeats
        // DoChatGiftToOtherAnim's percent calculation.
        TotalRoomGiftData totalRoomGiftData = Newtonsoft.Json.JsonConvert.DeserializeObject<TotalRoomGiftData>((b as NetResponse).data.ToString());
        if (layoutType == LayoutType.H5Game)
        {
            var height = -Root.offsetMax.y;
            
            float rootHeight = Root.rect.height;
            RectTransform anp = h5Game.GetComponent<RectTransform>();
            float remainH = rootHeight+anp.anchoredPosition.y - anp.rect.height;
            
            float sumH = rootHeight + height;
            float percent = remainH / sumH;

            DlgShowNativeFullGift._ins.Open(null, null, new object[] { totalRoomGiftData, wheatPosDic, true, percent });
        }
        else
        {
            DlgShowNativeFullGift._ins.Open(null, null, new object[] { totalRoomGiftData, wheatPosDic });
        }
    }
}
