/*
 * Switches the chat room dialog between its Normal, MiniGame, H5Game and PK layouts and drives the
 * mini-game overlays on each seat. The handlers for mini-game create, quit, over and status-change
 * messages call ChangeLayout, which hands off to a To*Layout method. Each of those methods first
 * sets layoutType, then moves the seats with GetPlayerAnp (which reads layoutType), and finally
 * calls RefreshMidPos to resize the chat area. Status messages go through RefreshMiniGameEffect,
 * which uses the stored miniGameId to choose either a bomb SVGA effect on one seat or score
 * toggles on several seats. Both find their seats through m_WheatMap and the room's seat list.
 */
using System;
using System.Reflection;
using DG.Tweening;
using SimpleJSON;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

partial class DlgChatRoom
{
    /// <summary>
    /// Only logs the payload. The page that ToMiniGameLayout loads comes from
    /// RoomInfo.miniGameWinUrl, not from this message, and the switch is animated.
    /// </summary>
    private void OnCreateMiniGame(object obj)
    {
        var json = obj as JSONNode;
        Debugger.Log("开始小游戏：" + json);
        
        ChangeLayout(LayoutType.MiniGame, false);
    }

    private void OnQuitMiniGame(object obj)
    {
        var json = obj as JSONNode;
        // Both fields are cleared before the layout change. SetPlayerInfo picks the MiniGame
        // layout whenever miniGameWinUrl is non-empty, and RefreshMiniGameEffect ignores id 0.
        TW_RoomMod.Inst.RoomInfo.miniGameId = 0;
        TW_RoomMod.Inst.RoomInfo.miniGameWinUrl = null;
        Debugger.Log("退出小游戏：" + json);

        ChangeLayout(LayoutType.Normal, false);
    }

    private void OnOverMiniGame(object obj)
    {
        // Only hides the seat overlays; the layout does not change until a quit message arrives.
        CloseAllMiniGameEffect();
    }

    /// <summary>
    /// H5 window for mini-games. ToMiniGameLayout loads it, and ToNormalLayout and OnHide close it.
    /// </summary>
    private FixedH5Window miniGameH5;

    /// <summary>
    /// fast snaps the seats into place; otherwise they tween over layoutChangeTime. Only the H5Game
    /// branch reads data. A value outside the four cases does nothing.
    /// </summary>
    protected virtual void ChangeLayout(LayoutType layoutType, bool fast, object data = null)
    {
        Debugger.Log($"DlgChatRoom.ChangeLayout TargetLayout: {layoutType}");
        switch (layoutType)
        {
            case LayoutType.Normal:
                ToNormalLayout(fast, data);
                break;
            case LayoutType.MiniGame:
                ToMiniGameLayout(fast, data);
                break;
            case LayoutType.H5Game:
                ToH5GameLayout(fast, data);
                break;
            case LayoutType.PK:
                ToPKLayout(fast, data);
                break;
        }
    }

    protected virtual void ToNormalLayout(bool fast, object data)
    {
        // Must be set before the loop, because GetPlayerAnp chooses its formula from layoutType.
        layoutType = LayoutType.Normal;
        Utils.SafeActive(player, true);
        Utils.SafeActive(h5Player, false);
        CloseAllMiniGameEffect();

        // Keys 3 to 6 form the first row (team0) and keys 7 to 10 the second, so m_WheatMap must
        // hold keys 3 through 10. For example, i = 0 moves seat 3 and seat 7.
        for (int i = 0; i < 4; i++)
        {
            var trf1 = m_WheatMap[i + 2 + 1].transform as RectTransform;
            var trf2 = m_WheatMap[i + 2 + 4 + 1].transform as RectTransform;

            if (fast)
            {
                trf1.anchoredPosition = GetPlayerAnp(true, i);
                trf2.anchoredPosition = GetPlayerAnp(false, i);
            }
            else
            {
                // DOTween moves the anchored position over layoutChangeTime instead of jumping.
                trf1.DOAnchorPos(GetPlayerAnp(true, i), layoutChangeTime);
                trf2.DOAnchorPos(GetPlayerAnp(false, i), layoutChangeTime);
            }
        }

        miniGameH5.Close();
        RefreshMidPos();
    }

