/*
 * Splits the received byte stream into messages, each a 4-byte length in machine byte order
 * followed by that many body bytes. PeekMsg returns null and consumes nothing until a whole
 * message is stored, so partial data waits for later writes.
 */
using System;

namespace NetWork
{
    class RecvMsgBuffer : CirculateByteArray
    {
        /// <summary>
        /// Scratch array reused for every returned message; it starts at 4 bytes to hold a split
        /// length and only grows.
        /// </summary>
        byte[] msg = new byte[4];

        public RecvMsgBuffer() : base( 1024 )
        {
			
        }
        /// <summary>
        /// 获得一个完整的消息数据
        /// </summary>
        /// <param name="msgSize">输出消息大小</param>
        /// <returns>消息数据</returns>
        public byte[] PeekMsg(out int msgSize)
        {
            msgSize = 0;
            if (m_nSize < 4)
            {
                return null;
            }

            int pos = 0;
            if (m_nStartPos + 4 < m_nCapacity)
            {
                msgSize = BitConverter.ToInt32(m_pData, m_nStartPos);
                pos = m_nStartPos + 4;
            }
            else
            {
                // The length wraps past the array end; for example, with capacity 1024 and start
                // 1022, two bytes come from there and two from index 0, and the body starts at 2.
                int firstPart = m_nCapacity - m_nStartPos;
                pos = 4 - firstPart;

                Array.Copy(m_pData, m_nStartPos, msg, 0, firstPart);
                Array.Copy(m_pData, 0, msg, firstPart, pos);

                msgSize = BitConverter.ToInt32(msg, 0);
            }

            if (msgSize < 0 || msgSize > m_nSize - 4)
            {
                return null;
            }

            if (msgSize > msg.Length)
            {
                msg = new byte[msgSize];
            }

            if (pos + msgSize < m_nCapacity)
            {
                Array.Copy(m_pData, pos, msg, 0, msgSize);
                m_nStartPos = pos + msgSize;
            }
            else
            {
                int firstPart = m_nCapacity - pos;
                Array.Copy(m_pData, pos, msg, 0, firstPart);
                Array.Copy(m_pData, 0, msg, firstPart, msgSize - firstPart);
                m_nStartPos = msgSize - firstPart;
            }

            m_nSize -= (4 + msgSize);

            return msg;
        }
    }
}
