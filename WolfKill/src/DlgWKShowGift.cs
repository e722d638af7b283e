/*
 * Shows ordinary gifts, several at a time: Open queues each response, and a 0.15 s timer starts
 * another one while the SVGA container holds fewer than five children. Each gift plays its SVGA,
 * then one sprite load flies a copy of the gift icon to every seated recipient. When an icon's
 * sequence ends it closes the dialog if nothing is left in the queue.
 */
using System.Collections.Generic;
using Common;
using DG.Tweening;
using GameCode.Scripts.Manager;
using IxsaRa;
using Selrevio;
using Selrevio.Const;
using UnityEngine;
using UnityEngine.UI;
using WolfKill;

public class DlgWKShowGift : DlgBase
{
	public static DlgWKShowGift _ins = new DlgWKShowGift();
    Queue<WKShowGiftResponse> m_GiftList = new Queue<WKShowGiftResponse>();
    private Dictionary<int, Transform> wheatPosDic = new Dictionary<int, Transform>();
    private GmTimer m_Timer;
    private Transform t_svga;

    /// <summary>
    /// Gift ids listed here are skipped both by this dialog and by DlgWKShowFullGift, which reads
    /// the list through _ins.
    /// </summary>
    public List<int> exclude = new List<int>{805};

    public override void Open(System.Action closeF, Transform trs, object param)
    {
		var paramA = param as object[];
			m_GiftList.Enqueue(paramA[0] as WKShowGiftResponse);
			// param must be an object array with the gift response at index 0 and the seat map at
			// index 1.
			wheatPosDic = paramA[1] as Dictionary<int, Transform>;
		base.LoadPrefab("DlgWKShowGift", closeF, trs);
    }


    private void UpdateTime()
    {
        // With seven gifts queued, five start over five ticks, and each of the other two waits
        // until a finished SVGA is destroyed and the child count drops below five.
        if (m_GiftList.Count > 0 && t_svga != null && t_svga.childCount < 5)
        {
            var response = m_GiftList.Dequeue();
			ShowSvga(response);
        }
    }

    public override void Clear()
    {
        base.Clear();
        m_GiftList.Clear();
    }


    public override void OnInit(GameObject Go)
		{
			GameObject[] objArray = this.m_Dlg.relatedGameObject;
			this.m_Cmp["PrefabSvga"] = objArray[0];
			this.m_Cmp["ShowSvga"] = objArray[1];
			// t_svga stays null until OnInit runs, so the timer dequeues nothing before then.
			t_svga = objArray[1].transform;
			this.m_Cmp["PrefabImage"] = objArray[2];
			this.m_Cmp["ShowImage"] = objArray[3];
			if (this.m_Timer != null)
				return;
            m_Timer = TimerManager.Instance.CreateTimer(TimerType.Normal, true, 0.15f, UpdateTime);
	}

    void ShowSvga(WKShowGiftResponse response)
    {

        if (string.IsNullOrEmpty(response.pathsvga))
        {
            return;
        }

        int time = 1;

        string path = HttpMgr.ReplacePath(response.pathsvga);
        if (exclude.IndexOf(response.giftid) >= 0)
        {
            return;
        }

        // Gift 818 plays from a fixed address instead of its pathsvga.
        if (response.giftid == 818)
        {
			path = "https://assets.example/activity/7741b8ee0dfcb1c9b610182d70035c2e.svga";
        }

        GameObject obj = GameObject.Instantiate(this.m_Cmp["PrefabSvga"] as GameObject);
		obj.transform.parent = (this.m_Cmp["ShowSvga"] as GameObject).transform;
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = Vector3.zero;
        obj.GetComponent<SvgaComponent>().PlaySvga(path, null, time, () =>
        {
            ShowImage(response);
			// DestroyImmediate removes the object at once, so the child count seen by UpdateTime
			// drops before the next tick.
			GameObject.DestroyImmediate(obj);
        });
    }

    void ShowImage(WKShowGiftResponse response)
    {
		HotUtils.LoadSprite(HttpMgr.ReplacePath(response.pathpic), image:sp =>
		{
			// One loaded sprite serves every recipient, and each seated recipient gets its own
			// icon.
			for (int i = 0; i < response.touserinfo.Count; i++)
			{
				var uid = response.touserinfo[i].userid;
                if (response.touserinfo[i].userid == Store.userData.uid)
                    TablePlayerMod.Inst.GetMoney();
				int wheat = RoomMod.Inst.GetSeatIdByUid(uid);
                if (wheat >= 0)
				{
					GameObject obj = GameObject.Instantiate(this.m_Cmp["PrefabImage"] as GameObject);
					obj.transform.parent = (this.m_Cmp["ShowImage"] as GameObject).transform;
					obj.transform.localScale = Vector3.one;
					obj.transform.localPosition = Vector3.zero;
					obj.GetComponent<UIImage>().sprite = sp;
					// Unlike the full-room dialogs, this seat map is keyed by seat id minus one.
					Vector3 pwheat = wheatPosDic[wheat - 1].position;
					DOTween.Sequence()
					.Append(obj.GetComponent<UIImage>().DOColor(new Color(1f, 1f, 1f, 1f), 1f).SetEase(Ease.OutQuad))
					.Join(obj.transform.DOScale(0.3f, 1f).SetEase(Ease.OutQuad))
					.Join(obj.transform.DOMove(pwheat, 1f).SetEase(Ease.OutQuad))
					.AppendInterval(0.5f)
					.AppendCallback(() => 
					{
						Object.Destroy(obj);
						
						// Each icon's sequence checks the queue on its own, so the dialog closes
						// when any icon finishes after the queue has emptied.
						if (m_GiftList.Count == 0)
							Close();
					})
					.Play();
                }
			}
		});
    }

    public override void OnHide(int Code)
    {
        Utils.ClearChild((m_Cmp["ShowImage"] as GameObject).transform);
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnMemClear");
        base.OnHide(Code);
    }
}
