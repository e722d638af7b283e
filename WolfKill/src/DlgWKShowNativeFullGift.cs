/*
 * Plays full-room gifts one at a time through RALBETOR.PlaySvga rather than in-scene SVGA objects.
 * Open queues each gift, and a 0.25 s timer started in OnInit dispatches one whenever isOnshow is
 * clear. The result comes back as an SDK message string. OnPlayFinish, listening only while the
 * dialog is shown, handles it: it either flies the returned icon to the recipient's seat through
 * ShowImage or calls CloseGift straight away. CloseGift clears the flag and closes the dialog once
 * the queue is empty.
 */
using System.Collections.Generic;
using DG.Tweening;
using GameCode.Scripts.Manager;
using Newtonsoft.Json;
using Selrevio;
using Selrevio.Const;
using UnityEngine;
using UnityEngine.UI;
using WolfKill;

public class DlgWKShowNativeFullGift : DlgBase
{
	public static DlgWKShowNativeFullGift _ins = new DlgWKShowNativeFullGift();
    Queue<WKTotalRoomGiftData> m_GiftList = new Queue<WKTotalRoomGiftData>();
    private Dictionary<int, Transform> wheatPosDic = new Dictionary<int, Transform>();
    private GmTimer m_Timer;
    bool isOnshow;

    public override void Open(System.Action closeF, Transform trs, object param)
    {
		var paramA = param as object[];
			m_GiftList.Enqueue(paramA[0] as WKTotalRoomGiftData);
			wheatPosDic = paramA[1] as Dictionary<int, Transform>;
		base.LoadPrefab("DlgWKShowNativeFullGift", closeF, trs);
    }


    private void UpdateTime()
    {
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
			this.m_Cmp["PrefabImage"] = objArray[0];
			this.m_Cmp["ShowImage"] = objArray[1];
			if (this.m_Timer != null)
				return;
            m_Timer = TimerManager.Instance.CreateTimer(TimerType.Normal, true, 0.25f, UpdateTime);
	}

    void ShowSvga(WKTotalRoomGiftData response)
    {

        // Returns before the flag is set, so the next tick takes the following gift.
        if (string.IsNullOrEmpty(response.svga_app))
        {
            return;
        }
	
		// An SDK reply clears this flag (a failure code, or a success once its icon has flown or
		// when it has none), and so does hiding the dialog.
		isOnshow = true;
        // Money is refreshed for the local recipient before playback, whatever the SDK later
        // replies.
        if (response.teacherid == Store.userData.uid)
            WolfKill.TablePlayerMod.Inst.GetMoney();		

        //动画报错，先用兜底动画
        if (string.IsNullOrEmpty(response.pathpic) && response.svga_app.Contains("auc_succ_app"))
        {
            response.pathpic = "https://assets.example/activity/24ca5804706bafa6a19501c6f6a8584f.png";
        }

        
         // The recipient uid goes as a string and attr as JSON; this call returns before playback
         // finishes, and OnPlayFinish receives the outcome.
         RALBETOR.PlaySvga(response.svga_app, response.pathpic, response.teacherid.ToString(), 
             JsonConvert.SerializeObject(response.attr), true, 0, false, response.video_app_url, response.video_type,
             response.video_sound);
    }

	void CloseGift()
	{
		isOnshow = false;
		if (m_GiftList.Count == 0)
            Close();
	}

    void ShowImage(string iconPath,string pos)
    {
		// The reply's pos is read as the recipient uid; a null pos converts to 0 and ends the
		// gift, and a non-numeric one makes Convert.ToInt32 throw.
		int teacherid = System.Convert.ToInt32(pos);
		if (teacherid == 0)
		{
			CloseGift();
			return;
		}

		if (string.IsNullOrEmpty(iconPath))
		{
			CloseGift();
			return;
		}
        int uid = teacherid;
        int wheat = RoomMod.Inst.GetSeatIdByUid(uid);
        if (wheat < 0)
        {
            CloseGift();
            return;
        }

		HotUtils.LoadSprite(HttpMgr.ReplacePath(iconPath), image:sp =>
		{
            // The seat map is checked only after the sprite arrives, so a missing or destroyed
            // seat transform still ends the gift through CloseGift.
            if (!wheatPosDic.ContainsKey(wheat) || wheatPosDic[wheat] == null)
            {
                CloseGift();
                return;
            }
			GameObject obj = GameObject.Instantiate(this.m_Cmp["PrefabImage"] as GameObject);
			obj.transform.parent = (this.m_Cmp["ShowImage"] as GameObject).transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
			obj.GetComponent<UIImage>().sprite = sp;
			Vector3 pwheat = wheatPosDic[wheat].position;
			// The icon fades in, shrinks to 0.3 and moves to the seat together over 1 s, then
			// pauses 0.5 s, so it is destroyed and CloseGift runs about 1.5 s after loading.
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
        base.OnHide(Code);
		// OnShow adds this listener and OnHide removes it, so replies that arrive while the dialog
		// is hidden are not handled here.
		AMessageProcess.DelMessageListenerStr((int)Module.MsgIDDef.SDK_MSG,OnPlayFinish);
		isOnshow = false;
    }

    public override void OnShow()
    {
		AMessageProcess.AddMessageListenerStr((int)Module.MsgIDDef.SDK_MSG,OnPlayFinish);
    }
	
	private void OnPlayFinish(string response)
	{
		var call_back = JsonConvert.DeserializeObject<SDKBackData>(response);
		// Replies with other tags are ignored and leave the flag unchanged; a PLAY_SVGA reply
		// always ends in ShowImage or CloseGift.
		if (call_back.tag == (int)SDK_TAG.SDK_TAG_PLAY_SVGA)
		{
			if (call_back.code == (int)SDK_CODE.SDK_CODE_SUCCESS)
			{
				if (!string.IsNullOrEmpty(call_back.icon))
					ShowImage(call_back.icon,call_back.pos);
				else
					CloseGift();
            }
            else
            {
                CloseGift();
            }
        }
	}
}
