/*
 * Shows the end-of-game like control for one seat. InitItem stores the user and seat, builds the
 * view and binds the click area. The view comes from TablePlayerMod: SelfLikedResults maps each
 * user the local player has liked to whether that user is already followed, and SeatBeLikedResults
 * holds the users who liked the local player. Clicking a player who has not been liked sends a
 * like; clicking a liked player who is not yet followed sends a follow. While the item is enabled,
 * success and be-liked events play a Spine animation and rebuild the view after a 1.2-second
 * timer, which OnDisable cancels.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Spine;
using Spine.Unity;
using AnimationState = Spine.AnimationState;
using Event = Spine.Event;


namespace WolfKill
{
    public class WkClickLikeItem : MonoBehaviour
    {

        public UIButton clickArena;
        public SkeletonGraphic clickLikeSke;
        public SkeletonGraphic doubleClickLikeSke;
        public SkeletonGraphic selfBeLikeSke;
        public GameObject followImage;
        public UIText likeCountText;
        [NonSerialized]
        public int UserId;
        [NonSerialized] public int SeatId;
        private GmTimer _timer;
        private GmTimer _selfTimer;

        private void OnEnable()
        {
            Events.TableBoard.OnClickLikeSuccess += OnClickLikeSuccess;
            Events.TableBoard.OnBeLikedResult += OnBeLikedResult;
        }

        private void OnDisable()
        {
            Events.TableBoard.OnClickLikeSuccess -= OnClickLikeSuccess;
            Events.TableBoard.OnBeLikedResult -= OnBeLikedResult;
            if (_timer != null)
            {
                TimerManager.Instance.RemoveTimer(_timer);
                _timer = null;
            }

            if (_selfTimer != null)
            {
                TimerManager.Instance.RemoveTimer(_selfTimer);
                _selfTimer = null;
            }
        }
        //点击游戏竞技区域是否点击了点赞
        public bool ifClickLike
        {
            get
            {
                // True once the local player has liked this seat's user, whether or not they also
                // followed.
                return IxsaRa.Singleton<TablePlayerMod>.Inst.SelfLikedResults.ContainsKey(UserId);
            }
        }
        //是否有人在游戏结束后给本人进行了点赞
        public bool IfClickLikeToMe
        {
            get
            {
                //true有人双击了自己
                return IxsaRa.Singleton<TablePlayerMod>.Inst.SeatBeLikedResults.Contains(UserId);
            }
        }

        public void InitItem(int userId,int seatId)
        {
            UserId = userId;
            SeatId = seatId;
            InitClickLikeView();
            clickArena.onClick.RemoveAllListeners();
            clickArena.onClick.AddListener(OnClickLikeArena);
        }

        //加载完毕后初始化时或超时结束游戏后进行初始化
        public void InitClickLikeView()
        {
            // With no local player, the whole item is hidden.
            var self = IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf();
            if (self != null)
            {
                // The local player's own seat shows only the like count (the number of entries in
                // SeatBeLikedResults), and the badge hides when that count is zero.
                if (self.PlayerUID == UserId)
                {
                    clickLikeSke.gameObject.SetActive(false);
                    doubleClickLikeSke.gameObject.SetActive(false);
                    followImage.SetActive(false);
                    //判断是否有人给自己进行了双击赞
                    if (IxsaRa.Singleton<TablePlayerMod>.Inst.SeatBeLikedResults.Count > 0)
                    {
                        likeCountText.transform.parent.gameObject.SetActive(true);
                        likeCountText.text = IxsaRa.Singleton<TablePlayerMod>.Inst.SeatBeLikedResults.Count.ToString();
                    }
                    else
                    {
                        likeCountText.transform.parent.gameObject.SetActive(false);
                    }
                }
                else
                {
                    likeCountText.transform.parent.gameObject.SetActive(false);
                    if (ifClickLike)
                    {
                        // The stored bool is the follow state, so the follow prompt appears only
                        // while the user is not yet followed.
                        bool follow = IxsaRa.Singleton<TablePlayerMod>.Inst.SelfLikedResults[UserId];
                        //会显示关注
                        followImage.SetActive(!follow);
                        clickLikeSke.gameObject.SetActive(false);
                        doubleClickLikeSke.gameObject.SetActive(false);
                    }
                    else
                    {
                        // For a player not yet liked, the double-like animation replaces the plain
                        // one if that player has already liked the local player.
                        clickLikeSke.gameObject.SetActive(!IfClickLikeToMe);
                        doubleClickLikeSke.gameObject.SetActive(IfClickLikeToMe);
                        followImage.SetActive(false);
                    }
                }

                gameObject.SetActive(true);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
        //游戏竞技区域点赞
        public void OnClickLikeArena()
        {
            //如果已经点赞选择不选择关注
            if(ifClickLike)
            {
                // Liked but not followed: sends a follow and hides the item at once. Liked and
                // followed: nothing happens.
                if(!IxsaRa.Singleton<TablePlayerMod>.Inst.SelfLikedResults[UserId])
                {
                    IxsaRa.Singleton<TablePlayerMod>.Inst.ClickFollow(UserId);
                    gameObject.SetActive(false);
                }
                else
                {
                    //已关注
                }
            }
            else
            {
                //目标点赞
                IxsaRa.Singleton<TablePlayerMod>.Inst.GameOverLikeOther(UserId, SeatId);
            }
        }
        //点赞成功后的回调
        public void OnClickLikeSuccess(int userId,bool ifFollow)
        {
            // Every enabled item receives this event; only the one whose UserId matches reacts.
            if(UserId == userId)
            {
                //播放点赞动画
                //当时点赞还是双击趁的动画
                if (clickLikeSke.gameObject.activeSelf)
                {
                    // Only the skeleton currently active plays, so the animation matches whichever
                    // of the plain or double like was showing.
                    var track = clickLikeSke.AnimationState.AddAnimation(0, "animation", false, 0);
                }

                if (doubleClickLikeSke.gameObject.activeSelf)
                {
                    var track = doubleClickLikeSke.AnimationState.AddAnimation(0, "animation", false, 0);
                }

                // Rebuilds the view from TablePlayerMod after 1.2 s, giving the animation time to
                // play.
                _timer= TimerManager.Instance.CreateTimer(TimerType.Second,false,1.2f,()=> { InitClickLikeView(); });
            }
            
        }

        //只能是别人给自己点赞或者自己给自己点赞
        //当重连之后会出现的状态
        public void OnBeLikedResult(int userId)
        {
            // The seat of the user in the event refreshes at once.
            if (UserId == userId)
            {
                InitClickLikeView();
            }
            //给自己进行了点赞
            if (UserId == IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf()?.PlayerUID)
            {
                //双击动画
                var track = selfBeLikeSke.AnimationState.AddAnimation(0, "animation", false, 0);
                // The local player's own seat plays the self-liked animation on every be-liked
                // event and refreshes again after 1.2 s; when that seat is also the event's user,
                // it refreshes twice.
                _selfTimer = TimerManager.Instance.CreateTimer(TimerType.Second, false,1.2f, () => { InitClickLikeView(); });
            }
        }
    }

}
