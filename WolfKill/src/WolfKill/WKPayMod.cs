/*
 * Runs a goods purchase that tries the ticket (点券) balance first and falls back to a money order
 * paid through the SDK. Pay asks the server whether tickets can cover the goods; if so it confirms
 * with a dialog and pays by ticket, otherwise Pay_RMB creates an order, packs its details into
 * JSON and stores them as curPayData while the pay dialog opens. Pay_BySDK then hands curPayData
 * to RALBETOR.Pay and raises is_SDK_PayIng, and OnPayFinish, registered in Init for string message
 * 3, reports the result through the stored callbacks. An order refused with code -3 is kept so
 * RequestOpenLargerRecharge can ask the server to lift the large-recharge limit.
 */
using Google.Protobuf;
using Newtonsoft.Json;
using Sirenix.Utilities;
using IxsaRa;
using System;
using Selrevio;
using UnityEngine;

namespace WolfKill
{
    public class WKPayMod : IxsaRa.ModuleBase<WolfKill.WKPayMod>
    {
        public class RechargeGift_data
        {
            [JsonProperty("price")]
            public float price { get; set; }

            [JsonProperty("bewrite")]
            public string bewrite { get; set; }
        }
        public class Recharge_data
        {
            [JsonProperty("goodsId")]
            public string goodsId { get; set; }

            [JsonProperty("orderNo")]
            public string orderNo { get; set; }

            [JsonProperty("orderToken")]
            public string orderToken { get; set; }

            [JsonProperty("data")]
            public RechargeGift_data data { get; set; }

            [JsonProperty("platform")]
            public int platform { get; set; }
        }

        /// <summary>
        /// Filled by ToPay and read by Pay_BySDK; it is kept after the payment completes and only
        /// Dispose clears it.
        /// </summary>
        PayData curPayData;
        /// <summary>
        /// Each Pay or Pay_RMB call overwrites both stored callbacks, so only the latest purchase
        /// receives the SDK result.
        /// </summary>
        Action payCallback_Success;
        Action payCallback_Fail;
        /// <summary>
        /// Gates OnPayFinish: it is set only in Pay_BySDK and cleared once a result has been
        /// handled.
        /// </summary>
        bool is_SDK_PayIng = false;
        /// <summary>
        /// Holds the last order response refused with code -3; Pay_RMB clears it before each new
        /// order.
        /// </summary>
        RechargeResponse rechargeResponse;
        private int payTyte = 1;
        public override void Init()
        {
            base.Init();
            // Must be undone in Dispose with the same id and handler.
            AMessageProcess.AddMessageListenerStr(3, OnPayFinish);
        }

        /// <summary>
        /// 购买  先 点券去买 ，不够再 RMB
        /// </summary>
        /// <param name="goodsId"></param>
        public void Pay(string goodsId, Action callback_success, int toUserId = 0, Action callback_fail = null)
        {
            if (goodsId.IsNullOrWhitespace())
            {
                Debugger.LogError("去 购买 商品 ---- 数据 goodsId 为空");
                callback_fail?.Invoke();
                return;
            }
            // The ticket branch below calls the captured parameters directly; the fields only
            // matter if the flow falls through to Pay_RMB or the SDK.
            payCallback_Success = callback_success;
            payCallback_Fail = callback_fail;


            string url = string.Format(LE_API_WolfKill.recharge_canPayedByTicket, goodsId);
            Debugger.Log("客户端请求 ，能否点券去购买商品 ：" + url);
            HttpRequestUtil.AsyncGet(url, "", (string data) =>
            {
                GiftPack_response response = JsonConvert.DeserializeObject<GiftPack_response>(data);
                Debugger.Log("服务器返回：点券购买商品 :" + response.code.ToString());
                // Code 0 means tickets can pay; any other code falls through to a money order.
                if (response.code == 0)
                {
                    // The ticket payment is sent only from the dialog's confirm callback.
                    CommonUIUtils.ShowDialogCommon(20000005, 10180002, 10180001, () =>
                    {
                        string url_pay = string.Format(LE_API_WolfKill.recharge_payByTicket, goodsId, toUserId);
                        Debugger.Log("客户端:点券购买 " + url_pay);
                        HttpRequestUtil.AsyncGet(url_pay, "", (string data_pay) =>
                        {
                            Debugger.Log("服务器:点券购买 " + data_pay);
                            var jobj = Newtonsoft.Json.Linq.JObject.Parse(data_pay);
                            // The reply is read as a loose JObject: only "code" and, on failure,
                            // "message" are used.
                            if (Convert.ToInt32(jobj["code"]) == 0)
                            {
                                Debugger.Log("服务器:点券购买成功");
                                callback_success?.Invoke();
                            }
                            else
                            {
                                Debugger.Log("服务器 ：点券 购买 失败");
                                CommonUIUtils.ShowToast(jobj["message"].ToString());

                                callback_fail?.Invoke();
                            }
                        });
                    });
                }
                else
                {
                    Debugger.Log("点券不足, 人民币买，去创建订单 ");
                    Pay_RMB(goodsId, toUserId, callback_success, callback_fail);
                }
            });
        }

