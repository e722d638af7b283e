/*
 * Shows full-room gifts one at a time: Open adds each gift to a queue, and a 0.25 s repeating
 * timer created in OnInit starts the next one whenever isOnshow is clear. Each gift first plays an
 * SVGA animation under the ShowSvga container. When that animation finishes, ShowImage loads the
 * gift icon and flies it to the recipient's seat. CloseGift then clears the flag and lets the
 * timer start the next gift, or closes the dialog once the queue is empty.
 */
using System.Collections.Generic;
using DG.Tweening;
using GameCode.Scripts.Manager;
using Newtonsoft.Json;
using Selrevio;
using Selrevio.Const;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays queued full-room gifts one at a time. isOnshow is set before playback starts and is
/// cleared in CloseGift, and when the dialog hides or is cleared.
/// </summary>
public class DlgWKShowFullGift : DlgBase
{
	public static DlgWKShowFullGift _ins = new DlgWKShowFullGift();
    Queue<WKTotalRoomGiftData> m_GiftList = new Queue<WKTotalRoomGiftData>();
    /// <summary>
    /// Maps a seat id to the transform an icon flies to; each Open replaces it with the map passed
    /// in, so the latest caller's map serves every queued gift.
    /// </summary>
    private Dictionary<int, Transform> wheatPosDic = new Dictionary<int, Transform>();
    private GmTimer m_Timer;
    bool isOnshow;

    public override void Open(System.Action closeF, Transform trs, object param)
    {
		var paramA = param as object[];
			// param must be an object array with the gift data at index 0 and the seat map at
			// index 1.
			m_GiftList.Enqueue(paramA[0] as WKTotalRoomGiftData);
			wheatPosDic = paramA[1] as Dictionary<int, Transform>;
		base.LoadPrefab("DlgWKShowFullGift", closeF, trs);
    }


    private void UpdateTime()
    {
        // isOnshow keeps playback to one gift at a time, so three queued gifts play in turn, each
        // starting within 0.25 s of the previous one's CloseGift.
        if (m_GiftList.Count > 0 && !isOnshow)
        {
            var response = m_GiftList.Dequeue();
			ShowSvga(response);
        }
    }

    public override void Clear()
    {
        base.Clear();
        m_GiftList.Clear();
        isOnshow = false;
    }


    public override void OnInit(GameObject Go)
		{
			GameObject[] objArray = this.m_Dlg.relatedGameObject;
			this.m_Cmp["PrefabSvga"] = objArray[0];
			this.m_Cmp["ShowSvga"] = objArray[1];
			this.m_Cmp["PrefabImage"] = objArray[2];
			this.m_Cmp["ShowImage"] = objArray[3];
			// The repeating timer is created only once, so later inits reuse the same ticker.
			if (this.m_Timer != null)
				return;
            m_Timer = TimerManager.Instance.CreateTimer(TimerType.Normal, true, 0.25f, UpdateTime);
	}

    void ShowSvga(WKTotalRoomGiftData response)
    {
		Utils.ClearChild((this.m_Cmp["ShowImage"] as GameObject).transform);

        // Skipped gifts return before isOnshow is set, so the next tick moves straight on to the
        // following queued gift.
        if (DlgWKShowGift._ins.exclude.IndexOf(response.giftid) >= 0)
        {
            return;
        }

        if (string.IsNullOrEmpty(response.svga_app))
        {
            return;
        }
	
		isOnshow = true;
        int time = 1;

        string path = HttpMgr.ReplacePath(response.svga_app);
        GameObject obj = GameObject.Instantiate(this.m_Cmp["PrefabSvga"] as GameObject);
		obj.transform.parent = (this.m_Cmp["ShowSvga"] as GameObject).transform;
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = Vector3.zero;
        // On completion the icon stage starts first, and only then is the SVGA object destroyed.
        obj.GetComponent<SvgaComponent>().PlaySvga(path, response.attr, time, () =>
        {
            ShowImage(response);
			GameObject.DestroyImmediate(obj);
        });
    }

	void CloseGift()
	{
		isOnshow = false;
		// Closes only after the last queued gift; otherwise the timer picks up the next one.
		if (m_GiftList.Count == 0)
            Close();
	}

    void ShowImage(WKTotalRoomGiftData response)
    {
		if (string.IsNullOrEmpty(response.svga_app))
		{
			CloseGift();
			return;
		}

		if (response.teacherid == 0)
		{
			CloseGift();
			return;
		}
		// Money is refreshed when the recipient is the local user, before the later checks can end
		// the gift.
		if (response.teacherid == Store.userData.uid)
            WolfKill.TablePlayerMod.Inst.GetMoney();		

		if (string.IsNullOrEmpty(response.pathpic))
		{
			CloseGift();
			return;
		}
        int uid = response.teacherid;
        // A negative seat means the recipient has no seat, so no icon flies; the seat id is used
        // unchanged as the wheatPosDic key.
        int wheat = WolfKill.RoomMod.Inst.GetSeatIdByUid(uid);
        if (wheat < 0)
        {
            CloseGift();
            return;
        }

		HotUtils.LoadSprite(HttpMgr.ReplacePath(response.pathpic), image:sp =>
		{
			GameObject obj = GameObject.Instantiate(this.m_Cmp["PrefabImage"] as GameObject);
			obj.transform.parent = (this.m_Cmp["ShowImage"] as GameObject).transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
			obj.GetComponent<UIImage>().sprite = sp;
			Vector3 pwheat = wheatPosDic[wheat].position;
			// Fading in, shrinking to 0.3 and moving to the seat all run together over 1 s, then a
			// 0.5 s pause follows, so the icon is destroyed and CloseGift runs about 1.5 s after
			// the sprite loads.
			DOTween.Sequence()
			.Append(obj.GetComponent<UIImage>().DOColor(new Color(1f, 1f, 1f, 1f), 1f).SetEase(Ease.OutQuad))
			.Join(obj.transform.DOScale(0.3f, 1f).SetEase(Ease.OutQuad))
			.Join(obj.transform.DOMove(pwheat, 1f).SetEase(Ease.OutQuad))
			.AppendInterval(0.5f)
			.AppendCallback(() => 
			{
				Object.Destroy(obj);
				CloseGift();
			})
			.Play();
		});
    }

    public override void OnHide(int Code)
    {
        // Removes any icons still flying, and the flag reset below lets a later open start playing
        // at once.
        Utils.ClearChild((m_Cmp["ShowImage"] as GameObject).transform);
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnMemClear");
        base.OnHide(Code);
        isOnshow = false;
    }

    public override void OnShow()
    {
    }
}
