/*
 * Fills one leaderboard cell (rank label, name, score, avatar and, when present, a tier panel)
 * from several kinds of rank data. Ranks 1 to 3 go through SetTop3RankStr, which takes a
 * zero-based index, so each SetData variant subtracts one; higher ranks show the rank itself. The
 * default methods fill a placeholder name and avatar for empty slots. panelDw is optional in the
 * prefab, so it is checked for null before it is touched, and it stays hidden unless SetData_JBS
 * asks for tier display.
 */
using GameCode.Scripts.Manager;
using System;
using UnityEngine;
using WolfKill;

public class WKSaishiiRankTopCell : MonoBehaviour
{
    [SerializeField] private GameObject topRankCell;
    [SerializeField] private UIImage imgHead;
    [SerializeField] private UIText textRank;
    [SerializeField] private UIText textName;
    [SerializeField] private GameObject imgScoreDi;
    [SerializeField] private UIText textScore;

    [SerializeField] private GameObject panelDw;
    [SerializeField] private UIImage imgDw;
    [SerializeField] private UIText textDw;
    [SerializeField] private UIText textStar;

    public void SetDataDefault(int idx, bool showDW = false)
    {
        SetTop3RankStr(idx);
        textName.SetText(WkStrHelper.GetSafeStr(10191026));
        textScore.SetText("0");

        HttpLoad.inst.LoadGif(SaishiMod.Inst.defaultHeadUrl, imgHead);
        if (panelDw != null)
        {
            // With a tier panel present, the default state shows the score backdrop and hides the
            // tier panel.
            imgScoreDi.gameObject.SetActive(true);
            panelDw.SetActive(false);
        }
    }

    private void SetTop3RankStr(int idx)
    {
        textRank.SetText(SaishiMod.Inst.GetTopRankStr(idx));
    }

    public void SetData_JBS(bool showDW, int idx, JinBiaoSai_HomeRank rankInfo)
    {
        int rank = Convert.ToInt32(rankInfo.rank);
        // Example: rank 2 becomes index 1 for SetTop3RankStr; rank 12 is shown as given.
        if (rank < 4)
        {
            SetTop3RankStr(rank-1);
        }
        else
        {
            textRank.SetText(rankInfo.rank);
        }

        textName.SetText(rankInfo.userName);
        textScore.SetText(rankInfo.score.ToString());
        HttpLoad.inst.LoadGif(rankInfo.avatar, imgHead);

        // Without a tier panel the score backdrop always shows; with one, it shows only when tiers
        // are hidden, since the two take turns.
        imgScoreDi.gameObject.SetActive(panelDw == null); 
        if (panelDw != null) //金标赛的段位标签隐藏积分底图
        {
            imgScoreDi.gameObject.SetActive(!showDW);
            // The score doubles as the star count, which also selects the tier icon.
            SetRankDWInfo(showDW, rankInfo.score);
        }
    }

    private void SetRankDWInfo(bool showDW, int starNum)
    {
        if(!showDW)
        {
            panelDw.SetActive(false);
            return;
        }
        panelDw.SetActive(true);
        textStar.SetText(starNum.ToString());
        imgDw.SetSprite(JinBiaoSaiMod.Inst.GetDuanweiIcon(starNum));
        // Rebuilt at once so the panel fits the new star text.
        CommonUIUtils.ForceRebuildLayoutImmediate(panelDw.transform);
    }

    public void SetData_LWS(int idx, LangWangSaiMain_RankInfo rankInfo)
    {
        int rank = Convert.ToInt32(rankInfo.rank);
        if (rank < 4)
        {
            SetTop3RankStr(rank-1);
        }
        else
        {
            textRank.SetText(rankInfo.rank.ToString());
        }
        if (string.IsNullOrEmpty(rankInfo.playerName))
        {
            textName.SetText("--");
        }
        else
        {
            textName.SetText(rankInfo.playerName);
        }

        textScore.SetText(rankInfo.score.ToString());

        // The head image is blanked before the new avatar is requested, so a refilled cell does
        // not keep the previous player's picture until LoadGif sets the new one.
        imgHead.SetSprite("");
        HttpLoad.inst.LoadGif(rankInfo.playerAvatar, imgHead);

        if (panelDw == null)
        {
            return;
        }
        panelDw.SetActive(false);
    }

    public void SetData_HHSY(int idx, HaoHuaShengYanMainRankInfo rankInfo)
    {
        int rank = Convert.ToInt32(rankInfo.rank);
        if (rank < 4)
        {
            SetTop3RankStr(rank - 1);
        }
        else
        {
            textRank.SetText(rankInfo.rank.ToString());
        }
        if (string.IsNullOrEmpty(rankInfo.name))
        {
            textName.SetText("--");
        }
        else
        {
            // Names pass through Utils.StringTruncat with 8, unlike SetData_LWS, which shows them
            // whole.
            textName.SetText(Utils.StringTruncat(rankInfo.name, 8));
        }

        textScore.SetText(rankInfo.score.ToString());

        imgHead.SetSprite("");
        HttpLoad.inst.LoadGif(rankInfo.avatar, imgHead);

        if (panelDw == null)
        {
            return;
        }
        panelDw.SetActive(false);
    }

    //荣誉堂相关的
    public void SetData_HonorHall(SaiShiHonorRankData rankInfo)
    {
        int rank = Convert.ToInt32(rankInfo.rank);
        // Cells ranked above 3 return early and keep whatever they showed before.
        if (rank > 3)
        {
            //前三名没有
            return;
        }
        SetTop3RankStr(rank - 1);
        textName.SetText(rankInfo.name);
        // Honor cells show no score.
        textScore.SetText(string.Empty);

        HttpLoad.inst.LoadGif(rankInfo.headImg, imgHead);

        if (panelDw == null)
        {
            return;
        }
        panelDw.SetActive(false);
    }

    public void SetData_HonorDefault(int idx)
    {
        SetTop3RankStr(idx);
        textName.SetText(WkStrHelper.GetSafeStr(10191026));
        textScore.SetText(string.Empty);
        
        HttpLoad.inst.LoadGif(SaishiMod.Inst.defaultHeadUrl, imgHead);
        if (panelDw == null)
        {
            return;
        }
        panelDw.SetActive(false);
    }
}
