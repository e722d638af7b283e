/*
 * Queries and updates the room's pet feature through HTTP GET calls, each built from an
 * LE_API_Hall format string whose first argument is the current room's Cid from TW_RoomMod. Nearly
 * every method follows one path: optionally show a loading indicator, await the response text,
 * parse a RootResponse envelope, and return silently if that is null. On error 0 the data field is
 * parsed into a typed payload that either opens a dialog or is dispatched as a UI event; any other
 * error shows error_msg as a toast. Calls that change state (rename, buy, feed, lottery, wear,
 * claim) then re-run the matching query with isOpenDlg false, so an open dialog refreshes through
 * an event instead of opening again. All methods are async void, so callers cannot await them, and
 * chained refreshes may finish in any order; the only instance state is LotterySvgaUrl, written by
 * GetPetInfo.
 */
using System;
using System.Collections.Generic;
using Common;
using Newtonsoft.Json;
using IxsaRa;
using Selrevio.Const;
using Selrevio.Proto;
using UnityEngine;
using Hall;

/// <summary>
/// 萌兽
/// </summary>
public class TW_PetMod : ModuleBase<TW_PetMod>
{
	public const string TipCurrencyTime = "TipCurrencyTime";
	
	// 获取宠物信息查询
	public async void GetPetInfo(bool isOpenDlg = true)
	{
		// The spinner is shown only when a dialog will be opened, so background refreshes started
		// after feeding, renaming or a lottery draw do not flash a loading screen.
		if (isOpenDlg)
		{
            UIHallUtils.ShowLoadingByWaitTime(5.0f);
		}
		
		// Placeholder {0} of the endpoint format receives the room Cid; every request in this
		// module is scoped to that room.
		string baseUrl = string.Format(LE_API_Hall.GetPetInfo, Singleton<TW_RoomMod>.Inst.Cid);
		Debugger.Log("GetPetInfo request:" + baseUrl);
		// Control returns to the caller here; the remaining lines run only when the response text
		// arrives.
		string responseText = await HttpUtil.AsyncGet2(baseUrl);
		Debugger.Log("GetPetInfo response:" + responseText);
		
		if (isOpenDlg)
		{
            UIHallUtils.HideLoading();
		}
		
		// RootResponse is the shared envelope: error code, error_msg, and a raw data object that
		// each branch parses again into its own type.
		var rootResponse = JsonConvert.DeserializeObject<RootResponse>(responseText);
		if (rootResponse == null)
		{
			return;
		}

		if (rootResponse.error == 0)
		{
			// The payload is parsed in two stages: data is turned back into text with ToString and
			// then deserialized as GetPetInfoResponse.
			var data = JsonConvert.DeserializeObject<GetPetInfoResponse>(rootResponse.data.ToString());
			// The SVGA URL is cached on every successful call, including background refreshes, so
			// it follows the latest server value.
			LotterySvgaUrl = data.lotterySvga;
			
			if (isOpenDlg)
			{
				DlgPet._ins.Open(null, null, data);
			}
			else
			{
				// For refreshes, listeners of UI_RefreshPetInfo receive the data; if none are
				// registered, the result is not shown.
				LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshPetInfo", data);
			}
		}
		else
		{
            UIHallUtils.ShowToast(rootResponse.error_msg);
		}
	}
	
	// 获取萌兽抽奖池列表
	public async void GetPetLotteryPoolList()
	{
		// No spinner is shown here; the pool list reaches the UI only through the UI_PetLottery
		// event.
		string baseUrl = string.Format(LE_API_Hall.GetPetLottery, Singleton<TW_RoomMod>.Inst.Cid);
		Debugger.Log("GetPetLotteryPoolList request:" + baseUrl);
		string responseText = await HttpUtil.AsyncGet2(baseUrl);
		Debugger.Log("GetPetLotteryPoolList response:" + responseText);
		var rootResponse = JsonConvert.DeserializeObject<RootResponse>(responseText);
		if (rootResponse == null)
		{
			return;
		}

		if (rootResponse.error == 0)
		{
			var data = JsonConvert.DeserializeObject<List<PetLotteryPoolList>>(rootResponse.data.ToString());
				
			LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_PetLottery", data);
		}
		else
		{
			UIHallUtils.ShowToast(rootResponse.error_msg);
		}
	}
	