    protected virtual void ToMiniGameLayout(bool fast, object data)
    {
        layoutType = LayoutType.MiniGame;
        Utils.SafeActive(player, true);
        Utils.SafeActive(h5Player, false);

        for (int i = 0; i < 4; i++)
        {
            var trf1 = m_WheatMap[i + 2 + 1].transform as RectTransform;
            var trf2 = m_WheatMap[i + 2 + 4 + 1].transform as RectTransform;

            if (fast)
            {
                trf1.anchoredPosition = GetPlayerAnp(true, i);
                trf2.anchoredPosition = GetPlayerAnp(false, i);
            }
            else
            {
                trf1.DOAnchorPos(GetPlayerAnp(true, i), layoutChangeTime);
                trf2.DOAnchorPos(GetPlayerAnp(false, i), layoutChangeTime);
            }
        }

        // Loads whatever URL is stored. OnQuitMiniGame nulls it before switching back to Normal.
        miniGameH5.Load(TW_RoomMod.Inst.RoomInfo.miniGameWinUrl);
        RefreshMidPos();
    }

    /// <summary>
    /// h5Game shows full H5 games, h5Loading is its loading overlay child, and answer and
    /// answerTimer back ShowAnswer.
    /// </summary>
    private FixedH5Window h5Game;
    private GameObject h5Loading;
    private GameObject answer;
    private GmTimer answerTimer;

    protected virtual void ToH5GameLayout(bool fast, object data)
    {
        layoutType = LayoutType.H5Game;

        // data is turned into a string and parsed again, so both a JSON string and a JSONNode are
        // accepted. game_url is the page that gets loaded.
        var jsonNode = JSON.Parse(data.ToString());

        Debugger.Log("切换布局到H5Game:" + data.ToString());

        // Game id 5 gets its own message handler instead of global messages. The handler is
        // created once and reused, and its load-complete callback hides the loading overlay.
        if ((int)jsonNode["gameid"] == 5)
        {
            h5Game.enableGlobalMsg = false;

            if (crazyParrotMsg == null)
            {
                crazyParrotMsg = new CrazyParrotMsg();
                
            }
            crazyParrotMsg.OnLoadCompleted(() =>
            {
                Utils.SafeActive(h5Loading, false);
            });
            crazyParrotMsg.Open();
            h5Game.SetMsgHandler(crazyParrotMsg);
        }

        // The overlay is switched on after the callback is registered and before Load starts.
        Utils.SafeActive(h5Loading, true);
        h5Game.Load((string)jsonNode["game_url"]);

        Utils.SafeActive(teamBtn0, true);

        Utils.SafeActive(_pet, false);
        
        RefreshMidPos();
    }

    protected virtual void ToPKLayout(bool fast, object data)
    {
        layoutType = LayoutType.PK;
        Utils.SafeActive(_pet, false);
        RefreshMidPos();
    }

    /// <summary>
    /// lineCount 2 gives a two-column grid 308 high; any other value gives a single-column strip
    /// 144 high. In the Normal layout, RefreshMidPos later reads this container height back.
    /// </summary>
    protected virtual void SetTeamPanelMode(Vector2 anp, int lineCount)
    {
        RectTransform trf = teamContainer.transform as RectTransform;

        if (lineCount == 2)
        {
            teamLayoutGroup.padding.top = 0;
            teamLayoutGroup.cellSize = new Vector2(82, 82);
            teamLayoutGroup.spacing = new Vector2(80, 60);
            teamLayoutGroup.constraintCount = 2;
            trf.sizeDelta = new Vector2(690, 308);
            ((teamFlagT.transform as RectTransform)).sizeDelta = new Vector2(29, 250);
        }
        else
        {
            teamLayoutGroup.padding.top = -15;
            teamLayoutGroup.cellSize = new Vector2(80, 80);
            teamLayoutGroup.spacing = new Vector2(46, 60);
            teamLayoutGroup.constraintCount = 1;
            trf.sizeDelta = new Vector2(710, 144);
            ((teamFlagT.transform as RectTransform)).sizeDelta = new Vector2(25, 250);
        }

        trf.anchoredPosition = anp;
    }

