/*
 * Drives one player bubble in a PK view, whose controller owns the other bubbles and the team
 * borders. SetPKUserInfo fills the bubble from JSON, chooses the big or normal size and reloads
 * the avatar only when the uid changes. A bubble that becomes big moves to the center and pushes
 * overlapping bubbles outward in a recursive cascade. Each FixedUpdate moves the bubble along a
 * direction that changes every few seconds, steers away from overlaps and is clamped inside the
 * team border. OnEnterPool resets the state so that a pooled bubble can be reused.
 */
using System.Collections.Generic;
using DG.Tweening;
using Hall;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using Color = UnityEngine.Color;
using HttpLoad = GameCode.Scripts.Manager.HttpLoad;
using Object = System.Object;
using Random = UnityEngine.Random;
using Vector2 = UnityEngine.Vector2;

public class PKPlayerItem : PlayerItem
{
    public static readonly Vector2 bigSize = new Vector2(102, 102);
    public static readonly Vector2 normalSize = new Vector2(60, 60);

    public ChatPKController controller;

    public bool isBoss { get; private set; }
    public int uid { get; private set; }
    public int teamId { get; private set; }
    public bool isRedTeam => teamId == 1;
    public int rank { get; private set; }
    public int score { get; private set; }
    public bool isBig { get; private set; }
    public string nickName { get; private set; }
    public string avatar { get; private set; }
    protected string wheat { get; private set; }
    /// <summary>
    /// IsOverlap adds this padding to the other bubble's size, giving 5 extra units on each side.
    /// </summary>
    protected Vector2 safeDis = new Vector2(10, 10);
    /// <summary>
    /// Speed is drawn anew each step. Lerping by deltaTime moves speed×deltaTime units, so at 25
    /// and 0.02 s a step is 0.5 units.
    /// </summary>
    private float minMoveSpeed = 5;
    private float maxMoveSpeed = 25;

    public RectTransform rectTransform => transform == null ? null : transform as RectTransform;

    private Vector2 moveDir;
    private float curUpdateDirTime = 0;
    /// <summary>
    /// Seconds between routine direction changes.
    /// </summary>
    private float updateDirSpaceTime = 3;

    public void SetEnable(bool enable)
    {
        Utils.SafeActive(gameObject, enable);
    }

    public void SetPKUserInfo(ChatPKController controller, int teamId, JSONNode jsonNode)
    {
        this.controller = controller;
        // The old uid and size are kept so that the avatar reload and the resize logic below run
        // only on a change.
        int oldUid = uid;
        bool oldIsBig = isBig;

        this.teamId = teamId;
        isBig = jsonNode["is_big"] == 1;
        SetSize(isBig ? bigSize : normalSize);

        uid = jsonNode["user_info"]["uid"];
        nickName = jsonNode["user_info"]["nickname"];
        avatar = jsonNode["user_info"]["avatar"];
        rank = jsonNode["rank"];
        score = jsonNode["score"];
        wheat = jsonNode["wheat"];


        // Bubbles set up from user info are marked as boss, while SetPKTeamPlayer clears the flag.
        isBoss = true;
        if (oldUid != uid)
        {
            SetUserHead();
        }

        // Only a change of size class or of user acts here. Becoming big moves the bubble to the
        // center and pushes overlapped bubbles away.
        if (isBig != oldIsBig || oldUid != uid)
        {
            if (isBig)
            {
                u_Name.SetText(nickName);
                Utils.SafeActive(u_HeadIcon, !string.IsNullOrEmpty(wheat));
                u_HeadIcon.Width = bigSize.x * HeadRatio;
                u_HeadIcon.PlaySvga(wheat);
                if (!oldIsBig)
                {
                    ForceSetAnp(Vector2.zero);
                }
            }
            else
            {
                u_Name.SetText("");
                Utils.SafeActive(u_HeadIcon, false);
            }
        }
    }

    public void SetPKTeamPlayer(ChatPKController controller, int teamId)
    {
        this.teamId = teamId;
        isBoss = false;
        this.controller = controller;
    }

    public void OnEnterPool()
    {
        isBig = false;
        uid = 0;
        rank = 0;
        score = 0;
        curUpdateDirTime = 0;
        wheat = null;

        nickName = null;
        avatar = null;

        isBoss = false;
    }

    public void ForceSetAnp(Vector2 anp)
    {
        SetAnp(anp);
        // Overlaps are checked around the center, Vector2.zero, and every bubble found is pushed
        // out.
        var users = controller.CheckOverlaps(Vector2.zero, this);
        FixAnpOfMainPlayer(this, users);
    }


