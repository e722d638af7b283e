/*
 * Runs a lottery panel whose 16 child cells are reordered so that 12 of them form a ring that
 * lights up one cell at a time. Awake builds the ring and the odds list, and SetData fills the
 * cells, the prices and the luck bar. IdleAnim cycles the highlight until StartAnim stops it,
 * stores the server result and spins a tween onto the target cell. When the spin ends, OnAimEnd
 * notifies DlgAvatar, holds the highlight, builds the result panel through OpenPrizeResult,
 * refreshes luck and clears DlgDrawPrize's drawPrizeing flag. The field index, the lit ring slot,
 * is shared by both tweens, RefreshIndex and OnAimEnd, and StartAnim must set drawPrizeData before
 * OpenPrizeResult reads it.
 */
using Common.Config;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DrawPrizeUI : MonoBehaviour
{
    /// <summary>
    /// More rewards than this switch the result panel from the single-row layout to the multi-row
    /// one; for example, 10 rewards use multi-row and 5 use single-row.
    /// </summary>
    private const int oneLintCount = 5;

    public Ease ease = Ease.OutBack;
    public UIImage bg;
    public UIImage blackBg;
    public GameObject xingYunZhiObj;
    public GameObject boomObj;
    public GameObject titleFx;
    public GameObject btnOne;
    public GameObject btnTen;
    public UIImage closeBtnImg;
    public UIImage questionBtnImg;
    public UIImage oneDiamondImg;
    public UIImage tenDiamondImg;
    [Space(20)]
    public UIText luckTitle;
    public UIText luckNum;
    public Image luckPercent;
    public Transform itemListRoot;
    public GameObject drawPrizeObj;
    public GameObject descObj;
    public DrawPrizeDescItem descItem;
    public UIText oneDiamondText;
    public UIText tenDiamondText;
    public UIText descText;
    /// <summary>
    /// accelerateT and highSpeedT only feed the phase marks aT and dT that StartAnim resets; with
    /// the defaults, dT is 0.083 + 0.254 = 0.337.
    /// </summary>
    public float accelerateT = 0.083f;
    public float highSpeedT = 0.254f;
    public float accelerateV = 30f;
    public float decelerateV = 10f;
    private const float animLastWaitTime = 0.5f;

    private const float aimEndWaitTime = 0.5f;

    private const float prizeResultItemShowInterval = 0.033f;
    [Space(20)]
    public GameObject itemInfoObj;
    public DrawPrizeItem itemInfoIcon;
    public UIText itemInfoName;
    public UIText itemInfoType;
    public UIText itemInfoNum;
    public UIText itemInfoDescription;
    public GameObject itemInfoObj_btn;
    public DrawPrizeItem itemInfoIcon_btn;
    public UIText itemInfoName_btn;
    public UIText itemInfoType_btn;
    public UIText itemInfoNum_btn;
    public UIText itemInfoDescription_btn;
    [Space(20)]
    public GameObject prizeResult;
    public GameObject prizeResultOneLine;
    public GameObject prizeResultMulLine;
    public Transform prizeResultOneRoot;
    public Transform prizeResultMulRoot;
    public GameObject prizeResultOneItem;
    public GameObject prizeResultMulItem;
    public GameObject prizeResultConfirmOneBtn;
    public GameObject prizeResultConfirmTenBtn;
    List<DrawPrizeItem> prizeResultItemList = new List<DrawPrizeItem>();

    #region Prize Roulette
    /// <summary>
    /// StartAnim resets this roulette state; RefreshIndex reads d and lastD to step the ring.
    /// </summary>
    int targetIndex;
    float s;
    float d;
    int lastD;
    float t;
    int index;
    float aT;
    float dT;
    bool lastMove;
    bool isSame;
    const float minS = 0.1f;
    #endregion
    /// <summary>
    /// Clones the descItem template under its own parent for each config entry with a positive
    /// rewardPercentage, so entries at zero or below get no row. Removing ".0" turns 0.05,
    /// formatted as "5.0%", into "5%", while 0.125 stays "12.5%".
    /// </summary>
    private void InitDesc()
    {
        ConfLotteryAvatarClothes.ForEach(one =>
        {
            float f = one.rewardPercentage;
            if (f > 0)
            {
                GameObject newItem = Instantiate(descItem.gameObject, descItem.transform.parent);
                string s = f.ToString("0.0%");
                s = s.Replace(".0", string.Empty);
                newItem.GetComponent<DrawPrizeDescItem>().SetData(one.rewardName, s);
            }
        });
    }

    public void OpenItemInfo(DrawPrizeSC.PackData data)
    {
        bool _is10er = false;
        if (_is10er)
        {
            itemInfoName_btn.text = "123";

            itemInfoType_btn.text = "123";

            itemInfoNum_btn.text = "123";

            itemInfoDescription_btn.text = "123";
        }
        else
        {
            itemInfoName.text = data.rewardIconID;

            itemInfoType.text = "123";

            itemInfoNum.text = "123";

            itemInfoDescription.text = "123";
        }

        itemInfoObj.SetActive(!_is10er);
        itemInfoObj_btn.SetActive(_is10er);
    }
    public void CloseItemInfo()
    {
        itemInfoObj.SetActive(false);
        itemInfoObj_btn.SetActive(false);
    }

    /// <summary>
    /// Maps ring slot i to child itemListIndex[i]. Children 5, 6, 9 and 10 are never in the ring,
    /// and the 12 entries must match animItemCount for the modulo in the animations.
    /// </summary>
    List<int> itemListIndex = new List<int>()
    {
        0,
        1,
        2,
        3,

        7,

        11,

        15,
        14,
        13,
        12,

        8,
        4
    };
    List<DrawPrizeItem> drawPrizeItemList;
    const int itemCount = 16;
    public const int animItemCount = 12;
    DoDrawPrizeSC.Data drawPrizeData;
    /// <summary>
    /// Sorts the reward list in place by quality from high to low, then by itemId from high to low;
    /// with qualities 3 and 1 the comparer returns 1 - 3 = -2, which puts the quality-3 item first.
    /// </summary>
    void SortRewardsItems()
    {
        if (drawPrizeData.rewardsItems != null)
        {
            drawPrizeData.rewardsItems.Sort((a, b) =>
            {
                int q1 = DrawPrizeItem.GetItemQuality(a.itemId);
                int q2 = DrawPrizeItem.GetItemQuality(b.itemId);
                if (q1 != q2)
                {
                    return q2 - q1;
                }
                else
                {
                    return b.itemId - a.itemId;
                }
            });
        }
    }
    /// <summary>
    /// Rebuilds the result panel from drawPrizeData. It picks the layout by reward count, removes
    /// old clones while keeping the template, then clones the template once per sorted reward. With
    /// no data it logs and shows the panel with an empty item list, so ShowPrizeResultItem reveals
    /// nothing.
    /// </summary>
    public void OpenPrizeResult()
    {
        prizeResultItemList.Clear();
        if (drawPrizeData == null)
        {
            Debug.LogError("drawPrizeData == null");
            prizeResult.SetActive(true);
            return;
        }
        SortRewardsItems();
        bool isOnline = drawPrizeData.rewardsItems.Count > oneLintCount;
        prizeResultOneLine.SetActive(!isOnline);
        prizeResultMulLine.SetActive(isOnline);
        Transform root = isOnline ? prizeResultMulRoot : prizeResultOneRoot;
        GameObject item = isOnline ? prizeResultMulItem : prizeResultOneItem;
        for (int i = 0; i < root.childCount; i++)
        {
            if (root.GetChild(i).gameObject != item)
            {
                // Destroy takes effect at frame end, so childCount and the GetChild indices stay
                // stable during this loop.
                Destroy(root.GetChild(i).gameObject);
            }
        }
        for (int i = 0; i < drawPrizeData.rewardsItems.Count; i++)
        {
            GameObject tmp = Instantiate(item, root);
            DrawPrizeItem one = tmp.GetComponent<DrawPrizeItem>();
            prizeResultItemList.Add(one);
            one.SetPrizeResultData(drawPrizeData.rewardsItems[i]);
            tmp.gameObject.SetActive(false);//因为要轮流播放，所以一开始全部隐藏
        }
        prizeResult.SetActive(true);
    }
    /// <summary>
    /// Reveals result items in list order, one every 0.033 s, so 10 rewards take about 0.33 s.
    /// </summary>
    public IEnumerator ShowPrizeResultItem()
    {
        if (prizeResultItemList.Count < 1)
        {
            yield break;
        }
        for (int i = 0; i < prizeResultItemList.Count; i++)
        {
            prizeResultItemList[i].gameObject.SetActive(true);
            yield return new WaitForSeconds(prizeResultItemShowInterval);
        }
    }
    public void ShowPrizeResultConfirmBtn(bool active)
    {
        prizeResultConfirmOneBtn.SetActive(active);
        prizeResultConfirmTenBtn.SetActive(active);
    }
    public void ClosePrizeResult()
    {
        prizeResult.SetActive(false);
        ShowPrizeResultConfirmBtn(false);
    }
    public void SetMode(bool isDrawPrizeMode)
    {
        drawPrizeObj.SetActive(isDrawPrizeMode);
        descObj.SetActive(!isDrawPrizeMode);
    }
    public void SetLuck(int luckyVal, float maxLuckyVal)
    {
        luckNum.text = string.Format("{0}", luckyVal);
        // The division is in floats because maxLuckyVal is a float; 30 out of 100 fills 0.3 of the
        // bar.
        luckPercent.fillAmount = luckyVal / maxLuckyVal;
    }
    public void SetData(DrawPrizeSC.Data data)
    {
        SetMode(true);
        SetLuck(data.luckyVal, data.maxLuckyVal);
        foreach (DrawPrizeSC.PackData a in data.cfgLotteryRewardsList)
        {
            // positionID is 1-based, so positionID 1 fills ring slot 0; out-of-range ids are only
            // logged.
            int index = a.positionID - 1;
            if (index >= 0 && index < data.cfgLotteryRewardsList.Count)
            {
                drawPrizeItemList[index].SetData(a, index);
            }
            else
            {
                Debug.LogError(string.Format("cfgLotteryRewardsList positionID = {0}", a.positionID));
            }
        }
        oneDiamondText.text = string.Format("{0}", data.price);
        tenDiamondText.text = string.Format("{0}", data.priceTen);
    }
    /// <summary>
    /// Tweens t from 0 to 30 over 10 s linearly, and the incremental loop keeps it climbing from 30
    /// to 60 and onward. The highlight therefore moves 3 slots a second and wraps every 12. Each
    /// step stops the previously lit slot before lighting the new one, and StopIdleAnim kills the
    /// tween by the id "abc".
    /// </summary>
    public void IdleAnim()
    {
        float t = 0;
        index = 0;
        DOTween.To(() => t, x =>
        {
            drawPrizeItemList[index].StopAnim();
            t = x;
            index = (int)(t % animItemCount);
            drawPrizeItemList[index].PlayAnim();
        }, 30, 10).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental).SetId("abc");
    }

    public void StopIdleAnim()
    {
        DOTween.Kill("abc");
        foreach (var one in drawPrizeItemList)
        {
            one.StopAnim();
        }
    }
    /// <summary>
    /// Continues from the slot after the current one up to 48 + targetIndex, which is four rings of
    /// 12 plus the target, so the final index equals targetIndex for values 0 to 11. From index 3
    /// with targetIndex 5, it tweens 4 to 53 over 3.2 s with InOutQuad and stops at 53 % 12 = 5.
    /// </summary>
    public void StartAnim(int targetIndex, DoDrawPrizeSC.Data data)
    {
        StopIdleAnim();
        drawPrizeData = data;
        foreach (var one in drawPrizeItemList)
        {
            one.StopAnim();
        }
        this.targetIndex = targetIndex;
        s = minS;
        d = 0;
        lastD = int.MinValue;
        t = 0;
        aT = accelerateT;
        dT = accelerateT + highSpeedT;
        lastMove = false;
        isSame = false;
        float index_ = index + 1;
        float target = 48 + targetIndex;
        float dur = 3.2f;
        DOTween.To(() => index_, x =>
        {
            drawPrizeItemList[index].StopAnim();
            index_ = x;
            index = (int)(index_ % animItemCount);
            drawPrizeItemList[index].PlayAnim();
        }, target, dur).SetEase(Ease.InOutQuad).OnComplete(() =>
        {
            StartCoroutine(OnAimEnd());
        });
    }
    /// <summary>
    /// Needs exactly itemCount children; otherwise it logs and leaves drawPrizeItemList unset,
    /// although the later methods index into it. Each ring cell's btn.value is set to its ring
    /// slot, not its child index.
    /// </summary>
    void InitItemList()
    {
        if (itemListRoot.childCount != itemCount)
        {
            Debugger.LogError(string.Format("itemListRoot childCount != {0}", itemCount));
            return;
        }
        List<DrawPrizeItem> tmp = new List<DrawPrizeItem>();
        for (int i = 0; i < itemCount; i++)
        {
            DrawPrizeItem one = itemListRoot.GetChild(i).GetComponent<DrawPrizeItem>();
            tmp.Add(one);
        }
        drawPrizeItemList = new List<DrawPrizeItem>();
        for (int i = 0; i < itemListIndex.Count; i++)
        {
            drawPrizeItemList.Add(tmp[itemListIndex[i]]);
            tmp[itemListIndex[i]].btn.value = i;
        }
    }
    /// <summary>
    /// Steps the ring one slot whenever the integer part of d changes, wrapping at animItemCount.
    /// lastD starts at int.MinValue, so the first call always steps; for example, d going from 2.7
    /// to 3.1 moves index from 5 to 6.
    /// </summary>
    void RefreshIndex()
    {
        int d_ = (int)d;
        int index_ = index;
        if (lastD != d_)
        {
            lastD = d_;
            index_++;
            index_ %= animItemCount;
        }
        if (index != index_)
        {
            drawPrizeItemList[index].StopAnim();
            index = index_;
            drawPrizeItemList[index].PlayAnim();
        }
    }
    void BgAnim()
    {
        DisBtn();
        // bg pops from half scale and fades in over 0.1665 s, while blackBg fades from transparent
        // back to the colour it had on entry over 0.5328 s.
        float time = 0.333f / 2;
        bg.transform.localScale = Vector3.one / 2;
        bg.color = new Color(1, 1, 1, 0);
        bg.transform.DOScale(Vector3.one, time).SetEase(ease);
        bg.DOColor(new Color(1, 1, 1, 1), time);
        time = 0.5328f;
        Color blackBgColor = blackBg.color;
        blackBg.color = new Color(blackBgColor.r, blackBgColor.g, blackBgColor.b, 0);
        blackBg.DOColor(blackBgColor, time);
    }
    public void DisBtn()
    {
        closeBtnImg.color = new Color(1, 1, 1, 0);
        questionBtnImg.color = new Color(1, 1, 1, 0);
        oneDiamondImg.color = new Color(1, 1, 1, 0);
        tenDiamondImg.color = new Color(1, 1, 1, 0);
        oneDiamondText.color = new Color(1, 1, 1, 0);
        tenDiamondText.color = new Color(1, 1, 1, 0);
    }
    public void PlayBtnAnim()
    {
        float time = 0.333f;
        closeBtnImg.DOColor(new Color(1, 1, 1, 1), time);
        questionBtnImg.DOColor(new Color(1, 1, 1, 1), time);
        oneDiamondImg.DOColor(new Color(1, 1, 1, 1), time);
        tenDiamondImg.DOColor(new Color(1, 1, 1, 1), time);
        // Rebuilds the layouts that hold the price texts so they fit the text set by SetData
        // before the texts fade in.
        LayoutRebuilder.ForceRebuildLayoutImmediate(oneDiamondText.transform.parent.GetComponent<RectTransform>());
        LayoutRebuilder.ForceRebuildLayoutImmediate(tenDiamondText.transform.parent.GetComponent<RectTransform>());
        oneDiamondText.DOColor(new Color(1, 1, 1, 1), time);
        tenDiamondText.DOColor(new Color(1, 1, 1, 1), time);
    }

    /// <summary>
    /// Makes each ring cell visible and starts its icon animation one frame apart, so the 12 cells
    /// that OnEnable hid appear over 12 frames.
    /// </summary>
    public IEnumerator ShowPrizeItem()
    {
        if (drawPrizeItemList.Count < 1)
        {
            yield break;
        }
        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        for (int i = 0; i < drawPrizeItemList.Count; i++)
        {
            drawPrizeItemList[i].uiRoot.SetActive(true);
            drawPrizeItemList[i].PlayIconAnim();
            yield return wait;
        }
    }

    /// <summary>
    /// Runs after the spin tween, with index on the winning slot.
    /// </summary>
    private IEnumerator OnAimEnd()
    {
        DlgAvatar._ins.OnDrawPrize(drawPrizeData.rewardsItems);
        yield return new WaitForSeconds(aimEndWaitTime);//这段等待是动画高亮时候的等待
        drawPrizeItemList[index].SetAnimLast(true);
        yield return new WaitForSeconds(animLastWaitTime);
        OpenPrizeResult();
        drawPrizeItemList[index].SetAnimLast(false);//OpenPrizeResult();须在SetAnimLast(false)之前
        // Resetting index to 0 makes the next IdleAnim or spin start from slot 0.
        index = 0;
        foreach (var one in drawPrizeItemList)
        {
            one.StopAnim();
        }
        // The luck bar takes its value from the draw result but its maximum from DlgDrawPrize.
        SetLuck(drawPrizeData.luckyVal, DlgDrawPrize._ins.maxLuckyVal);
        DlgDrawPrize._ins.drawPrizeing = false;
    }
    private void Awake()
    {
        InitItemList();
        InitDesc();
        descText.text = DlgAvatar.GetConfLocalize(10020096);
    }

    /// <summary>
    /// Hides every ring cell so ShowPrizeItem can reveal them, and replays the entry animation each
    /// time the panel is enabled.
    /// </summary>
    private void OnEnable()
    {
        index = 0;
        foreach (var one in drawPrizeItemList)
        {
            one.uiRoot.SetActive(false);
        }
        BgAnim();
    }

    private void OnDisable()
    {
        UIManager.instance.StopAllCoroutines();
    }
}
