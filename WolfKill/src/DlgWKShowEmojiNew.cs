/*
 * Plays gift emoji Spine animations that travel from a sender to each receiver in the room.
 * PreOpen queues every SCShowEmojiEffect and loads the prefab only when none is loaded. A 0.1 s
 * timer then dequeues one effect per tick, and every tenth tick it checks whether the dialog can
 * close. ShowSpine resolves positions from seats or the audience list and schedules one delayed
 * animation per receiver per combo, counted in spineAnimNum. Each animation loads its prefab
 * asynchronously and runs a DOTween sequence of start, move and end clips. Because senderPos and
 * the audience flags are shared fields, every closure captures them and restores them before use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxsaRa;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using Spine.Unity;
using UnityEngine.Rendering;
using WolfKill;

/// <summary>
/// Holds the prefab name and the three clip names for one gift id, read from
/// ConfTableGiftMagicShow.
/// </summary>
public class EmojiSpineInfo
{
    public int emojiId;
    public string spineName;
    public string startName;
    public string moveName;
    public string endName;

    public void SetSpineConfInfoById(int giftId)
    {
        this.emojiId = giftId;
        var confInfo = WolfKill.Config.ConfTableGiftMagicShow.Get(this.emojiId);
        this.spineName = confInfo.prefabName;
        this.startName = confInfo.startName;
        this.moveName = confInfo.moveName;
        this.endName = confInfo.endName;
    }
}


public class DlgWKShowEmojiNew : DlgBase
{
    public static DlgWKShowEmojiNew _ins = new DlgWKShowEmojiNew();

    GmTimer m_Timer;

    Vector3 senderPos;
    /// <summary>
    /// Counts animations that are scheduled but not yet ended; ShowSpine increments it per receiver
    /// per combo, and SpineEndFunc decrements it.
    /// </summary>
    int spineAnimNum;
    /// <summary>
    /// Counts timer ticks; Clear never resets it, so the tenth-tick cadence continues across
    /// openings.
    /// </summary>
    int timerCount;
    Queue<SCShowEmojiEffect> m_GiftList;
    /// <summary>
    /// Seat anchors keyed by zero-based index, so seat n is looked up as n - 1.
    /// </summary>
    Dictionary<int, Transform> wheatPosDic;
    Dictionary<int, EmojiSpineInfo> emojiSpineInfoDic;
    /// <summary>
    /// These two flags are set by GetSenderPos and GetReceiverPos and read by SetSpineScale and the
    /// angle helpers.
    /// </summary>
    bool senderIsAudience;
    bool receiverIsAudience;
    /// <summary>
    /// Gift ids that get special facing, rotation or ending rules further down.
    /// </summary>
    const int kEmojiId_Quantao = 7;
    const int kEmojiId_Feiji = 13;
    const int kEmojiId_Shuiqiang = 17;
    const int kEmojiId_Yanhua = 31;
    const int kEmojiId_Aixin = 204;
    /// <summary>
    /// 需要专门特殊调整角度方向的道具
    /// </summary>
    List<int> changeRotateList;

    public DlgWKShowEmojiNew()
    {
        m_GiftList = new Queue<SCShowEmojiEffect>();
        wheatPosDic = new Dictionary<int, Transform>();
        emojiSpineInfoDic = new Dictionary<int, EmojiSpineInfo>();
        // Ids in this list are rotated toward the target during the start and move phases and
        // always travel in a straight line.
        changeRotateList = new List<int>() { kEmojiId_Shuiqiang,kEmojiId_Yanhua,kEmojiId_Aixin};
    }

    /// <summary>
    /// Every call enqueues one effect and replaces the seat map, but only the first call loads the
    /// prefab; later calls just feed the queue that UpdateTime drains.
    /// </summary>
    public void PreOpen(System.Action closeF, Transform trs, object param)
    {
        object[] vals = param as object[];
        m_GiftList.Enqueue(vals[0] as SCShowEmojiEffect);
        wheatPosDic = vals[1] as Dictionary<int, Transform>;
        if (m_Dlg == null)
        {
            this.Open(closeF, trs, param);
        }
    }

    /// <summary>
    /// param is ignored here because PreOpen has already stored the data.
    /// </summary>
    public override void Open(System.Action closeF, Transform trs, object param)
    {
        this.LoadPrefab("DlgWKShowEmojiNew", closeF, trs);
    }

    /// <summary>
    /// Clear empties the queue and maps and removes the timer, so the next OnInit creates a new
    /// one.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        spineAnimNum = 0;
        m_GiftList.Clear();
        wheatPosDic.Clear();
        emojiSpineInfoDic.Clear();
        if (m_Timer != null)
        {
            TimerManager.Instance.RemoveTimer(m_Timer);
            m_Timer = null;
        }
    }

    public override void OnInit(GameObject Go)
    {
        GameObject[] gos = m_Dlg.relatedGameObject;
        m_Cmp["rootSpine"] = gos[0];
        if (m_Timer == null)
        {
            m_Timer = TimerManager.Instance.CreateTimer(TimerType.TickTime, true, 0.1f, UpdateTime);
        }
    }

    void UpdateTime()
    {
        // Only one effect starts per tick, so a burst of effects is spread out at 0.1 s intervals.
        if (m_GiftList.Count > 0)
        {
            var response = m_GiftList.Dequeue();
            ShowSpine(response);
        }
        timerCount++;
        // Ticks 10, 20, 30 and so on also close the dialog when no animation ever started, for
        // example when no receiver could be placed.
        if (timerCount % 10 == 0)
        {
            CheckClose();
        }
    }

    void ShowSpine(SCShowEmojiEffect response)
    {
        int giftId = Convert.ToInt32(response.GoodsId);
        // ReceiveUserId is a comma-separated list of uids, and each uid is parsed with
        // Convert.ToInt32.
        var recvUserIdArr = response.ReceiveUserId.Split(',');
        senderPos = GetSenderPos(response.GiveUserId);
        // A new info object is built for every effect and overwrites any earlier entry for the
        // same gift id.
        var spineInfo = new EmojiSpineInfo();
        spineInfo.SetSpineConfInfoById(giftId);
        if (this.emojiSpineInfoDic.ContainsKey(giftId))
        {
            this.emojiSpineInfoDic[giftId] = spineInfo;
        }
        else
        {
            this.emojiSpineInfoDic.Add(giftId,spineInfo);
        }
        // For example, a combo of 0 plays once and a combo of 25 plays 10 times.
        int comboNum = Mathf.Clamp(response.Combo, 1, 10);
        for (int i = 0; i < recvUserIdArr.Length; i++)
        {
            int uid = Convert.ToInt32(recvUserIdArr[i]);
            var receiverPos = GetReceiverPos(uid, response.GiveUserId);
            if (!receiverPos.HasValue)
            {
                continue;
            }
            var targetpos = receiverPos.Value;
            for (int j = 1; j <= comboNum; j++)
            {
                // The count rises before the asynchronous load, so CheckClose cannot close the
                // dialog while loads are still pending.
                spineAnimNum++;
                // Combo copies are staggered: j = 1, 2, 3 give delays of 0.2, 0.4 and 0.6 s.
                ShowOneSpineAnimNew(0.2f * j, targetpos, giftId);
            }
        }
    }

    Vector3? GetReceiverPos(int uid, int senderUid)
    {
        int seat = RoomMod.Inst.GetSeatIdByUid(uid);
        // A seat of 0 is not treated as audience but also does not take the seat branch, so it
        // falls through to the audience-list search.
        receiverIsAudience = seat < 0;
        if (seat > 0)
        {
            // 在麦位上，直接获取麦位位置
            return wheatPosDic[seat - 1].position;
        }
        // 不在麦位上，看看UI的观众列表中是否存在
        if (RoomMod.Inst.audienceList != null)
        {
            foreach (var audience in RoomMod.Inst.audienceList)
            {
                if (audience.uid == uid)
                {
                    var pos = DlgWkRoomTopInfo._ins.GetObserverPosByUid(uid).Value;
                    // When the receiver is an audience member and the sender is also listed,
                    // senderPos moves to the sender's own avatar instead of the observer root.
                    CheckAndResetSenderPos(senderUid);
                    return pos;
                }
            }
        }
        // Receivers who are neither seated nor listed get null, and ShowSpine skips them.
        return null;
    }

    void CheckAndResetSenderPos(int senderUid)
    {
        if (RoomMod.Inst.audienceList == null)
        {
            return;
        }
        foreach (var audience in RoomMod.Inst.audienceList)
        {
            if (audience.uid == senderUid)
            {
                this.senderPos = DlgWkRoomTopInfo._ins.GetObserverPosByUid(senderUid).Value;
                return;
            }
        }
    }

    Vector3 GetSenderPos(int senderUserId)
    {
        int seat = RoomMod.Inst.GetSeatIdByUid(senderUserId);
        senderIsAudience = seat < 0;
        // A negative seat means the sender is in the audience, and the observer root position
        // stands in as the start point.
        if (seat < 0)
        {
            // 不在麦位上，直接获取观众头像列表中的位置
            return DlgWkRoomTopInfo._ins.observerRoot.transform.position;
        }
        // 在麦位上，直接获取麦位位置
        return wheatPosDic[seat - 1].position;
    }

    void ShowOneSpineAnimNew(float delaytime, Vector3 targetposition, int emojiId)
    {
        var info = emojiSpineInfoDic[emojiId];
        // Shared fields are copied now because the loader callback runs later, after ShowSpine may
        // have moved on to another receiver.
        var fromPos = senderPos;
        var fromAudience = senderIsAudience;
        var toAudience = receiverIsAudience;
        //显示spine
        ResourceManager.instance.CreateLoader(AssetType.Prefab, info.spineName, info.spineName, (obj =>
        {
            GameObject target = obj as GameObject;
            if (!m_Cmp.ContainsKey("rootSpine"))
            {
                GameObject.Destroy(target);
                Debugger.LogError("==========rootSpine is null,check it=============="+m_OnOpen);
                return;
            }
            // The Spine component may be null; GetSpineAnimTime and PlaySpineAnimByType both
            // handle that case.
            var sk = GetSpinieAnim(emojiId, target);
            var parentObject = m_Cmp["rootSpine"] as GameObject;
            target.transform.parent = parentObject.transform;
            // Restored before SetSpineScale, which reads these fields.
            senderPos = fromPos;
            senderIsAudience = fromAudience;
            receiverIsAudience = toAudience;
            target.transform.position = senderPos;
            this.SetSpineScale(emojiId,targetposition,target);

            PlaySpineMoveAnim(delaytime, emojiId, target, targetposition, sk);
        }), new object[] { false }, "");
    }

    /// <summary>
    /// 翻转道具方向
    /// 角度规则为：0度为右面，180度为左面
    /// </summary>
    void SetSpineScale(int emojiId,Vector3 targetposition, GameObject obj)
    {
        
        // Scale starts at one; an x of -1 mirrors the prop horizontally.
        var localScale = Vector3.one;
        // kEmojiId_Quantao flips only when sender and target share an x coordinate and the sender
        // is on the right.
        if (emojiId == kEmojiId_Quantao && this.senderPos.x == targetposition.x)
        {
            localScale.x = (this.senderPos.x > 0) ? -1 : 1;
        }
        // kEmojiId_Feiji rules: an audience sender flips when the target is right of centre, or
        // right of the sender when both are in the audience. A seated sender on the left flips
        // unless the target shares its x. A seated sender on the right flips only when it does.
        if (emojiId == kEmojiId_Feiji)
        {
            if (this.senderIsAudience)
            {
                if (this.receiverIsAudience && this.senderPos.x < targetposition.x)
                {
                    localScale.x = -1;
                }

                if (targetposition.x > 0)
                {
                    localScale.x = -1;
                }
            }
            else
            {
                if (( this.senderPos.x < 0) && (this.senderPos.x != targetposition.x))
                {
                    localScale.x = -1;
                }
                if (this.senderPos.x > 0 &&( this.senderPos.x == targetposition.x) )
                {
                    localScale.x = -1;
                }
            }
        }

        // Only the first matching branch applies, for example a seated sender at x = 2 always
        // flips.
        if (emojiId == kEmojiId_Shuiqiang)
        {
            if (this.senderIsAudience && this.receiverIsAudience && this.senderPos.x > targetposition.x)
            {
                localScale.x = -1;
            }
            else if (this.senderPos.x > 0)
            {
                localScale.x = -1;
            }
            else if (this.senderIsAudience && (!this.receiverIsAudience) && (targetposition.x < 0))
            {
                localScale.x = -1;
            }
        }
        obj.transform.localScale = localScale;
    }
    
    SkeletonGraphic GetSpinieAnim(int emojiId, GameObject obj)
    {
        var path = "SkeletonGraphic";
        Transform skElement = obj.transform.Find(path);
        if (skElement != null)
        {
            var sk = skElement.GetComponent<SkeletonGraphic>();
            return sk;
        }
        return null;
    }

    void PlaySpineMoveAnim(float delaytime, int emojiId, GameObject obj, Vector3 targetposition,SkeletonGraphic sk)
    {
        // Timeline, for example with a delay of 0.4 and start, move and end clips of 0.5, 0.8 and
        // 1.2 s: the start clip plays at 0.4, the move at 0.9, the end at 1.95, and cleanup runs
        // at 3.25.
        var animInfo = this.emojiSpineInfoDic[emojiId];
        var fromPos = senderPos;
        var fromAudience = senderIsAudience;
        var toAudience = receiverIsAudience;
        // Durations are read once up front; a missing clip name gives 0, and a named clip that
        // cannot be found gives 2.
        var startTime = this.GetSpineAnimTime(sk, animInfo.startName);
        var moveTime = this.GetSpineAnimTime(sk, animInfo.moveName);
        var endTime = this.GetSpineAnimTime(sk, animInfo.endName);
        // When there is no move clip, travel still takes 1 s so the position tween has a duration.
        var durationM = moveTime > 0 ? moveTime : 1;
        DG.Tweening.Sequence mySequence = DOTween.Sequence();
        mySequence.AppendInterval(delaytime)
            .AppendCallback(() =>
            {
                //播放起始动画，获取起始动画时间
                senderPos = fromPos;
                senderIsAudience = fromAudience;
                receiverIsAudience = toAudience;
                if (changeRotateList.Contains(emojiId))
                {
                    // The angle points from sender to target, with 0 meaning right, and
                    // kEmojiId_Shuiqiang then gets its own offset.
                    float ang = GetAngleBetweenPoints(senderPos, targetposition);
                    DealStartShuiqiangAngle(emojiId, targetposition, ref ang);
                    SetRectTransformAngle(obj.transform, ang);
                }

                // The start clip loops and keeps playing through the travel unless a move clip
                // replaces it.
                PlaySpineAnimByType(emojiId, sk, animInfo.startName, true, targetposition);
            })
            .AppendInterval(moveTime > 0 ? startTime : 0)
            .AppendCallback(() =>
            {
                //播放移动动画，获取移动动画时间
                senderPos = fromPos;
                senderIsAudience = fromAudience;
                receiverIsAudience = toAudience;
                if (moveTime > 0 && changeRotateList.Contains(emojiId))
                {
                    float ang = GetAngleBetweenPoints(senderPos, targetposition);
                    DealMoveShuiqiangAngle(emojiId, targetposition, ref ang);
                    SetRectTransformAngle(obj.transform, ang);
                    PlaySpineAnimByType(emojiId, sk, animInfo.moveName, false);
                }
                // && binds tighter than ||, so travel is straight when both ends are audience or
                // the id rotates, and a parabola otherwise.
                if (this.senderIsAudience && this.receiverIsAudience || changeRotateList.Contains(emojiId))
                {
                    PlayMoveLineAnim(obj.transform, senderPos, targetposition, durationM);
                }
                else
                {
                    PlayMoveParabolaLineAnim(obj.transform, senderPos, targetposition, durationM);
                }
            })
            .AppendInterval(durationM + 0.25f) //添加一些缓冲
            .AppendCallback(() =>
            {
                //播放结束动画，获取结束动画时间
                if (changeRotateList.Contains(emojiId))
                {
                    // 道具角度复位
                    this.SetRectTransformAngle(obj.transform,0);
                }
                
                // Multiplying keeps any mirrored sign on x while enlarging the prop for the end
                // clip.
                obj.transform.localScale *=  1.25f;
                PlaySpineAnimByType(emojiId, sk, animInfo.endName);
                
            })
            .AppendInterval((endTime > 0 ? endTime : 1) + 0.1f)
            .AppendCallback(async () =>
            {
                // kEmojiId_Aixin jumps to the world origin, hides briefly and reappears to play
                // "end"; the next interval waits for that clip before cleanup.
                if (emojiId == kEmojiId_Aixin)
                {
                    PlayMoveAixinPos(obj.transform);
                    obj.SetActive(false);
                    await Delay(50);
                    obj.SetActive(true);
                    PlaySpineAnimByType(emojiId, sk, "end");
                }
                else
                {
                    SpineEndFunc(obj);
                }
            })
            .AppendInterval(emojiId == kEmojiId_Aixin ? this.GetSpineAnimTime(sk, "end"):0)
            .AppendCallback(() =>
            {
                if (emojiId == kEmojiId_Aixin)
                {
                    SpineEndFunc(obj);
                }
            })
            
            .Play();
    }

    void DealStartShuiqiangAngle(int emojiId, Vector3 targetposition, ref float angle)
    {
        // Start-angle offsets for kEmojiId_Shuiqiang: an audience sender subtracts 15 or 12
        // depending on the target's side. A seated sender on the right adds 192, so an aim of 180
        // becomes 372, the same rotation as 12.
        if (emojiId != DlgWKShowEmojiNew.kEmojiId_Shuiqiang)
        {
            return;
        }
        if (this.senderIsAudience)
        {
            // 水枪起始时不能面对着观众
            if (targetposition.x < 0)
            {// 额外的调整
                angle -= 15;
            }
            else
            {// 额外的调整
                angle -= 12;
            }
        }
        else
        {
            // 水枪起始时不能面对着主播
            if (this.senderPos.x > 0)
            {
                // 在右侧时
                angle += 192;
            }
            else
            {// 额外的调整
                angle -= 12;
            }
        }
    }

    void DealMoveShuiqiangAngle(int emojiId, Vector3 targetposition, ref float angle)
    {
        if (emojiId != DlgWKShowEmojiNew.kEmojiId_Shuiqiang)
        {
            return;
        }
        // During the move, the angle turns 180 degrees for an audience sender aiming at a seated
        // target on the left, or for a seated sender on the right.
        if (this.senderIsAudience)
        {
            if (this.receiverIsAudience == false && targetposition.x < 0)
            {
                // 移动时不能面对着主播
                angle += 180;
            }
        }
        else
        {
            if (this.senderPos.x > 0)
            {
                // 移动时不能面对着主播
                angle += 180;
            }
        }
    }

    void PlayMoveAixinPos(Transform trans)
    {
        // A zero duration makes this an immediate jump to the world origin.
        trans.DOMove(Vector3.zero, 0).SetEase(Ease.InSine);
    }
    /// <summary>
    /// 表情表现结束销毁掉
    /// </summary>
    void SpineEndFunc(GameObject obj)
    {
        // Destroying, decrementing and checking together keep spineAnimNum matched with the live
        // animations.
        GameObject.Destroy(obj);
        spineAnimNum--;
        CheckClose();
    }
    void CheckClose()
    {
        // Closes only when the queue is empty and nothing is pending, and clamps a negative count
        // back to zero.
        if (m_GiftList.Count == 0 && spineAnimNum <= 0)
        {
            spineAnimNum = 0;
            Close();
        }
    }

    /// <summary>
    /// 获取动画时长
    /// </summary>
    float GetSpineAnimTime(SkeletonGraphic sk, string animName)
    {
        // This fallback is used when sk is null or the clip is not found.
        float res = string.IsNullOrEmpty(animName) ? 0 : 2;
        if (sk != null)
        {
            var animation = sk.skeletonDataAsset.GetSkeletonData(false).FindAnimation(animName);
            if (animation != null)
                return animation.Duration;
        }
        return res;
    }

    void PlaySpineAnimByType(int emojiId,SkeletonGraphic sk, string animName, bool isloop = false, Nullable<Vector3> endPos = null)
    {
        if (sk == null || string.IsNullOrEmpty(animName))
        {
            return;
        }
        // Id 7 is kEmojiId_Quantao; its skeleton faces right when the target lies right of the
        // sender.
        if (emojiId == 7 && endPos != null)
        {
            sk.Skeleton.ScaleX = (endPos.Value.x > this.senderPos.x) ? 1 : -1;
        }

        // Setting track 0 replaces whatever clip was playing there.
        sk.AnimationState.SetAnimation(0, animName, isloop);
    }

    public override void OnShow()
    {
        base.OnShow();
    }

    public override void OnHide(int Code)
    {
        // Removes every spawned prop under the root before the dialog hides.
        Utils.ClearChild(((GameObject)m_Cmp["rootSpine"]).transform);
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnMemClear");
        base.OnHide(Code);

    }

    void PlayMoveLineAnim(Transform trans, Vector3 startPos, Vector3 endPos, float time)
    {
        // The tween starts from the transform's current position.
        trans.DOMove(endPos, time).SetEase(Ease.InSine);
    }

    void SetRectTransformAngle(Transform trans, float angle)
    {
        // The object must carry a RectTransform; only the z rotation changes.
        var rt = trans.gameObject.GetComponent<RectTransform>();
        var eulerAngles = rt.eulerAngles;
        eulerAngles.z = angle;
        rt.eulerAngles = eulerAngles;
    }

    /// <summary>
    /// 计算两个向量方向对应的角度
    /// </summary>
    public static float GetAngleBetweenPoints(Vector2 point1, Vector2 point2)
    {
        // Returns degrees in (-180, 180], for example (0,0) to (0,1) gives 90.
        Vector2 direction = point2 - point1;
        return Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
    }
    
    void PlayMoveParabolaLineAnim(Transform trans, Vector3 startPos, Vector3 endPos, float time)
    {
        // Sender and target in one column arc sideways by 0.5 toward the centre: a sender on the
        // left bulges right and a sender on the right bulges left.
        if (startPos.x == endPos.x)
        {
            float width = startPos.x < 0 ? 0.5f : -0.5f;
            DOTween.To(value => { trans.position = VerticalParabola(startPos, endPos, width, value); }, 0, 1f, time).SetEase(Ease.InSine);
        }
        else
        {
            DOTween.To(value => { trans.position = HorizontalParabola(startPos, endPos, 1f, value); }, 0, 1f, time).SetEase(Ease.InSine);
        }
    }

    Vector3 HorizontalParabola(Vector3 start, Vector3 end, float height, float t)
    {
        float Func(float x)
        {
            // 4h·x(1−x) is zero at both ends and peaks at h when x is 0.5; with h = 1 and t = 0.25
            // it adds 0.75 above the straight line.
            return 4 * (-height * x * x + height * x);
        }

        var mid = Vector3.Lerp(start, end, t);
        return new Vector3(mid.x, Func(t) + Mathf.Lerp(start.y, end.y, t), mid.z);
    }

    Vector3 VerticalParabola(Vector3 start, Vector3 end, float width, float t)
    {
        float Func(float x)
        {
            return 4 * (-width * x * x + width * x);
        }

        var mid = Vector3.Lerp(start, end, t);
        // Same curve applied to x, so the offset at t = 0.5 equals width.
        return new Vector3(Func(t) + Mathf.Lerp(start.x, end.x, t), mid.y, mid.z);
    }

}
