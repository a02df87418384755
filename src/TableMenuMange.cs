/*
 * Registers with the reward data while enabled and handles each table menu click by widget ID. The
 * clicks open or close the menu, reward, chat and hosting panels, or ask the room data to leave or
 * switch tables.
 */
using UnityEngine;

public class TableMenuMange : MonoBehaviour {
	public GameObject mSmallMenu;
    public GameObject mHosting;
    public GameObject mSmallReward;
    public ChatPanel mChat;
	public GameObject mIcon;
    public GameObject mIcon2;

	void OnEnable () {
		if(GameManager.RewardData != null) {
			GameManager.RewardData.SetTableUI(this);
		}
	}
	
	void OnDisable() {
		if(GameManager.RewardData != null) {
			GameManager.RewardData.SetTableUI(null);
		}
	}


	public void RewardIcon()
	{
		// Both reward icons follow IsShowIcon together.
		if(GameManager.RewardData.IsShowIcon())
		{
			mIcon2.SetActive(true);
			mIcon.SetActive(true);
		}
		else
		{
			mIcon.SetActive(false);
			mIcon2.SetActive(false);
		}
	}

	public void OnWidgetClick(int ID) {
		switch(ID) {
		case 0:
			mSmallMenu.SetActive(true);
			break;
		case 1:
			GameManager.msRoomData.ReqLeaveTable();
			break;
		// Hosting sets AutoOutCard only while a game is running; in either case the small menu
		// closes.
		case 2:
			if(GameManager.MainPlayer.IsInGame && GameManager.MainPlayer != null)
			{
				GameManager.MainPlayer.AutoOutCard = true;
				mHosting.SetActive(true);
			}
			else
				GameManager.sGameFunctionMgr.Show("牌局未开始不能托管",MessageBox.DialogType.OK, null);
			mSmallMenu.SetActive(false);
			break;
		case 3:
			mSmallReward.SetActive(true);
			mSmallMenu.SetActive(false);
			break;
		// Switching tables is refused during a game.
		case 4:
			if(GameManager.MainPlayer.IsInGame)
				GameManager.sGameFunctionMgr.Show("正在游戏不能换桌",MessageBox.DialogType.OK, null);
			else
				GameManager.msRoomData.ReqSwitchTable();
			break;
		case 5:
			mChat.Show();
			mSmallMenu.SetActive(false);
			break;
		// Cancelling hosting clears AutoOutCard and hides the hosting marker.
		case 6:
			if(GameManager.MainPlayer != null)
				GameManager.MainPlayer.AutoOutCard = false;
			mHosting.SetActive(false);
			break;
		case 7:
			mSmallReward.SetActive(false);
			break;
		case 8:
			mChat.Hide();
			break;
		case 9:
			mSmallMenu.SetActive(false);
			break;
		default:
			break;
		}
	}
}
