/*
 * Registers OnQRcode for TCP message key 99999. The handler casts its payload to an object array
 * of a RawImage and a string, then passes both to the QREncodeTest component on the scene object
 * of that name.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameQRcode
{
    public static void Init()
    {
        if (!AMessageEvent.m_FuncDicTcp.ContainsKey(99999))
            AMessageEvent.m_FuncDicTcp[99999] = new System.Collections.Generic.List<System.Action<object>>();
        // Removing the handler before adding it keeps a single registration, however often Init
        // runs.
        AMessageEvent.m_FuncDicTcp[99999].Remove(OnQRcode);
        AMessageEvent.m_FuncDicTcp[99999].Add(OnQRcode);
    }
    public static void OnQRcode(object O)
    {
        if (O == null) return;
        object[] datas = (object[])O;

        GameObject o = GameObject.Find("QREncodeTest");
        if(o != null)
        {
            o.GetComponent<QREncodeTest>().Encode((RawImage)datas[0], (string)datas[1]);
        }
    }
}
