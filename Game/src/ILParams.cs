/*
 * Static shared scratch storage: a function name plus lists of int, object and UnityEngine.Object
 * parameters. Clear empties all three lists and sets the name to an empty string.
 */
using System.Collections.Generic;

public class ILParams
{
    public static string msz_FuncName;
    // int
    public static List<int> ms_IntParamList = new List<int>();
    // system
    public static List<object> ms_SysParamList = new List<object>();


    // unity
    public static List<UnityEngine.Object> ms_UnityParamList = new List<UnityEngine.Object>();



    public static void Clear()
    {
        msz_FuncName = "";
        ms_IntParamList.Clear();
        ms_SysParamList.Clear();
        ms_UnityParamList.Clear();
    }


}