    /// <summary>
    /// Works in canvas units: screen pixels divided by the scale factor of the Canvas that
    /// FindObjectOfType returns. In Normal the four seats of a row are centred. The bar is 4×120 +
    /// 3×67 = 681 wide, so on a 1080-unit screen the offset is 199.5. Index 0 then sits at -540 +
    /// 199.5 + 60 = -280.5 and index 3 at 280.5, a step of 187. The team0 row sits at y 122 and the
    /// other row at -48.
    /// </summary>
    private Vector2 GetPlayerAnp(bool team0, int index)
    {
        float screenWidth = Screen.width / UnityEngine.Object.FindObjectOfType<Canvas>().scaleFactor;
        if (layoutType == LayoutType.Normal)
        {
            float leftSpace = 67;
            float itemWidth = 120;
            float barWidth = itemWidth * 4f + 3f * leftSpace;

            float childPanelOffsetX = (screenWidth - barWidth) * 0.5f;

            float height = 0;
            if (team0)
            {
                height = 122;
            }
            else
            {
                height = -48;
            }

            return new Vector2(-screenWidth * 0.5f + childPanelOffsetX + index * (itemWidth + leftSpace) + 60,
                height);
        }
        else
        {
            // The other layouts stack each team in a column 70 units in from its screen edge,
            // team0 on the left and the other team on the right. Each index steps down 155, giving
            // y = 122, -33, -188 and -343.
            float itemWidth = 120;
            float viewGap = 35;
            float anpY = 122;

            float anpX;
            float anpAddY;
            if (team0)
            {
                anpX = -screenWidth * 0.5f + 70;
                anpAddY = anpY - index * (itemWidth + viewGap);
            }
            else
            {
                anpX = screenWidth * 0.5f - 70;
                anpAddY = anpY - index * (itemWidth + viewGap);
            }

            return new Vector2(anpX, anpAddY);
        }
    }


    /// <summary>
    /// Find returns null for seats without these children, and the null-conditional passes that
    /// null on to SafeActive.
    /// </summary>
    protected void CloseAllMiniGameEffect()
    {
        foreach (var item in m_WheatMap)
        {
            Utils.SafeActive(item.Value.transform.Find("top/GameEffect")?.gameObject, false);
            Utils.SafeActive(item.Value.transform.Find("top/ScoreToggle")?.gameObject, false);
        }
    }

    /// <summary>
    /// Changes only the top edge of the chat area and keeps the x of the baseline captured in
    /// OnInit. In Normal with a team shown, the top is pushed below the team panel. For a two-row
    /// panel 308 high at y -620, h = 15 + 308 + 620 + 10 = 953.
    /// </summary>
    protected virtual void RefreshMidPos()
    {
        if (layoutType == LayoutType.MiniGame)
        {
            if (teamContainer.activeSelf)
            {
                dynamicChatArea.offsetMax = new Vector2(_MidTrfOffSetMax.x, -1080);
            }
            else
            {
                dynamicChatArea.offsetMax = new Vector2(_MidTrfOffSetMax.x, -940);
            }
        }
        else if (layoutType == LayoutType.H5Game)
        {
            dynamicChatArea.offsetMax = new Vector2(_MidTrfOffSetMax.x, -1050);
        }
        else if (layoutType == LayoutType.PK)
        {
            dynamicChatArea.offsetMax = new Vector2(_MidTrfOffSetMax.x, -920);
        }
        else
        {
            if (teamContainer.activeSelf)
            {
                float h = 15 + teamContainerRectTransform.rect.height - teamContainerRectTransform.anchoredPosition.y + 10;
                dynamicChatArea.offsetMax = new Vector2(_MidTrfOffSetMax.x, -h);
            }
            else
            {
                dynamicChatArea.offsetMax = _MidTrfOffSetMax;
            }
        }
    }

