/*
 * Parses a hex colour string, with or without a leading #, into a Unity Color through Color32.
 */
using System.Globalization;
using UnityEngine;

public static class ColorHelper
{
    public static Color HexToColor(string hex)
    {
        // 去除悬浮号
        if (hex.StartsWith("#"))
        {
            hex = hex.Substring(1);
        }

        // Any length other than 6 or 8 digits falls through as opaque black. For example,
        // "#FF000080" gives red with alpha 128, and "abc" gives (0, 0, 0, 255).
        byte a = 255;
        byte r = 0;
        byte g = 0;
        byte b = 0;
        // 判断字符长度
        if (hex.Length == 8)
        {
            // 颜色带透明度，取最后两位
            a = byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber);
            // 移除透明度位
            hex = hex.Substring(0, 6);
        }

        if (hex.Length == 6)
        {
            // 解析16进制字符串
            r =  byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
            g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
            b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
        }

        return new Color32(r, g, b, a);
    }
}