	// 检查是否可以免费修改萌兽昵称
	public async void CheckCanRename()
	{
		string baseUrl = string.Format(LE_API_Hall.CheckCanRenamePet, Singleton<TW_RoomMod>.Inst.Cid);
		Debugger.Log("CheckCanRename request:" + baseUrl);
		string responseText = await HttpUtil.AsyncGet2(baseUrl);
		Debugger.Log("CheckCanRename response:" + responseText);
		var rootResponse = JsonConvert.DeserializeObject<RootResponse>(responseText);
		if (rootResponse == null)
		{
			return;
		}

		// A successful rename check carries no payload; success alone lets the rename page open.
		if (rootResponse.error == 0)
		{
			LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_OpenPetRenamePage");
		}
		else
		{
			UIHallUtils.ShowToast(rootResponse.error_msg);
		}
	}

	// 用付费的方式修改宠物昵称
	public async void RenameByPaid(string name, int nameEdited)
	{
		// The name is percent-escaped so characters such as spaces or & cannot break the query;
		// for example "A & B" becomes "A%20%26%20B". nameEdited fills placeholder {2} as a plain
		// integer.
		string baseUrl = string.Format(LE_API_Hall.PetRenameByPaid, Singleton<TW_RoomMod>.Inst.Cid, Uri.EscapeDataString(name), nameEdited);
		Debugger.Log("RenameByPaid request:" + baseUrl);
		string responseText = await HttpUtil.AsyncGet2(baseUrl);
		Debugger.Log("RenameByPaid response:" + responseText);
		var rootResponse = JsonConvert.DeserializeObject<RootResponse>(responseText);
		if (rootResponse == null)
		{
			return;
		}

		if (rootResponse.error == 0)
		{
			// After a paid rename, pet info is reloaded in the background so the new name reaches
			// the open dialog. The toast still shows error_msg, which is the server's message for
			// the success case too.
			GetPetInfo(false);
			UIHallUtils.ShowToast(rootResponse.error_msg);
		}
		else
		{
			UIHallUtils.ShowToast(rootResponse.error_msg);
		}
	}
	
	// 用免费的方式修改宠物昵称
	public async void PetFreeRename(string name, int nameEdited)
	{
		// Same flow as RenameByPaid, but sent to the PetRename endpoint.
		string baseUrl = string.Format(LE_API_Hall.PetRename, Singleton<TW_RoomMod>.Inst.Cid, Uri.EscapeDataString(name), nameEdited);
		Debugger.Log("PetFreeRename request:" + baseUrl);
		string responseText = await HttpUtil.AsyncGet2(baseUrl);
		Debugger.Log("PetFreeRename response:" + responseText);
		var rootResponse = JsonConvert.DeserializeObject<RootResponse>(responseText);
		if (rootResponse == null)
		{
			return;
		}

		if (rootResponse.error == 0)
		{
			GetPetInfo(false);
			UIHallUtils.ShowToast(rootResponse.error_msg);
		}
		else
		{
			UIHallUtils.ShowToast(rootResponse.error_msg);
		}
	}
	
	// 宠物召唤列表
	public async void PetChangeGetList(bool isOpenDlg = true)
	{
		// Unlike GetPetInfo, the spinner is shown here even when isOpenDlg is false, so refreshes
		// after buying or wearing a pet show it as well.
		UIHallUtils.ShowLoadingByWaitTime(5.0f);
		string baseUrl = string.Format(LE_API_Hall.PetChangeGetList, Singleton<TW_RoomMod>.Inst.Cid);
		Debugger.Log("PetChangeGetList request:" + baseUrl);
		string responseText = await HttpUtil.AsyncGet2(baseUrl);
		Debugger.Log("PetChangeGetList response:" + responseText);
		// The spinner is hidden before parsing, so it also disappears when the envelope is null
		// and the method returns early.
		UIHallUtils.HideLoading();
		var rootResponse = JsonConvert.DeserializeObject<RootResponse>(responseText);
		if (rootResponse == null)
		{
			return;
		}

		if (rootResponse.error == 0)
		{
			var data = JsonConvert.DeserializeObject<PetChangeGetListResponse>(rootResponse.data.ToString());
			if (isOpenDlg)
			{
				DlgPetCall._ins.Open(null, null, data);
			}
			else
			{
				LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshPetCall", data);
			}
		}
		else
		{
			UIHallUtils.ShowToast(rootResponse.error_msg);
		}
	}
	
