/*
 * One row of a tournament leaderboard, shared by three ranking modes (JBS, LWS and HHSY) that each
 * have a setter for list rows and one for the player's own row, plus a placeholder setter. List
 * rows use a striped background on odd indexes and mark the current player by uid. panelDW is
 * optional: when present, JBS rows can swap the plain score for a star and tier panel, while the
 * other modes hide it.
 */
using UnityEngine;
using WolfKill;
using GameCode.Scripts.Manager;

public class WKSaiShiRankNormalCell : MonoBehaviour
{
    public GameObject normalRankCell;
    public GameObject imgDi;
    public UIText textRank;
    public UIImage imgRank;
    public UIImage imgHead;
    public UIText textName;
    public UIText textNum;
    public GameObject imgSelf;
    /// <summary>
    /// May be unassigned on some row prefabs; every setter checks for null before touching it or
    /// the score text visibility.
    /// </summary>
    public GameObject panelDW;
    public UIImage imgDW;
    public UIText textDW;
    public UIText textStar;

    /// <summary>
    /// Fills an empty placeholder row with a default name, score 0 and the default avatar from
    /// SaishiMod.
    /// </summary>
    public void SetDataDefault(int i, bool showDW = false)
    {
        imgSelf.SetActive(false);
        // Odd indexes show the background strip, so rows alternate.
        imgDi.SetActive(i % 2 == 1);
        // The shown rank is 1-based: i 0 shows "1".
        textRank.SetText(string.Format("{0}", i + 1));
        textName.SetText(WkStrHelper.GetSafeStr(10191026));
        textNum.SetText("0");
        HttpLoad.inst.LoadGif(SaishiMod.Inst.defaultHeadUrl, imgHead);
        // Resets the tier panel and score text so a reused row does not keep the tier look.
        if (panelDW != null) {
            panelDW.SetActive(false);
            textNum.gameObject.SetActive(true);
        }
    }
    public void SetData_JBS(bool showDW, JinBiaoSai_HomeRank rankInfo, int idx)
    {
        // The self marker shows only when the row's user id matches the logged-in player's uid.
        imgSelf.SetActive(rankInfo.userId == Selrevio.Const.Store.userData.uid);
        imgDi.SetActive(idx % 2 == 1);
        textRank.SetText(rankInfo.rank);
        textName.SetText(rankInfo.userName); 
        textNum.SetText(rankInfo.score.ToString());
        HttpLoad.inst.LoadGif(rankInfo.avatar, imgHead);
        if (panelDW != null) {
            // With the tier panel on, the plain score is hidden because the panel shows the same
            // value as stars.
            textNum.gameObject.SetActive(!showDW);
            // The score is passed as the star count for the tier icon.
            SetRankDWInfo(showDW, rankInfo.score);
        }
    }
    private void SetRankDWInfo(bool showDW, int starNum)
    {
        // With tier display off the panel is hidden and nothing else changes.
        if (!showDW) {
            panelDW.SetActive(false);
            return;
        }
        panelDW.SetActive(true);
        textStar.SetText(starNum.ToString());
        imgDW.SetSprite(JinBiaoSaiMod.Inst.GetDuanweiIcon(starNum));
        // The layout is rebuilt after the star text and icon change so the panel sizes to its new
        // content.
        CommonUIUtils.ForceRebuildLayout(panelDW);
    }
    public void SetSelfData_JBS(JinBiaoSai_HomeRank rankInfo, bool showDW)
    {
        // The self row is always marked and does not touch the striped background.
        imgSelf.SetActive(true);
        textRank.SetText(rankInfo.rank);
        textName.SetText(rankInfo.userName);
        textNum.SetText(rankInfo.score.ToString());
        HttpLoad.inst.LoadGif(rankInfo.avatar, imgHead);
        if (panelDW != null) {
            textNum.gameObject.SetActive(!showDW);
            SetRankDWInfo(showDW, rankInfo.score);
        }
    }

    public void SetData_LWS(LangWangSaiMain_RankInfo rankInfo, int idx)
    {
        imgSelf.SetActive(rankInfo.playerId == Selrevio.Const.Store.userData.uid);
        imgDi.SetActive(idx % 2 == 1);
        textRank.SetText(rankInfo.rank.ToString());
        // Null or empty names show "--".
        if (string.IsNullOrEmpty(rankInfo.playerName)) {
            textName.SetText("--");
        } else {
            textName.SetText(rankInfo.playerName);
        }
        textNum.SetText(rankInfo.score.ToString());
        HttpLoad.inst.LoadGif(rankInfo.playerAvatar, imgHead);
        if (panelDW != null) {
            panelDW.SetActive(false);
        }
    }
    public void SetSelfData_LWS(LangWangSaiMain_SelfRank rankInfo)
    {
        imgSelf.SetActive(true);
        textRank.SetText(rankInfo.rank);
        textName.SetText(rankInfo.playerName);
        textNum.SetText(rankInfo.score.ToString());
        HttpLoad.inst.LoadGif(rankInfo.playerAvatar, imgHead);
        if (panelDW != null) {
            panelDW.SetActive(false);
        }
    }


    public void SetData_HHSY(HaoHuaShengYanMainRankInfo rankInfo, int idx)
    {
        imgSelf.SetActive(rankInfo.id == Selrevio.Const.Store.userData.uid);
        imgDi.SetActive(idx % 2 == 1);
        textRank.SetText(rankInfo.rank.ToString());
        if (string.IsNullOrEmpty(rankInfo.name))
        {
            textName.SetText("--");
        }
        else
        {
            // Names go through Utils.StringTruncat with a limit of 8 before display.
            textName.SetText(Utils.StringTruncat(rankInfo.name, 8));
        }
        textNum.SetText(rankInfo.score.ToString());
        HttpLoad.inst.LoadGif(rankInfo.avatar, imgHead);
        if (panelDW != null)
        {
            panelDW.SetActive(false);
        }
    }
    public void SetSelfData_HHSY(HaoHuaShengYanMainRankInfo rankInfo)
    {
        imgSelf.SetActive(true);
        textRank.SetText(rankInfo.rank);
        // The self row uses the same truncation as list rows.
        textName.SetText(Utils.StringTruncat(rankInfo.name, 8));
        textNum.SetText(rankInfo.score.ToString());
        HttpLoad.inst.LoadGif(rankInfo.avatar, imgHead);
        if (panelDW != null)
        {
            panelDW.SetActive(false);
        }
    }
}