        /// <summary>
        /// 去支付商品
        /// </summary>
        /// <param name="goodsId"></param>
        public void Pay_RMB(string goodsId, int toUserId, Action callback_success, Action callback_fail = null)
        {
            if (goodsId.IsNullOrWhitespace())
            {
                Debugger.LogError("去 购买 商品 ---- 数据 goodsId 为空");
                callback_fail?.Invoke();
                return;
            }
            payCallback_Success = callback_success;
            payCallback_Fail = callback_fail;
            // Cleared here so a limit prompt from an earlier order cannot be reused by
            // RequestOpenLargerRecharge.
            rechargeResponse = null;

            /// 扣费类型:1微信支付，2支付宝支付，3苹果sdk内支付，4苹果web内支付
            string url = string.Format(LE_API_WolfKill.recharge_createOrder, goodsId, 1, toUserId);

            Debugger.Log("客户端 ：创建订单  ： " + url);
            HttpRequestUtil.AsyncGet(url, "", (string data) =>
            {
                RechargeResponse response =
                                    JsonConvert.DeserializeObject<RechargeResponse>(data);

                Debugger.Log("服务器  ：创建订单 ： " + response.code.ToString());
                if (response.code == 0)
                {
                    RechargeResponse_Data info = response.data;

                    string str_info = WKPayMod.Inst.AssembleGoodsInfo(info.goodsId, info.orderNo, info.orderToken, info.price);
                    ToPay(response.data.price, response.data.payPoint, str_info);
                }
                else 
                {
                    // When OpenLargerTips takes over with the large-recharge dialog the fail
                    // callback is not fired, so the caller hears nothing for that case.
                    if (!OpenLargerTips(response))
                    {
                        callback_fail?.Invoke();
                    }
                }
            });
        }

        /// <summary>
        /// goodsId    商品Id
        /// orderNo    订单Id
        /// orderToken 订单token
        /// price      需扣费的价格
        /// bewrite    备注
        /// </summary>
        string AssembleGoodsInfo(string goodsId, string orderNo, string orderToken, string price, string bewrite = "")
        {
            // Example: ("g1","o1","t1","6.00") serializes to
            // {"goodsId":"g1","orderNo":"o1","orderToken":"t1","data":{"price":6.0,"bewrite":""},"platform":2}.
            // The invariant culture keeps "6.00" parsing as 6 on devices whose locale uses a comma
            // decimal separator; a non-numeric price throws a FormatException here.
            Recharge_data rechargeData = new Recharge_data()
            {
                goodsId = goodsId,
                orderNo = orderNo,
                orderToken = orderToken,
                platform = 2,
                data = new RechargeGift_data()
                {
                    price = Convert.ToSingle(price, System.Globalization.CultureInfo.InvariantCulture),
                    bewrite = bewrite,
                },
            };
            string s = JsonConvert.SerializeObject(rechargeData);
            Debugger.Log(s);
            return s;
        }



        /// <summary>
        /// 去支付商品
        /// </summary>
        void ToPay(string price,object payPoint_ios, string extrends)
        {
            curPayData = new PayData();
            // The Android pay point holds the order price string, while the iOS pay point is the
            // raw payPoint object from the order response.
            curPayData.payPoint_android = (price);
            curPayData.payPoint_ios = payPoint_ios;
            curPayData.extrends = extrends;
            curPayData.typeId = 2118;
            // This is a snapshot; Pay_BySDK calls GetPayType again, so a SetPayType made while the
            // dialog is open still takes effect.
            curPayData.type = GetPayType();

            DlgWkPay._ins.Open(null, null, price);
        }