	// 获取召唤规则
	public async void PetGetCallRule(int type)
	{
		UIHallUtils.ShowLoadingByWaitTime(5.0f);
		// type selects which rule text the server returns; PetGetRule calls this same endpoint
		// with type fixed to 1.
		string baseUrl = string.Format(LE_API_Hall.PetGetCallRule, Singleton<TW_RoomMod>.Inst.Cid, type);
		Debugger.Log("PetGetCallRule request:" + baseUrl);
		string responseText = await HttpUtil.AsyncGet2(baseUrl);
		Debugger.Log("PetGetCallRule response:" + responseText);
		UIHallUtils.HideLoading();
		var rootResponse = JsonConvert.DeserializeObject<RootResponse>(responseText);
		if (rootResponse == null)
		{
			return;
		}

		if (rootResponse.error == 0)
		{
			var data = JsonConvert.DeserializeObject<GetCallPetRule>(rootResponse.data.ToString());
			if (data != null)
			{   
				// Only the rule field is handed to the dialog; a success whose data parses to null
				// opens nothing.
				DlgPetCallRule._ins.Open(null, null, data.rule);
			}
		}
		else
		{
			UIHallUtils.ShowToast(rootResponse.error_msg);
		}
	}
	
	// 召唤宠物检测
	public async void PetEditCheck(int petId, string moneyType, int money)
	{
		UIHallUtils.ShowLoadingByWaitTime(5.0f);
		// petId, moneyType and money fill placeholders {1} to {3}, matching the arguments later
		// passed to PetBuyPay.
		string baseUrl = string.Format(LE_API_Hall.PetEditCheck, Singleton<TW_RoomMod>.Inst.Cid, petId, moneyType, money);
		Debugger.Log("PetEditCheck request:" + baseUrl);
		string responseText = await HttpUtil.AsyncGet2(baseUrl);
		Debugger.Log("PetEditCheck response:" + responseText);
		UIHallUtils.HideLoading();
		var rootResponse = JsonConvert.DeserializeObject<RootResponse>(responseText);
		if (rootResponse == null)
		{
			return;
		}

		if (rootResponse.error == 0)
		{
			var data = JsonConvert.DeserializeObject<PetEditCheck>(rootResponse.data.ToString());
			// This call only checks the purchase. The confirm dialog opens only when
			// checkPetChangePower is true; otherwise a success does nothing visible.
			if (data != null && data.checkPetChangePower)
			{   
				DlgPetPayConfirm._ins.Open(null, null, data);
			}
		}
		else
		{
			UIHallUtils.ShowToast(rootResponse.error_msg);
		}
	}
	
	// 召唤宠物
	public async void PetBuyPay(int petId, string moneyType, int money)
	{
		UIHallUtils.ShowLoadingByWaitTime(5.0f);
		string baseUrl = string.Format(LE_API_Hall.PetBuyPay, Singleton<TW_RoomMod>.Inst.Cid, petId, moneyType, money);
		Debugger.Log("PetBuyPay request:" + baseUrl);
		string responseText = await HttpUtil.AsyncGet2(baseUrl);
		Debugger.Log("PetBuyPay response:" + responseText);
		UIHallUtils.HideLoading();
		var rootResponse = JsonConvert.DeserializeObject<RootResponse>(responseText);
		if (rootResponse == null)
		{
			return;
		}

		if (rootResponse.error == 0)
		{
			// After a purchase, the summon list is reloaded without reopening the dialog, through
			// UI_RefreshPetCall.
			PetChangeGetList(false);
			UIHallUtils.ShowToast(rootResponse.error_msg);
		}
		else
		{
			UIHallUtils.ShowToast(rootResponse.error_msg);
		}
	}
	