    /// <summary>
    /// Pushes each overlapping bubble to the edge of the main bubble, then repeats the step with
    /// each pushed bubble as the new main one. Every pushed bubble is added to the ignore list that
    /// goes to the later CheckOverlaps calls.
    /// </summary>
    public void FixAnpOfMainPlayer(PKPlayerItem mainPlayer, List<PKPlayerItem> users, List<PKPlayerItem> ignore = null)
    {
        if (users == null || users.Count == 0)
        {
            return;
        }

        if (ignore == null)
        {
            ignore = new List<PKPlayerItem>();
        }

        mainPlayer.ToBorderAnp(users);

        ignore.AddRange(users);
        foreach (var player in users)
        {
            var overlaps = controller.CheckOverlaps(player.GetAnp(), player, ignore);
            FixAnpOfMainPlayer(player, overlaps, ignore);
        }
    }

    protected void ToBorderAnp(List<PKPlayerItem> users)
    {
        if (users == null || users.Count == 0)
        {
            return;
        }

        foreach (var player in users)
        {
            var borderAnp = GetSelfBorderAnp(player);
            borderAnp = FixAnp(borderAnp);
            player.SetAnp(borderAnp);
        }
    }

    protected Vector2 GetSelfBorderAnp(PKPlayerItem targetPlayer)
    {
        // The distance from this center to the placed center is half of each side plus a gap of 5.
        // A 102 bubble pushing a 60 bubble places it 51+5+30=86 units away, along the line between
        // their centers.
        Vector2 dir = (targetPlayer.GetAnp() - GetAnp()).normalized;

        float selfSideLen = GetSize().x * 0.5f;
        float targetSideLen = targetPlayer.GetSize().x * 0.5f;

        float dis = 5;

        //                  |------dis-------| 初始位置
        //  selfSideLen | target |
        return GetAnp() + dir * (selfSideLen + dis + targetSideLen);
    }
    
    private void SetUserHead()
    {
        // The button value is set to the negated uid.
        u_Btn.value = -uid;
        Utils.SafeActive(u_HeadIcon, false);
        Utils.SafeActive(u_Mask, true);
        Utils.SafeActive(u_HeadVolume, false);
        Utils.SafeActive(u_CharmContainer, false);
        u_Name.text = "";

        // The icon is shown and the loading marker hidden only once the avatar has loaded.
        HttpLoad.inst.LoadGifForAvatar(avatar, u_Icon, () =>
        {
            if (u_loading != null)
            {
                u_loading.SetActive(false);
            }

            u_Icon.color = Color.white;
        });
    }

    public void SetSize(Vector2 size)
    {
        rectTransform.sizeDelta = size;
    }

    public Vector2 GetSize()
    {
        return rectTransform.sizeDelta;
    }

    public void SetAnp(Vector2 anp)
    {
        rectTransform.anchoredPosition = anp;
    }

    public Vector2 GetAnp()
    {
        return rectTransform.anchoredPosition;
    }

    /// <summary>
    /// Both rectangles are centered on their positions, and the other one is padded by safeDis. For
    /// two 60 bubbles, one at x=0 spans -30..30; the other at x=65 pads to 70 and spans 30..100.
    /// Rect.Overlaps needs strict overlap, so this is false, while x=64 gives true.
    /// </summary>
    public bool IsOverlap(PKPlayerItem target, Vector2 targetPos)
    {
        Vector2 targetSize = target.GetSize();
        targetSize += safeDis;

        Rect rect1 = new Rect(targetPos - targetSize * 0.5f, targetSize);

        Vector2 selfSize = GetSize();
        Rect rect2 = new Rect(rectTransform.anchoredPosition - selfSize * 0.5f, selfSize);

        return rect2.Overlaps(rect1);
    }

    /// <summary>
    /// Works the same as the overload above but takes the size directly, so a box can be tested
    /// before a bubble exists there.
    /// </summary>
    public bool IsOverlap(Vector2 targetSize, Vector2 targetPos)
    {
        targetSize += safeDis;

        Rect rect1 = new Rect(targetPos - targetSize * 0.5f, targetSize);

        Vector2 selfSize = GetSize();
        Rect rect2 = new Rect(rectTransform.anchoredPosition - selfSize * 0.5f, selfSize);

        return rect2.Overlaps(rect1);
    }

    #region 动画

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        curUpdateDirTime += Time.deltaTime;
        // A zero direction, as after pooling or a zero random pick, forces a new direction on the
        // next step.
        if (curUpdateDirTime > updateDirSpaceTime || moveDir == default)
        {
            //有可能同时碰上两个小球,第二方向可能变的不再安全,所以多判断几次
            curUpdateDirTime = 0;
            UpdateDir();
        }

