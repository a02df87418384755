using UnityEngine;

namespace Network
{
	/// <summary>
	/// The game's connection: NetDriver with the outcomes shown to the player through the dialog of
	/// GameManager.sGameFunctionMgr, and a state that tells the login screen what to do on start.
	/// </summary>
	public class Net : NetWork.NetDriver
	{
		public static Net msInstance;

		// 1 until connected to the login server, 2 after the connection was lost, 0 while connected.
		int mNetState = 1;
		bool mReLogin = false;

		public Net()
		{
			msInstance = this;
		}

		public int GetNetState()
		{
			return mNetState;
		}

		/// <summary>Connects again and logs in with the account last given.</summary>
		public void ReLoginIn()
		{
			mReLogin = true;
			Connect();
		}

		public override void OnStartConnectLoginServer()
		{
			mNetState = 1;
		}

		public override void OnConnectLoginServerSucessful()
		{
			mNetState = 0;
			if(mReLogin)
			{
				mReLogin = false;
				Login();
			}
		}

		public override void OnConnectGateServerSucessful()
		{
			ReqCheckVersion();
		}

		public override void OnCheckVersionFailed()
		{
			Show("游戏版本已过期，请更新到最新版本");
		}

		public override void OnLoginFailed(uint dwErrorCode)
		{
			Show("帐户名或密码错误");
		}

		public override void OnRegisterFailed(uint errorCode)
		{
			Show("帐户名已存在，请重新输入");
		}

		public override void OnConnectFailed()
		{
			Show("无法连接服务器，请检查网络");
		}

		public override void OnKickPlayer()
		{
			mNetState = 2;
			Release();
			Show("您的帐号在别处登录");
		}

		public override void OnLostConnect()
		{
			mNetState = 2;
			Show("与服务器失去链接");
		}

		void Show(string text)
		{
			Debug.Log(text);
			if(GameManager.sGameFunctionMgr != null)
			{
				GameManager.sGameFunctionMgr.Show(text, MessageBox.DialogType.OK, null);
			}
		}
	}
}
