/*
 * Queues outgoing messages as a 4-byte length plus body, and hands the send thread contiguous
 * regions of its ring buffer to pass straight to Socket.Send.
 */
using System;
using System.Text;

namespace NetWork
{
    class SendMsgBuffer : CirculateByteArray
    {
        bool bRelease;
        
		public SendMsgBuffer() : base( 1024 )
		{
			
		}
		
        //获得数据
        public byte[] GetSourceData()
        {
            // Returns the live internal array, so offsets from PeekSendParam index straight into
            // it.
            return m_pData;
        }
		
		public void WriteMsg(byte[] bytes)
		{
			int len = bytes.Length;
			Write(BitConverter.GetBytes(len), 4);
			Write(bytes, len);
		}

        /// <summary>
        /// 返回缓冲区可读区域
        /// </summary>
        /// <param name="nStartIndex">缓冲区中可读取的开始位置</param>
        /// <param name="nLength">缓冲区中可读取的大小</param>
        /// <returns>是否有可读取的数据</returns>
        public bool PeekSendParam(out int nStartIndex, out int nLength)
        {
            nStartIndex = 0;
            nLength = 0;

            if (m_nSize == 0)
            {
                return false;
            }

            nStartIndex = m_nStartPos;
            // With capacity 1024, start 1000, end 20 and size 44, successive calls return (1000,
            // 24), then (0, 20), then false.
            if (m_nEndPos <= m_nStartPos)
            {//当前写入位置小于等于读取的位置，取读取位置到缓冲区末尾
                nLength = m_nCapacity - m_nStartPos;
            }
            else
            {
                nLength = m_nEndPos - m_nStartPos;
                m_nEndPos = 0;
            }

            m_nStartPos = 0;
            m_nSize -= nLength;

            return true;
        }
		
    }
}