    protected void RefreshMiniGameEffect(JSONNode node)
    {
        // Ids 1 and 4 use the single-seat bomb effect, and 2 and 3 use the per-seat score toggles.
        // Any other id, including 0 after a quit, does nothing.
        var gameId = TW_RoomMod.Inst.RoomInfo.miniGameId;
        if (gameId == 1 || gameId == 4)
        {
            UpdateBobmGame(node);
        }
        else if (gameId == 2 || gameId == 3)
        {
            UpdateBulletChat(node);
        }
    }

    protected void OnMiniGameStatusChanged(object obj)
    {
        var node = obj as JSONNode;
        var subType = (int)node["subType"];
        Debugger.Log("小游戏状态改变：" + node);
        // subType 1 is handled by everyone except the team captain (m_TeamPos 1), and subType 2
        // only by the captain; both store the game id before refreshing. 102, 201 and 202 refresh
        // with the id already stored, 104 shows a quiz result, and other values are ignored.
        switch (subType)
        {
            case 1:
                if (TW_PlayerMod.Inst.m_TeamPos == 1)
                {
                    break;
                }

                TW_RoomMod.Inst.RoomInfo.miniGameId = (int)node["gameId"];
                RefreshMiniGameEffect(node);
                break;
            case 2:
                if (TW_PlayerMod.Inst.m_TeamPos != 1)
                {
                    break;
                }

                TW_RoomMod.Inst.RoomInfo.miniGameId = (int)node["gameId"];
                RefreshMiniGameEffect(node);
                break;
            case 102:
                RefreshMiniGameEffect(node);
                break;
            case 104:
            {
                var correct = (bool)node["popQuiz"]["correct"];
                ShowAnswer(correct);
                break;
            }
            case 201:
            case 202:
                RefreshMiniGameEffect(node);
                break;
        }
    }

    /// <summary>
    /// Only the first wheatUpdate entry is used. Every seat with a GameEffect child is hidden
    /// unless its occupant's uid matches that entry, and the matching seat is shown only when count
    /// is 1.
    /// </summary>
    private void UpdateBobmGame(JSONNode jsonNode)
    {
        var updateList = jsonNode["wheatUpdate"] == null ? null : jsonNode["wheatUpdate"].AsArray;
        if ((updateList == null ? 0 : updateList.Count) == 0)
        {
            return;
        }

        var first = updateList[0];

        var uid = (int)first["uid"];
        foreach (var item in m_WheatMap)
        {
            var scObj = item.Value.transform.Find("top/GameEffect")?.gameObject;
            if (scObj == null)
            {
                continue;
            }

            if (!TW_RoomMod.Inst.m_WheatList.ContainsKey(item.Key))
            {
                Utils.SafeActive(scObj, false);
                continue;
            }

            var userId = TW_RoomMod.Inst.m_WheatList[item.Key].uid;
            if (uid != userId)
            {
                Utils.SafeActive(scObj, false);
                continue;
            }

            scObj.gameObject.SetActive(first["count"] == 1);
            // status 1 plays frames nodeFrame+1 to the end once and then hides the effect. Any
            // other status plays frames 0 to nodeFrame with times 0 and no callback.
            var hurt = first["status"] != null && first["status"] == 1;
            var svgaComponent = scObj.GetComponent<SvgaComponent>();
            if (first["count"] == 1)
            {
                string url = (string)jsonNode["resource"]["numberBobmSvgaConfig"]["url"];
                int nodeFrame = (int)jsonNode["resource"]["numberBobmSvgaConfig"]["nodeFrame"];

                if (hurt)
                {
                    PlaySvgaRange(svgaComponent, url, 1, () => { scObj.SetActive(false); }, nodeFrame + 1);
                }
                else
                {
                    PlaySvgaRange(svgaComponent, url, 0, null, 0, nodeFrame);
                }
            }
        }
    }

