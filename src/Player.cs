/// <summary>
/// A player at the table.
/// </summary>
public class Player
{
	public uint PlayerID;
	public string PlayerName = string.Empty;
	public uint Sex;			//0男 1女
	public uint Title;			//PlayerData.sTitleString的序号
	public uint Winratio;		//胜率(百分比)
	public uint HeadIndex;
	private PlayerUI mPlayerUI;

	/// <summary>The seat view of this player while it is enabled, null otherwise; it shows the player's name, sex and head.</summary>
	public void SetPlayerUI(PlayerUI ui)
	{
		mPlayerUI = ui;
		if(mPlayerUI != null)
		{
			mPlayerUI.PlayerName = PlayerName;
			mPlayerUI.Sex = Sex;
			mPlayerUI.HeadIndex = HeadIndex;
		}
	}
}
