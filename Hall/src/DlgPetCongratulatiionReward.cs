/*
 * Shows a grid of lottery rewards passed to Open as a List<LotteryList>, one row per award with
 * its title and either an SVGA animation or a remote image. Image rows run LoadGif as a coroutine
 * on UIManager.instance; it sends a HEAD request first and, once the image loads, AdjustImageSize
 * scales it to a fixed width. After all rows exist, the layout under _bg is rebuilt so the grid
 * sizes itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using IxsaRa;
using GameCode.Scripts.Manager;

public class DlgPetCongratulatiionReward : DlgBase
{
    public static DlgPetCongratulatiionReward _ins = new DlgPetCongratulatiionReward();
    List<LotteryList> _awardList;
    Transform _gridViewTransform;
    GameObject _petRewardItemPrefab;
    Transform _bg;
    public override void Open(Action closeF, UnityEngine.Transform trs, object param)
    {
        if (param != null)
        {
            // A param of another type becomes null, and OnShow then closes the dialog.
            _awardList = param as List<LotteryList>;
        }
        LoadPrefab(this.GetType().Name, closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }
    
    public override void OnInit(UnityEngine.GameObject go)
    {
        var obj = m_Dlg.relatedGameObject;

        _gridViewTransform = obj[0].transform;
        _petRewardItemPrefab = obj[1];
        _bg = obj[2].transform;
        
        SetEvent(UIEventType.Click, 100, OnCloseBtnClick);
    }

    void OnCloseBtnClick(int a, object b)
    {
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
        if (TopUIName == mz_Name)
            OnCloseBtnClick(0, null);
    }

    public override void OnShow()
    {
        base.OnShow();
        LE_Event_Mgr.Get().DispatchEvent("UI_RefreshPetView",null);
        
        if (_awardList == null)
        {
            Close();
            return;
        }
        
        for (var i = 0;i < _awardList.Count;i++)
        {
            var item = _awardList[i];
            var go = GameObject.Instantiate(_petRewardItemPrefab, _gridViewTransform, false);
            go.SetActive(true);
            var uiItem = go.GetComponent<UIItem>();
            var icon = uiItem.relatedGameObject[0];
            var svga = uiItem.relatedGameObject[1].GetComponent<SvgaComponent>();
            var label = uiItem.relatedGameObject[2].GetComponent<UIText>();

            // A pic ending in .svga plays in the row's SvgaComponent and hides the image; any
            // other pic is loaded as an image asynchronously.
            if (item.pic.EndsWith(".svga"))
            {
                svga.gameObject.SetActive(true);
                icon.SetActive(false);
                svga.PlaySvga(item.pic);
            }else
            {
                // The coroutine runs on UIManager.instance and can finish after this dialog
                // closes, which AdjustImageSize handles by checking m_OnOpen.
                UIManager.instance.StartCoroutine(LoadGif(icon.GetComponent<UIImage>(),item.pic));
            }
            
            label.SetText(item.title);
        }
        // Rebuilds _bg once, then once more for each LayoutGroup found beneath it.
        LayoutRebuilder.ForceRebuildLayoutImmediate(_bg.rectTransform());
        var contentSizeFitter = _bg.rectTransform().GetComponentsInChildren<LayoutGroup>();
        if (contentSizeFitter is { Length: > 0 })
        {
            for (var i = 0; i < contentSizeFitter.Length; i++)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(_bg.rectTransform());
            }
        }
        
    }

    IEnumerator LoadGif(UIImage uiImage,string url)
    {
        // When request.url differs from the URL sent, that address is loaded. Otherwise, and also
        // when the request fails, the original URL is loaded, so the image is attempted in every
        // case.
        var request = UnityWebRequest.Head(url);
        yield return request.SendWebRequest();
        if (request.result == UnityWebRequest.Result.Success)
        {
            if (request.url != url)
            {
                Debugger.Log("重定向后的 URL: " + request.url);
                HttpLoad.inst.LoadGif(request.url, uiImage,() =>
                {
                    AdjustImageSize(uiImage);
                });
            }
            else
            {
                HttpLoad.inst.LoadGif(url, uiImage,() =>
                {
                    AdjustImageSize(uiImage);
                });
                Debugger.Log("没有发生重定向的url:"+url);
            }
            
        }
        else
        {
            HttpLoad.inst.LoadGif(url, uiImage,() =>
            {
                AdjustImageSize(uiImage);
            });
            Debugger.LogError("请求失败: " + request.error);
        }
    }
    
    void AdjustImageSize(UIImage uiImage)
    {
        // The image can finish loading after the dialog has closed; in that case nothing is
        // resized.
        if (!m_OnOpen)
        {
            return;
        }
        var fitter = uiImage.GetComponent<ContentSizeFitter>();
        // 强制刷新布局，使尺寸生效
        LayoutRebuilder.ForceRebuildLayoutImmediate(uiImage.rectTransform);
        var contentSizeFitter = uiImage.rectTransform.GetComponentsInChildren<LayoutGroup>();
        if (contentSizeFitter != null)
        {
            for (var i = 0; i < contentSizeFitter.Length; i++)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(uiImage.rectTransform);
            }
        }
        Debugger.Log("SetPackItemDetailData===:" + uiImage.rectTransform.sizeDelta);
        // The fitter is switched off before sizeDelta is set, so it does not recalculate the size
        // that is about to be written.
        fitter.horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
        fitter.verticalFit = ContentSizeFitter.FitMode.Unconstrained;
        var sizeDelata = uiImage.rectTransform.sizeDelta;
        // Width is fixed at 125, and height keeps the loaded aspect ratio: a 250 by 100 image
        // becomes 125 by 50.
        var height = (float)sizeDelata.y / (float)sizeDelata.x * 125f;
        var newDelata = new Vector2(125, height);
        uiImage.rectTransform.sizeDelta = newDelata;
    }
}
