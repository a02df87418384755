/*
 * Fills one result row from a player's hu data, looking the player up in PlayerMgr by ID and
 * falling back to a fixed name when none is found.
 */
using UnityEngine;

public class PlayerHuInfo : MonoBehaviour {
	
	public UILabel Name;
	public UILabel Money;
	public UILabel Reputation;
	public UILabel Info;

	private string[] TypeString = {"赢", "自摸", "放冲", "放冲", "输", "输", "黄牌"} ; 
	
	public void SetData(PlayerHuData playerData) {
		Player player = GameManager.PlayerMgr[playerData.mPlayerID];
		if(player == null) {
			Name.text = "玩家";
		}
		else {
			Name.text = player.PlayerName;
		}
		Money.text = playerData.mMoney.ToString();
		Reputation.text = playerData.Reputation.ToString();
		// mHuType indexes the seven-entry TypeString, so it must be 0 to 6.
		Info.text = TypeString[(int)playerData.mHuType];
	}
	
	public void Clear() {
		Name.text = string.Empty;
		Money.text = string.Empty;
		Reputation.text = string.Empty;
		Info.text = string.Empty;
	}
}
