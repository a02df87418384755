/*
 * Drives the client's login sequence over NetSocket and turns server replies into virtual hooks
 * that a subclass overrides. Connect opens a connection to the login server. After Login is sent,
 * an account-not-found refusal triggers Register, and a successful registration triggers Login
 * again. The gate-info reply closes the login socket and connects to the gate server, where
 * OnConnect sends the saved account and session ids. Service must be called regularly: it runs
 * NetSocket.Update, which raises every callback here on the calling thread.
 */
using System;

namespace NetWork
{
	///<summary>
	/// 网络管理类
	///</summary>
	public class NetDriver : NetCallBack
	{
        /// <summary>
        /// Selects what OnConnect does: login mode only reports success, while gate mode also sends
        /// the gate authentication request.
        /// </summary>
        enum ServerMachine
        {
            ELoginServer = 0,
            EGateServer,
        };

        /// <summary>
        /// Address of the login server, which the caller sets before Connect.
        /// </summary>
        public string mLoginIp;
        public int mLoginPort;

		private NetSocket      m_netSocket;
        ServerMachine   m_ServerMachine;
        /// <summary>
        /// Filled from server replies and sent back to the gate server in OnConnect.
        /// </summary>
        uint            m_dwAccID;
        uint            m_dwSessionID;
		uint			m_Version;
		
		protected string m_account;
		protected string m_password;
		protected uint		m_dwAccountType;
		
        public NetDriver()
		{
		}
		
		/// <summary>
		/// The finalizer releases the socket, which asks its two worker threads to stop.
		/// </summary>
		~NetDriver()
		{
			Release();
		}
		
		public void Init()
		{
			m_ServerMachine = ServerMachine.ELoginServer;
            m_netSocket = null;
		}
		
		public void SetAccountInfo( uint dwAccountType, string account, string password )
		{
			m_account = account;
			m_password = password;
			m_dwAccountType = dwAccountType;
		}
		
		public void Release()
		{
			if( m_netSocket != null )
			{
				m_netSocket.Release();
			}
			m_netSocket = null;
		}
		
		public void SetVersion( uint uVersion )
		{
			m_Version = uVersion;
		}
		
		public void ReqCheckVersion()
		{
            MSG_CLIENT2GATE_CHECK_VERSION req = new MSG_CLIENT2GATE_CHECK_VERSION();
            req.m_id = (uint)(CLIENT_CATEGORY.CLIENT2GATE_CHECK_VERSION);
            req.m_Version = m_Version;

            int size = 0;
            byte[] datas = StructConvert.StructToBytes(req, out size);
			
            // Needs a socket created by Connect; SendPacket drops the packet if that socket is not
            // yet connected.
            m_netSocket.SendPacket(datas, size);
		}
        
        public void Connect()
        {
            // The hook runs before the old socket is released and the new one is created.
            OnStartConnectLoginServer();

            m_ServerMachine = ServerMachine.ELoginServer;

            // Any earlier socket is released first, so its threads are told to stop and its
            // callbacks no longer reach this driver.
            if (m_netSocket != null)
            {
                m_netSocket.Release();
            }

            m_netSocket = new NetSocket();
            m_netSocket.SetReceiveCallBack(this);
            // Connect returns at once; success or failure arrives later through OnConnect or
            // OnConnectedFailed during Service.
            m_netSocket.Connect(mLoginIp, mLoginPort);
        }

        public void Service()
        {
            if (m_netSocket != null)
            {
                // Update raises connection events and delivers every complete received message
                // through this object's callbacks.
                m_netSocket.Update();
            }
        }

        public void Login()
        {
            OnStartLogin();
            MSG_CLIENT2LOGIN_AUTH_SYS loginReq = new MSG_CLIENT2LOGIN_AUTH_SYS();
            loginReq.m_id = (uint)(CLIENT_CATEGORY.CLIENT2LOGIN_AUTH_SYS);

            // Game type is fixed at 1 for both the login request and the gate request.
            loginReq.dwGameTypeID = 1;
			loginReq.dwAccName = m_account;
			loginReq.cPwdSession = m_password;
			loginReq.m_iLoginType = m_dwAccountType;

            int size = 0;
            byte[] datas = StructConvert.StructToBytes(loginReq, out size);

            m_netSocket.SendPacket(datas, size);
        }
		
