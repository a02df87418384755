/*
 * Worker thread that keeps pulling bytes from the socket into its receive buffer.
 */
namespace NetWork
{
	class ReceiveThread : BaseThread
	{
        NetSocket m_NetSocket;
		public ReceiveThread(NetSocket ns)
		{
            m_NetSocket = ns;
		}
		
		/// <summary>
		/// 覆盖父类的执行方法
		/// </summary>
		public override void OnExcute()
		{
			m_NetSocket.RecvBufferDataFromServer();
		}
	}	
}
