/*
 * Fills one seat's panel in the pre-game ready room from a SeatInfo: the nickname, either a title
 * text or an animated season-rank badge, owner and ready markers, and an avatar frame. In luxury
 * mode, both SetDataInfo and SetDefaultData only hide the whole panel. A season level is looked up
 * in ConfTableRankStar at level plus one, and rating_level 6 or 7 selects one of two Spine badges
 * and flags a rank frame. SetImageFrame picks the room-creator frame, the rank frame or no frame
 * by asking RoomMod about the uid. SetOwner reruns that choice when ownership changes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Game;
using WolfKill;
using Spine.Unity;
using GameCode.Scripts;
using WolfKill.Config;

public class GamePlayerUIData_ReadyBg : MonoBehaviour
{
    public UIText Name;
    public UIText Rank;
    public GameObject ReadyImg;
    public GameObject OwnerImg;
    public UIImage imgFrame;
    public SkeletonGraphic rankSpine1;
    public SkeletonGraphic rankSpine2;
    /// <summary>
    /// Resets an empty seat: both texts are blanked and every marker, frame and badge is hidden.
    /// </summary>
    public void SetDefaultData()
    {
        if (WolfKillGame.Instance.IsLuxury == true)
        {
            this.gameObject.SetActive(false);
            return;
        }

        Name.text = "";
        Rank.text = "";
        OwnerImg.SetActive(false);
        ReadyImg.SetActive(false);
        imgFrame.gameObject.SetActive(false);
        rankSpine1.gameObject.SetActive(false);
        rankSpine2.gameObject.SetActive(false);
    }

    public void SetDataInfo(SeatInfo info)
    {
        if (WolfKillGame.Instance.IsLuxury == true)
        {
            this.gameObject.SetActive(false);
            return;
        }

        string name = info.NickName;//名字
        int uid = info.UserID;
        string tag = info.Grading;//头衔
        bool isOwn = info.RoomOwner;//是否房主
        bool isReady = info.IsReady;//是否准备好了
        int seasonLv = info.SeasonRankLevel;
        Name.text = name;
        // A negative season level means unranked, so the title text is shown instead of a badge.
        Rank.gameObject.SetActive(seasonLv < 0);
        bool isRank1 = false;
        bool isRank2 = false;
        if (seasonLv >= 0)
        {
            // Table rows are looked up at level plus one, so season level 0 reads row 1 and level
            // 4 reads row 5; a missing row falls back to row 1.
            ConfTableRankStar conf = ConfTableRankStar.Get(seasonLv + 1);
            if (conf == null)
            {
                conf = ConfTableRankStar.Get(1);
            }
            int lvItem = conf.rating_level;
            isRank1 = lvItem == 6;
            isRank2 = lvItem == 7;
            rankSpine1.gameObject.SetActive(isRank1);
            rankSpine2.gameObject.SetActive(isRank2);
            if (isRank1)
            {
                rankSpine1.AnimationState.SetAnimation(0, conf.animName, true);
            }
            else
            {
                rankSpine2.AnimationState.SetAnimation(0, conf.animName, true);
            }
        }
        else
        {
            Rank.text = tag;
            rankSpine1.gameObject.SetActive(false);
            rankSpine2.gameObject.SetActive(false);
        }

        OwnerImg.SetActive(isOwn);
        // The owner never shows the ready marker, even when flagged as ready.
        ReadyImg.SetActive(isReady && !isOwn);
        SetImageFrame(uid, isRank1, isRank2);
    }

    /// <summary>
    /// 显示创建者条件
    /// 1.房间创建者
    /// 2.不允许其他玩家显示自己头像框
    /// 否则龙王或超级龙王显示对应头像框
    /// </summary>
    private void SetImageFrame(int uid, bool isLW, bool isSuperLW)
    {
        // The creator frame takes precedence, and returning here keeps the rank frame from
        // replacing it.
        if (GetShowCreatorFrame(uid))
        {
            imgFrame.gameObject.SetActive(true);
            imgFrame.SetSprite("img_room_creator_frame");
            imgFrame.SetNativeSize();
            return;
        }
        if (GetShowLWFrame(uid, (isLW || isSuperLW)))
        {
            imgFrame.gameObject.SetActive(true);
            // Rating level 7 (isSuperLW) uses image_biankuang, and level 6 uses the other sprite.
            imgFrame.SetSprite(isSuperLW ? "image_biankuang" : "image_biankuanglangwang");
            imgFrame.SetNativeSize();
            return;
        }
        imgFrame.gameObject.SetActive(false);
    }

    /// <summary>
    /// Unlike SetDataInfo, turning ownership off does not bring the ready marker back. The frame is
    /// recomputed with the same level-to-rating mapping as SetDataInfo.
    /// </summary>
    public void SetOwner(bool isTrue, int uid, int seasonLv)
    {
        OwnerImg.SetActive(isTrue);
        if (isTrue)
        {
            ReadyImg.SetActive(false);
        }
        //房内设置龙王
        if (seasonLv >= 0)
        {
            ConfTableRankStar conf = ConfTableRankStar.Get(seasonLv + 1);
            if (conf == null)
            {
                conf = ConfTableRankStar.Get(1);
            }
            int lvItem = conf.rating_level;
            bool isRank1 = lvItem == 6;
            bool isRank2 = lvItem == 7;
            SetImageFrame(uid, isRank1, isRank2);
        }
        else
        {
            SetImageFrame(uid, false, false);
        }
    }

    /// <summary>
    /// 显示房主框条件为 是房主且不允许上麦人自己显示框
    /// </summary>
    /// <param name="uid"></param>
    /// <returns></returns>
    private bool GetShowCreatorFrame(int uid)
    {
        bool isCreator = RoomMod.Inst.IsRoomCreatorByUid(uid);
        bool isLocalAllowed = RoomMod.Inst.IsShowSelfWheatFrame();
        // True only for the creator while self-frame display is off; a creator with it on gets
        // false and may fall through to the rank frame.
        return isCreator && !isLocalAllowed;
    }

    /// <summary>
    /// 判断显示龙王条件，是房主时要判断房内的情况
    /// </summary>
    /// <param name="isLW"></param>
    /// <param name="uid"></param>
    /// <returns></returns>
    private bool GetShowLWFrame(int uid, bool isLW)
    {
        if (!isLW)
        {
            return false;
        }
        // Non-creators get the rank frame whenever they are ranked. For the creator it depends on
        // the room setting, so a ranked creator gets exactly one of the creator frame or the rank
        // frame.
        bool isCreator = RoomMod.Inst.IsRoomCreatorByUid(uid);
        if (!isCreator)
        {
            //场景：房内页面一些业务相关管理员和主播上麦
            return true;
        }
        bool isLocalAllowed = RoomMod.Inst.IsShowSelfWheatFrame();
        // isCreator is already true here, so the result equals isLocalAllowed.
        return isCreator && isLocalAllowed;
    }
}
