/*
 * Table requests, each written by ToBytes into ByteWriteStream.Instance as mId, mAccId and then
 * its own fields in declaration order. LEAVETABLE and SWITCHTABLE carry only those two header
 * fields, and RoomData fills their mId before sending. The write order is the wire layout, so
 * adding a field means adding its Write call at the matching place.
 */
namespace Network
{
	//出牌
	public struct MSG_CLIENT2TABLE_OUTCARD
	{
		public uint		mId;
		public uint		mAccId;
		public int		mCard;

		public byte[] ToBytes()
		{
			ByteWriteStream stream = ByteWriteStream.Instance;
			stream.Write(mId);
			stream.Write(mAccId);
			// The card goes out as a signed int, unlike the uint flags of the ready and hu
			// messages.
			stream.Write(mCard);
			return stream.PitchData();
		}
	};

	//是否胡牌
	public struct MSG_CLIENT2TABLE_ACCEPTHU
	{
		public uint		mId;
		public uint		mAccId;
		public uint		mAccept;		//1胡 0不胡

		public byte[] ToBytes()
		{
			ByteWriteStream stream = ByteWriteStream.Instance;
			stream.Write(mId);
			stream.Write(mAccId);
			stream.Write(mAccept);
			return stream.PitchData();
		}
	};

	//准备
	public struct MSG_CLIENT2TABLE_READY
	{
		public uint		mId;
		public uint		mAccId;
		public uint		mIsDouble;		//1使用翻倍卡 0不使用

		public byte[] ToBytes()
		{
			ByteWriteStream stream = ByteWriteStream.Instance;
			stream.Write(mId);
			stream.Write(mAccId);
			// Written as a uint flag after the account id.
			stream.Write(mIsDouble);
			return stream.PitchData();
		}
	};

	//选择换统的牌
	public struct MSG_CLIENT2TABLE_SWAPTONG
	{
		public uint		mId;
		public uint		mAccId;
		public int		mIndex;
		public int		mMode;			//1换下手中的牌 2换上已统的牌

		public byte[] ToBytes()
		{
			ByteWriteStream stream = ByteWriteStream.Instance;
			stream.Write(mId);
			stream.Write(mAccId);
			// mIndex is written before mMode; this write order is the layout the receiver reads.
			stream.Write(mIndex);
			stream.Write(mMode);
			return stream.PitchData();
		}
	};

	//离开牌桌
	public struct MSG_CLIENT2TABLE_LEAVETABLE
	{
		public uint		mId;
		public uint		mAccId;

		public byte[] ToBytes()
		{
			ByteWriteStream stream = ByteWriteStream.Instance;
			stream.Write(mId);
			// Only the two header fields are written, so the whole message is mId then mAccId.
			stream.Write(mAccId);
			return stream.PitchData();
		}
	};

	//换桌
	public struct MSG_CLIENT2TABLE_SWITCHTABLE
	{
		public uint		mId;
		public uint		mAccId;

		public byte[] ToBytes()
		{
			ByteWriteStream stream = ByteWriteStream.Instance;
			stream.Write(mId);
			stream.Write(mAccId);
			return stream.PitchData();
		}
	};
}