	// 是否广播
	public async void PetCrowdPay(int petId, string moneyType, int money, int isCrowdNotice)
	{   
		UIHallUtils.ShowLoadingByWaitTime(5.0f);
		// Same arguments as PetBuyPay, plus isCrowdNotice as placeholder {4}.
		string baseUrl = string.Format(LE_API_Hall.PetCrowdPay ,Singleton<TW_RoomMod>.Inst.Cid, petId, moneyType, money, isCrowdNotice);
		Debugger.Log("PetCrowdPay request:" + baseUrl);
		string responseText = await HttpUtil.AsyncGet2(baseUrl);
		Debugger.Log("PetCrowdPay response:" + responseText);
		UIHallUtils.HideLoading();
		var rootResponse = JsonConvert.DeserializeObject<RootResponse>(responseText);
		if (rootResponse == null)
		{
			return;
		}

		if (rootResponse.error == 0)
		{
			PetChangeGetList(false);
			UIHallUtils.ShowToast(rootResponse.error_msg);
		}
		else
		{
			UIHallUtils.ShowToast(rootResponse.error_msg);
		}
	}
	
	// 获取饲养宠物规则
	public async void PetGetRule()
	{
		UIHallUtils.ShowLoadingByWaitTime(5.0f);
		// This uses the PetGetCallRule endpoint with type 1, but the result goes to DlgPetRule
		// instead of DlgPetCallRule.
		string baseUrl = string.Format(LE_API_Hall.PetGetCallRule, Singleton<TW_RoomMod>.Inst.Cid, 1);
		Debugger.Log("PetGetRul request:" + baseUrl);
		string responseText = await HttpUtil.AsyncGet2(baseUrl);
		Debugger.Log("PetGetRul response:" + responseText);
		UIHallUtils.HideLoading();
		var rootResponse = JsonConvert.DeserializeObject<RootResponse>(responseText);
		if (rootResponse == null)
		{
			return;
		}

		if (rootResponse.error == 0)
		{
			var data = JsonConvert.DeserializeObject<GetCallPetRule>(rootResponse.data.ToString());
			if (data != null)
			{   
				DlgPetRule._ins.Open(null, null, data.rule);
			}
		}
		else
		{
			UIHallUtils.ShowToast(rootResponse.error_msg);
		}
	}
	
	// 查询抽奖记录
	public async void PetGetChatRoomLotteryLog(int dailyLevel)
	{
		UIHallUtils.ShowLoadingByWaitTime(5.0f);
		string baseUrl = string.Format(LE_API_Hall.PetGetChatRoomLotteryLog, Singleton<TW_RoomMod>.Inst.Cid, dailyLevel);
		Debugger.Log("PetGetChatRoomLotteryLog request:" + baseUrl);
		string responseText = await HttpUtil.AsyncGet2(baseUrl);
		Debugger.Log("PetGetChatRoomLotteryLog response:" + responseText);
		UIHallUtils.HideLoading();
		var rootResponse = JsonConvert.DeserializeObject<RootResponse>(responseText);
		if (rootResponse == null)
		{
			return;
		}

		if (rootResponse.error == 0)
		{   
			// data is checked before ToString because calling it on null would throw; a null
			// payload still opens the record dialog, with a null list the dialog must accept.
			if (rootResponse.data != null)
			{
				var data = JsonConvert.DeserializeObject<List<GetChatRoomLotteryLog>>(rootResponse.data.ToString());
				DlgPetLotteryRecord._ins.Open(null, null, data);
			}
			else
			{
				DlgPetLotteryRecord._ins.Open(null, null, null);
			}
		}
		else
		{
			UIHallUtils.ShowToast(rootResponse.error_msg);
		}
	}
	
	// 获取砸金蛋奖池排行榜
	public async void PetGetRankList(int type, bool isOpenDlg = true)
	{
		if (isOpenDlg)
		{
            UIHallUtils.ShowLoadingByWaitTime(5.0f);
		}
		
		string baseUrl = string.Format(LE_API_Hall.PetGetRankList, Singleton<TW_RoomMod>.Inst.Cid, type);
		Debugger.Log("PetGetRankList request:" + baseUrl);
		string responseText = await HttpUtil.AsyncGet2(baseUrl);
		Debugger.Log("PetGetRankList response:" + responseText);
		
		if (isOpenDlg)
		{
            UIHallUtils.HideLoading();
		}
		
		var rootResponse = JsonConvert.DeserializeObject<RootResponse>(responseText);
		if (rootResponse == null)
		{
			return;
		}

		if (rootResponse.error == 0)
		{
			// Type 1 fetches the full rank list, which is either opened or refreshed. Any other
			// type is treated as "my rank" and is always dispatched as UI_PetRefreshMyRank, even
			// when isOpenDlg is true, so PetGetRankList(2) shows a spinner but opens no dialog.
			if (type == 1)
			{
				var data = JsonConvert.DeserializeObject<GetPetRankList>(rootResponse.data.ToString());
				if (isOpenDlg)
				{
					DlgPetActivityRank._ins.Open(null, null, data);
				}
				else
				{
					LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_PetRefreshRank", data);
				}
			}
			else
			{
				// 更新我的排名
				var data = JsonConvert.DeserializeObject<GetPetMyRankList>(rootResponse.data.ToString());
				LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_PetRefreshMyRank", data);
			}
		}
		else
		{
			UIHallUtils.ShowToast(rootResponse.error_msg);
		}
	}
	
