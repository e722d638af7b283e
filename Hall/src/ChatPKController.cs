/*
 * Drives the red-versus-blue PK panel of a chat room. Init recycles every item into a pool and
 * lays each team's seat players out on a ring; OnShow subscribes the server score, countdown,
 * boss-rank and result events, and OnHide removes them. Score updates slide the two team bars
 * toward a share clamped to 0.35–0.65. That share also caps how many boss items a team may show,
 * so the side that lost share sheds its lowest scorers. Rank updates place new bosses at random
 * non-overlapping spots or reuse the lowest scorer's item.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using SimpleJSON;
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;

public class ChatPKController : MonoBehaviour
{
    [SerializeField] private GameObject playerItemPrefab;
    [SerializeField] private ClickDropDown cd;
    [SerializeField] private UIText cdText;
    [SerializeField] private PlayerItem hostPlayerItem;
    [SerializeField] private RectTransform red;
    [SerializeField] private RectTransform blue;
    [SerializeField] private RectTransform redPlayerRoot;
    [SerializeField] private RectTransform bluePlayerRoot;
    [SerializeField] private UIButton likeRedBtn;
    [SerializeField] private UIButton likeBlueBtn;
    [SerializeField] private UIButton helpBtn;
    [SerializeField] private UIText redScoreText;
    [SerializeField] private UIText blueScoreText;
    private int teamCount;
    /// <summary>
    /// maxPlayer and maxRatio feed GetMaxPlayerCount; maxRatio is also the ceiling for a team's
    /// share in UpdateScore, with 1 - maxRatio as the floor.
    /// </summary>
    private int maxPlayer = 16;
    protected float maxRatio = 0.65f;
    /// <summary>
    /// Recycled items shared by both teams: CreatePlayer takes from the front, DestroyPlayer
    /// appends, and DestroyAllPlayers checks Contains so no item is pooled twice.
    /// </summary>
    List<PKPlayerItem> playerPool = new List<PKPlayerItem>();
    /// <summary>
    /// Seat players keyed by seat position (3 upward, odd for red, even for blue), filled by
    /// InitPlayers.
    /// </summary>
    protected Dictionary<int, PKPlayerItem> players;
    /// <summary>
    /// Boss items per team, added by ReceiveServerPlayerRank; they are kept apart from the seat
    /// dictionary.
    /// </summary>
    protected List<PKPlayerItem> red_users;
    protected List<PKPlayerItem> blue_users;
    private GmTimer cdTimer;
    private float redRatio;
    private float blueRatio;
    private Tween redMoveTween;
    private Tween blueMoveTween;
    private int cdValue;
    private bool isRedFull;
    private bool isBlueFull;
    /// <summary>
    /// Countdown seconds picked by dropdown item index in OnCDClick, so the dropdown's items must
    /// follow this order.
    /// </summary>
    int[] cds = new[] { 10, 30, 60 , 0};
    public int redUserCount => red_users != null ? red_users.Count : 0;
    public int blueUserCount => blue_users != null ? blue_users.Count : 0;
    /**
     * 初始化
     * 创建房主，座位玩家
     */
    public void Init()
    {
        // This runs before the collections below are ensured; it only reaches them through
        // null-conditional calls, so the first Init with null collections still works.
        DestroyAllPlayers();
        if (players == null)
            players = new Dictionary<int, PKPlayerItem>();
        else
            players.Clear();
        if (red_users == null)
            red_users = new List<PKPlayerItem>();
        else
            red_users.Clear();
        if (blue_users == null)
            blue_users = new List<PKPlayerItem>();
        else
            blue_users.Clear();
        // Resets both bars to the even 0.5 split and both score labels to 0.
        UpdateScore(0, 0);
        InitPlayers();
        // Listeners are removed before adding, so repeated Init leaves one dropdown handler.
        cd.onClickItem.RemoveAllListeners();
        cd.onClickItem.AddListener(OnCDClick);
        likeRedBtn.onClick.AddListener(OnLikeRedBtnClick);
        likeBlueBtn.onClick.AddListener(OnLikeBlueBtnClick);
        helpBtn.onClick.AddListener(OnHelpBtnClick);
    }

    /// <summary>
    /// Bosses leave their team list and seat players leave the dictionary by reverse lookup. The
    /// item is then hidden, notified and appended to the pool, and it stays under its current root
    /// until CreatePlayer reuses it.
    /// </summary>
    public void DestroyPlayer(PKPlayerItem player)
    {
        player.SafeActive(false);
        if (player.isBoss)
        {
            if (player.isRedTeam)
                red_users?.Remove(player);
            else
                blue_users?.Remove(player);
        }
        else
        {
            int pos = FindPlayerPos(player);
            if (pos != -1)
                players?.Remove(pos);
        }

        player.OnEnterPool();
        playerPool.Add(player);
    }

    /// <summary>
    /// Linear search of the seat dictionary for the key holding this item; returns -1 for bosses,
    /// for an unset dictionary, or when the item is not found.
    /// </summary>
    private int FindPlayerPos(PKPlayerItem player)
    {
        if (player.isBoss || players == null)
            return -1;
        foreach (var p in players)
        {
            if (p.Value == player)
                return p.Key;
        }

        return -1;
    }

    /**
     * 销毁所有玩家，回收到对象池
     */
    public void DestroyAllPlayers()
    {
        // The collections are cleared first, so the DestroyPlayer calls below find nothing to
        // remove and only hide and pool the items.
        players?.Clear();
        red_users?.Clear();
        blue_users?.Clear();
        // DestroyPlayer does not reparent, so childCount stays fixed while walking each root;
        // items already in the pool are skipped.
        for (int i = 0; i < redPlayerRoot.childCount; i++)
        {
            PKPlayerItem player = redPlayerRoot.GetChild(i).GetComponent<PKPlayerItem>();
            if (!playerPool.Contains(player))
                DestroyPlayer(player);
        }

        for (int i = 0; i < bluePlayerRoot.childCount; i++)
        {
            PKPlayerItem player = bluePlayerRoot.GetChild(i).GetComponent<PKPlayerItem>();
            if (!playerPool.Contains(player))
                DestroyPlayer(player);
        }
    }
    
    public void OnShow()
    {
        // OnHide removes these same four handlers, so OnShow and OnHide calls need to be paired.
        LE_Single<LE_Event_Mgr>.Get().AddEvent(PKRoomChatType.PK_UpdateScore.ToString(), ReceiveServerScore);
        LE_Single<LE_Event_Mgr>.Get().AddEvent(PKRoomChatType.PK_CD.ToString(), ReceiveServerCD);
        LE_Single<LE_Event_Mgr>.Get().AddEvent(PKRoomChatType.PK_PlayerRank.ToString(), ReceiveServerPlayerRank);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("H5_RESULT", ReceiveServerResult);
        // The countdown label stays hidden until the first countdown event arrives.
        SetCDTextEnable(false);
    }

    /// <summary>
    /// Needs Init to have created the dictionary; returns null for a position with no seat player.
    /// </summary>
    public PKPlayerItem GetPlayerItem(int pos)
    {
        if (!players.ContainsKey(pos))
            return null;
        return players[pos];
    }

    /**
     * 初始化所有玩家
     */
    private void InitPlayers()
    {
        players.Clear();
        // Half of the seats minus one, rounded down: 9 seats give 4 per team.
        teamCount = (int)((TW_RoomMod.Inst.RoomInfo.Seats - 1) * 0.5f);
        Vector2 anp;
        PKPlayerItem player;
        const int startPos = 2;
        for (int i = 0; i <TW_RoomMod.Inst.RoomInfo.Seats - 1; i++)
        {
            // curPos runs 3, 4, 5 and on; odd positions join red (team 1) and even ones blue (team
            // 2). index turns each position into a per-team slot from 0: red 3→0, 5→1, 7→2; blue
            // 4→0, 6→1, 8→2.
            int curPos = startPos + i + 1;
            int index;
            if (curPos % 2 == 1)
            {
                index = curPos / 2 - 1;
                player = CreatePlayer(true);
                player.SetPKTeamPlayer(this, 1);
            }
            else
            {
                index = curPos / 2 - 2;
                player = CreatePlayer(false);
                player.SetPKTeamPlayer(this, 2);
            }

            players[curPos] = player;
            // The slot index picks the item's point on the team ring (see GetPlayerAnp).
            anp = GetPlayerAnp(index);
            player.SetAnp(anp);
            player.SetSize(PKPlayerItem.normalSize);
            player.InitRoom();
        }
    }

    /**
     * 获取房主在线玩家
     */
    public PlayerItem GetHostPlayer()
    {
        // hostPlayerItem is a serialized scene reference; it is never created or pooled here.
        return hostPlayerItem;
    }

    public void SetCDEnable(bool enable)
    {
        cd.SafeActive(enable);
    }

    public void SetCDTextEnable(bool enable)
    {
        cdText.SafeActive(enable);
    }

    public bool GetCDEnable()
    {
        // Reads activeSelf, so the result ignores whether any parent is active.
        return cd.gameObject.activeSelf;
    }

    public bool GetCDTextEnable()
    {
        return cdText.gameObject.activeSelf;
    }


    /**
     * 更新积分血条
     */
    public void UpdateScore(int redScore, int blueScore)
    {
        Debug.Log($"更新分数 red:{redScore} blue:{blueScore}");
        // The old share is kept so FixUserCount can trim the side whose share shrank.
        float oldRatio = this.redRatio;
        float redX, blueX, duration;
        if (redScore == blueScore)
        {
            // Equal scores, including the 0-0 reset, split evenly and never divide by a zero
            // total.
            redRatio = blueRatio = 0.5f;
        }
        else
        {
            // Example: red 300 and blue 100 give 0.75, which is clamped to 0.65, leaving blue
            // 0.35.
            float total = redScore + blueScore;
            redRatio = redScore / total;
            if (redRatio > maxRatio)
            {
                redRatio = maxRatio;
            }

            if (redRatio < 1 - maxRatio)
            {
                redRatio = 1 - maxRatio;
            }

            blueRatio = 1 - redRatio;
        }

        // Screen width in canvas units, so the offsets below are in the same units as the
        // RectTransforms.
        float screenWidth = (float)Screen.width / GetComponentInParent<Canvas>().scaleFactor;
        // Each bar gives up the other team's share. With width 1000 and red at 0.65, red's right
        // edge moves to -350 and blue's left edge to 650, so the bars meet 650 units from the
        // left.
        redX = screenWidth - screenWidth * redRatio;
        blueX = screenWidth - screenWidth * blueRatio;
        // Running tweens are killed so a new score does not race an older animation on the same
        // offsets.
        if (redMoveTween != null)
        {
            redMoveTween.Kill();
            redMoveTween = null;
        }

        if (blueMoveTween != null)
        {
            blueMoveTween.Kill();
            blueMoveTween = null;
        }

        // The duration comes from red's travel at 500 units per second and is used by both tweens;
        // moving 250 units takes 0.5 s.
        duration = Math.Abs(-redX - red.offsetMax.x) / 500;
        redMoveTween = DOTween.To(() =>
        {
            return red.offsetMax;
        }, (x) =>
        {
            red.offsetMax = x;
        }, new Vector2(-redX, red.offsetMax.y), duration);
        blueMoveTween = DOTween.To(() =>
        {
            return blue.offsetMin;
        }, (x) =>
        {
            blue.offsetMin = x;
        }, new Vector2(blueX, red.offsetMin.y), duration);
        redScoreText.text = redScore.ToString();
        blueScoreText.text = blueScore.ToString();
        // When red's share fell, red bosses are trimmed; otherwise blue's are, including when the
        // share is unchanged.
        FixUserCount(redRatio < oldRatio);
    }

    private void FixUserCount(bool isRed)
    {
        // Removes the lowest-scoring boss once per excess item. A positive removeCount means the
        // list holds more than max items, so GetMinScorePlayer has items to choose from.
        int max = GetMaxPlayerCount(isRed);
        int curTotal = isRed ? redUserCount : blueUserCount;
        int removeCount = curTotal - max;
        if (removeCount <= 0)
            return;
        for (int i = 0; i < removeCount; i++)
        {
            DestroyPlayer(GetMinScorePlayer(isRed));
        }
    }

    /**
     * 根据阵营获取红蓝阵营最大玩家数量
     */
    public int GetMaxPlayerCount(bool isRed)
    {
        float ratio = isRed ? redRatio : blueRatio;
        // 16 / 0.65 × share × 1.2, truncated: a share of 0.5 gives 14, 0.65 gives 19, and 0.35
        // gives 10. FixUserCount compares this against bosses only, while GetUserRandomAnp
        // compares it against seats plus bosses.
        return (int)(maxPlayer / this.maxRatio * (ratio * 1.2f));
    }

    /**
     * 点赞红阵营，点赞礼物弹窗
     */
    protected void OnLikeRedBtnClick()
    {
        // The two like handlers open the gift dialog on the same tab and differ only in the number
        // passed after it.
        DlgGift._ins.Open(null, null, new object[] { DlgGift_0327.ETabType.Wealth, -100 });
    }

    /**
     * 点赞蓝阵营，点赞礼物弹窗
     */
    protected virtual void OnLikeBlueBtnClick()
    {
        DlgGift._ins.Open(null, null, new object[] { DlgGift_0327.ETabType.Wealth, -101 });
    }
    
    
    protected virtual void OnHelpBtnClick()
    {
        // Opens the rules page in the full-screen web dialog.
        DlgFullH5.Ins.Open(null, null, new object[] { "https://rules.example/pkRulesNew", true });
    }

    /**
     * 创建玩家实例
     * @param isRed 是否红方
     */
    protected PKPlayerItem CreatePlayer(bool isRed)
    {
        PKPlayerItem item = null;
        // Takes pooled items from the front. Entries that compare equal to null, which includes
        // destroyed Unity objects, are dropped and the next one is tried. A reused item is moved
        // under the requested team's root.
        while (playerPool.Count > 0 && item == null)
        {
            item = playerPool[0];
            playerPool.RemoveAt(0);
            if (item != null)
                item.transform.SetParent(isRed ? redPlayerRoot : bluePlayerRoot);
        }

        // If the pool gave nothing, the prefab is instantiated under the team root and given a
        // PKPlayerItem if it lacks one.
        if (item == null)
            item = Instantiate(playerItemPrefab, isRed ? redPlayerRoot : bluePlayerRoot).GetOrAddComponent<PKPlayerItem>();
        item.SafeActive(true);
        return item;
    }

    protected virtual void OnCDClick(int index)
    {
        //倒计时方法
        int cd = cds[index];
        TW_RoomMod.Inst.SendChatRoomPKEnd(cd, (node) =>
        {
            // The response can arrive after this object is destroyed; Unity's null comparison
            // catches that before any UI is touched.
            if (this.gameObject == null)
                return;

            // A non-zero error code shows the server's message as a toast.
            if (node["error"] != 0)
            {
                UIHallUtils.ShowToast(node["error_msg"]);
            }
        });
    }

    protected virtual Vector2 GetPlayerAnp(int index, int radius = 120, Vector2 center = new Vector2())
    {
        // Spreads the slots at equal angles on a circle of radius 120 around center. With
        // teamCount 4, index 0 sits at (120, 0) and index 1 at (0, 120).
        double angle = 2 * Math.PI / teamCount * index;
        float x = center.x + radius * (float)Math.Cos(angle);
        float y = center.y + radius * (float)Math.Sin(angle);
        return new Vector2(x, y);
    }
    

    public void OnHide()
    {
        // Only bosses are recycled here; seat players stay until the next Init.
        DestroyAllUsers();
        LE_Single<LE_Event_Mgr>.Get().DelEvent(PKRoomChatType.PK_UpdateScore.ToString(), ReceiveServerScore);
        LE_Single<LE_Event_Mgr>.Get().DelEvent(PKRoomChatType.PK_CD.ToString(), ReceiveServerCD);
        LE_Single<LE_Event_Mgr>.Get().DelEvent(PKRoomChatType.PK_PlayerRank.ToString(), ReceiveServerPlayerRank);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("H5_RESULT", ReceiveServerResult);
    }

    private void ReceiveServerScore(object data)
    {
        JSONNode dataNode = (data as JSONNode);
        // score1 goes to red and score2 to blue.
        int scoreA = dataNode["score1"];
        int scoreB = dataNode["score2"];
        Debug.Log("PK__分数更新：" + scoreA + "|" + scoreB);
        UpdateScore(scoreA, scoreB);
    }

    private void ReceiveServerCD(object data)
    {
        JSONNode dataNode = (data as JSONNode);
        // The server value restarts the local count, and the host dropdown is hidden while the
        // count runs.
        cdValue = dataNode["countdown"];
        cdText.text = cdValue + "s";
        if (GetCDEnable())
            SetCDEnable(false);
        if (!GetCDTextEnable())
            SetCDTextEnable(true);

        // Any earlier timer is removed first, so only one timer decrements cdValue.
        if (cdTimer != null)
        {
            TimerManager.Instance.RemoveTimer(cdTimer);
        }

        // A repeating one-second timer drives UpdateCD.
        cdTimer = TimerManager.Instance.CreateTimer(TimerType.Second, true, 1f, UpdateCD);
    }

    private void UpdateCD()
    {
        // Example: a countdown of 3 shows 3s, then 2s, 1s and 0s on the next ticks. The tick that
        // reaches -1 ends the countdown, so the label is up about four seconds.
        cdValue--;
        if (cdValue < 0)
        {
            if (cdTimer != null)
            {
                TimerManager.Instance.RemoveTimer(cdTimer);
                cdTimer = null;
            }

            // Only the host gets the dropdown back; every client hides the label.
            if (TW_RoomMod.Inst.IsHost())
                SetCDEnable(true);
            SetCDTextEnable(false);
            return;
        }

        // Visibility is re-applied on every tick, not only when the countdown starts.
        if (!GetCDTextEnable())
            SetCDTextEnable(true);
        if (TW_RoomMod.Inst.IsHost() && GetCDEnable())
            SetCDEnable(false);
        cdText.text = cdValue + "s";
    }

    protected int GetTotalPlayerCount(bool isRed)
    {
        // Seats count as teamCount per side, plus that side's bosses.
        if (isRed)
            return teamCount + redUserCount;
        return teamCount + blueUserCount;
    }

    public PKPlayerItem GetMinScorePlayer(bool isRed)
    {
        // The first item with the lowest score wins ties; returns null for an empty list.
        List<PKPlayerItem> list = isRed ? red_users : blue_users;
        PKPlayerItem player = null;
        foreach (var p in list)
        {
            if (player == null)
                player = p;
            else
            {
                if (p.score < player.score)
                    player = p;
            }
        }

        return player;
    }

    private void ReceiveServerPlayerRank(object data)
    {
        JSONNode dataNode = (data as JSONNode);
        Debug.Log($"更新老板排行榜 ：{dataNode.ToString()}");
        // team_id 1 means red; any other value is handled as blue.
        int team = dataNode["team_id"];
        // A missing or non-array rank_list ends handling with no change.
        JSONArray rank_list = dataNode["rank_list"]?.AsArray;
        if (rank_list == null)
            return;
        foreach (JSONNode playerNode in rank_list)
        {
            int uid = playerNode["user_info"]["uid"];
            bool is_big = playerNode["is_big"] == 1; //是不是大哥
            int score = playerNode["score"];
            PKPlayerItem player = GetUser(team == 1, uid);
            // A uid already shown in this team skips placement and only gets the new node at the
            // end.
            if (player == null)
            {
                //新用户进入
                if (team == 1 && !isRedFull || team != 1 && !isBlueFull)
                {
                    // Big bosses request bigSize space. A null result means the team is at
                    // capacity or 80 random tries found no free spot.
                    Vector2? random = GetUserRandomAnp(team == 1, is_big ? PKPlayerItem.bigSize : PKPlayerItem.normalSize);

                    if (random == null)
                    {
                        //最后替换内容
                        PKPlayerItem min = GetMinScorePlayer(team == 1);
                        // With no free spot, the incoming entry takes over the lowest scorer's
                        // item and keeps its position, but only if it scored more. Otherwise break
                        // ends the whole loop, so later entries in rank_list are not applied
                        // either.
                        if (min == null || min.score >= score)
                            break;
                        player = min;
                    }
                    else
                    {
                        // The new item is placed and added to its team list at once, so later
                        // overlap checks in this loop see it.
                        player = CreatePlayer(team == 1);
                        player.InitRoom();
                        player.SetAnp((Vector2)random);
                        if (team == 1)
                            red_users.Add(player);
                        else
                            blue_users.Add(player);
                    }
                }
            }

            // player is still null for a new uid that was not admitted, and then nothing is
            // applied.
            player?.SetPKUserInfo(this, team, playerNode);
        }
    }


    private void ReceiveServerResult(object data)
    {
        // Stops the countdown, opens the result page from the payload's url, hands the dropdown
        // back to the host, hides the label and recycles all bosses.
        if (cdTimer != null)
        {
            TimerManager.Instance.RemoveTimer(cdTimer);
            cdTimer = null;
        }
        JSONNode dataNode = (data as JSONNode);
        Debug.Log("接收到结算信息：" + dataNode.ToString());
        string url = dataNode["url"];
        DlgFullH5.Ins.Open(null, null, new object[] { url, true });
        if (TW_RoomMod.Inst.IsHost() && !GetCDEnable())
            SetCDEnable(true);
        if (GetCDTextEnable())
            SetCDTextEnable(false);
        DestroyAllUsers();
    }

    private void DestroyAllUsers()
    {
        if (red_users != null)
        {
            // Walks from the end because DestroyPlayer removes bosses from this same list.
            for (int i = red_users.Count - 1; i >= 0; i--)
            {
                DestroyPlayer(red_users[i]);
            }
        }

        if (blue_users != null)
        {
            for (int i = blue_users.Count - 1; i >= 0; i--)
            {
                DestroyPlayer(blue_users[i]);
            }
        }
    }

    private PKPlayerItem GetUser(bool isRed, int uid)
    {
        // Linear search by uid within the chosen team; returns the first match.
        if (isRed)
        {
            foreach (var p in red_users)
            {
                if (p.uid == uid)
                    return p;
            }

            return null;
        }

        foreach (var p in blue_users)
        {
            if (p.uid == uid)
                return p;
        }

        return null;
    }

    /**
     * 获取用户随机不重叠锚点位置
     */
    public Vector2? GetUserRandomAnp(bool isRed, Vector2 playerSize)
    {
        // Capacity is checked first: if seats plus bosses have reached GetMaxPlayerCount, the
        // method returns null without trying any position.
        int total = GetTotalPlayerCount(isRed);
        int max = GetMaxPlayerCount(isRed);
        if (total >= max)
            return null;
        // Positions are anchored coordinates around the area's center, inset by half the item size
        // so the item stays inside.
        Vector2 parentSize = (isRed ? red : blue).rect.size;
        Vector2 halfParent = parentSize * 0.5f;
        Vector2 halfPlayer = playerSize * 0.5f;
        Vector2? anp = null;
        int checkCount = 0;

        do
        {
            checkCount++;
            // At most 80 candidates are tried; the 81st pass gives up with null.
            if (checkCount > 80)
            {
                anp = null;
                break;
            }

            float anchoredX, anchoredY;
            // Range(0, 2) yields 0 or 1. Red picks its left edge with a random height or its top
            // edge with a random x; blue picks its right edge or its top edge. Example: a 400×600
            // area and a 100×100 item give red left-edge spots at x = -150 with y from -250 to
            // 250.
            int random = UnityEngine.Random.Range(0, 2);
            if (isRed)
            {
                if (random == 0)
                {
                    anchoredX = -halfParent.x + halfPlayer.x;
                    anchoredY = UnityEngine.Random.Range(-halfParent.y + halfPlayer.y, halfParent.y - halfPlayer.y);
                }
                else
                {
                    anchoredX = UnityEngine.Random.Range(-halfParent.x + halfPlayer.x, halfParent.x - halfPlayer.x);
                    anchoredY = halfParent.y - halfPlayer.y;
                }
            }
            else
            {
                if (random == 0)
                {
                    anchoredX = halfParent.x - halfPlayer.x;
                    anchoredY = UnityEngine.Random.Range(-halfParent.y + halfPlayer.y, halfParent.y - halfPlayer.y);
                }
                else
                {
                    anchoredX = UnityEngine.Random.Range(-halfParent.x + halfPlayer.x, halfParent.x - halfPlayer.x);
                    anchoredY = halfParent.y - halfPlayer.y;
                }
            }

            anp = new Vector2(anchoredX, anchoredY);
        } while (anp != null && CheckOverlap(isRed, (Vector2)anp, playerSize));

        return anp;
    }

    /**
     * 检测target是否和重叠
     */
    public PKPlayerItem CheckOverlap(Vector2 position, PKPlayerItem target)
    {
        if (target.isRedTeam)
        {
            foreach (PKPlayerItem player in players.Values)
            {
                if (!player.isRedTeam || player == target)
                    continue;
                if (player.IsOverlap(target, position))
                    return player;
            }

            foreach (PKPlayerItem player in red_users)
            {
                if (player == target)
                    continue;
                if (player.IsOverlap(target, position))
                    return player;
            }

            return null;
        }

        foreach (PKPlayerItem player in players.Values)
        {
            if (player.isRedTeam || player == target)
                continue;
            if (player.IsOverlap(target, position))
                return player;
        }

        foreach (PKPlayerItem player in blue_users)
        {
            if (player == target)
                continue;
            if (player.IsOverlap(target, position))
                return player;
        }

        return null;
    }
    
    /**
     * 检测target是否和重叠
     */
    public List<PKPlayerItem> CheckOverlaps(Vector2 position, PKPlayerItem target, List<PKPlayerItem> ignore = null)
    {
        List<PKPlayerItem> result = new List<PKPlayerItem>();
        if (target.isRedTeam)
        {
            foreach (PKPlayerItem player in players.Values)
            {
                if (!player.isRedTeam || player == target)
                    continue;
                if (player.IsOverlap(target, position))
                {
                    if (ignore == null || !ignore.Contains(player))
                        result.Add(player);
                } 
            }

            foreach (PKPlayerItem player in red_users)
            {
                if (player == target)
                    continue;
                if (player.IsOverlap(target, position))
                {
                    if (ignore == null || !ignore.Contains(player))
                        result.Add(player);
                }
            }

            return result;
        }

        foreach (PKPlayerItem player in players.Values)
        {
            if (player.isRedTeam || player == target)
                continue;
            if (player.IsOverlap(target, position))
            {
                if (ignore == null || !ignore.Contains(player))
                    result.Add(player);
            }
        }

        foreach (PKPlayerItem player in blue_users)
        {
            if (player == target)
                continue;
            if (player.IsOverlap(target, position))
            {
                if (ignore == null || !ignore.Contains(player))
                    result.Add(player);
            }
        }

        return result;
    }

    /**
     * 检测指定位置和尺寸是否与已有玩家重叠
     */
    private PKPlayerItem CheckOverlap(bool isRed, Vector2 position, Vector2 playerSize)
    {
        if (isRed)
        {
            foreach (PKPlayerItem player in players.Values)
            {
                if (!player.isRedTeam)
                    continue;
                if (player.IsOverlap(playerSize, position))
                    return player;
            }

            foreach (PKPlayerItem player in red_users)
            {
                if (player.IsOverlap(playerSize, position))
                    return player;
            }

            return null;
        }

        foreach (PKPlayerItem player in players.Values)
        {
            if (player.isRedTeam)
                continue;
            if (player.IsOverlap(playerSize, position))
                return player;
        }

        foreach (PKPlayerItem player in blue_users)
        {
            if (player.IsOverlap(playerSize, position))
                return player;
        }

        return null;
    }

