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
}
