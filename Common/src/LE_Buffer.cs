/// <summary>
/// A pooled byte array that grows to a requested size and never shrinks; growing discards its old
/// contents.
/// </summary>
public class LE_Buffer : LE_Pool_O
{
    public byte[] m_Buffer;
    public int m_Size;
    
    public void ReSize(int Size)
    {
        if(m_Size >= Size)
            return;

        if (m_Buffer != null)
        {
            m_Buffer = null;
        }
        m_Buffer = new byte[Size];
        m_Size = Size;

    }
}
