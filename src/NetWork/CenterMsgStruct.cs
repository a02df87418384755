/*
 * Client-to-center request messages. Each ToBytes writes mId, the account id and then the struct's
 * own fields into ByteWriteStream.Instance and returns the result of PitchData. The order of the
 * Write calls is the layout on the wire, so changing that order changes what the receiver reads.
 * One struct has no ToBytes and declares a packed sequential layout instead.
 */
using System.Runtime.InteropServices;

namespace Network
{
	//请求绑定手机，获取验证码
	public struct MSG_CLIENT2CENTER_REQBOUND
	{
		public uint		mId;
		public uint		mACCID;
		public string	mPhonenum;
		public uint		mBoundId;

		public byte[] ToBytes()
		{
			// Every ToBytes in these files writes into this one shared instance.
			ByteWriteStream stream = ByteWriteStream.Instance;
			stream.Write(mId);
			stream.Write(mACCID);
			// The string goes between the two uint fields, in this write order.
			stream.Write(mPhonenum);
			stream.Write(mBoundId);
			return stream.PitchData();
		}
	};

	//用验证码重设密码
	public struct MSG_CLIENT2CENTER_UPDATEPASSROD
	{
		public uint		mId;
		public uint		mACCID;
		public string	mPhonenum;
		public uint		mBoundstr;
		public string	passWord;

		public byte[] ToBytes()
		{
			ByteWriteStream stream = ByteWriteStream.Instance;
			stream.Write(mId);
			stream.Write(mACCID);
			stream.Write(mPhonenum);
			stream.Write(mBoundstr);
			stream.Write(passWord);
			return stream.PitchData();
		}
	};

	//请求换统
	public struct MSG_CLIENT2CENTER_REQSWAPTONG
	{
		public uint		mId;
		public uint		mAccid;

		public byte[] ToBytes()
		{
			ByteWriteStream stream = ByteWriteStream.Instance;
			stream.Write(mId);
			stream.Write(mAccid);
			return stream.PitchData();
		}
	};

	//意见反馈
	public struct MSG_CLIENT2CENTER_FADEBACK
	{
		public uint		mId;
		public uint		mAccId;
		public string	strTitile;
		public string	strContent;
		public uint		mGold;

		public byte[] ToBytes()
		{
			ByteWriteStream stream = ByteWriteStream.Instance;
			stream.Write(mId);
			stream.Write(mAccId);
			// Title and content are written as two strings, title first, with mGold after both.
			stream.Write(strTitile);
			stream.Write(strContent);
			stream.Write(mGold);
			return stream.PitchData();
		}
	};

	//首次分享
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct MSG_CLIENT2CENTER_FIRST_SHARE
	{
		/// <summary>
		/// Sequential layout with Pack=1 puts mId and mAccId back to back with no padding, 8 bytes
		/// in all.
		/// </summary>
		public uint		mId;
		public uint		mAccId;
	};
	//更换头像
	public struct MSG_CLIENT2CENTER_CHANGEHEAD
	{
		public uint		mId;
		public uint		mAccId;
		public int		mHeadIndex;

		public byte[] ToBytes()
		{
			ByteWriteStream stream = ByteWriteStream.Instance;
			stream.Write(mId);
			stream.Write(mAccId);
			// The head index is written as a signed int.
			stream.Write(mHeadIndex);
			return stream.PitchData();
		}
	};

	//提交邀请码
	public struct MSG_CLIENT2CENTER_INVITECODE
	{
		public uint		mId;
		public uint		mAccId;
		public string	strCode;
		public string	strPassword;

		public byte[] ToBytes()
		{
			ByteWriteStream stream = ByteWriteStream.Instance;
			stream.Write(mId);
			stream.Write(mAccId);
			// Code first, then password, both as strings.
			stream.Write(strCode);
			stream.Write(strPassword);
			return stream.PitchData();
		}
	};
}
