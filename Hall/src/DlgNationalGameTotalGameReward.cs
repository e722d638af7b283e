/*
 * Shows the final ranking of a national game from the payload passed to Open, and is also opened
 * by the single-game result dialog when its popRank is 1. Open stores the payload and pushes this
 * dialog's name onto UINameStack. OnShow starts the 4 second auto-close, sets the title and total
 * power, clones one row per ranked player and one reward item per award, and stores BaseId for the
 * claim button. Both the timer and the close button run OnCloseButtonClick, which pops the name
 * only while this dialog is on top, and OnHide removes the timer.
 */
using System;
using System.Linq;
using GameCode.Scripts.Manager;
using Selrevio;

/// <summary>
/// Payload for the ranking dialog. BaseId is sent back when claiming the reward.
/// </summary>
public class NationalGameTotalGameRewardData
{
    /// <summary>
    /// Read for WinTeam and RankList, whose entries give Order, the player's info, Score and
    /// AwardList.
    /// </summary>
    public Selrevio.Proto.FinalRankData FinalRankData;
    public int TotalSquarePower;
    public string BaseId;
}
/// <summary>
/// Final ranking dialog showing the ranking, the total power and the rewards, with a claim button.
/// It closes itself after 4 seconds.
/// </summary>
public class DlgNationalGameTotalGameReward : DlgBase
{
    /// <summary>
    /// Shared instance. The single-game dialog reads its m_OnOpen and calls Open on it.
    /// </summary>
    public static DlgNationalGameTotalGameReward _ins = new DlgNationalGameTotalGameReward();
    private NationalGameTotalGameRewardData _nationalGameTotalGameRewardData;
    private UIText _title;
    private UIText _totalPowerValue;
    private UnityEngine.GameObject _scrollItem;
    private UnityEngine.Transform _scrollContentTr;
    private UnityEngine.Transform _rewardBgTr;
    private UnityEngine.GameObject _rewardItem;
    private GmTimer _gmTimer;
    /// <summary>
    /// Copied from the payload at the end of OnShow and read only by OnRewardBtnClick.
    /// </summary>
    private string _baseId;
    private UnityEngine.GameObject _getRewardBtn;