        Move();
    }

    #region 移动优化

    protected virtual void Move()
    {
        var targetAnp = Vector2.Lerp(GetAnp(), GetAnp() + moveDir * Random.Range(minMoveSpeed, maxMoveSpeed),
            Time.deltaTime);

        PKPlayerItem overlapPlayer = controller.CheckOverlap(targetAnp, this);

        if (overlapPlayer == null)
        {
            SetAnp(FixAnp(targetAnp));
            return;
        }

        // A big bubble keeps moving through overlaps and turns back only near its own central box.
        if (isBig)
        {
            if (IsNearBigBorder())
            {
                curUpdateDirTime = 0;
                UpdateDir();
                return;
            }

            SetAnp(FixAnp(targetAnp));
            return;
        }

        // A small bubble turns straight away from the bubble it hit and retries. If the new step
        // hits a different bubble, it picks a fresh direction and stays put this step.
        moveDir = (GetAnp() - overlapPlayer.GetAnp()).normalized;
        curUpdateDirTime = 0;
        targetAnp = Vector2.Lerp(GetAnp(), GetAnp() + moveDir * Random.Range(minMoveSpeed, maxMoveSpeed),
            Time.deltaTime);

        var newOverlapPlayer = controller.CheckOverlap(targetAnp, this);
        if (newOverlapPlayer == null || newOverlapPlayer == overlapPlayer)
        {
            SetAnp(FixAnp(targetAnp));
            return;
        }

        curUpdateDirTime = 0;
        UpdateDir();
    }

    private Vector2 FixAnp(Vector2 anp)
    {
        // The out parameters come back in the order minX, maxX, maxY, minY.
        controller.GetBorder(isRedTeam, out var minX, out var maxX, out var maxY, out var minY);

        var size = GetSize();
        Vector2 halfSize = size * 0.5f;
        var selfMinX = anp.x - halfSize.x;
        var selfMaxX = anp.x + halfSize.x;
        var selfMinY = anp.y - halfSize.y;
        var selfMaxY = anp.y + halfSize.y;

        // This clamps the bubble's box, not just its center, inside the border. With minX -200 and
        // width 60, a center at x=-190 has its left edge at -220, so it is moved to x=-170.
        if (selfMinX < minX)
        {
            anp.x = minX + halfSize.x;
        }
        else if (selfMaxX > maxX)
        {
            anp.x = maxX - halfSize.x;
        }

        if (selfMinY < minY)
        {
            anp.y = minY + halfSize.y;
        }
        else if (selfMaxY > maxY)
        {
            anp.y = maxY - halfSize.y;
        }

        return anp;
    }

    private bool IsNearBigBorder()
    {
        if (!isBig)
        {
            return false;
        }

        // Big bubbles use a fixed ±60 box. With a size of 102, half is 51, so this is true once
        // the center is more than 9 units from the origin on either axis.
        float minX = -60;
        float maxX = 60;
        float minY = -60;
        float maxY = 60;
        var anp = GetAnp();
        var size = GetSize();
        Vector2 halfSize = size * 0.5f;

        var selfMinX = anp.x - halfSize.x;
        var selfMaxX = anp.x + halfSize.x;
        var selfMinY = anp.y - halfSize.y;
        var selfMaxY = anp.y + halfSize.y;

        return selfMinX <= minX || selfMaxX >= maxX || selfMinY <= minY || selfMaxY >= maxY;
    }


    private void UpdateDir()
    {
        if (isBig)
        {
            if (IsNearBigBorder())
            {
                // Near the border the bubble heads back toward the center.
                moveDir = Vector2.zero - GetAnp();
                moveDir = moveDir.normalized;
                return;
            }

            // Random.Range with ints excludes its maximum, so each component is in -1.0..0.9. The
            // vector is not normalized, so its length, and with it the speed, varies, and it can
            // be zero.
            float randomX = Random.Range(-10, 10) * 0.1f;
            float randomY = Random.Range(-10, 10) * 0.1f;

            moveDir = new Vector2(randomX, randomY);
            return;
        }

        if (controller.IsNearOrOutBorder(this))
        {
            moveDir = Vector2.zero - GetAnp();
            moveDir = moveDir.normalized;
            return;
        }

        float randomX1 = Random.Range(-10, 10) * 0.1f;
        float randomY1 = Random.Range(-10, 10) * 0.1f;
        moveDir = new Vector2(randomX1, randomY1);
    }

    #endregion

    #endregion
}
