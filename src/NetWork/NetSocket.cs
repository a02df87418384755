/*
 * Wraps one TCP connection with a receive thread and a send thread, passing bytes through two
 * locked ring buffers. SendPacket frames a message into the send buffer and signals a semaphore
 * that wakes the send thread. The receive thread appends whatever arrives to the receive buffer.
 * Update, called from the owner's thread, turns the connect state into callbacks and hands each
 * complete received message to the callback. A connect attempt runs asynchronously and only marks
 * ConnectComplete; Update then decides from Socket.Connected whether it succeeded.
 */
using System;
using System.Net.Sockets;
using System.Threading;

namespace NetWork
{
    public enum ConnectState
    {
        NotConnected,
        Connecting,         //正在连接
        ConnectComplete,    //连接完成
        ConnectFailed,      //连接失败
        Connected,          //连接成功
        LossConnect,        //失去连接
    };

    public class NetSocket
    {
        private string m_IP;
        private int m_Port;
        private SendMsgBuffer m_SendBuffer;
        private RecvMsgBuffer m_ReceiveBuffer;
        /// <summary>
        /// Counts pending send signals, starting at 0 with room for 256.
        /// </summary>
        private Semaphore SendSemaphore = new Semaphore(0, 256);
        private byte[] recvBuffer = new byte[1024];
        private ConnectState m_eConnectState;
        private ReceiveThread m_RecThread; //接受网络包线程
        private SendThread    m_SendThread;//发送网络包线程

        private Socket m_Socket;
        private NetCallBack m_NetCallBack;

        public NetSocket()
        {
            m_SendBuffer = new SendMsgBuffer();
            m_ReceiveBuffer = new RecvMsgBuffer();
            m_RecThread = new ReceiveThread(this);
            m_SendThread = new SendThread(this);
            m_NetCallBack = null;

            // Both threads start at once and keep polling even before a connection exists; their
            // methods return immediately while the socket is disconnected.
            InitSocket();
            m_RecThread.Start();
            m_SendThread.Start();
        }

        private void InitSocket()
        {
            m_Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            m_Socket.NoDelay = true;
        }

        public void SetReceiveCallBack(NetCallBack callback)
        {
            m_NetCallBack = callback;
        }

        public void Connect(string ip, int port)
        {
            m_IP = ip;
            m_Port = port;
            Connect();
        }

        public void Connect()
        {
            m_eConnectState = ConnectState.Connecting;

			try
			{
				m_Socket.BeginConnect(m_IP, m_Port, new AsyncCallback(SocketConnectCallBack), this);
			}
			catch( SocketException )
			{
				// The attempt is over; Update reports the failure as for a refused connect.
				m_eConnectState = ConnectState.ConnectComplete;
			}
        }

        public static void SocketConnectCallBack(IAsyncResult ar)
        {
            NetSocket ns = (NetSocket)ar.AsyncState;

            if (ar.IsCompleted)
            {
				try
				{
                	ns.m_Socket.EndConnect(ar);
				}
				catch( SocketException )
				{
				}
                // Set whether EndConnect succeeded or threw; Update tells the two cases apart
                // through Socket.Connected.
                ns.m_eConnectState = ConnectState.ConnectComplete;
            }
        }
		
        public void SendPacket(byte[] pData, int nSize)
        {
            // Packets sent before the connection completes, or after it is lost, are dropped
            // without notice.
            if (!m_Socket.Connected)
            {
                return;
            }

            lock (m_SendBuffer)
            {
                m_SendBuffer.WriteMsg(pData);
            }

            // One signal goes out per packet; the send thread drains extra signals, so one wake-up
            // sends everything queued.
            SendSemaphore.Release();
        }

