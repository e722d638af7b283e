/*
 * Shows a dialog that lists the rewards of a bought pack. Open keeps the reward list passed as its
 * parameter and loads the dialog prefab. OnInit takes the scroll content and an item template from
 * the dialog's related objects, and wires two controls to close the dialog. Each OnShow clears old
 * items, clones the template once per reward, and loads each icon asynchronously. Icons taller
 * than 140 are resized once loaded.
 */
using System;
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using Selrevio;
using UnityEngine;
using UnityEngine.UI;

public class DlgBuyPackSuccess : DlgBase {
    public static DlgBuyPackSuccess _ins = new DlgBuyPackSuccess();

    GameObject _scrollViewContent;
    GameObject _rewardItemPrefab;
    private List<Reward> _buyPackSuccessParam;

    public override void Open(Action closeF, Transform trs, object param) {
        if (param != null) {
            // A null parameter leaves the list from an earlier Open in place, so the previous
            // rewards are shown again.
            _buyPackSuccessParam = (List<Reward>) param;
        }

        LoadPrefab("DlgBuyPackSuccess", closeF, trs, "");
    }

    public override void OnInit(GameObject go) {
        GameObject[] objArr = m_Dlg.relatedGameObject;
        _scrollViewContent = objArr[0];
        _rewardItemPrefab = objArr[1];
        // Both registered events route to OnConfirm, so either control closes the dialog.
        SetEvent(10, 1, OnConfirm);
        SetEvent(10, 2, OnConfirm);
    }

    public override void OnShow() {
        base.OnShow();
        // Walks the children backwards while removing them, and skips the template because it
        // lives among the children. Deactivating first hides each item at once, because Destroy
        // only takes effect at the end of the frame.
        for (int c = _scrollViewContent.transform.childCount - 1; c >= 0; c--) {
            GameObject child = _scrollViewContent.transform.GetChild(c).gameObject;
            if (child != _rewardItemPrefab) {
                child.SetActive(false);
                GameObject.Destroy(child);
            }
        }
        for (int i = 0; i < _buyPackSuccessParam.Count; i++) {
            // Passing false keeps the template's local layout values under the content transform.
            GameObject go = GameObject.Instantiate(_rewardItemPrefab, _scrollViewContent.transform, false);
            go.SetActive(true);
            go.GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIText>()
                .SetText(_buyPackSuccessParam[i].num + _buyPackSuccessParam[i].unit);
            var image = go.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIImage>();
            ContentSizeFitter contentSizeFilter = go.GetComponent<UIItem>().relatedGameObject[0]
                .GetComponent<ContentSizeFitter>();

            // The size check below runs in the callback because the image only has its real size
            // after the icon has loaded.
            HttpLoad.inst.LoadGif(_buyPackSuccessParam[i].icon, image, () => {
                LayoutRebuilder.ForceRebuildLayoutImmediate(image.rectTransform);
                LayoutGroup[] tlg = image.rectTransform.GetComponentsInChildren<LayoutGroup>();
                if (tlg != null) {
                    for (int j = 0; j < tlg.Length; j++) {
                        LayoutRebuilder.ForceRebuildLayoutImmediate(image.rectTransform);
                    }
                }

                Debugger.Log("SetPackItemDetailData===:" + image.rectTransform.sizeDelta.ToString());
                if (image.rectTransform.sizeDelta.y > 140) {
                    // Turning both fits off stops the ContentSizeFitter from overwriting the size
                    // set by hand below.
                    contentSizeFilter.horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
                    contentSizeFilter.verticalFit = ContentSizeFitter.FitMode.Unconstrained;
                    // Width becomes 140 and height keeps the aspect ratio: a 100x200 icon gives
                    // 200/100*140 = 280, so it ends up 140x280.
                    float YSize = image.rectTransform.sizeDelta.y / image.rectTransform.sizeDelta.x * 140;
                    image.rectTransform.sizeDelta = new Vector2(140, YSize);
                }
            }, false);
        }
    }

    private void OnConfirm(int a, object b) {
        Close();
    }
}
