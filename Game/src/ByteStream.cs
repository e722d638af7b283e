/*
 * Holds received bytes in one fixed-size array: AddBuffer appends after the unread region, Peek
 * and ReadZeroCopy return views into that same array, and Rebuild shifts unread bytes back to
 * index zero to reclaim consumed space.
 */
using System;

public class ByteStream
{
    private byte[] mBuffer;
    private int mPosition;  // 缓冲区起始位置（零拷贝读出位置）
    private int mLength;    // 缓冲区有效长度
    private int mBufferSize;

    public int ValidLength => mLength;
    public int Position => mPosition;

    public ByteStream(int size)
    {
        mBufferSize = size;
        mBuffer = new byte[mBufferSize];
        mPosition = 0;
        mLength = 0;
    }
    public void AddBuffer(byte[] data, int length)
    {
        // Only the space after the unread region counts, so bytes already read become reusable
        // only after Rebuild.
        if (mBuffer.Length - mPosition - mLength < length)
            throw new IndexOutOfRangeException();
        // 追加新数据
        Array.Copy(data, 0, mBuffer, mPosition + mLength, length);
        mLength += length;
    }
    public ArraySegment<byte> Peek(int count)
    {
        count = Math.Min(count, mLength);
        return new ArraySegment<byte>(mBuffer, mPosition, count);
    }
    public ArraySegment<byte> ReadZeroCopy(int count)
    {
        count = Math.Min(count, mLength);
        // The segment shares mBuffer, so a later Rebuild or AddBuffer can overwrite what it shows.
        var segment = new ArraySegment<byte>(mBuffer, mPosition, count);
        mPosition += count;
        mLength -= count;
        return segment;
    }
    public void Rebuild()
    {
        if (mLength == 0)
        {
            mPosition = 0;
        }
        else
        {
            Array.Copy(mBuffer, mPosition, mBuffer, 0, mLength);
            mPosition = 0;
        }
    }
}