    public override void Open(System.Action closeF, UnityEngine.Transform trs, object param)
    {
        // A null param keeps the previous payload.
        if (param != null)
        {
            _nationalGameTotalGameRewardData = param as NationalGameTotalGameRewardData;
        }
        
        LoadPrefab("DlgNationalGameTotalGameReward", closeF, trs);
        // NativeBackBtnEvent acts only while TopUIName equals this name, so the back button
        // reaches just the topmost dialog.
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void OnInit(UnityEngine.GameObject Go)
    {
        // Slots 0 to 6 are read by position, so the prefab must keep this order.
        var relatedGameObject = m_Dlg.relatedGameObject;

        _title = relatedGameObject[0].GetComponent<UIText>();
        _totalPowerValue = relatedGameObject[1].GetComponent<UIText>();
        // Templates that are cloned for each rank row and each reward. Every clone is activated
        // explicitly after Instantiate.
        _scrollItem = relatedGameObject[2];
        _scrollContentTr = relatedGameObject[3].transform;
        _rewardBgTr = relatedGameObject[4].transform;
        _rewardItem = relatedGameObject[5];
        _getRewardBtn = relatedGameObject[6];
        
        SetEvent(10, -1, OnCloseButtonClick);
        // Id 200 is the claim button, which only ranked users see.
        SetEvent(10, 200, OnRewardBtnClick);
    }
    
    public override void OnShow()
    {
        base.OnShow();
        if (_nationalGameTotalGameRewardData == null)
        {
            Close();
            return;
        }

        // The timer is created before the rows are built, so the 4 seconds count from when the
        // dialog is shown.
        _gmTimer = TimerManager.Instance.CreateTimer(TimerType.Delta, false, 4, () => OnCloseButtonClick(0, null));
        // A WinTeam other than 1 or 2 leaves the prefab's title text.
        int winTeam = _nationalGameTotalGameRewardData.FinalRankData.WinTeam;
        switch (winTeam)
        {
            case 1:
                _title.SetText("蓝队获胜");
                break;
            case 2:
                _title.SetText("红队获胜");
                break;
        }
        _totalPowerValue.SetText(_nationalGameTotalGameRewardData.TotalSquarePower.ToString());
        // Sorting by Order ties each row to its medal icon. Icons count from 1, so the first row
        // gets icon_reward_1.
        var ts = _nationalGameTotalGameRewardData.FinalRankData.RankList.OrderBy(a => a.Order).ToList();
        // Counts rows, not Order values. For example, Orders 3, 5 and 9 get icon_reward_1,
        // icon_reward_2 and icon_reward_3.
        int order = 0;
        foreach (var nationalRankList in ts)
        {
            // Passing false for worldPositionStays places the clone by its local layout under the
            // content.
            var item = UnityEngine.Object.Instantiate(_scrollItem, _scrollContentTr, false);
            item.SetActive(true);
            var relatedGameObject = item.GetComponent<UIItem>().relatedGameObject;
            relatedGameObject[0].GetComponent<UIImage>().SetSprite($"icon_reward_{order + 1}");
            order += 1;
            var uiImage = relatedGameObject[2].GetComponent<UIImage>();
            // The avatar loads asynchronously into slot 2, and the row is filled without waiting
            // for it.
            HttpLoad.inst.LoadGif(nationalRankList.NationalGameUserInfo.Avatar, uiImage);
            relatedGameObject[3].GetComponent<UIText>().SetText(nationalRankList.NationalGameUserInfo.Nickname);
            relatedGameObject[4].GetComponent<UIText>().SetText($"{nationalRankList.Score} 力量");
        }

        // A ranked user sees their own awards and the claim button. Anyone else sees first place's
        // awards without the button.
        var thisUser = ts.Find(a => a.NationalGameUserInfo.Uid == Selrevio.Const.Store.userData.uid);
        // The player is matched by uid, and Find gives null when the user is not in the ranking.
        if (thisUser != null)
        {
            _getRewardBtn.SetActive(true);
            foreach (var awardList in thisUser.AwardList)
            {
                var reward = UnityEngine.Object.Instantiate(_rewardItem, _rewardBgTr, false);
                reward.SetActive(true);
                var item = reward.GetComponent<UIItem>().relatedGameObject;
                // Names ending in .svga go to the svga player, and other names are loaded as
                // images. The two slots are toggled so only one shows.
                if (awardList.Pic.EndsWith(".svga"))
                {
                    item[0].SetActive(false);
                    item[1].SetActive(true);
                    item[1].GetComponent<SvgaComponent>().PlaySvga(awardList.Pic);
                }
                else
                {
                    item[0].SetActive(true);
                    item[1].SetActive(false);
                    HttpLoad.inst.LoadGif(awardList.Pic, item[0].GetComponent<UIImage>());
                }
                // A null title is shown as empty text.
                item[2].GetComponent<UIText>().SetText(awardList.Title??"");
                // The suffix has its own slot here, while the single-game dialog joins it to the
                // title.
                item[3].GetComponent<UIText>().SetText(awardList.TitleSuffix);
            }
        }
        else
        {
            _getRewardBtn.SetActive(false);
            // An empty ranking shows no rewards.
            if (ts.Count > 0)
            {
                foreach (var awardList in ts[0].AwardList)
                {
                    var reward = UnityEngine.Object.Instantiate(_rewardItem, _rewardBgTr, false);
                    reward.SetActive(true);
                    var item = reward.GetComponent<UIItem>().relatedGameObject;
                    if (awardList.Pic.EndsWith(".svga"))
                    {
                        item[0].SetActive(false);
                        item[1].SetActive(true);
                        item[1].GetComponent<SvgaComponent>().PlaySvga(awardList.Pic);
                    }
                    else
                    {
                        item[0].SetActive(true);
                        item[1].SetActive(false);
                        HttpLoad.inst.LoadGif(awardList.Pic, item[0].GetComponent<UIImage>());
                    }
                    item[2].GetComponent<UIText>().SetText(awardList.Title??"");
                    item[3].GetComponent<UIText>().SetText(awardList.TitleSuffix);
                }
            }
        }

        // Kept for OnRewardBtnClick, which sends it with the claim.
        _baseId = _nationalGameTotalGameRewardData.BaseId;

    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        // Removing the timer keeps a pending auto-close from calling OnCloseButtonClick after the
        // dialog has hidden.
        if (_gmTimer != null)
        {
            TimerManager.Instance.RemoveTimer(_gmTimer);
        }
    }

    private void OnCloseButtonClick(int a, object b)
    {
        // The pop is guarded, so when another dialog's name is on top, that entry stays.
        Close();
        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
    }
    
    public override void NativeBackBtnEvent(object b)
    {
        // Ignores the back button unless this dialog is topmost.
        if (TopUIName == mz_Name)
        {
            OnCloseButtonClick(0,null);
        }
    }

    private void OnRewardBtnClick(int a, object b)
    {
        // Sends the BaseId stored in OnShow with fixed arguments 0 and 1.
        TW_RoomMod.Inst.NationalGetAward(_baseId, 0, 1);
    }
}
