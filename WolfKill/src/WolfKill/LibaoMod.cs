/*
 * Handles the ThreeDayPackage screen: loading its home data, paying for a package, claiming a
 * package's rewards and refreshing the mid-page button red dot. The first load opens
 * DlgWKThreeDayPackage with the data. Later reloads after a purchase or claim go through
 * RefreshLibaoView and reach the open dialog as events carrying the package index and fresh data.
 * Payments go through WKPayMod, and the view refresh starts from its success callback.
 */
namespace WolfKill
{
	public class LibaoMod : IxsaRa.ModuleBase<LibaoMod>
	{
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

		void ShowWaitLoad()
		{
			CommonUIUtils.ShowLoading(15f, 10180006);
		}

		void HideWaitLoad()
		{
			CommonUIUtils.HideLoading();
		}

        //三日连冲
        public void GetLibaoHomeInfo(int signPackActId)
        {
			// This uses the same endpoint as RefreshLibaoView, but it opens the dialog, while
			// RefreshLibaoView updates an already open one.
			ShowWaitLoad();

			Selrevio.HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.ThreeDayPackage_GetPackageHomeData, signPackActId), "", (json) =>
			{
				Debugger.LogError("===获取礼包数据===");
				HideWaitLoad();
				if (string.IsNullOrEmpty(json))
				{
					CommonUIUtils.ShowToast("数据获取失败");
					return;
				}

				ThreeDayPackageHomeRoot response = Newtonsoft.Json.JsonConvert.DeserializeObject<ThreeDayPackageHomeRoot>(json);
				if (response.code == 0)
				{
					if (response.data != null)
					{
						DlgWKThreeDayPackage._ins.Open(null, null, response.data);
					}
				}
				else
				{
					CommonUIUtils.ShowToast(response.message);
				}
			});
		}

		//购买礼包
		public void BuyLibao(int libaoIdx, int signPackActId, int packageId)
		{
			// On pay success the view reload starts and ThreeDayPackage_BuyLibaoSucc fires at once
			// with libaoIdx, before the reload answers.
			IxsaRa.Singleton<WKPayMod>.Inst.Pay(packageId.ToString(), () =>
			{
				RefreshLibaoView(signPackActId, libaoIdx);
				LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ThreeDayPackage_BuyLibaoSucc", libaoIdx);
			});
		}

		//领取礼包
		public void GetLibaoReward(int signPackActId, int packageId, int libaoIdx)
		{
			ShowWaitLoad();

			// On success the reward list is dispatched if present, then the button red dot and the
			// view are refetched. These two replies are independent and may arrive in either
			// order.
			Selrevio.HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.ThreeDayPackage_GetPackageReward, signPackActId, packageId), "", (json) =>
			{
				Debugger.LogError("===领取礼包天数奖励===");
				HideWaitLoad();
				if (string.IsNullOrEmpty(json))
				{
					CommonUIUtils.ShowToast("数据获取失败");
					return;
				}

				ThreeDayPackageRewardRoot response = Newtonsoft.Json.JsonConvert.DeserializeObject<ThreeDayPackageRewardRoot>(json);
				if (response.code == 0)
                {
					//奖励对话框
					if (response.data != null)
					{
						LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ThreeDayPackage_GetReward", response.data.goodsSetVos);
					}
					//刷新二级页按钮红点
					RefreshMidPageLibaoRed();
					RefreshLibaoView(signPackActId, libaoIdx);
                }
                else
                {
					CommonUIUtils.ShowToast(response.message);
				}
			});
		}

		//刷新二级页按钮红点
		private void RefreshMidPageLibaoRed()
		{
			// Unlike the other requests, a non-zero code is ignored here without a toast.
			Selrevio.HttpRequestUtil.AsyncGet(LE_API_WolfKill.ThreeDayPackage_GetPackageBtnData, "", (json) =>
			{
				Debugger.LogError("===刷新二级页按钮红点===");
				if (string.IsNullOrEmpty(json))
				{
					CommonUIUtils.ShowToast("数据获取失败");
					return;
				}

				ThreeDayPackageRoot response = Newtonsoft.Json.JsonConvert.DeserializeObject<ThreeDayPackageRoot>(json);
				if (response.code == 0)
				{
					if (response.data != null)
					{
						LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ThreeDayPackage_RefreshRed", response.data.redDot);
					}
				}
			});
		}

        //测试充值
        public void TestBuyLibao(int libaoIdx, int uid, int signPackActId, int packageId)
        {
            // Sends uid, signPackActId and packageId as query parameters to a fixed host instead
            // of an LE_API_WolfKill endpoint. On success it follows the same path as BuyLibao's
            // pay callback, plus a toast.
            ShowWaitLoad();

            Selrevio.HttpRequestUtil.AsyncGet($"http://game-server-test.example/package/clientPaySuccess?userId={uid}&signPackActId={signPackActId}&packageId={packageId}", "", (json) =>
            {
                Debugger.LogError("===测试购买礼包===");
                HideWaitLoad();
                if (string.IsNullOrEmpty(json))
                {
                    CommonUIUtils.ShowToast("数据获取失败");
                    return;
                }

                ThreeDayPackageRewardRoot response = Newtonsoft.Json.JsonConvert.DeserializeObject<ThreeDayPackageRewardRoot>(json);
                if (response.code == 0)
                {
                    CommonUIUtils.ShowToast("礼包购买成功");
                    RefreshLibaoView(signPackActId, libaoIdx);
					LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ThreeDayPackage_BuyLibaoSucc", libaoIdx);
                }
                else
                {
                    CommonUIUtils.ShowToast(response.message);
                }
            });
        }

        //刷新界面 也是购买礼包后返回调用的接口
        public void RefreshLibaoView(int signPackActId, int libaoIdx)
        {
			// Runs without the loading overlay. The event payload is an array holding the package
			// index, then the home data.
			Selrevio.HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.ThreeDayPackage_GetPackageHomeData, signPackActId), "", (json) =>
			{
				Debugger.LogError("===获取礼包数据，刷新界面===");
				if (string.IsNullOrEmpty(json))
				{
					CommonUIUtils.ShowToast("数据获取失败");
					return;
				}

				ThreeDayPackageHomeRoot response = Newtonsoft.Json.JsonConvert.DeserializeObject<ThreeDayPackageHomeRoot>(json);
				if (response.code == 0)
				{
					if (response.data != null)
					{
		  				LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ThreeDayPackage_RefreshView", new object[] { libaoIdx, response.data });
					}
				}
				else
				{
					CommonUIUtils.ShowToast(response.message);
				}
			});
		}
	}
}
