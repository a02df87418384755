/*
 * Defines the message ids and the fixed-layout structs sent to and received from the login and
 * gate servers. Every struct starts with a uint m_id that holds a CLIENT_CATEGORY value. NetDriver
 * reads that id from the first four bytes of a packet to pick the struct to decode. StructConvert
 * marshals these structs to and from raw bytes, so field order and the fixed string sizes define
 * the wire format.
 */
using System;
using System.Runtime.InteropServices;

namespace NetWork
{
	public enum CLIENT_CATEGORY 
	{
		CLIENT_CATEGORY_MIN	,

		CLIENT2GATE_CHECK_VERSION = 1,		//检查版本
		GATE2CLIENT_CHECK_VERSION_RESULT = 2,	//检查结果

		/// <summary>
		/// Implicit values continue from 2, so this is 3, CLIENT2GATE_KICK_USER_CMD is 12 and
		/// MSG_SYS_NUM is 13.
		/// </summary>
		CLIENT2LOGIN_REGISGER_REQ,			//注册
		CLIENT2LOGIN_REGISGER_RESULT,		//注册结果
		CLIENT2LOGIN_AUTH_SYS,		//登录申请
		CLIENT2LOGIN_AUTH_ACK,		//登录结果
		CLIENT2LOGIN_AUTH_NACK,		//登录拒绝

		CLIENT2LOGIN_GATEINFO_ACK,	//网关结果
		CLIENT2LOGIN_GATEINFO_NACK,	//网关拒绝

		CLIENT2GATE_AUTH_SYS,//客户端到 登录申请
		CLIENT2GATE_AUTH_NACK,	//拒绝终端到网关服务器登陆
		CLIENT2GATE_KICK_USER_CMD,//服务器强制用户退出

		MSG_SYS_NUM	,
	}
	
	/// <summary>
	/// Pack=1 keeps the marshaled fields back to back, with no padding between them.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	internal struct MSG_CLIENT2GATE_AUTH_SYS
	{
		public uint		m_id;
		public uint		dwGameTypeID;
        public uint     dwAccID;    //帐号ID
        public uint     dwSessionID; //此次操作唯一ID 
	};
	
	internal struct MSG_CLIENT2GATE_CHECK_VERSION
	{
		public uint		m_id;
		public uint		m_Version;
	};
	
	
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	internal struct MSG_CLIENT2LOGIN_AUTH_ACK
	{
		public uint		m_id;
		public uint		dwAccID;
	};

	[StructLayout(LayoutKind.Sequential, Pack=1)]
	internal struct MSG_CLIENT2LOGIN_AUTH_NACK
	{
		public uint		m_id;

        /// <summary>
        /// 0 账户没有找到
        /// 1 用户名已经注册
        /// 2 卡号或密码不对
        /// </summary>
        public uint dwAccountType;
        public uint		    dwErrorCode;
	};

	[StructLayout(LayoutKind.Sequential, Pack=1)]
	internal struct MSG_CLIENT2LOGIN_AUTH_SYS
	{
		public uint		m_id;
		public uint		dwGameTypeID;
		public uint 		m_iLoginType		;//用户登录方式  0 游客登录，1 正式用户
		/// <summary>
		/// ByValTStr with SizeConst 32 stores the string inline as a fixed 32-character field; with
		/// the default ANSI character set this struct marshals to 4 + 4 + 4 + 32 + 32 = 76 bytes.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)]
		public String 		dwAccName		;//卡号/登录名
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)]
		public String 			cPwdSession		;//密码
	};

	[StructLayout(LayoutKind.Sequential, Pack=1)]
	internal struct MSG_CLIENT2LOGIN_GATEINFO_ACK
	{
		public uint		m_id;
		public uint		dwAccID;
		public uint		dwSessionID;
		public uint			dwPort;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)]
		public String 		cIp;
	};
	
    internal struct MSG_CLIENT2LOGIN_REGISGER_REQ
	{
		public uint		m_id;
		public uint		dwAccountType;
		//用户注册方式  0 游客登录，1 正式用户		
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)]
		public		String 		AccName;
		//卡号/登录名
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)]
		public		String 			cPwdSession;
		//密码
	};

	[StructLayout(LayoutKind.Sequential, Pack=1)]
	internal struct MSG_CLIENT2LOGIN_REGISGER_RESULT
	{
		public uint		m_id;
		public uint		dwAccountType;
        /// <summary>
        /// 错误编号
        /// 0：成功
        /// 1：用户名已经存在
        /// </summary>
        public uint dwResult;
	};
	
	internal struct MSG_GATE2CLIENT_CHECK_VERSION_RESULT
	{
		public uint		m_id;
		public uint		m_result;    
	};
	
}
