/*
 * Pops up a panel of all-mic emoji GIFs sorted by rank. Open receives an object array of [offset,
 * emoji list] and loads the prefab. OnInit caches the content container, item template and mask,
 * plus their rest positions. Each OnShow removes the built items, creates one button per emoji
 * with its id as the button value, and places the mask at its rest position plus the offset. It
 * also starts the content 95 units high and tweens it back down. Sends go through the room
 * module's emoji call.
 */
using DG.Tweening;
using GameCode.Scripts.Manager;
using System;
using System.Collections.Generic;
using System.Linq;
using Selrevio;
using UnityEngine;

public class DlgAllWheatExpressionFloat : DlgBase
{
    public static DlgAllWheatExpressionFloat _ins = new DlgAllWheatExpressionFloat();
    Vector2 _offset;
    List<AllWheatEmoji> _allWheatEmoji;
    GameObject _expressionItemPrefab;
    GameObject _mask;

    Vector2 _originalExpressionLocalPosition;
    Vector3 _originalMaskLocalPosition;
    public override void Open(Action closeF, Transform trs, object param)
    {
        // A null param keeps the offset and list from the previous open.
        if (param != null)
        {
            var datas = (object[])param;
            _offset = (Vector2)(datas[0]);
            _allWheatEmoji = (List<AllWheatEmoji>)(datas[1]);
        }

        base.LoadPrefab(nameof(DlgAllWheatExpressionFloat), closeF, trs, "");
    }

    public override void OnInit(GameObject Go)
    {
        var goes = m_Dlg.relatedGameObject;
        m_Cmp["ExpressionContent"] = goes[0].GetComponent<RectTransform>();
        _expressionItemPrefab = goes[1];
        _mask = goes[2];
        _originalMaskLocalPosition = _mask.transform.localPosition;

        _originalExpressionLocalPosition = new Vector2(
Tp<RectTransform>.Get(m_Cmp["ExpressionContent"]).localPosition.x,
Tp<RectTransform>.Get(m_Cmp["ExpressionContent"]).localPosition.y);
        
        
        // Events 10 and 100 both close the dialog; event 200 sends the clicked emoji.
        SetEvent(10, 10, OnClickBack);
        SetEvent(10, 100, OnClickBack);
        SetEvent(10, 200, OnClickSend);
    }

    void OnClickBack(int a, object b)
    {
        Close();
    }
    void OnClickSend(int a, object b)
    {
        // The button value holds the emoji id, which is converted to an int and passed on as a
        // string.
        if (b == null) return;
        var emojiId = Convert.ToInt32(b);
        IxsaRa.Singleton<TW_RoomMod>.Inst.DoAllWheatEmoji(emojiId.ToString());
    }
    public override void OnShow()
    {
        var dt = _allWheatEmoji.OrderBy(a => a.rank).ToList();
        var tran = Tp<RectTransform>.Get(m_Cmp["ExpressionContent"]);
        tran.gameObject.SetActive(false);
        var localPos = tran.localPosition;
        localPos = new Vector2(localPos.x, localPos.y + 95);
        tran.localPosition = localPos;
        // Walks children from the last, so destroying one does not shift the ones still to visit.
        // The first child is always kept.
        for (int i = tran.transform.childCount - 1; i >= 0; i--)
        {
            if (i == 0)
            {
                continue;
            }
           
            GameObject.Destroy(tran.transform.GetChild(i).gameObject);
        }

        tran.gameObject.SetActive(true);
        foreach (var item in dt)
        {
            var itemgo = GameObject.Instantiate(_expressionItemPrefab, tran.transform);
            itemgo.SetActive(true);
            HttpLoad.inst.LoadGif(item.url, itemgo.GetComponent<UIImage>());
            itemgo.GetComponent<UIButton>().value = item.id;
           
        }

        var oldPostion = _originalMaskLocalPosition;
        Debugger.Log("DLg OnShow:" + _offset);
        // The caller's offset is added to the mask's rest position.
        _mask.transform.localPosition = new Vector2(oldPostion.x + _offset.x, oldPostion.y + _offset.y);
        tran.DOLocalMoveY(_originalExpressionLocalPosition.y, 0.2f).SetEase(Ease.InOutQuart);
    }
}
