/*
 * Logs a user in with a phone number and a code sent by SMS, calling the hall server synchronously
 * through HttpRequestUtil. Both the code request and the login first GET a key, and only a reply
 * with code 1037 carries that key in data. The JSON payload, behind a fixed prefix, is then
 * RSA-encrypted with the key and posted URL-encoded as the data field. After a code is requested,
 * a one-second timer counts m_YzmTime down from 60 and keeps the request button grey and blocked
 * until it reaches 0. A successful login stores the Selrevio_Passport cookie in Store.CookieValue,
 * broadcasts it and closes the dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using Selrevio;
using Selrevio.Const;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.UI;

public class DlgMobileLogin : DlgBase
{
	public override void Open(Action closeF, Transform trs, object param)
	{
		// Resetting to 60 and dropping a countdown left from an earlier show leaves the button
		// usable. OnYzmButtonClick blocks while a countdown runs.
		this.m_YzmTime = 60;
		TimerManager.Instance.RemoveTimer(this.m_Timer);
		this.m_Timer = null;
		base.LoadPrefab("DlgMobileLogin", closeF, trs, "");
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override void OnInit(GameObject Go)
	{
		GameObject[] relatedGameObject = this.m_Dlg.relatedGameObject;
		// Related slots 0 to 4 must hold the phone input, the code input, the countdown label, the
		// request button image and the agreement toggle, in that order.
		this.u_Phone = relatedGameObject[0].GetComponent<UIInputField>();
		this.u_Yzm = relatedGameObject[1].GetComponent<UIInputField>();
		this.u_Time = relatedGameObject[2].GetComponent<UIText>();
		this.u_BtnYzm = relatedGameObject[3].GetComponent<UIImage>();
		this.u_Toggle = relatedGameObject[4].GetComponent<UIToggle>();
		// Control -1 closes the dialog, 100 requests a code and 200 logs in.
		base.SetEvent(10, -1, new Action<int, object>(this.OnCloseButtonClick));
		base.SetEvent(10, 100, new Action<int, object>(this.OnYzmButtonClick));
		base.SetEvent(10, 200, new Action<int, object>(this.OnLoginButtonClick));
		this.u_Time.text = "获取验证码";
		this.u_BtnYzm.isGray = false;
	}

	public override void OnHide(int Code)
	{
		base.OnHide(Code);
		// The timer stops on hide, so a hidden dialog never updates its label; the next Open
		// resets the count.
		TimerManager.Instance.RemoveTimer(this.m_Timer);
		this.m_Timer = null;
	}

	public override void OnShow()
	{
	}

	private void OnYzmButtonClick(int a, object b)
	{
		if (string.IsNullOrEmpty(this.u_Phone.text))
		{
			UIHallUtils.ShowToast("手机号为空");
			return;
		}
		// A countdown is running, so the tap is ignored.
		if (this.m_Timer != null || (this.m_YzmTime > 0 && this.m_YzmTime < 60))
		{
			return;
		}
		long tel;
		// Input that does not parse, for example with a leading plus sign or spaces, makes the tap
		// do nothing and shows no message.
		if (long.TryParse(this.u_Phone.text, out tel))
		{
			this.RequestCode(tel);
		}
	}

	public void RequestCode(long tel)
	{
		string data = string.Empty;
		// The key request carries an empty token. Any reply other than 1037 ends here with no
		// message and no countdown.
		string text = HttpRequestUtil.GET(LE_API_Hall.GET_KEY, data);
		LoginResponse loginResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<LoginResponse>(text);
		if (loginResponse.code == 1037)
		{
			string key = (string)loginResponse.data;
			string text2 = HashEncrypt.RSAEncrypt("||selrevio|" + Newtonsoft.Json.JsonConvert.SerializeObject(new CodeRequest
			{
				token = data,
				mobile = tel.ToString(),
				type = 1,
				platform = AppConst.platform.ToString()
			}), key, false);
			// The POST reply is not read, so the countdown starts whether or not the server
			// accepted the request.
			HttpRequestUtil.POST(LE_API_Hall.REQUEST_CODE, string.Format("data={0}", WebUtility.UrlEncode(text2)));
			this.m_YzmTime = 60;
			this.u_BtnYzm.isGray = true;
			this.u_Time.text = this.m_YzmTime.ToString() + "s";
			// The timer uses unscaled time, so the countdown keeps 1 s steps even if the time
			// scale changes.
			this.m_Timer = TimerManager.Instance.CreateTimer(TimerType.eTimerUnscaledTimeScale, true, 1f, new Action(this.OnTimerUpdate));
		}
	}

	public void OnTimerUpdate()
	{
		// Ignores a tick that arrives after OnHide or Open has cleared the timer.
		if (this.m_Timer == null)
		{
			return;
		}
		// Example: after a request m_YzmTime is 60 and the label shows 60s. Each tick shows 59s,
		// 58s and so on, and at 0 the timer is removed and the button restored, leaving m_YzmTime
		// at 0 so OnYzmButtonClick accepts the next tap.
		if (this.m_YzmTime > 0)
		{
			this.m_YzmTime--;
			if (this.m_YzmTime < 0)
			{
				this.m_YzmTime = 0;
			}
			this.u_Time.text = this.m_YzmTime.ToString() + "s";
			if (this.m_YzmTime == 0)
			{
				TimerManager.Instance.RemoveTimer(this.m_Timer);
				this.m_Timer = null;
				this.u_Time.text = "获取验证码";
				this.u_BtnYzm.isGray = false;
			}
		}
	}

	/// <summary>
	/// Uses the same 1037 key handshake. Returns true only when login answers code 0 and an
	/// Selrevio_Passport cookie exists; only then is the dialog closed.
	/// </summary>
	public bool SMSLogin(long tel, int code)
	{
		LoginResponse loginResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<LoginResponse>(HttpRequestUtil.GET(LE_API_Hall.GET_KEY_LOGIN, string.Empty));
		if (loginResponse.code == 1037)
		{
			string key = (string)loginResponse.data;
			string text = HashEncrypt.RSAEncrypt("||selrevio|" + Newtonsoft.Json.JsonConvert.SerializeObject(new SMSLoginRequest
			{
				tel = tel,
				code = code
			}), key, false);
			loginResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<LoginResponse>(HttpRequestUtil.POST(LE_API_Hall.SMS_LOGIN, string.Format("data={0}", WebUtility.UrlEncode(text))));
			if (loginResponse.code == 0)
			{
				// All cookies in Store.SELREVIO_COOKIES are scanned, and the first one named
				// Selrevio_Passport is kept as a name=value string.
				System.Net.Cookie cookie = Enumerable.FirstOrDefault<System.Net.Cookie>(Enumerable.Where<System.Net.Cookie>(this.GetCookies(Store.SELREVIO_COOKIES), (System.Net.Cookie c) => c.Name == "Selrevio_Passport"));
				if (cookie != null)
				{
					Store.CookieValue = string.Format("{0}={1}", cookie.Name, cookie.Value);
					// Listeners of RefrenshCoookie receive the new cookie string before the dialog
					// closes.
					LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefrenshCoookie", Store.CookieValue);
					this.Close();
					return true;
				}
				return false;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// Lists every cookie in the container across all domains. It reads the container's private
	/// m_domainTable and each entry's private m_list by reflection, so a runtime whose
	/// CookieContainer lacks those fields makes InvokeMember throw.
	/// </summary>
	private List<System.Net.Cookie> GetCookies(System.Net.CookieContainer cc)
	{
		List<System.Net.Cookie> list = new List<System.Net.Cookie>();
		BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetField;
		Hashtable hashtable = (Hashtable)((object)cc).GetType().InvokeMember("m_domainTable", flags, null, cc, new object[0]);
		foreach (object obj in hashtable.Values)
		{
			SortedList sortedList = (SortedList)obj.GetType().InvokeMember("m_list", flags, null, obj, new object[0]);
			foreach (object obj2 in sortedList.Values)
			{
				foreach (object obj3 in ((System.Net.CookieCollection)obj2))
				{
					System.Net.Cookie cookie = (System.Net.Cookie)obj3;
					list.Add(cookie);
				}
			}
		}
		return list;
	}

	private void OnLoginButtonClick(int a, object b)
	{
		// Checks run in the order agreement toggle, phone, code, and each failure stops with its
		// own toast.
		if (!this.u_Toggle.isOn)
		{
			UIHallUtils.ShowToast("请先同意用户协议");
			return;
		}
		if (string.IsNullOrEmpty(this.u_Phone.text))
		{
			UIHallUtils.ShowToast("手机号为空");
			return;
		}
		if (string.IsNullOrEmpty(this.u_Yzm.text))
		{
			UIHallUtils.ShowToast("验证码为空");
			return;
		}
		long num;
		int code;
		// Both fields must parse. The code is read as an int, so leading zeros are dropped; for
		// example, 012345 is sent as 12345. The return value is not used, so a failed login leaves
		// the dialog open with no message.
		if (long.TryParse(this.u_Phone.text, out num) && int.TryParse(this.u_Yzm.text, out code))
		{
			this.SMSLogin(num, code);
		}
	}

	private void OnCloseButtonClick(int a, object b)
	{
		this.Close();
	}

	public static DlgMobileLogin _ins = new DlgMobileLogin();

	private GameObject _selectLayout;

	private string m_Cookie;

	private UIInputField u_Phone;

	private UIInputField u_Yzm;

	private GmTimer m_Timer;

	/// <summary>
	/// Seconds left on the countdown. A value of 60 with no timer, or 0, means a code can be
	/// requested; 1 to 59 means a countdown is running.
	/// </summary>
	private int m_YzmTime = 60;

	private UIText u_Time;

	private UIImage u_BtnYzm;

	private UIToggle u_Toggle;
}
