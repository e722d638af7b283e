/*
 * Bottom button bar of the share result screens: a continue button and a share button whose
 * actions depend on the current share type. Awake wires both clicks and builds a table from share
 * type to a close and share callback pair; SetShareBtnsInfo sets the first-share reward hint and
 * records the share type from its parameter. Clicks then look up the pair for that type and call
 * the matching result dialog; a type with no entry makes both buttons do nothing.
 */
using GameCode.Scripts.Manager;
using UnityEngine;
using WolfKill;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Holds the close and share actions for one share type; either may be null, and the click handlers
/// check before calling.
/// </summary>
public class FuncParam
{
    public System.Action closeFunc;
    public System.Action shareFunc;
}
public class WKShare_BotBtns : MonoBehaviour
{
    [SerializeField]
    private GameObject shareObj;
    [SerializeField]
    private UIImage imgReward;
    [SerializeField]
    private UIText txtShare;
    [SerializeField]
    private UIButton btnGoOn;
    [SerializeField]
    private UIButton btnShare;
    /// <summary>
    /// Set only through DealViewParam; until then it holds the enum's default value.
    /// </summary>
    private WolfKill.eShareType curShareType;
    private Dictionary<WolfKill.eShareType, FuncParam> shareDic;

    private void Awake()
    {
        btnGoOn.onClick.AddListener(OnClickBtnGoOn);
        btnShare.onClick.AddListener(OnClickBtnShare);
        InitShareDic();
    }

    private void OnDestroy()
    {
        btnGoOn.onClick.RemoveAllListeners();
        btnShare.onClick.RemoveAllListeners();
    }

    private void OnClickBtnGoOn()
    {
        // No table entry or a null closeFunc means the click is ignored.
        if (shareDic.TryGetValue(curShareType, out FuncParam param) && param.closeFunc != null)
            param.closeFunc();
    }

    private void OnClickBtnShare()
    {
        if (shareDic.TryGetValue(curShareType, out FuncParam param) && param.shareFunc != null)
            param.shareFunc();
    }

    private void InitShareDic()
    {
        // Three share types are mapped; each callback reaches a dialog through its static _ins, so
        // that dialog must be open when the button is clicked.
        shareDic = new Dictionary<WolfKill.eShareType, FuncParam> {
            { WolfKill.eShareType.Achievement, new FuncParam() { closeFunc = OnClickClose_CJ, shareFunc = OnClickShare_CJ }},
            { WolfKill.eShareType.StarUp,      new FuncParam() { closeFunc = OnClickClose_StarUp, shareFunc = OnClickShare_StarUp }},
            { WolfKill.eShareType.RankLv,      new FuncParam() { closeFunc = OnClickClose_RankLv, shareFunc = OnClickShare_RankLv }}
        };
    }

    private delegate void ShareInfoHandler(ShareParam param);

    private void DealViewParam(object obj)
    {
        // Any payload that is not a ShareParam logs an error and leaves the previous share type in
        // place.
        if (!(obj is ShareParam param))
        {
            Debugger.LogError("DealViewParam: 参数类型错误，预期为 ShareParam");
            return;
        }
        curShareType = param.shareType;
    }

    public void SetShareBtnsInfo(object param)
    {
        var info = WKShareMod.Inst.gameShareMsg;
        // The hint is hidden when there is no share message or the reward was already received;
        // otherwise it shows the reward amount and loads its icon.
        if (info == null || info.RecShareReward)
            txtShare.gameObject.SetActive(false);
        else {
            txtShare.gameObject.SetActive(true);
            txtShare.SetText($"首次分享得{info.RewardNum}");
            HttpLoad.inst.LoadImage(info.RewardIcon, imgReward);
        }
        // The share type is recorded after the hint, whatever the hint outcome.
        DealViewParam(param);
    }

    public void SetShareObjVisible(bool visible) => shareObj.SetActive(visible);

    private void OnClickClose_CJ() => DlgWkGamingSettlement_CJ._ins.Close();

    private void OnClickShare_CJ()
    { 
        // The bar does not show these controls again on its own; SetShareObjVisible is the public
        // way to restore them.
        shareObj.SetActive(false);
        DlgWkGamingSettlement_CJ._ins.DealShare();
    }
    private void OnClickClose_StarUp() => DlgWkSeasonStarResult._ins.Close();

    private void OnClickShare_StarUp()
    {
        shareObj.SetActive(false);
        DlgWkSeasonStarResult._ins.DealShare();
    }
    private void OnClickClose_RankLv() => DlgWkDuanweiResult._ins.Close();

    private void OnClickShare_RankLv()
    {
        shareObj.SetActive(false);
        DlgWkDuanweiResult._ins.DealShare();
    }
}
