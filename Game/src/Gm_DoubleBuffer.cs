/*
 * Two lists used in turn, so items can be added under a lock while a consumer works on the other
 * batch. Add appends to the current list, and Swap hands back that list and makes the other one
 * current.
 */
using System.Collections.Generic;

/// <summary>
/// 双缓冲
/// </summary>
/// <typeparam name="T"></typeparam>
public class Gm_DoubleBuffer<T>
{
	public IList<T>[] m_Buffer;//缓冲
	int m_Index;//换冲索引
    readonly object m_Lock0;//添加,交换可用的锁

	public void Add( T t ) 
    {
        lock( m_Lock0 )
        {
            m_Buffer[m_Index].Add( t );
        }
	}

    /// <summary>
    /// 交换缓冲并返回之前添加堆积的缓冲
    /// </summary>
    /// <returns></returns>
	public IList<T> Swap()
    {
        lock( m_Lock0 )
        {
            // The returned list is not cleared, and it becomes current again after the next Swap,
            // so the caller must empty it before then or its old items are handed out again.
            IList<T> lst = m_Buffer[m_Index];
            if( ++m_Index > 1 ) m_Index = 0;
            return lst;
        }
    }

	public Gm_DoubleBuffer()
	{
		m_Buffer = new List<T>[]{ new List<T>() , new List<T>() };
		m_Index = 0;
        m_Lock0 = new object();
	}
}