    #region 适配

    /// <summary>
    /// Calls SvgaComponent's PlaySvgaRange through reflection. The MethodInfo is cached once found;
    /// while it is null, the call does nothing. The argument array must match that method's
    /// parameters in order (url, null, times, callback, start frame, end frame), or Invoke throws.
    /// A frame of -1 is passed when no bound is given.
    /// </summary>
    private void PlaySvgaRange(SvgaComponent svgaComponent, string url, int times, Action finishCallBack,
        int startFrame = -1, int endFrame = -1)
    {
        if (playSvgaRangeMethod == null)
        {
            var type = typeof(SvgaComponent);
            playSvgaRangeMethod = type.GetMethod("PlaySvgaRange");
        }

        Debug.Log($"RangeMethod:{playSvgaRangeMethod}" + $"Start:{startFrame}" + $"End:{endFrame}");
        if (playSvgaRangeMethod == null)
        {
            return;
        }

        playSvgaRangeMethod.Invoke(svgaComponent, new object[] { url, null, times, finishCallBack, startFrame, endFrame });
    }

    private MethodInfo playSvgaRangeMethod;

    #endregion

    /// <summary>
    /// Unlike the bomb effect, every entry is applied. Entries whose uid sits on no seat are
    /// skipped. The toggle is on for a count of 0 or more and off for a negative count. The label
    /// joins count and unit, so count -3 with unit u shows -3u.
    /// </summary>
    private void UpdateBulletChat(JSONNode jsonNode)
    {
        var updateList = jsonNode["wheatUpdate"] == null ? null : jsonNode["wheatUpdate"].AsArray;
        int listCount = updateList == null ? 0 : updateList.Count;

        if (listCount == 0)
        {
            return;
        }

        for (int i = 0; i < listCount; i++)
        {
            var first = updateList[i];

            var toggle = GetScoreToggleByUid((int)first["uid"]);
            if (toggle == null)
            {
                continue;
            }

            toggle.gameObject.SetActive(true);

            var score = (int)first["count"];
            var unit = (string)first["unit"];
            var scoreText = score.ToString() + unit;

            toggle.isOn = score >= 0;
            toggle.transform.Find("Label").GetComponent<UIText>().text = scoreText;
        }
    }

    /// <summary>
    /// Any previous timer is removed first, so a second answer within 2 seconds restarts the
    /// display. The callback removes its own timer and hides the panel only if the dialog is still
    /// open.
    /// </summary>
    protected virtual void ShowAnswer(bool right)
    {
        var trueObj = answer.transform.Find("Right").gameObject;
        var falseObj = answer.transform.Find("Error").gameObject;

        trueObj.SetActive(right);
        falseObj.SetActive(!right);
        answer.SetActive(true);

        if (answerTimer != null)
        {
            TimerManager.Instance.RemoveTimer(answerTimer);
        }

        answerTimer = TimerManager.Instance.CreateTimer(TimerType.Forever, false, 2, () =>
        {
            if (answerTimer != null)
            {
                TimerManager.Instance.RemoveTimer(answerTimer);
                answerTimer = null;
            }

            if (m_OnOpen)
            {
                Utils.SafeActive(answer, false);
            }
        });
    }

    /// <summary>
    /// Returns the ScoreToggle of the first seat whose occupant has this uid. Returns null when no
    /// seat matches or the matching seat has no toggle.
    /// </summary>
    protected virtual UIToggle GetScoreToggleByUid(int uid)
    {
        foreach (var item in m_WheatMap)
        {
            if (TW_RoomMod.Inst.m_WheatList.ContainsKey(item.Key))
            {
                var userId = TW_RoomMod.Inst.m_WheatList[item.Key].uid;
                if (uid == userId)
                {
                    var scObj = item.Value.transform.Find("top/ScoreToggle")?.GetComponent<UIToggle>();
                    return scObj;
                }
            }
        }

        return null;
    }
}