        public void Update()
        {
            if (!m_Socket.Connected )
            {
                // A socket that was connected and no longer is counts as lost; one that finished
                // connecting without a connection counts as failed.
                if (m_eConnectState == ConnectState.Connected)
                {
                    m_eConnectState = ConnectState.LossConnect;
                    OnDisConnect();
                }
                else if( m_eConnectState == ConnectState.ConnectComplete )
                {
                    m_eConnectState = ConnectState.ConnectFailed;
                    if (m_NetCallBack != null)
                        m_NetCallBack.OnConnectedFailed();
                }
                return;
            }
            else if (m_eConnectState == ConnectState.ConnectComplete)
            {
                m_eConnectState = ConnectState.Connected;
                if (m_NetCallBack != null)
                    m_NetCallBack.OnConnect();
            }

			// Callbacks run while this lock is held, so the receive thread waits to store new data
			// until every queued message is handled.
			lock (m_ReceiveBuffer)
			{
                int nSize = 0;
                // The returned array is the buffer's reused scratch array: it may be longer than
                // nSize, and the next PeekMsg overwrites it.
                byte[] msg = m_ReceiveBuffer.PeekMsg(out nSize);
                
                while( (null!=msg) )
                {
                    if (m_NetCallBack!= null)
                        m_NetCallBack.OnReceiveMsg(msg, nSize);

                    msg = m_ReceiveBuffer.PeekMsg(out nSize);
                }
			}
		}
		
		public void Release()
		{
            m_RecThread.Stop();
            m_SendThread.Stop();

            // Wakes a send thread blocked in WaitOne so that it can see its stop flag.
            SendSemaphore.Release();

            if (m_Socket.Connected)
            {
                m_Socket.Shutdown(SocketShutdown.Both);
            }

            m_Socket.Close();
            m_eConnectState = ConnectState.NotConnected;
            m_NetCallBack = null;
		}
		
		public void SendBuffDataToServer()
		{
            if (!m_Socket.Connected)
            {
                return;
            }

           
            SendSemaphore.WaitOne();
            Monitor.Enter(m_SendBuffer);

            try
            {
                while (SendSemaphore.WaitOne(0)) ;
                byte[] writeBuff = m_SendBuffer.GetSourceData();
                int nStartIndex = 0;
                int nLength = 0;
                // Each call yields one contiguous region, so a wrapped buffer takes two passes of
                // this loop, first its end and then its start.
                while (m_SendBuffer.PeekSendParam(out nStartIndex, out nLength))
                {
                    int sendLen = 0;
                    SocketError error = SocketError.Success;
                    try
                    {
                        sendLen = m_Socket.Send(writeBuff, nStartIndex, nLength, SocketFlags.None, out error);
                    }
                    catch (SocketException)
                    {
                    }

                    // On an error or a zero-byte send the pass stops; regions not yet taken stay
                    // in the buffer until the next signal.
                    if (error != SocketError.Success || sendLen == 0)
                    {
                        return;
                    }
                } 
            }
            finally
            {
                Monitor.Exit(m_SendBuffer);
            }
		}
		
		public void RecvBufferDataFromServer()
		{
            if (!m_Socket.Connected)
            {
                return;
            }

            int recvLen = 0;
            SocketError error = SocketError.Success;
            try
            {
                // Blocks until data arrives; a return of 0 bytes, as when the peer closes, stores
                // nothing.
                recvLen = m_Socket.Receive(this.recvBuffer, 0, 1024, SocketFlags.None, out error);
            }
            catch (SocketException)
            {
            }
            if (error == SocketError.Success && recvLen > 0)
            {
                lock (m_ReceiveBuffer)
                {
                    m_ReceiveBuffer.Write(recvBuffer, recvLen);
                }
            }
		}
		
        public void ReConnect()
        {
            m_Socket.Close();
            InitSocket();
            Connect();
        }

		public void OnDisConnect()
		{
            if (m_Socket.Connected)
			{
                m_Socket.Shutdown(SocketShutdown.Both);
			}

            m_Socket.Close();
            m_eConnectState = ConnectState.NotConnected;

            if (m_NetCallBack != null)
            {
                m_NetCallBack.OnDisConnect();
            }
		}

        public void Disconnect()
        {
            // Only shuts down both directions; the socket stays open until OnDisConnect or Release
            // closes it.
            if (m_Socket.Connected)
            {
                m_Socket.Shutdown(SocketShutdown.Both);
            }
        }
		
    }
}
