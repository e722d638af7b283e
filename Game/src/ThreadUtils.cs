/*
 * Provides DetectCurrentPthreadKeyRemainCount, which OpenWebView calls with its own name as the
 * tag and which returns 0 for any tag here.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public class ThreadUtils
{
    [DllImport("c", CallingConvention = CallingConvention.Cdecl)]
    protected static extern int pthread_key_create(IntPtr key, IntPtr callback);
    [DllImport("c", CallingConvention = CallingConvention.Cdecl)]
    protected static extern int pthread_key_delete(int key);

    public static int DetectCurrentPthreadKeyRemainCount(string tag = "")
    {
        return 0;
    }
}
