using Network;

/// <summary>
/// The local player: its money and state at the table, and the requests it sends.
/// </summary>
public class AvatarPlayer : Player
{
	public bool AutoOutCard;		//托管
	public uint GameMoney;
	public bool IsInGame;
	private MainPlayerTableUI mTableUI;

	/// <summary>The table view of this player while it is enabled, null otherwise.</summary>
	public void SetAvatarPlayerUI(MainPlayerTableUI ui)
	{
		mTableUI = ui;
	}

	public void OutCard(int card)
	{
		MSG_CLIENT2TABLE_OUTCARD msg = new MSG_CLIENT2TABLE_OUTCARD();
		msg.mId = 120;
		msg.mAccId = Net.msInstance.GetAccID();
		msg.mCard = card;
		byte[] bytes = msg.ToBytes();
		Net.msInstance.SendMessage(bytes, bytes.Length);
	}

	public void AcceptHu(bool bAccept)
	{
		MSG_CLIENT2TABLE_ACCEPTHU msg = new MSG_CLIENT2TABLE_ACCEPTHU();
		msg.mId = 121;
		msg.mAccId = Net.msInstance.GetAccID();
		msg.mAccept = bAccept ? 1u : 0u;
		byte[] bytes = msg.ToBytes();
		Net.msInstance.SendMessage(bytes, bytes.Length);
	}

	public void NotifyReady(bool bDouble)
	{
		MSG_CLIENT2TABLE_READY msg = new MSG_CLIENT2TABLE_READY();
		msg.mId = 122;
		msg.mAccId = Net.msInstance.GetAccID();
		msg.mIsDouble = bDouble ? 1u : 0u;
		byte[] bytes = msg.ToBytes();
		Net.msInstance.SendMessage(bytes, bytes.Length);
	}

	public void SelectSwapTong(int index, int mode)
	{
		MSG_CLIENT2TABLE_SWAPTONG msg = new MSG_CLIENT2TABLE_SWAPTONG();
		msg.mId = 123;
		msg.mAccId = Net.msInstance.GetAccID();
		msg.mIndex = index;
		msg.mMode = mode;
		byte[] bytes = msg.ToBytes();
		Net.msInstance.SendMessage(bytes, bytes.Length);
	}
}
