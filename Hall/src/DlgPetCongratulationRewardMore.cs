/*
 * Shows a dialog that lists a batch of lottery rewards, and also holds the cell helpers for the
 * pet donation dropdown. Open takes a list of LotteryList, loads the prefab and pushes the dialog
 * name onto UINameStack. OnShow then clones one item per reward: .svga pictures play directly, and
 * other pictures load through a coroutine that first sends a HEAD request and, once loaded,
 * resizes the image to a width of 125. PetDonateDropDownItem wraps a dropdown cell's widgets in a
 * dictionary and fills them from PetDonateDropdpwnData for DlgPetDonate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using Selrevio;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using IxsaRa;

/// <summary>
/// 祝贺获得更多抽取
/// </summary>
public class DlgPetCongratulationRewardMore : DlgBase
{
    public static DlgPetCongratulationRewardMore _ins = new DlgPetCongratulationRewardMore();

    private List<LotteryList> _awardList;
    private Transform _gridViewTransform;
    private GameObject _petRewardItemPrefab;
    private RectTransform _content;

    public override void Open(Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            // A null param keeps the list from an earlier opening of this shared instance. A param
            // of another type sets the list to null, and OnShow then closes the dialog.
            _awardList = param as List<LotteryList>;
        }

        base.LoadPrefab("DlgPetCongratulationRewardMore", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void OnInit(GameObject go)
    {
        // Prefab wiring: 0 is the grid the reward items are parented to, 1 is the item template,
        // and 2 is the content rect whose layout is rebuilt.
        GameObject[] relatedGameObject = m_Dlg.relatedGameObject;
        _gridViewTransform = relatedGameObject[0].transform;
        _petRewardItemPrefab = relatedGameObject[1];
        _content = relatedGameObject[2].GetComponent<RectTransform>();

        SetEvent((int) UI_EVENT_TYPE.Click, 100, OnCloseBtnClick);
    }

    private void OnCloseBtnClick(int a, object b)
    {
        Close();

        // Pops only when this dialog's name is on top, so a dialog opened above it keeps its
        // entry; TopUIName then falls back to the next entry.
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
        if (TopUIName == mz_Name)
        {
            OnCloseBtnClick(0, null);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshPetView", null);
        if (_awardList == null)
        {
            Close();
            return;
        }
        
        for (int i = 0; i < _awardList.Count; i++)
        {
            LotteryList item = _awardList[i];
            GameObject go = UnityEngine.Object.Instantiate(_petRewardItemPrefab, _gridViewTransform, false);
            go.SetActive(true);
            GameObject[] relatedGameObject = go.GetComponent<UIItem>().relatedGameObject;
            // Item child 0 is the static image, 1 is the SVGA player and 2 is the title text. An
            // .svga picture hides the image and plays in child 1.
            if (item.pic.EndsWith(".svga"))
            {
                SvgaComponent svga = relatedGameObject[1].GetComponent<SvgaComponent>();
                svga.gameObject.SetActive(true);
                relatedGameObject[0].SetActive(false);
                svga.PlaySvga(item.pic, null);
                
            }
            else
            {
                // Runs on UIManager.instance, so the coroutine can finish after this dialog
                // closes; AdjustImageSize checks m_OnOpen for that case.
                UIManager.instance.StartCoroutine(LoadGif(relatedGameObject[0].GetComponent<UIImage>(), item.pic));
            }
            relatedGameObject[2].GetComponent<UIText>().SetText(item.title);
        }
        // The loop below repeats this same rebuild of the content once for each LayoutGroup found
        // under it.
        LayoutRebuilder.ForceRebuildLayoutImmediate(_content);

        LayoutGroup[] layoutGroups = _content.GetComponentsInChildren<LayoutGroup>();
        if (layoutGroups != null)
        {
            for (int i = 0; i < layoutGroups.Length; i++)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(_content);
            }
        }

    }
    
    /// <summary>
    /// If request.url differs from the original URL after the HEAD request, that URL is loaded
    /// instead. A failed request still loads the original URL and logs the error. Every branch
    /// passes AdjustImageSize as the completion callback.
    /// </summary>
    private IEnumerator LoadGif(UIImage uiImage,string url)
    {
        UnityWebRequest request = UnityWebRequest.Head(url);
        yield return request.SendWebRequest();
        if (request.result == UnityWebRequest.Result.Success)
        {
            // 处理重定向后的最终 URL
            if (request.url != url)
            {
                Debugger.Log("重定向后的 URL: " + request.url);
                HttpLoad.inst.LoadGif(request.url, uiImage, () => AdjustImageSize(uiImage));
            }
            else
            {
                HttpLoad.inst.LoadGif(url, uiImage, () => AdjustImageSize(uiImage));           
                Debugger.Log("没有发生重定向的url:" + url);
            }
        }
        else
        {
            HttpLoad.inst.LoadGif(url, uiImage, () => AdjustImageSize(uiImage));
            Debugger.LogError("请求失败: " + request.error);
        }
    }
    
    
    private void AdjustImageSize(UIImage uiImage)
    {
        if (!m_OnOpen)
        {
            return;
        }
        // Rebuilds the layout first so sizeDelta holds the size the fitter produced, then switches
        // the fitter off so it no longer overrides the size set below.
        ContentSizeFitter contentSizeFitter = uiImage.GetComponent<ContentSizeFitter>();

        LayoutRebuilder.ForceRebuildLayoutImmediate(uiImage.rectTransform);

        LayoutGroup[] layoutGroups = uiImage.rectTransform.GetComponentsInChildren<LayoutGroup>();
        if (layoutGroups != null)
        {
            for (int i = 0; i < layoutGroups.Length; i++)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(uiImage.rectTransform);
            }
        }
        Debugger.Log("SetPackItemDetailData===:" + uiImage.rectTransform.sizeDelta.ToString());

        contentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
        contentSizeFitter.verticalFit = ContentSizeFitter.FitMode.Unconstrained;
        
        Vector2 imagSize = uiImage.rectTransform.sizeDelta;
        // Keeps the aspect ratio at a fixed width of 125: a fitted size of 200 by 300 gives a
        // scale of 1.5 and ends as 125 by 187.5.
        float scale = imagSize.y / imagSize.x;
        float height = 125 * scale;
        imagSize = new Vector2(125,height);
        uiImage.rectTransform.sizeDelta = imagSize;

    }
        
    
    
    
}

/// <summary>
/// One donation choice. CoinUrl is the row icon, CoinCount is the amount shown and selected, and
/// Value is stored on the row's button.
/// </summary>
public class PetDonateDropdpwnData
{
    public string CoinUrl { get; set; }
    public int CoinCount { get; set;}
    public int Value { get; set; }
}


/// <summary>
/// 宠物投喂每个item的item
/// </summary>
public static class PetDonateDropDownItem
{
    /// <summary>
    /// Maps the keys trs, CoinCount, Coin and DrItemBtn to the cell transform and its children 0, 1
    /// and 2, so SetItem can refill a recycled cell without searching for them again.
    /// </summary>
    public static Dictionary<string, object> Make(Transform tr)
    {
        GameObject[] relatedGameObject = tr.GetComponent<UIItem>().relatedGameObject;
        return new Dictionary<string, object>()
        {
            {"trs", tr},
            {"CoinCount", relatedGameObject[0].GetComponent<UIText>()},
            {"Coin", relatedGameObject[1].GetComponent<UIImage>()},
            {"DrItemBtn", relatedGameObject[2].GetComponent<UIButton>()}
        };
    }

    public static void SetItem(Dictionary<string, object> aItem, PetDonateDropdpwnData data)
    {
        Tp<UIText>.Get(aItem["CoinCount"]).text = data.CoinCount.ToString();
        
        HttpLoad.inst.LoadGif(data.CoinUrl, Tp<UIImage>.Get(aItem["Coin"]));
        // ID 8000 matches the Click handler that DlgPetDonate registers for the row buttons.
        Tp<UIButton>.Get(aItem["DrItemBtn"]).controlID = 8000;
        Tp<UIButton>.Get(aItem["DrItemBtn"]).value = data.Value;
    }
}
