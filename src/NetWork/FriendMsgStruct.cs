/*
 * Friend and mail requests that FriendData sends to the center server. Each one is written as mId,
 * mAccId and then a player id or a mail id. REPLYFRIEND also writes a reply code after the player
 * id. FriendData sets mId for each request before it calls ToBytes.
 */
namespace Network
{
	//添加好友
	public struct MSG_CLIENT2CENTER_ADDFRIEND
	{
		public uint		mId;
		public uint		mAccId;
		public int		mPlayerId;

		public byte[] ToBytes()
		{
			ByteWriteStream stream = ByteWriteStream.Instance;
			stream.Write(mId);
			stream.Write(mAccId);
			stream.Write(mPlayerId);
			return stream.PitchData();
		}
	};

	//回复好友请求 2-同意 3-拒绝
	public struct MSG_CLIENT2CENTER_REPLYFRIEND
	{
		public uint		mId;
		public uint		mAccId;
		public int		mPlayerId;
		public int		mReply;

		public byte[] ToBytes()
		{
			ByteWriteStream stream = ByteWriteStream.Instance;
			stream.Write(mId);
			stream.Write(mAccId);
			stream.Write(mPlayerId);
			// mReply follows mPlayerId on the wire; FriendData passes its reply argument through
			// unchanged.
			stream.Write(mReply);
			return stream.PitchData();
		}
	};

	//删除好友
	public struct MSG_CLIENT2CENTER_DELFRIEND
	{
		public uint		mId;
		public uint		mAccId;
		public int		mPlayerId;

		public byte[] ToBytes()
		{
			ByteWriteStream stream = ByteWriteStream.Instance;
			stream.Write(mId);
			stream.Write(mAccId);
			stream.Write(mPlayerId);
			return stream.PitchData();
		}
	};

	//删除邮件
	public struct MSG_CLIENT2CENTER_DELMAIL
	{
		public uint		mId;
		public uint		mAccId;
		/// <summary>
		/// The same mailId that FriendData uses to find the entry in its mail list.
		/// </summary>
		public int		mMailId;

		public byte[] ToBytes()
		{
			ByteWriteStream stream = ByteWriteStream.Instance;
			stream.Write(mId);
			stream.Write(mAccId);
			stream.Write(mMailId);
			return stream.PitchData();
		}
	};

	//邮件已读
	public struct MSG_CLIENT2CENTER_READMAIL
	{
		public uint		mId;
		public uint		mAccId;
		public int		mMailId;

		public byte[] ToBytes()
		{
			ByteWriteStream stream = ByteWriteStream.Instance;
			stream.Write(mId);
			stream.Write(mAccId);
			// Written as a signed int, matching MessageInfo.mailId.
			stream.Write(mMailId);
			return stream.PitchData();
		}
	};
}