/**
* 是否靠近或者超出边界
*/
    public bool IsNearOrOutBorder(PKPlayerItem target)
    {
        Vector2 targetSize = target.GetSize() * 0.5f;
        Vector2 targetAnp = target.GetAnp();
        float targetMinY = targetAnp.y - targetSize.y;
        float targetMaxY = targetAnp.y + targetSize.y;
        float targetMinX = targetAnp.x - targetSize.x;
        float targetMaxX = targetAnp.x + targetSize.x;
        Vector2 padding = new Vector2(85, 100f);
        GetBorder(target.isRedTeam, out var leftX, out var rightX, out var topY, out var bottomY);
        leftX += padding.x;
        rightX -= padding.x;
        bottomY += padding.y;
        topY -= padding.y;
        return targetMinX <= leftX || targetMaxX >= rightX || targetMinY <= bottomY || targetMaxY >= topY;
    }

    /**
* 获取边界
*/
    public void GetBorder(bool isRed, out float leftX, out float rightX, out float topY, out float bottomY)
    {
        RectTransform parent = isRed ? red : blue;
        leftX = -parent.rect.width * 0.5f;
        rightX = parent.rect.width * 0.5f;
        bottomY = -parent.rect.height * 0.5f;
        topY = parent.rect.height * 0.5f;
    }
}
