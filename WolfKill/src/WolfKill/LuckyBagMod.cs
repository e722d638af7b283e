/*
 * Static helpers for the lucky bag feature: loading the bag list, drawing from it and deciding
 * whether its red dot shows. A successful draw reloads the list in update mode and refreshes the
 * wallet, so views get new data through events rather than a reopened dialog. The red-dot check
 * compares a server update time against values kept in PlayerPrefs.
 */
using System;

using BestHTTP.JSON.LitJson;
using Selrevio;
using UnityEngine;

namespace WolfKill
{
	public class LuckyBagMod : IxsaRa.ModuleBase<LuckyBagMod>
	{
		/// <summary>
		/// Neither key is written here. FirstInstall is read by GetRedState, and LuckyBagUpdateTime
		/// by GetLuckyBagNewInfo.
		/// </summary>
		public const string PlayerPrefsFirstInstall = "FirstInstall";
		public const string PlayerPrefsLuckyBagUpdateTime = "LuckyBagUpdateTime";
		public override void Init()
		{
			base.Init();
		}

		public override void Dispose()
		{
			base.Dispose();
		}

		public override void Clear()
		{
			base.Clear();
		}

		/// <summary>
		/// With update false, loading is shown and the dialog opens. With true, no overlay is
		/// shown, though HideLoading still runs, and MoneyUpdate and LuckyBagUpdate are dispatched.
		/// A null reply or a non-zero code ends silently.
		/// </summary>
		public static void GetLuckyBagList(bool update = false)
		{
			if (!update)
			{
				CommonUIUtils.ShowLoading(10f, 10180006);
			}

			var url = String.Format(LE_API_WolfKill.LuckyBagList);
			HttpRequestUtil.AsyncGet(url, "", data =>
			{
				CommonUIUtils.HideLoading();
				Debugger.Log("GetLuckyBagList response:" + data);

				var response =
					Newtonsoft.Json.JsonConvert.DeserializeObject<LuckyBagResponse>(data);

				if (response == null)
					return;
				if (response.code != 0)
					return;

				if (update)
				{
					LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MoneyUpdate", null);
					LE_Single<LE_Event_Mgr>.Get().DispatchEvent("LuckyBagUpdate", response.data);
				}
				else
				{
					DlgWKLuckyBag.Ins.Open(null, null, response.data);
				}
			});

			Debugger.Log("GetLuckyBagList request:" + url);
		}

		public static void LuckyBagLottery(int type, int useProp = 0)
		{
			CommonUIUtils.ShowLoading(10f, 10180006);
			var url = String.Format(LE_API_WolfKill.LuckyBagLottery, type, useProp);
			HttpRequestUtil.AsyncGet(url, "", data =>
			{
				CommonUIUtils.HideLoading();
				Debugger.Log("LuckyBagLottery response:" + data);

				var response =
					Newtonsoft.Json.JsonConvert.DeserializeObject<LuckyBagLotteryResponse>(data);

				if (response == null)
					return;
				// Failures show the server message in a message dialog rather than a toast.
				if (response.code != 0)
				{
					DlgWkMessage._ins.Open(null, null, response.message);
					return;
				}
				GetLuckyBagList(true);
				LE_Single<LE_Event_Mgr>.Get().DispatchEvent("LuckyBagLottery", response);

				IxsaRa.Singleton<WkCurrencyMod>.Inst.GetWallInfo();
			});

			Debugger.Log("LuckyBagLottery request:" + url);
		}

		static void GetLuckyBagNewInfo()
		{
			var url = String.Format(LE_API_WolfKill.LuckyBagNewInfo);
			HttpRequestUtil.AsyncGet(url, "", data =>
			{
				Debugger.Log("GetLuckyBagNewInfo response:" + data);
				var showRed = false;
				var res = JsonMapper.ToObject(data);

				// The red dot shows when data carries an updateTime that differs from the stored
				// one, which reads as "0" when never saved.
				if (res["data"] != null
				    && res["data"].ToString() != string.Empty
				    && res["data"]["updateTime"] != null
				    && PlayerPrefs.GetString(PlayerPrefsLuckyBagUpdateTime, "0") != res["data"]["updateTime"].ToString()) 
				{
					showRed = true;
				}

				LE_Single<LE_Event_Mgr>.Get().DispatchEvent("LuckyBagNewInfo", showRed);
			});

			Debugger.Log("GetLuckyBagNewInfo request:" + url);
		}

		public static bool GetRedState()
		{
			// A FirstInstall value of 0, or no saved value, returns true at once. Otherwise the
			// request starts and false is returned, with the real state arriving later through
			// LuckyBagNewInfo.
			if (PlayerPrefs.GetInt(PlayerPrefsFirstInstall, 0) == 0)
			{
				return true;
			}

			GetLuckyBagNewInfo();
			return false;
		}
	}
}