	// 喂食列表
	public async void PetFeedingPayList(bool isOpenDlg = true)
	{
		if (isOpenDlg)
		{
            UIHallUtils.ShowLoadingByWaitTime(5.0f);
		}
		
		string baseUrl = string.Format(LE_API_Hall.PetFeedingPayList, Singleton<TW_RoomMod>.Inst.Cid);
		Debugger.Log("PetFeedingPayList request:" + baseUrl);
		string responseText = await HttpUtil.AsyncGet2(baseUrl);
		Debugger.Log("PetFeedingPayList response:" + responseText);
		
		if (isOpenDlg)
		{
            UIHallUtils.HideLoading();
		}
		
		var rootResponse = JsonConvert.DeserializeObject<RootResponse>(responseText);

		if (rootResponse == null)
		{
			return;
		}

		if (rootResponse.error == 0)
		{
			// The payload is a JSON array, parsed straight into a list of feeding options.
			var data = JsonConvert.DeserializeObject<List<GetPetFeedingPayList>>(rootResponse.data.ToString());
			if (isOpenDlg)
			{
				DlgPetFeed._ins.Open(null, null, data);
			}
			else
			{
				LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_PetRefreshFeedList", data);
			}
		}
		else
		{
			UIHallUtils.ShowToast(rootResponse.error_msg);
		}
	}
	
	// 喂食检测钱包余额
	public async void PetCheckFeedingCurrency(int num, bool isFirstFree = false)
	{
		// No spinner is shown for the balance check; num is the feeding count that is passed on
		// unchanged to PetFeeding.
		string baseUrl = string.Format(LE_API_Hall.PetCheckFeedingCurrency, Singleton<TW_RoomMod>.Inst.Cid, num);
		Debugger.Log("PetCheckFeedingCurrency request:" + baseUrl);
		string responseText = await HttpUtil.AsyncGet2(baseUrl);
		Debugger.Log("PetCheckFeedingCurrency response:" + responseText);
		
		var rootResponse = JsonConvert.DeserializeObject<RootResponse>(responseText);
		if (rootResponse == null)
		{
			return;
		}

		if (rootResponse.error == 0)
		{
			var data = JsonConvert.DeserializeObject<GetCheckFeedingCurrencyData>(rootResponse.data
				.ToString());
			// When the server asks for a payment tip, only the confirm dialog opens with its
			// content text and no feeding happens here. Otherwise the feed request is sent at
			// once.
			if (data != null && data.payTipsShow)
			{
				DlgPetCoinChargeConfirm._ins.Open(null, null, data.content);
			}
			else
			{
				// isFirstFree is passed on as PetFeeding's isRefreshPetFeedList, so a first free
				// feed also reloads the feeding list afterwards.
				if (isFirstFree)
				{
					PetFeeding(num, true);
				}
				else
				{
					PetFeeding(num);
				}
			}
		}
		else
		{
			UIHallUtils.ShowToast(rootResponse.error_msg);
		}
	}
	
	// 喂食
	public async void PetFeeding(int num, bool isRefreshPetFeedList = false)
	{
		string baseUrl = string.Format(LE_API_Hall.PetFeeding, Singleton<TW_RoomMod>.Inst.Cid, num);
		Debugger.Log("PetFeeding request:" + baseUrl);
		string responseText = await HttpUtil.AsyncGet2(baseUrl);
		Debugger.Log("PetFeeding response:" + responseText);
		
		var rootResponse = JsonConvert.DeserializeObject<RootResponse>(responseText);
		if (rootResponse == null)
		{
			return;
		}

		if (rootResponse.error == 0)
		{
			// A successful feed reloads pet info in the background, and the feed list too when
			// requested; both requests run concurrently with the toast.
			GetPetInfo(false);
			if (isRefreshPetFeedList)
			{
				PetFeedingPayList(false);
			}
			UIHallUtils.ShowToast(rootResponse.error_msg);
		}
		else
		{
			UIHallUtils.ShowToast(rootResponse.error_msg);
		}
	}
	
