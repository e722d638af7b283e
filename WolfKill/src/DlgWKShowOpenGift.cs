/*
 * Plays a batch of opened gifts, starting one item every 0.15 seconds, so several animations can
 * overlap. Open enqueues every item of the given list, the timer created in OnInit dequeues one
 * item per tick, and ShowSvga instantiates a player whose finish callback passes the item to
 * ShowImage. When an image animation ends while the queue is empty, the dialog dispatches
 * UI_GETBAGLIST_WK and closes.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using WolfKill;

// ReSharper disable once CheckNamespace

public class DlgWKShowOpenGift : DlgBase
{
    public static DlgWKShowOpenGift _ins = new DlgWKShowOpenGift();

    Queue<WKMagicGiftItemResponse> m_GiftList = new Queue<WKMagicGiftItemResponse>();

    private GmTimer m_Timer;

    bool isOnShow = false;

    public override void Open(Action closeF, Transform trs, object param)
    {
        // param must be a List<WKMagicGiftItemResponse>; anything else makes list null, and the
        // foreach throws.
        List<WKMagicGiftItemResponse> list = param as List<WKMagicGiftItemResponse>;
        foreach (var item in list)
        {
            m_GiftList.Enqueue(item);
        }
        LoadPrefab("DlgWKShowOpenGift", closeF, trs, "");
    }

    private void UpdateTime()
    {
        if (m_GiftList.Count > 0)
        {
            var giftResponse = m_GiftList.Dequeue();
            ShowSvga(giftResponse);
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override void OnInit(GameObject Go)
    {
        GameObject[] GoArray = m_Dlg.relatedGameObject;
        // relatedGameObject needs four entries in order: SVGA prefab, SVGA container, image prefab
        // and image container.
        m_Cmp["PrefabSvga"] = GoArray[0];
        m_Cmp["ShowSvga"] = GoArray[1];
        m_Cmp["PrefabImage"] = GoArray[2];
        m_Cmp["ShowImage"] = GoArray[3];

        m_Timer = TimerManager.Instance.CreateTimer(TimerType.Image, true, 0.15f, UpdateTime);
    }

    void ShowSvga(WKMagicGiftItemResponse response)
    {
        // Items dequeued while the dialog is not open, or that have no app_gif, are dropped and
        // never reach ShowImage.
        if (!m_OnOpen || string.IsNullOrEmpty(response.app_gif))
            return;
        int playNum = 1;

        string funName = HttpMgr.ReplacePath(response.app_gif);
        GameObject svgaPrefab = GameObject.Instantiate(m_Cmp["PrefabSvga"] as GameObject);
        svgaPrefab.transform.parent = (m_Cmp["ShowSvga"] as GameObject).transform;
        svgaPrefab.transform.localScale = Vector3.one;
        svgaPrefab.transform.localPosition = Vector3.zero;
        // Plays once; when it finishes, the image step starts and the player object is destroyed
        // immediately.
        svgaPrefab.GetComponent<SvgaComponent>().PlaySvga(funName, null, playNum, () =>
        {
            ShowImage(response);
            GameObject.DestroyImmediate(svgaPrefab);
        });
    }

    private void ShowImage(WKMagicGiftItemResponse response)
    {
        HotUtils.LoadSprite(HttpMgr.ReplacePath(response.pic), (sp) =>
        {
            GameObject prefab = GameObject.Instantiate(this.m_Cmp["PrefabImage"] as GameObject);
            prefab.transform.parent = (m_Cmp["ShowImage"] as GameObject).transform;
            prefab.transform.localScale = Vector3.one;
            prefab.transform.localPosition = Vector3.zero;
            prefab.GetComponent<UIImage>().sprite = sp;
            // Local target 850 units below the container's origin.
            Vector3 endValue = new Vector3(0, -850, 0);

            Sequence s = DOTween.Sequence();
            Ease e = Ease.OutQuint;
            // Over 1.5 seconds the image fades to 0.3 alpha and shrinks to 0.3 scale, while its
            // move to the target takes 1 second.
            s.Append(prefab.GetComponent<UIImage>().DOColor(new Color(1, 1, 1, 0.3f), 1.5f).SetEase(e))
                .Join(prefab.transform.DOScale(0.3f, 1.5f).SetEase(e))
                .Join(prefab.transform.DOLocalMove(endValue, 1f).SetEase(e))
                .AppendCallback(() =>
                {
                    GameObject.Destroy(prefab);
                    // The check runs after each image, so the close happens only after an image
                    // whose animation ends while nothing is left in the queue.
                    if(m_GiftList.Count == 0)
                    {
                        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_GETBAGLIST_WK");
                        Close();
                    }
                })
                .Play();
        });
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
    }

    public override void OnShow()
    {
        base.OnShow();
    }
}
