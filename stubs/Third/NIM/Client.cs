// Stand-in of the NIM SDK's client API (init, login, logout, multi-device notices). The IM server
// is not rebuilt: an initialised client logs any non-empty account in at once, on this machine.
using System;
using System.Collections.Generic;

namespace NIM
{
    public enum ResponseCode
    {
        kNIMResSuccess = 200,
        kNIMResUidPassError = 302,
        kNIMResForbidden = 403,
        kNIMResNotExist = 404,
        kNIMResParameterError = 414,
        kNIMLocalResParameterError = 10414,
    }

    public enum NIMLoginState { kNIMLoginStateLogin = 1, kNIMLoginStateUnLogin = 2 }

    public enum NIMLoginStep { kNIMLoginStepLinking = 0, kNIMLoginStepLink = 1, kNIMLoginStepLogining = 2, kNIMLoginStepLogin = 3 }

    public enum NIMLogoutType { kNIMLogoutChangeAccout = 1, kNIMLogoutKickout = 2, kNIMLogoutAppExit = 3, kNIMLogoutRelogin = 4 }

    public enum NIMMultiSpotNotifyType { kNIMMultiSpotNotifyTypeImIn = 2, kNIMMultiSpotNotifyTypeImOut = 3 }

    public class NIMMultiClientLoginInfo
    {
        public string DeviceID { get; }
    }

    public class NIMLoginResult
    {
        public ResponseCode Code { get; set; }
        public NIMLoginStep LoginStep { get; set; }
        public bool IsRelogin { get; }
        public List<NIMMultiClientLoginInfo> LoginedClients { get; } = new List<NIMMultiClientLoginInfo>();
    }

    public class NIMLogoutResult
    {
    }

    public class NIMMultiSpotLoginNotifyResult
    {
        public NIMMultiSpotNotifyType NotifyType { get; }
        public List<NIMMultiClientLoginInfo> OtherClients { get; } = new List<NIMMultiClientLoginInfo>();
        public string Serialize() => Newtonsoft.Json.JsonConvert.SerializeObject(this);
    }

    public class NIMKickoutResult
    {
        public int ClientType { get; }
        public int KickReason { get; }
    }

    public class NIMKickoutOtherDeviceInfo
    {
        public List<string> DeviceIDs { get; set; }
    }

    public class NIMKickOtherResult
    {
        public ResponseCode ResCode { get; set; }
        public List<string> DeviceIDs { get; set; } = new List<string>();
    }

    public static class ClientAPI
    {
        internal static bool Initialised;
        internal static string Account;
        private static Action<NIMKickOtherResult> _kickOther;

        public static bool Init(string appDataDir, string appInstallDir = "", NimUtility.NimConfig config = null)
        {
            Initialised = true;
            return true;
        }

        public static void Cleanup()
        {
            Account = null;
            Initialised = false;
        }

        public static NIMLoginState GetLoginState()
        {
            return Account != null ? NIMLoginState.kNIMLoginStateLogin : NIMLoginState.kNIMLoginStateUnLogin;
        }

        /// <summary>Reports the linking step, then the login step: success for an initialised client
        /// and a non-empty account and token, a refusal otherwise.</summary>
        public static void Login(string appKey, string account, string token, Action<NIMLoginResult> handler)
        {
            handler?.Invoke(new NIMLoginResult { LoginStep = NIMLoginStep.kNIMLoginStepLinking, Code = ResponseCode.kNIMResSuccess });
            bool ok = Initialised && !string.IsNullOrEmpty(account) && !string.IsNullOrEmpty(token);
            if (ok) Account = account;
            handler?.Invoke(new NIMLoginResult
            {
                LoginStep = NIMLoginStep.kNIMLoginStepLogin,
                Code = ok ? ResponseCode.kNIMResSuccess : ResponseCode.kNIMResUidPassError,
            });
        }

        public static void Logout(NIMLogoutType type, Action<NIMLogoutResult> handler)
        {
            Account = null;
            handler?.Invoke(new NIMLogoutResult());
        }

        /// <summary>
        /// The handler is dropped here, so no multi-device notice ever arrives; the NIM SDK calls
        /// it when another device on the same account logs in or out.
        /// </summary>
        public static void RegMultiSpotLoginNotifyCb(Action<NIMMultiSpotLoginNotifyResult> handler) { }

        /// <summary>
        /// This handler is dropped too: no kickout is ever reported here, while the SDK calls it
        /// when the server forces this client off.
        /// </summary>
        public static void RegKickoutCb(Action<NIMKickoutResult> handler) { }

        public static void RegKickOtherClientCb(Action<NIMKickOtherResult> handler)
        {
            _kickOther = handler;
        }

        /// <summary>No other device is ever online here: every named device is reported kicked.</summary>
        public static void KickOtherClients(NIMKickoutOtherDeviceInfo info)
        {
            _kickOther?.Invoke(new NIMKickOtherResult { ResCode = ResponseCode.kNIMResSuccess, DeviceIDs = info.DeviceIDs });
        }
    }

    public static class GlobalAPI
    {
        /// <summary>
        /// The callback is ignored here, so none of the SDK's own log lines reach it.
        /// </summary>
        public static void SetSdkLogCallback(Action<int, string> callback) { }
    }

    /// <summary>The SDK calls back on its own threads; this stand-in calls back on the caller's, so
    /// the queued action runs at once.</summary>
    public static class Dispatcher
    {
        public static void QueueOnMainThread(Action action)
        {
            action?.Invoke();
        }
    }
}
