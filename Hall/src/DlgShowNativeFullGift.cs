/*
 * Plays full-screen room gift animations one after another through the native SVGA or video player
 * and, after each one, can fly the gift's icon to the recipient's seat. Each Open enqueues one
 * gift, and a repeating 0.25 s timer dequeues the next whenever isOnshow is false; ShowSvga then
 * records each gift by start order. The native onPlayFinshed message is handled only between
 * OnShow and OnHide. It reaches OnPlayFinish, which pairs the n-th finish with the n-th started
 * gift, may request a naming or confession flow for the sender, and either flies the icon or ends
 * the gift. CloseGift ends each gift and closes the dialog once the queue is empty.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using DG.Tweening;
using Selrevio;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using IxsaRa;
using Selrevio.Const;
using Selrevio.Proto;

public class DlgShowNativeFullGift : DlgBase
{
	public static DlgShowNativeFullGift _ins = new DlgShowNativeFullGift();

	GmTimer m_Timer;
	Queue<TotalRoomGiftData> m_GiftList = new Queue<TotalRoomGiftData>();

	private bool isOnshow;

	private TotalRoomGiftData _currentShowGiftResponse;

	/// <summary>
	/// Maps a seat index to its screen transform, replaced with each Open; icons fly to these
	/// positions.
	/// </summary>
	Dictionary<int, Transform> wheatPosDic = new Dictionary<int, Transform>();

	/// <summary>
	/// Count of finish messages handled, used as the key into _orderToGiftDic.
	/// </summary>
	private int _showNum;
	/// <summary>
	/// Count of gifts started; each start is stored under this order number.
	/// </summary>
	private int _enqueueNum;
	/// <summary>
	/// Gifts started but not yet finished; the sender's naming or confession request waits until
	/// this reaches 0.
	/// </summary>
	private int _curPlayNum;
	private Dictionary<int, TotalRoomGiftData> _giftIdToInfoDic = new Dictionary<int, TotalRoomGiftData>();
	private Dictionary<int, int> _orderToGiftDic = new Dictionary<int, int>();

	/// <summary>
	/// A tip-type 1 or 2 gift sent by the local user, held until every pending play has finished.
	/// </summary>
	private ShowGiftResponse _brandOrConfessGiftInfo;

	private bool isFull;
	/// <summary>
	/// A value of 0 uses the default native player and a centred icon start; a non-zero value
	/// selects RALBETOR_Common.PlaySvga and shifts the icon start in GetImageAnp.
	/// </summary>
	private float svgaRatio;

	private RectTransform Root;

	public override void Open(Action closeF, Transform trs, object param)
	{
		if (DlgRoomRank_New._ins.m_OnOpen || DlgAndroidRecharge._ins.m_OnOpen
		                                  || DlgIosRecharge._ins.m_OnOpen 
		                                  || DlgComplaint._ins.m_OnOpen 
		                                  || DlgChatSetting._ins.m_OnOpen)
		{
			return;
		}
		
		// param is an object[] holding the gift data, the seat transforms, an optional isFull
		// defaulting to true and an optional svgaRatio defaulting to 0; these values replace those
		// of earlier Opens even while gifts are still queued.
		object[] objlist = param as object[];

		m_GiftList.Enqueue(objlist[0] as TotalRoomGiftData);
		wheatPosDic = objlist[1] as Dictionary<int, Transform>;
		if (objlist.Length >= 3)
			isFull = (bool)objlist[2];
		else
			isFull = true;
		if (objlist.Length >= 4)
			svgaRatio = (float)objlist[3];
		else
			svgaRatio = 0;
		LoadPrefab("DlgShowNativeFullGift", closeF, trs);
	}

	/// <summary>
	/// Polled every 0.25 s. The next gift starts only after CloseGift, or a hide, clears isOnshow.
	/// </summary>
	private void UpdateTime()
	{
		if (m_GiftList.Count > 0 && !isOnshow)
		{
			TotalRoomGiftData response = m_GiftList.Dequeue();
			ShowSvga(response);
		}
	}
	
	public override void Clear()
	{
		base.Clear();
		m_GiftList.Clear();
		_showNum = 0;
		_enqueueNum = 0;
		_orderToGiftDic.Clear();
		_giftIdToInfoDic.Clear();
		_curPlayNum = 0;
		isOnshow = false;
	}

	public override void OnInit(GameObject Go)
	{
		GameObject[] related = m_Dlg.relatedGameObject;
		m_Cmp["PrefabImage"] = related[0];
		m_Cmp["ShowImage"] = related[1];
		Root = related[2].transform as RectTransform;

		// Created only once, so repeated Opens share one poller.
		if (m_Timer == null)
		{
			m_Timer = TimerManager.Instance.CreateTimer(TimerType.LuaScene_GameTimer, true, 0.25f, UpdateTime);
		}
	}

	void ShowSvga(TotalRoomGiftData response)
	{
		// A gift without svga_app is dropped without setting isOnshow, so the next poll moves on
		// to the following gift.
		if (string.IsNullOrEmpty(response.svga_app))
		{
			return;
		}

		isOnshow = true;

		if (response.teacherid == Store.userData.uid)
		{
			TW_PlayerMod.Inst.GetMoney();
		}
		
		// Auction-success animations without a picture get a fixed default image.
		if (string.IsNullOrEmpty(response.pathpic) && response.svga_app.Contains("auc_succ_app"))
		{
			response.pathpic = "https://assets.example/activity/auction-success.png";
		}

		_currentShowGiftResponse = response;
		// Start order maps to giftid, and giftid maps to data; a later gift with the same giftid
		// replaces the stored data of an earlier one.
		_orderToGiftDic[_enqueueNum] = response.giftid;
		_giftIdToInfoDic[response.giftid] = response;
		_enqueueNum++;
		_curPlayNum++;
		if (svgaRatio == 0)
		{
			RALBETOR.PlaySvga(response.svga_app, response.pathpic, response.teacherid.ToString(),
				JsonConvert.SerializeObject(response.attr), isFull, 0, true, response.video_app_url,
				response.video_type, response.video_sound);
		}
		else
		{
			RALBETOR_Common.PlaySvga(response.svga_app, response.pathpic, response.teacherid.ToString(),
				JsonConvert.SerializeObject(response.attr), isFull, 0, true, response.video_app_url,
				response.video_type, response.video_sound, svgaRatio);
		}
	}

	private void CloseGift()
	{
		isOnshow = false;
		// The dialog closes only after the last queued gift has ended; otherwise the poller starts
		// the next one.
		if (m_GiftList.Count == 0)
		{
			Close();
		}
	}

	private void ShowImage(string iconPath, string pos)
	{
		// pos comes from the native message and must be an integer string, or Convert.ToInt32
		// throws; a pos of 0, an empty icon or an unknown seat ends the gift without an icon.
		int posInt = Convert.ToInt32(pos);
		if (posInt == 0)
		{
			CloseGift();
			return;
		}

		if (string.IsNullOrEmpty(iconPath))
		{
			CloseGift();
			return;
		}

		int wheatIndx = posInt;
		int wheat = TW_RoomMod.Inst.GetWheatPos(wheatIndx);
		if (wheat < 0)
		{
			CloseGift();
			return;
		}

		HotUtils.LoadSprite(HttpMgr.ReplacePath(iconPath), sp =>
		{
			// If the seat transform is missing by the time the sprite loads, the gift ends without
			// an animation.
			if (!wheatPosDic.ContainsKey(wheat) || wheatPosDic[wheat] == null)
			{
				CloseGift();
				return;
			}

			GameObject obj =
				Object.Instantiate(m_Cmp["PrefabImage"] as GameObject);
			var objRt = obj.transform as RectTransform;
			obj.transform.parent = (m_Cmp["ShowImage"] as GameObject).transform;
			obj.transform.localScale = Vector3.one;
			objRt.anchoredPosition = GetImageAnp();
			obj.GetComponent<UIImage>().sprite = sp;
			Vector3 target = wheatPosDic[wheat].position;
			Sequence sequence = DOTween.Sequence();
			Ease ease = Ease.OutQuad;
			// Over 1 s the copy turns opaque white, shrinks to 0.3 and moves to the seat; it holds
			// for 0.5 s, then is destroyed and the gift ends.
			sequence
				.Append(obj.GetComponent<UIImage>().DOColor(new Color(1, 1, 1, 1), 1).SetEase(ease))
				.Join(obj.transform.DOScale(0.3f, 1).SetEase(ease))
				.Join(obj.transform.DOMove(target, 1).SetEase(ease))
				.AppendInterval(0.5f)
				.AppendCallback(() =>
				{
					Object.Destroy(obj);
					CloseGift();
				}).Play();
		});
	}
	
	Vector2 GetImageAnp()
	{
		if (svgaRatio == 0)
			return Vector2.zero;
		// Shifts the icon start up by half of svgaRatio times the height including the top inset:
		// offsetMax.y of -100, a height of 1800 and a ratio of 0.5 give offset 0.5 x 1900 x 0.5 =
		// 475, so y = -900 + 475 = -425.
		var firstY = -Root.offsetMax.y;
		var topY = Root.rect.height;
		var fullHeight = topY + firstY;
		var offset = (svgaRatio * fullHeight) * 0.5f;
		
		var y = -(topY * 0.5f) + offset;
		return new Vector2(0, y);
	}

	//关闭界面
	public override void OnHide(int Code)
	{
		base.OnHide(Code);
		// The counters restart at 0 and the listener is removed, but the gift queue is kept; only
		// Clear empties it.
		AMessageProcess.DelMessageListenerStr(UNITY2ANDROID.onPlayFinshed, OnPlayFinish);
		_showNum = 0;
		_orderToGiftDic.Clear();
		_giftIdToInfoDic.Clear();
		_enqueueNum = 0;
		_curPlayNum = 0;
		isOnshow = false;
	}

	//打开界面
	public override void OnShow()
	{
		AMessageProcess.AddMessageListenerStr(UNITY2ANDROID.onPlayFinshed, OnPlayFinish);
	}

	void OnPlayFinish(string response)
	{
		SDKBackData data = JsonConvert.DeserializeObject<SDKBackData>(response);
		// Only SVGA finish messages count; each one decrements the pending count and advances
		// _showNum even when the gift lookup fails.
		if (data.tag == (int)NATIVE_SHOW.NATIVE_SHOW_SVGA)
		{
			_curPlayNum--;
			bool closeFlag = true;
			// A failed play, or a finish with no recorded gift, ends the gift at once.
			if (data.code == 0 && _orderToGiftDic.TryGetValue(_showNum, out int giftid) &&
			    _giftIdToInfoDic.TryGetValue(giftid, out TotalRoomGiftData giftInfo))
			{
				closeFlag = false;
				//如果是表白，需要请求接口打开表白界面
				if (giftInfo != null && TW_RoomMod.Inst.GiftIdToInfoDic.TryGetValue(giftInfo.giftid, out ShowGiftResponse responseInfo))
				{
					if (responseInfo.tipstype == 1 || responseInfo.tipstype == 2)
					{
						if (responseInfo.userinfo.uid == Store.userData.uid)
						{
							_brandOrConfessGiftInfo = responseInfo;
						}
					}
				}

				// The request waits until no play is pending, so a burst of gifts triggers it
				// once, after the last one finishes.
				if (_curPlayNum == 0 && _brandOrConfessGiftInfo != null)
				{
					RequestBrandInfo(_brandOrConfessGiftInfo);
					_brandOrConfessGiftInfo = null;
				}

				// With an icon, ShowImage ends the gift itself after the flight; without one, the
				// gift ends here.
				if (!string.IsNullOrEmpty(data.icon))
					ShowImage(data.icon, data.pos);
				else
					closeFlag = true;
			}

			if (closeFlag)
				CloseGift();
			_showNum++;
		}
	}

	private void RequestBrandInfo(ShowGiftResponse response)
	{
		// Only the sender's own client makes the request, and only when there is at least one
		// recipient.
		if (response.userinfo.uid != Store.userData.uid)
		{
			return;
		}

		if (response.touserinfo.Count == 0)
		{
			return;
		}

		// Recipient ids are joined as "101,102,103"; showName keeps the first recipient's cleaned
		// name and becomes a fixed group label when there are several recipients.
		string uids = response.touserinfo[0].userid.ToString();
		string showName = Utils.GetPureName(response.touserinfo[0].username);
		for (int index = 1; index < response.touserinfo.Count; index++)
		{
			uids += $",{response.touserinfo[index].userid}";
		}

		// Type 1 checks naming unless the title window is already open. Type 2 checks confession,
		// and its callback hides the love-tree web view and opens the confession window with the
		// ids, the name and the callback value b. Other types do nothing.
		switch (response.tipstype)
		{
			case 1:
				showName = response.touserinfo.Count > 1 ? "全麦" : showName;
				if (DlgTitleTileWindow._ins.m_OnOpen == false)
				{
					Debugger.Log("RequestBrandInfo:" + uids);
					if (!string.IsNullOrEmpty(uids))
						TW_RoomMod.Inst.CheckNamingV1(uids, showName);
				}

				break;
			case 2:
				showName = response.touserinfo.Count > 1 ? "所有人" : showName;
				if (!string.IsNullOrEmpty(uids))
					TW_RoomMod.Inst.CheckConfessionV1(uids, (a, b) =>
					{
						LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_OnHideLoveTreeWebView");
						DlgConfessionWindow._ins.Open(null, null, new object[] {uids, showName, b});
					});

				break;
		}
	}
}
