/*
 * Shows the round result. ResetData(QingHu) fills the winner, hu count, reward, cards and player
 * rows, while the list overload fills only the rows, zeroes the counts and sets both cards to -1.
 * Each of the three buttons routes to OnClickResponse, which closes the panel and, for button 1,
 * first calls MainPlayer.NotifyReady(false).
 */
using UnityEngine;
using System.Collections.Generic;

public class QingHuPanel : MonoBehaviour {

	public PlayerHuInfo[] PlayerInfo;
	public UILabel PlayerName;
	public UILabel HuNum;
	public UILabel PoNum;
	public UILabel Reward;

	public CombCard HuCard;
	public CombCard JingCard;
	public DisplayGroup HuCardGroup;

	public LibClickEnableWidget ShareButton;
	public LibClickEnableWidget ReadyButton;
	public LibClickEnableWidget RetunButton;

	void Awake () {
		ShareButton.gameObject.SetActive(true);
		ReadyButton.gameObject.SetActive(false);
	}
	
	void Start () {
		ShareButton.eventReceiver = gameObject;
		ShareButton.functionName = "OnClickResponse";
		
		ReadyButton.eventReceiver = gameObject;
		ReadyButton.functionName = "OnClickResponse";

		RetunButton.eventReceiver = gameObject;
		RetunButton.functionName = "OnClickResponse";
	}

	public void Show() {
		gameObject.SetActive(true);
	}
	
	public void ResetData(QingHu hu) {
		Player player = GameManager.PlayerMgr[hu.WinPlayerID];
		
		if(player == null) {
			PlayerName.text = "玩家";
		}
		else {
			PlayerName.text = player.PlayerName;
		}
		
		HuNum.text = hu.mHuStruct.numHu.ToString();
		PoNum.text = hu.PoNum.ToString();
		Reward.text = hu.Reward.ToString();
		
		HuCard.SetCard(hu.LastCard);
		// The main jing value is multiplied by 5 to get the card index shown, so 3 becomes 15.
		JingCard.SetCard(hu.mHuStruct.MainJing*5);
		HuCardGroup.ResetGroup(hu.mHuStruct.mCardUnionList, hu.mCardTongList);
		
		// Rows are filled up to the smaller of the widget count and the data count, and the
		// remaining widgets are cleared.
		int num = PlayerInfo.Length > hu.mPlayerData.Count?hu.mPlayerData.Count:PlayerInfo.Length;
		for(int i = 0; i < num; ++i) {
			PlayerInfo[i].SetData(hu.mPlayerData[i]);
		}
		for(int i = num; i < PlayerInfo.Length; ++i) {
			PlayerInfo[i].Clear();	
		}
	}
	
	public void ResetData(List<PlayerHuData> playerData) {
		PlayerName.text = string.Empty;
		HuNum.text = "0";
		PoNum.text = "0";
		Reward.text = "0";
		
		HuCard.SetCard(-1);
		JingCard.SetCard(-1);
		
		for(int i = 0; i < PlayerInfo.Length; ++i) {
			if(i < playerData.Count)
				PlayerInfo[i].SetData(playerData[i]);
			else
				PlayerInfo[i].Clear();
		}
		HuCardGroup.ResetGroup(null);
	}
	
	public void OnClickResponse(int id) {
		if(id == 1) {
			GameManager.MainPlayer.NotifyReady(false);
		}
		
		gameObject.SetActive(false);
	}
	
	
}
