/*
 * Producers Add items under a lock into the active list; Swap returns that list and switches later
 * adds to the other one, which is not cleared here.
 */
using System.Collections;
using System.Collections.Generic;

public class LE_DoubleBuffer<T>
{
    public IList<T>[] m_Buffer = { new List<T>(), new List<T>() };
    private int m_Index;

    private readonly object m_Lock0 = new object();
    public void Add(T t)
    {
        lock (m_Lock0)
        {
            IList<T> lit = m_Buffer[m_Index];
            lit.Add(t);
        }
    }

    public IList<T> Swap()
    {
        lock (m_Lock0)
        {
            IList<T> lit = m_Buffer[m_Index];

            m_Index++;
            if (m_Index > 1)
                m_Index = 0;

            return lit;
        }
    }



}
