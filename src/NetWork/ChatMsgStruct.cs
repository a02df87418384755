/*
 * The table face-chat request, written as mId, mAccId, then mFaceIndex.
 */
namespace Network
{
	//牌桌表情
	public struct MSG_CLIENT2TABLE_FACECHAT
	{
		public uint		mId;
		public uint		mAccId;
		public int		mFaceIndex;

		public byte[] ToBytes()
		{
			ByteWriteStream stream = ByteWriteStream.Instance;
			stream.Write(mId);
			stream.Write(mAccId);
			stream.Write(mFaceIndex);
			return stream.PitchData();
		}
	};
}
