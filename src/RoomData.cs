using Network;
using System.Collections.Generic;

/// <summary>
/// The room and table the player sits at, the match infos, and the table requests.
/// </summary>
public class RoomData
{
	public class MatchInfo
	{
		public uint mSoccerNum;		//场次
		public uint RestTime;		//剩余时间(秒)
		public uint playNum;		//当前人数
		public uint MaxNum;			//最大人数
	}

	public uint mRoomId;
	public uint mTableId;
	private List<MatchInfo> mMatchInfos = new List<MatchInfo>();
	private MatchTableUI mMatchTableUI;

	public uint GetCurrentRoomId()
	{
		return mRoomId;
	}

	public uint GetCurrentTableId()
	{
		return mTableId;
	}

	public List<MatchInfo> GetMatchInfos()
	{
		return mMatchInfos;
	}

	/// <summary>The match bar while it is enabled, null otherwise.</summary>
	public void SetMatchTableUI(MatchTableUI ui)
	{
		mMatchTableUI = ui;
		if(mMatchTableUI != null)
		{
			mMatchTableUI.UpdateUI();
		}
	}

	public void ReqLeaveTable()
	{
		MSG_CLIENT2TABLE_LEAVETABLE msg = new MSG_CLIENT2TABLE_LEAVETABLE();
		msg.mId = 124;
		msg.mAccId = Net.msInstance.GetAccID();
		byte[] bytes = msg.ToBytes();
		Net.msInstance.SendMessage(bytes, bytes.Length);
	}

	public void ReqSwitchTable()
	{
		MSG_CLIENT2TABLE_SWITCHTABLE msg = new MSG_CLIENT2TABLE_SWITCHTABLE();
		msg.mId = 125;
		msg.mAccId = Net.msInstance.GetAccID();
		byte[] bytes = msg.ToBytes();
		Net.msInstance.SendMessage(bytes, bytes.Length);
	}
}
