// Stand-in of the engine's Android permissions (UnityEngine.Android.Permission). This host asks
// the user for nothing: a permission counts as granted once requested, and the microphone, camera
// and storage ones are granted from the start, as on a desktop.
using System.Collections.Generic;

namespace UnityEngine.Android
{
    public struct Permission
    {
        public const string Microphone = "android.permission.RECORD_AUDIO";
        public const string Camera = "android.permission.CAMERA";
        public const string ExternalStorageRead = "android.permission.READ_EXTERNAL_STORAGE";
        public const string ExternalStorageWrite = "android.permission.WRITE_EXTERNAL_STORAGE";

        static readonly HashSet<string> s_Granted = new HashSet<string> { Microphone, Camera, ExternalStorageRead, ExternalStorageWrite };

        public static bool HasUserAuthorizedPermission(string permission)
        {
            lock (s_Granted) return s_Granted.Contains(permission);
        }

        public static void RequestUserPermission(string permission)
        {
            lock (s_Granted) s_Granted.Add(permission);
        }
    }
}