	//设置喂食是否弹窗
	public async void SetFeedingPayTipsShow()
	{
		// Only the Cid is sent, and success is silent; only a failure shows a toast.
		string baseUrl = string.Format(LE_API_Hall.PetSetFeedingPayTipsShow, Singleton<TW_RoomMod>.Inst.Cid);
		Debugger.Log("SetFeedingPayTipsShow:" + baseUrl);
		string responseText = await HttpUtil.AsyncGet2(baseUrl);
		Debugger.Log("SetFeedingPayTipsShow:" + responseText);
		
		var rootResponse = JsonConvert.DeserializeObject<RootResponse>(responseText);
		if (rootResponse == null)
		{
			return;
		}

		if (rootResponse.error != 0)
		{
            UIHallUtils.ShowToast(rootResponse.error_msg);
		}
	}
	
	// 获取兑换礼物列表
	public async void GetExchangePayList(bool isOpenDlg = true)
	{
		// No spinner is shown even when the exchange dialog is opened.
		string baseUrl = string.Format(LE_API_Hall.PetGetExchangePayList, Singleton<TW_RoomMod>.Inst.Cid);
		Debugger.Log("GetExchangePayList:" + baseUrl);
		string responseText = await HttpUtil.AsyncGet2(baseUrl);
		Debugger.Log("GetExchangePayList:" + responseText);
		
		var rootResponse = JsonConvert.DeserializeObject<RootResponse>(responseText);
		if (rootResponse == null)
		{
			return;
		}

		if (rootResponse.error == 0)
		{
			var data = JsonConvert.DeserializeObject<GetPetExchangePayList>(rootResponse.data.ToString());
			if (isOpenDlg)
			{
				DlgPetExchangeGift._ins.Open(null, null, data);
			}
			else
			{
				LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_PetRefreshExchangeList", data);
			}
		}
		else
		{
			UIHallUtils.ShowToast(rootResponse.error_msg);
		}
	}
	
	// 砸金蛋抽奖
	public async void PetDoLottery(int dailyLevel, int num)
	{
		// dailyLevel and num fill placeholders {1} and {2}; num is the number of draws requested.
		string baseUrl = string.Format(LE_API_Hall.PetGetDoLottery, Singleton<TW_RoomMod>.Inst.Cid, dailyLevel, num);
		Debugger.Log("PetDoLottery:" + baseUrl);
		string responseText = await HttpUtil.AsyncGet2(baseUrl);
		Debugger.Log("PetDoLottery:" + responseText);
		
		var rootResponse = JsonConvert.DeserializeObject<RootResponse>(responseText);
		if (rootResponse == null)
		{
			return;
		}

		if (rootResponse.error == 0)
		{
			var data = JsonConvert.DeserializeObject<GetDoLotteryData>(rootResponse.data
				.ToString());
			// The draw count is bundled with the server result because the animation dialog needs
			// both, and the response alone does not carry num.
			var lotteryAnimData = new LotteryAnimData()
			{
				GetDoLotteryData = data,
				Num = num
			};
			DlgLotteryAnim._ins.Open(null, null, lotteryAnimData);
			// Both refreshes start while the animation dialog opens, updating the exchange list
			// and pet info through their events, not through new dialogs.
			GetExchangePayList(false);
			GetPetInfo(false);
		}
		else
		{
			UIHallUtils.ShowToast(rootResponse.error_msg);
		}
	}
	
