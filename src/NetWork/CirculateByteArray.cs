/*
 * Ring buffer of bytes. Data is written at m_nEndPos and consumed by subclasses from m_nStartPos,
 * and it may wrap past the end of the array. Write grows the storage when the incoming bytes would
 * exceed capacity. ResetData then lays the stored bytes out again from index zero in the new
 * array.
 */
using System;

namespace NetWork
{
	class CirculateByteArray
	{
        protected byte[] m_pData;
        protected int m_nStartPos;      //要读取位置
        protected int m_nEndPos;        //要写入位置
        protected int m_nSize;          //容量大小
        protected int m_nCapacity;      //总容量

		protected CirculateByteArray(int nCapacity)
		{
			m_nSize = 0;
            m_nStartPos = 0;
            m_nEndPos	= 0;
            m_nCapacity = nCapacity;
			m_pData = new byte[nCapacity];
		}
		
		//==================================
		//写入数据
		public void Write(byte[] bytes, int size)
        {
			int nSize = size;
			
			if( nSize + m_nSize > m_nCapacity )
			{
				// The new capacity is the stored size plus the input in 4-byte steps with 16
				// spare; for example, 1000 stored and 100 incoming gives 1000 + (25 + 4) * 4 =
				// 1116.
				ResetData( m_nSize + (nSize/4 + 4)*4 );
			}		
			
            if (m_nEndPos < m_nStartPos || m_nCapacity - m_nEndPos >= nSize)
            {
                Array.Copy(bytes, 0, m_pData, m_nEndPos, nSize);
                m_nEndPos = (m_nEndPos + nSize) % m_nCapacity;
            }
            else
            {
                int firstPart = m_nCapacity - m_nEndPos;
                Array.Copy(bytes, 0, m_pData, m_nEndPos, firstPart);
                Array.Copy(bytes, firstPart, m_pData, 0, nSize - firstPart);
                m_nEndPos = m_nEndPos + nSize - m_nCapacity;
            }		
			
			m_nSize += nSize;	
		}
		
		//重新设置数据缓冲区大小
		protected void ResetData(int nCapactiy)
		{
			byte[] tmp = new byte[nCapactiy];
			
			// An end past the start, or an end at zero, means the data is one unbroken run from
			// the start.
			if (m_nEndPos > m_nStartPos || m_nEndPos == 0)
            {
                Array.Copy(m_pData, m_nStartPos, tmp, 0, m_nSize);
            }
            else
            {
                Array.Copy(m_pData, m_nStartPos, tmp, 0, m_nCapacity - m_nStartPos);
                Array.Copy(m_pData, 0, tmp, m_nCapacity - m_nStartPos, m_nEndPos);
            }
			
			//重新赋值
			m_nStartPos = 0;
			m_nEndPos = m_nSize;
			m_nCapacity = nCapactiy;
			m_pData = tmp;
		}
	}
}