        public void Pay_BySDK()
        {
            if (curPayData == null)
            {
                Debugger.LogError("支付没有数据");
                payCallback_Fail?.Invoke();
                return;
            }
            Debugger.Log("sdk  最终支付数据" + curPayData.payPoint_android?.ToString() + "----" + (GetPayType()).ToString() + "----" + curPayData.typeId.ToString() + "----" + (curPayData.extrends));
            is_SDK_PayIng = true;
            // The result arrives asynchronously through OnPayFinish, not as a return value here.
            RALBETOR.Pay(curPayData.payPoint_android, GetPayType(), curPayData.typeId, curPayData.extrends);
        }

        /// <summary>
        /// 扣费类型:1微信支付，2支付宝支付，3苹果sdk内支付，4苹果web内支付
        /// </summary>
        /// <param name="type"></param>
        public void SetPayType(int type)
        {
            Debugger.Log("设置 购买 tpye : " + type.ToString());
            payTyte = type;
        }

        public int GetPayType()
        {
            return payTyte;
        }

        void OnPayFinish(string response)
        {
            // Message 3 results arriving when no SDK payment was started are ignored.
            if (!is_SDK_PayIng)
            {
                return;
            }
            SDKBackData data = Newtonsoft.Json.JsonConvert.DeserializeObject<SDKBackData>(response);
            Debugger.Log("sdk  购买完成" + data.code.ToString());
            if (!string.IsNullOrEmpty(data.message))
            {
                CommonUIUtils.ShowToast(data.message);
            }
            // The pay dialog closes for success and failure alike, after any message from the SDK
            // is shown as a toast.
            DlgWkPay._ins.Close();
            if (data.code == 0)
            {
                payCallback_Success?.Invoke();
            }
            else
            {
                payCallback_Fail?.Invoke();
            }
            is_SDK_PayIng = false;

            // Clearing the callbacks together with the flag makes sure a repeated result message
            // cannot fire them a second time.
            payCallback_Success = null;
            payCallback_Fail = null;
        }

        public bool OpenLargerTips(RechargeResponse _rechargeResponse)
        {
            // Only code -3 counts; the response is saved for RequestOpenLargerRecharge and true
            // tells Pay_RMB not to report failure.
            if (_rechargeResponse != null && _rechargeResponse.code==-3)
            {
                rechargeResponse = _rechargeResponse;
                DlgWkLargeRecharge._ins.Open(null, null, null);
                return true;
            }
            return false;
        }
        public void RequestOpenLargerRecharge()
        {
            // Every link from the saved response down to the money string must be present,
            // otherwise nothing is sent.
            if (rechargeResponse == null || rechargeResponse.data == null || rechargeResponse.data.checkLimit == null
                || rechargeResponse.data.checkLimit.data == null || rechargeResponse.data.checkLimit.data.money.IsNullOrWhitespace())
            {
                Debugger.LogError("rechargeResponse  info  is  null");
                return;
            }
            string url = string.Format(LE_API_WolfKill.Wallet_setRechargeSuredFlag, rechargeResponse.data.checkLimit.data.money);
            Debugger.Log("客户端请求 ，大额充值限制 ：" + url);
            HttpRequestUtil.AsyncGet(url, "", (string data) =>
            {
                LargeRechargeRes response = JsonConvert.DeserializeObject<LargeRechargeRes>(data);
                Debugger.Log("服务器  ：大额充值限制 ： " + response.error.ToString());
                // On success the limit is only logged as lifted; no order is recreated and no
                // callback fires.
                if (response.error==0)
                {
                    Debugger.Log("成功 ， 解除限制");
                }
                else
                {
                    CommonUIUtils.ShowToast(response.error_msg);
                }
            }
            );
        }

        public override void Dispose()
        {
            curPayData = null;
            payCallback_Success = null;
            payCallback_Fail = null;
            is_SDK_PayIng = false;
            rechargeResponse = null;
            // Removes the handler added in Init, so no SDK results reach this module after
            // disposal.
            AMessageProcess.DelMessageListenerStr(3, OnPayFinish);
            base.Dispose();
        }
    }
}