	// 获取彩池大奖记录
	public async void PetGetChatroomLotteryCriticalLog()
	{
		UIHallUtils.ShowLoadingByWaitTime(5.0f);
		string baseUrl = string.Format(LE_API_Hall.PetGetChatroomLotteryCriticalLog, Singleton<TW_RoomMod>.Inst.Cid);
		Debugger.Log("PetGetChatroomLotteryCriticalLog request:" + baseUrl);
		string responseText = await HttpUtil.AsyncGet2(baseUrl);
		Debugger.Log("PetGetChatroomLotteryCriticalLog response:" + responseText);
		UIHallUtils.HideLoading();
		var rootResponse = JsonConvert.DeserializeObject<RootResponse>(responseText);
		if (rootResponse == null)
		{
			return;
		}

		if (rootResponse.error == 0)
		{   
			// Same null handling as the lottery log: a null payload opens the dialog with a null
			// list.
			if (rootResponse.data != null)
			{
				var data = JsonConvert.DeserializeObject<List<GetChatRoomLotteryCriticalLog>>(rootResponse.data.ToString());
				DlgPetLuckLotteryCriticalLog._ins.Open(null, null, data);
			}
			else
			{
				DlgPetLuckLotteryCriticalLog._ins.Open(null, null, null);
			}
		}
		else
		{
			UIHallUtils.ShowToast(rootResponse.error_msg);
		}
	}
	
	// 领取奖池奖励
	public async void PetGetChatroomRankAward(List<RankAward> rankAwards)
	{
		UIHallUtils.ShowLoadingByWaitTime(5.0f);
		string baseUrl = string.Format(LE_API_Hall.PetGetChatroomRankAward, Singleton<TW_RoomMod>.Inst.Cid);
		Debugger.Log("PetGetChatroomRankAward request:" + baseUrl);
		string responseText = await HttpUtil.AsyncGet2(baseUrl);
		Debugger.Log("PetGetChatroomRankAward response:" + responseText);
		UIHallUtils.HideLoading();
		var rootResponse = JsonConvert.DeserializeObject<RootResponse>(responseText);
		if (rootResponse == null)
		{
			return;
		}

		if (rootResponse.error == 0)
		{   
			// The awards shown come from the caller's rankAwards argument, not from the response,
			// which is only checked for success.
			DlgPetRankRewardCongratulation._ins.Open(null, null, rankAwards);
			PetGetRankList(1, false);
		}
		else
		{
			// The rank list is reloaded on failure as well, so the view stays in step with the
			// server whether or not the claim went through.
			PetGetRankList(1, false);
			UIHallUtils.ShowToast(rootResponse.error_msg);
		}
	}
	
	// 穿戴宠物等级
	public async void PetWear(int petId, int level)
	{
		UIHallUtils.ShowLoadingByWaitTime(5.0f);
		string baseUrl = string.Format(LE_API_Hall.PetWear, Singleton<TW_RoomMod>.Inst.Cid, petId, level);
		Debugger.Log("PetWear request:" + baseUrl);
		string responseText = await HttpUtil.AsyncGet2(baseUrl);
		Debugger.Log("PetWear response:" + responseText);
		UIHallUtils.HideLoading();
		var rootResponse = JsonConvert.DeserializeObject<RootResponse>(responseText);
		if (rootResponse == null)
		{
			return;
		}

		if (rootResponse.error == 0)
		{   
			// 召唤列表刷新
			PetChangeGetList(false);
			// 刷新头像
			GetPetInfo(false);
			// The toast shows error_msg after the two background refreshes have been started.
			UIHallUtils.ShowToast(rootResponse.error_msg);
		}
		else
		{
			UIHallUtils.ShowToast(rootResponse.error_msg);
		}
	}
	
	// 获取房间宠物等级
	public async void PetChatRoomStar()
	{
		string baseUrl = string.Format(LE_API_Hall.PetChatRoomStar, Singleton<TW_RoomMod>.Inst.Cid);
		Debugger.Log("PetChatRoomStar request:" + baseUrl);
		string responseText = await HttpUtil.AsyncGet2(baseUrl);
		Debugger.Log("PetChatRoomStar response:" + responseText);
		// This response is parsed straight into GetChatRoomStar, not the RootResponse envelope,
		// and its data is dispatched without a second parse; failures and null responses show no
		// toast.
		var rootResponse = JsonConvert.DeserializeObject<GetChatRoomStar>(responseText);
		if (rootResponse != null && rootResponse.error == 0)
		{
			LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_PetShowRoomStar", rootResponse.data);
		}
	}
	
	/// <summary>
	/// Stays empty until a GetPetInfo call succeeds.
	/// </summary>
	public string LotterySvgaUrl = "";
}
