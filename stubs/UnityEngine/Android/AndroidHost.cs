// Not an engine type: the stand-in of the host app's own Java side, which the engine's Java
// bridge reaches. The game's SDK bridge is a device and sign-in host, so it answers only what the
// device itself knows: a request for the device's info (SDKType DEVICE_INFO, 2) gets this
// machine's info back through the callback object the game registered; every other request
// (login, pay, ...) is logged and never answered.
using System;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class AndroidHost
    {
        const int DeviceInfoAction = 2;

        static AndroidJavaProxy s_CallUnity;

        internal static object CallStatic(string className, string methodName, object[] args)
        {
            switch (className + "." + methodName)
            {
                case "com.taole.gamesdk.AndroidCallUnity.setAndroidCallUnityObject":
                    s_CallUnity = args.Length > 0 ? args[0] as AndroidJavaProxy : null;
                    return null;
                case "com.taole.gamesdk.GameSdkBridge.unityToAndroid":
                    UnityToAndroid(args.Length > 0 ? args[0] as string : null);
                    return null;
                default:
                    return null;
            }
        }

        static void UnityToAndroid(string json)
        {
            Match m = Regex.Match(json ?? "", "\"actionId\"\\s*:\\s*(-?\\d+)");
            int action = m.Success ? int.Parse(m.Groups[1].Value) : -1;
            if (action != DeviceInfoAction || s_CallUnity == null)
            {
                Debug.Log("<AndroidHost> no native side for " + json);
                return;
            }
            string data = "{\"code\":0,\"client_mac\":\"" + Escape(SystemInfo.deviceUniqueIdentifier)
                + "\",\"device_num\":\"" + Escape(SystemInfo.deviceUniqueIdentifier)
                + "\",\"device_model\":\"" + Escape(SystemInfo.deviceModel)
                + "\",\"device_type\":\"" + Escape(SystemInfo.operatingSystemFamily.ToString())
                + "\",\"device_version\":\"" + Escape(SystemInfo.operatingSystem) + "\"}";
            string message = "{\"backType\":" + action + ",\"code\":0,\"data\":" + data + "}";
            AndroidJavaProxy target = s_CallUnity;
            // Java answers on its own thread; the engine hands it to the main thread's next frame.
            EngineLoop.Post(() => target.Invoke("unitySendMessage", new object[] { message }));
        }

        static string Escape(string s) => (s ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"");
    }
}
