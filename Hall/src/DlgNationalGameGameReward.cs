/*
 * Shows the result of a national game round: the winning team, the game name, both teams' power
 * and the first award. The dialog closes itself after five seconds, or on the close or back
 * button. Open stores the NationalGameRewardData and pushes the dialog name onto UINameStack. Each
 * close path pops that name only while this dialog is on top and then refreshes TopUIName. When
 * popRank is 1 and the total-reward dialog is not open, both close paths open it with the bundled
 * total data before closing.
 */
using System;
using GameCode.Scripts.Manager;
using Selrevio;

/// <summary>
/// Payload passed as Open's param; popRank 1 asks for the total-reward dialog to follow.
/// </summary>
public class NationalGameRewardData
{
    public Selrevio.Proto.GameAward GameAward;
    public int BlueSquarePower;
    public int RedSquarePower;
    public int popRank;
    public NationalGameTotalGameRewardData NationalGameTotalGameRewardData;
}
public class DlgNationalGameGameReward : DlgBase
{
    public static DlgNationalGameGameReward _ins = new DlgNationalGameGameReward();
    /// <summary>
    /// Keeps the last payload, since a null param leaves the previous value in place.
    /// </summary>
    private NationalGameRewardData _gameAward;
    private UIText _title;
    private UIText _gameName;
    private UnityEngine.GameObject _item;
    private UIText _blueSquarePower;
    private UIText _redSquarePower;
    private GmTimer _gmTimer;
    

    public override void Open(System.Action closeF, UnityEngine.Transform trs, object param)
    {
        if (param != null)
        {
            _gameAward = param as NationalGameRewardData;
        }
        LoadPrefab("DlgNationalGameGameReward", closeF, trs);
        // Pushes onto the shared name stack so the back button closes only the topmost dialog.
        // OnCloseButtonClick and the auto-close timer pop it.
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void OnInit(UnityEngine.GameObject Go)
    {
        var relatedGameObject = m_Dlg.relatedGameObject;
        
        _title = relatedGameObject[0].GetComponent<UIText>();
        _gameName = relatedGameObject[1].GetComponent<UIText>();
        _item = relatedGameObject[2];
        _blueSquarePower = relatedGameObject[3].GetComponent<UIText>();
        _redSquarePower = relatedGameObject[4].GetComponent<UIText>();
        
        SetEvent(10, -1, OnCloseButtonClick);
    }
    
    public override void OnShow()
    {
        base.OnShow();
        // Without a payload the dialog closes at once and sets no timer.
        if (_gameAward == null)
        {
            Close();
            return;
        }
        // Team 1 is blue and 2 is red; any other value leaves the title text as it already was.
        // Game ids 1, 3 and 4 are handled the same way below.
        switch (_gameAward.GameAward.WinTeam)
        {
            case 1:
                _title.SetText("蓝队获胜");
                break;
            case 2:
                _title.SetText("红队获胜");
                break;
        }
        switch (_gameAward.GameAward.AwardGameId)
        {
            case 1:
                _gameName.SetText("答题游戏");
                break;
            case 4:
                _gameName.SetText("找元素游戏");
                break;
            case 3:
                _gameName.SetText("拔河游戏");
                break;
        }
        _blueSquarePower.SetText($"蓝队力量: {_gameAward.BlueSquarePower}");
        _redSquarePower.SetText($"红队力量: {_gameAward.RedSquarePower}");
        // Only the first award is shown; an empty list leaves the item slot in its previous state.
        Selrevio.Proto.AwardList awardList = _gameAward.GameAward.AwardList.Count > 0 ? _gameAward.GameAward.AwardList[0] : null;
        if (awardList != null)
        {
            _item.SetActive(true);
            var relatedGameObject = _item.GetComponent<UIItem>().relatedGameObject;
            // Paths ending in .svga play as an animation in slot 1; any other path loads into the
            // image in slot 0, which is resized after loading. Slot 2 shows the title plus its
            // suffix.
            if (awardList.Pic.EndsWith(".svga"))
            {
                relatedGameObject[0].SetActive(false);
                relatedGameObject[1].SetActive(true);
                relatedGameObject[1].GetComponent<SvgaComponent>().PlaySvga(awardList.Pic);
            }
            else
            {
                relatedGameObject[0].SetActive(true);
                relatedGameObject[1].SetActive(false);
                HttpLoad.inst.LoadGif(awardList.Pic, relatedGameObject[0].GetComponent<UIImage>(), (() =>
                {
                    AdjustImageSize(relatedGameObject[0].GetComponent<UIImage>());
                }), false);
            }
            relatedGameObject[2].GetComponent<UIText>().SetText(awardList.Title + awardList.TitleSuffix);
        }

        // A one-shot 5 s delta timer closes the dialog automatically, and OnHide removes it so an
        // early close does not leave it pending.
        _gmTimer = TimerManager.Instance.CreateTimer(TimerType.Delta, false, 5f,
            delegate
            {
                // Popped before the ranking dialog pushes its own name on top of this one.
                if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
                {
                    UINameStack.Pop();
                    if (UINameStack.Count > 0)
                    {
                        TopUIName = UINameStack.Peek();
                    }
                }
                if (_gameAward.popRank == 1 && !DlgNationalGameTotalGameReward._ins.m_OnOpen)
                {
                    DlgNationalGameTotalGameReward._ins.Open(null, null, _gameAward.NationalGameTotalGameRewardData);
                }

                Close();
            });
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        if (_gmTimer != null)
        {
            TimerManager.Instance.RemoveTimer(_gmTimer);
        }
    }

    private void OnCloseButtonClick(int a, object b)
    {
        // Opens the total-reward dialog first, then closes; the name is popped after Close, and
        // only if it is still on top.
        if (_gameAward.popRank == 1 && !DlgNationalGameTotalGameReward._ins.m_OnOpen)
        {
            DlgNationalGameTotalGameReward._ins.Open(null, null, _gameAward.NationalGameTotalGameRewardData);
        }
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
        // Ignores back presses unless this dialog's name is at the top.
        if (TopUIName == mz_Name)
        {
            OnCloseButtonClick(0,null);
        }
    }

    void AdjustImageSize(UIImage uiImage)
    { 
        // Does nothing once the dialog has closed, because the image load callback can arrive
        // after that.
        if (!m_OnOpen) return; 
        var fitter = uiImage.GetComponent<UnityEngine.UI.ContentSizeFitter>(); 
        UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(uiImage.rectTransform); 
        // Rebuilds the image's layout once for each LayoutGroup under it, so nested layouts settle
        // before the size is read.
        var layouts = uiImage.rectTransform.GetComponentsInChildren<UnityEngine.UI.LayoutGroup>();
        if (null != layouts)
        {
            for (int i = 0; i < layouts.Length; i++)
            {
                UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(uiImage.rectTransform);
            }
        }

        Debugger.Log("SetPackItemDetailData===:" + uiImage.rectTransform.sizeDelta);
        // The fitter modes are cleared so the size set below is not recomputed. Width becomes 125
        // and height keeps the loaded aspect ratio; for example, 250×100 becomes 125×50.
        fitter.horizontalFit = UnityEngine.UI.ContentSizeFitter.FitMode.Unconstrained;
        fitter.verticalFit = UnityEngine.UI.ContentSizeFitter.FitMode.Unconstrained;
        var size = uiImage.rectTransform.sizeDelta;
        float height = size.y / size.x * 125f;
        size = new UnityEngine.Vector2(125, height);
        uiImage.rectTransform.sizeDelta = size;
    }
}
