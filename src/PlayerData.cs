using Network;

/// <summary>
/// The logged-in player's own data: head, double cards, game time, and the requests made for it.
/// </summary>
public class PlayerData
{
	/// <summary>Title names, indexed by a player's Title.</summary>
	public static string[] sTitleString = { "白丁", "童生", "秀才", "举人", "贡士", "进士", "探花", "榜眼", "状元" };

	public class PlayerInfo
	{
		public uint dwHeadIndex;
		public uint dwNumDoublecard;		//翻倍卡数量
	}

	private PlayerInfo mPlayerInfo = new PlayerInfo();
	private float mGameTime = 0;
	private CodeManage mCodeManageUI;

	public PlayerInfo GetPlayerInfo()
	{
		return mPlayerInfo;
	}

	public void ChangeHead(int index)
	{
		mPlayerInfo.dwHeadIndex = (uint)index;
		MSG_CLIENT2CENTER_CHANGEHEAD msg = new MSG_CLIENT2CENTER_CHANGEHEAD();
		msg.mId = 100;
		msg.mAccId = Net.msInstance.GetAccID();
		msg.mHeadIndex = index;
		byte[] bytes = msg.ToBytes();
		Net.msInstance.SendMessage(bytes, bytes.Length);
	}

	public void CommitInviteCode(string code, string password)
	{
		MSG_CLIENT2CENTER_INVITECODE msg = new MSG_CLIENT2CENTER_INVITECODE();
		msg.mId = 101;
		msg.mAccId = Net.msInstance.GetAccID();
		msg.strCode = code;
		msg.strPassword = password;
		byte[] bytes = msg.ToBytes();
		Net.msInstance.SendMessage(bytes, bytes.Length);
	}

	/// <summary>Seconds played, added up while in a game.</summary>
	public void AddGameTime(float seconds)
	{
		mGameTime += seconds;
	}

	/// <summary>The password recovery panel while it is open, to be told the outcome.</summary>
	public void SetCodeManageUI(CodeManage ui)
	{
		mCodeManageUI = ui;
	}
}
