/*
 * Reads and writes 32-bit integers at a byte offset in BitConverter's machine byte order;
 * SetBufferInt writes four bytes.
 */
using System;

public static class NetUtils
{
    public static int GetBufferInt(byte[] buf,int offset=0)
    {
        return BitConverter.ToInt32(buf, offset);
    }

    public static void SetBufferInt(byte[] buf, int value,int offset)
    {
        int index = offset;
        byte[] bytes = BitConverter.GetBytes(value);
        for (int i = 0; i < bytes.Length; i++)
        {
            buf[index++] = bytes[i];
        }
    }
}
