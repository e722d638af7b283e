// Stand-in of the phone's native game SDK, the Java library that the client calls through
// AndroidJavaClass (unityToAndroid with a JSON request) and that answers through the
// AndroidJavaProxy the client registers (unitySendMessage with a JSON reply). A device-side
// library is not rebuilt: this one answers the device-info request with this machine's values,
// answers payment as unpaid and sign-in as refused, and leaves every other request unanswered.
// Replies reach the client on the engine's main thread, at the next frame.
using System;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

namespace NativeSdk
{
    public sealed class NativeGameSdk
    {
        /// <summary>Code of a reply that reports a failure.</summary>
        public const int FailCode = -1;

        readonly int m_DeviceInfoAction;
        readonly int m_PayAction;
        readonly int m_LoginAction;
        AndroidJavaProxy m_Callback;

        /// <param name="deviceInfoAction">the action id of the device-info request</param>
        /// <param name="payAction">the action id of a payment</param>
        /// <param name="loginAction">the action id of the native sign-in</param>
        public NativeGameSdk(int deviceInfoAction, int payAction, int loginAction)
        {
            m_DeviceInfoAction = deviceInfoAction;
            m_PayAction = payAction;
            m_LoginAction = loginAction;
        }

        /// <summary>The Java side's setAndroidCallUnityObject: keeps the client's callback.</summary>
        public void setAndroidCallUnityObject(AndroidJavaProxy callback) => m_Callback = callback;

        /// <summary>The Java side's unityToAndroid: one JSON request {actionId, data}.</summary>
        public void unityToAndroid(string json)
        {
            JsonNode request = JsonNode.Parse(json);
            int action = request?["actionId"]?.GetValue<int>() ?? -1;
            if (action == m_DeviceInfoAction)
            {
                var data = new JsonObject
                {
                    ["client_mac"] = SystemInfo.deviceUniqueIdentifier,
                    ["device_num"] = SystemInfo.deviceUniqueIdentifier,
                    ["device_model"] = SystemInfo.deviceModel,
                    ["device_type"] = SystemInfo.operatingSystemFamily.ToString(),
                    ["device_version"] = SystemInfo.operatingSystem,
                };
                Reply(action, 0, data);
            }
            else if (action == m_PayAction || action == m_LoginAction)
            {
                Reply(action, FailCode, new JsonObject { ["code"] = FailCode });
            }
        }

        void Reply(int action, int code, JsonNode data)
        {
            AndroidJavaProxy callback = m_Callback;
            if (callback == null) return;
            var reply = new JsonObject { ["backType"] = action, ["code"] = code, ["data"] = data };
            string text = reply.ToJsonString();
            EngineLoop.Post(() => callback.Invoke("unitySendMessage", new object[] { text }));
        }
    }
}