		public void Register()
		{
			MSG_CLIENT2LOGIN_REGISGER_REQ req;
			req.m_id = (uint)(CLIENT_CATEGORY.CLIENT2LOGIN_REGISGER_REQ);
			req.AccName = m_account;
			req.cPwdSession = m_password;
			req.dwAccountType = m_dwAccountType;
			
            int size = 0;
            byte[] datas = StructConvert.StructToBytes(req, out size);

            m_netSocket.SendPacket(datas, size);
		}
		
		public void OnConnect()
		{
            // Only one branch runs, because m_ServerMachine holds one value; Connect sets login
            // mode and the gate-info reply sets gate mode.
            if (m_ServerMachine == ServerMachine.ELoginServer)
            {
                OnConnectLoginServerSucessful();
            }

            if (m_ServerMachine == ServerMachine.EGateServer)
            {
                OnConnectGateServerSucessful();

                OnStartCheckGateData();
                MSG_CLIENT2GATE_AUTH_SYS loginReq = new MSG_CLIENT2GATE_AUTH_SYS();
                loginReq.m_id = (uint)(CLIENT_CATEGORY.CLIENT2GATE_AUTH_SYS);

                loginReq.dwAccID = m_dwAccID;
                loginReq.dwSessionID = m_dwSessionID;
                loginReq.dwGameTypeID = 1;

                int size = 0;
                byte[] datas = StructConvert.StructToBytes(loginReq, out size);

                m_netSocket.SendPacket(datas, size);
            }
		}
		
		public void Disconnect()
		{
			// Only shuts the socket down; OnLostConnect runs only when a later Update finds the
			// socket no longer connected.
			m_netSocket.Disconnect();
		}
		
		public void OnDisConnect()
		{
			OnLostConnect();
		}

        public void OnConnectedFailed()
        {
            OnConnectFailed();
        }
		
        public void ReConnect()
        {
            m_netSocket.ReConnect();
        }
        public void SendMessage(byte[] pData, int nSize)
        {
            // The send buffer frames pData with a 4-byte length prefix before it is sent.
            m_netSocket.SendPacket(pData, nSize);
        }

        /// <summary>
        /// Receives messages whose id has no case in OnReceiveMsg, with the full body including the
        /// id. pData may be longer than nSize, so only the first nSize bytes belong to the message,
        /// and the array is reused for the next message.
        /// </summary>
        public virtual void HandleServerMsg(uint msgID, byte[] pData, int nSize)
        {
        }

