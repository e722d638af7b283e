/*
 * Shows a grid of rank rewards from the RankAward list passed to Open, each cell with a title and
 * either an SVGA animation or an image. Images go through a coroutine that first sends a HEAD
 * request, loads from the request's url when it differs from the given one, and falls back to the
 * given url when the request fails. After each image loads, AdjustImageSize lets the layout
 * settle, then fixes the image at 125 units wide with its height scaled to keep the aspect ratio.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class DlgPetRankReward : DlgBase
{
    public static DlgPetRankReward _ins = new DlgPetRankReward();
    
    private List<RankAward> _awardList;
    private Transform _gridViewTransform;
    private GameObject _petRewardItemPrefab;

    public override void Open(Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            // A null param keeps the award list from an earlier opening.
            _awardList = param as List<RankAward>;
        }
        LoadPrefab("DlgPetRankReward", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void OnInit(GameObject go)
    {
        var list = m_Dlg.relatedGameObject;
        // Slots: 0 grid container, 1 cell template.
        _gridViewTransform = list[0].transform;
        _petRewardItemPrefab = list[1];
        SetEvent((int)UguiMaker.EventType.UIButton, 100, OnCloseBtnClick);
    }

    private void OnCloseBtnClick(int a, object b)
    {
        Close();
        if (UINameStack.Count > 0)
        {
            if (UINameStack.Peek() == mz_Name)
            {
                UINameStack.Pop();
                if (UINameStack.Count > 0)
                {
                    TopUIName = UINameStack.Peek();
                }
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
        // Broadcasts UI_RefreshPetView, which DlgPetFeed, for one, answers by refitting its panel.
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshPetView");
        if (_awardList==null)
        {
            Close();
            return;
        }
        for (int i = 0; i < _awardList.Count; i++)
        {
            var itemData = _awardList[i];
            var com = GameObject.Instantiate(_petRewardItemPrefab, _gridViewTransform, false);
            com.SetActive(true);
            var trfs = com.GetComponent<UIItem>().relatedGameObject;
            // A .svga suffix plays the animation in slot 1 and hides image slot 0; any other pic
            // loads into slot 0.
            if (itemData.pic.EndsWith(".svga"))
            {
                var animation = trfs[1].GetComponent<SvgaComponent>();
                animation.gameObject.SetActive(true);
                trfs[0].SetActive(false);
                animation.PlaySvga(itemData.pic);
            }
            else
            {
                // StartCoroutine needs a MonoBehaviour, so UIManager.instance hosts the loader.
                UIManager.instance.StartCoroutine(LoadGif(trfs[0].GetComponent<UIImage>(),itemData.pic));
            }
            trfs[2].GetComponent<UIText>().SetText(itemData.title);
        }
    }

    private IEnumerator LoadGif(UIImage uiImage,string url)
    {
        // Only headers are fetched here; the image itself is loaded by HttpLoad afterwards.
        UnityWebRequest request = UnityWebRequest.Head(url);
        yield return request.SendWebRequest();
    
        if (request.result == UnityWebRequest.Result.Success)
        {
            // 获取最终的 URL（经过所有重定向后）
            if (request.url != url)
            {
                // When the request's url differs from the given one, the differing url is the one
                // loaded.
                Debugger.Log("重定向后的 URL: " + request.url);
                HttpLoad.inst.LoadGif(request.url, uiImage, () =>
                {
                    AdjustImageSize(uiImage);
                });
            }
            else
            {
                HttpLoad.inst.LoadGif(url, uiImage, () =>
                {
                    AdjustImageSize(uiImage);
                });
                Debugger.Log("没有发生重定向的url:"+url);
            }
        }
        else
        {
            // On failure the original url is still loaded, so a failed HEAD request doesn't leave
            // the cell empty.
            HttpLoad.inst.LoadGif(url, uiImage, () =>
            {
                AdjustImageSize(uiImage);
            });
            Debugger.LogError("请求失败: " + request.error);
        }
    }
    
    private void AdjustImageSize(UIImage uiImage)
    {
        // The load callback can run at any later time; when m_OnOpen is false nothing is resized.
        if (!m_OnOpen)
        {
            return;
        }
        var contentSizeFitter = uiImage.GetComponent<ContentSizeFitter>();
        // Rebuilding first lets the ContentSizeFitter write its size into sizeDelta before it is
        // read; the loop repeats the rebuild once per LayoutGroup found under the image.
        LayoutRebuilder.ForceRebuildLayoutImmediate(uiImage.rectTransform);
        var gridView = uiImage.rectTransform.GetComponentsInChildren<LayoutGroup>();
        
        if (gridView!=null)
        {
            for (int i = 0; i < gridView.Length; i++)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(uiImage.rectTransform);
            }
        }
        Debugger.Log("SetPackItemDetailData===:"+uiImage.rectTransform.sizeDelta);
        
        // 调整大小
        contentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
        // With the fitter unconstrained it no longer overwrites the size set below.
        contentSizeFitter.verticalFit = ContentSizeFitter.FitMode.Unconstrained;
        var sizeDelta = uiImage.rectTransform.sizeDelta;
        // Keeps the aspect ratio at a fixed width of 125; a 250 by 100 image becomes 125 by 50.
        var height = sizeDelta.y / sizeDelta.x * 125f;
        sizeDelta = new Vector2(125f, height);
        uiImage.rectTransform.sizeDelta = sizeDelta;
    }
}