        public void OnReceiveMsg(byte[] pData, int nSize)
        {
            Type type = null;

            // pData is one message body from the receive buffer, and its first four bytes are the
            // message id.
            uint category = BitConverter.ToUInt32(pData, 0);

            switch ((CLIENT_CATEGORY)category)
            {
                case CLIENT_CATEGORY.GATE2CLIENT_CHECK_VERSION_RESULT:
                    {
                        type = typeof(MSG_GATE2CLIENT_CHECK_VERSION_RESULT);
                        MSG_GATE2CLIENT_CHECK_VERSION_RESULT resultmsg = (MSG_GATE2CLIENT_CHECK_VERSION_RESULT)StructConvert.ByteToStruct(pData, type);

                        // Zero means the server rejected the version; any other value counts as
                        // success.
                        if ( resultmsg.m_result == 0 )
						{
							OnCheckVersionFailed();
						}
						else
                        {
							OnCheckVersionSucessful();
						}
                        break;
                    }
                case CLIENT_CATEGORY.CLIENT2LOGIN_AUTH_ACK:
                    {
                        type = typeof(MSG_CLIENT2LOGIN_AUTH_ACK);
                        MSG_CLIENT2LOGIN_AUTH_ACK serverresultmsg = (MSG_CLIENT2LOGIN_AUTH_ACK)StructConvert.ByteToStruct(pData, type);

                        m_dwAccID = serverresultmsg.dwAccID;
                        OnLoginSucessful();
                        break;
                    }
                case CLIENT_CATEGORY.CLIENT2LOGIN_AUTH_NACK:
                    {
                        type = typeof(MSG_CLIENT2LOGIN_AUTH_NACK);
                        MSG_CLIENT2LOGIN_AUTH_NACK naccmsg = (MSG_CLIENT2LOGIN_AUTH_NACK)StructConvert.ByteToStruct(pData, type);
						
						// Type 0 is the not-found code listed on dwAccountType; any other type
						// reaches OnLoginFailed with the server's error code.
						if(naccmsg.dwAccountType == 0)
						{
							Register();
						}
						else
						{
							OnLoginFailed(naccmsg.dwErrorCode);
						}
                        break;
                    }
				case CLIENT_CATEGORY.CLIENT2LOGIN_REGISGER_RESULT:
                    {
                        type = typeof(MSG_CLIENT2LOGIN_REGISGER_RESULT);
                        MSG_CLIENT2LOGIN_REGISGER_RESULT resultmsg = (MSG_CLIENT2LOGIN_REGISGER_RESULT)StructConvert.ByteToStruct(pData, type);
						
						// A nonzero result, such as 1 for a name that is taken, goes to
						// OnRegisterFailed.
						if(resultmsg.dwResult == 0)
						{
							Login();
						}
						else
						{
							OnRegisterFailed(resultmsg.dwResult);
						}
                        break;
                    }
                case CLIENT_CATEGORY.CLIENT2LOGIN_GATEINFO_ACK:
                    {
                        type = typeof(MSG_CLIENT2LOGIN_GATEINFO_ACK);
                        MSG_CLIENT2LOGIN_GATEINFO_ACK serverresultmsg = (MSG_CLIENT2LOGIN_GATEINFO_ACK)StructConvert.ByteToStruct(pData, type);

                        m_dwAccID = serverresultmsg.dwAccID;
                        m_dwSessionID = serverresultmsg.dwSessionID;

                        // Release clears the old socket's callback, so any other messages still
                        // queued on that socket in this Update are dropped.
                        m_netSocket.Release();

                        OnGetGateInfoSucessful();

                        OnStartConnectGateServer();

                        m_netSocket = new NetSocket();
                        m_netSocket.SetReceiveCallBack(this);
                        // Set before connecting so that the OnConnect reported by a later Service
                        // takes the gate branch.
                        m_ServerMachine = ServerMachine.EGateServer;
                        // The gate address and port come from the reply's fixed 32-character cIp
                        // field and its dwPort field.
                        m_netSocket.Connect(serverresultmsg.cIp, (int)serverresultmsg.dwPort);
                        break;
                    }

                case CLIENT_CATEGORY.CLIENT2LOGIN_GATEINFO_NACK:
                    {
                        OnGetGateInfoFailed();
                        break;
                    }

                case CLIENT_CATEGORY.CLIENT2GATE_AUTH_NACK:
                    {
                        OnCheckGateFailed();
                        break;
                    }

                case CLIENT_CATEGORY.CLIENT2GATE_KICK_USER_CMD:
                    {
                        OnKickPlayer();
                        break;
                    }

                default:
                    {
                        // Also reached for ids that the enum defines but no case above handles,
                        // such as the request ids.
                        HandleServerMsg(category, pData, nSize);
                        break;
                    }
            }
		}
	
		public uint GetAccID()
		{
			return m_dwAccID;
        }

        public virtual void OnLostConnect()
        {
        }

        public virtual void OnStartConnectLoginServer()
        {
        }

        public virtual void OnConnectLoginServerSucessful()
        { 
        }
		
		public virtual void OnCheckVersionSucessful()
		{
		}
		
		public virtual void OnCheckVersionFailed()
		{
		}

        public virtual void OnStartLogin()
        {
        }

        public virtual void OnLoginSucessful()
        {
        }

        public virtual void OnLoginFailed(uint dwErrorCode)
        {
        }

        public virtual void OnGetGateInfoSucessful()
        {
        }

        public virtual void OnGetGateInfoFailed()
        {
        }

        public virtual void OnStartConnectGateServer()
        {

        }

        public virtual void OnConnectGateServerSucessful()
        {
        }

        public virtual void OnStartCheckGateData()
        {
        }

        public virtual void OnCheckGateSucessful()
        {
        }

        public virtual void OnCheckGateFailed()
        {
        }

        public virtual void OnStartReconnect()
        {
        }

        public virtual void OnConnectFailed()
        {
        }

        public virtual void OnKickPlayer()
        {
        }

        public virtual void OnRegisterFailed(uint errorCode)
        {

        }
		
	}
    

}
