/*
 * Shows a player's info card by seat ID. ID 0 shows the local player with money, hides the second
 * button and puts the first at x 0. IDs 1 and 2 show other seats with money hidden and both
 * buttons visible. ID 3 asks to add the player last shown as a friend, and ID 4 closes the card.
 */
using UnityEngine;

public class TablePlayerInfo : LibClickResponseWidget {
	public GameObject mFriendInfo;
	public UILabel mNamelable;
	public UILabel mSexlable;
	public UILabel mTitlelable;
	public UILabel mWinlable;
	public UISprite mHeadImage;
	public UILabel mMoneylabel0;
	public UILabel mMoneylabel;
	public GameObject[] mBtn;
	int mIndex;
	
	public void OnInfoShow(int ID)
	{
		switch(ID)
		{
		case 0: 
			mMoneylabel0.gameObject.SetActive(true);
			mMoneylabel.gameObject.SetActive(false);
			mMoneylabel0.text =  GameManager.MainPlayer.GameMoney.ToString();
			ShowInfo(0);
			mBtn[1].SetActive(false);
			Vector3 pos = mBtn[0].transform.localPosition;
			pos.x = 0.0f;
			mBtn[0].transform.localPosition = pos;
			break;
		case 1: 
			mMoneylabel0.gameObject.SetActive(false);
			mMoneylabel.gameObject.SetActive(true);
			mMoneylabel.text = "无法查看";
			ShowInfo(1);
			mBtn[0].SetActive(true);
			mBtn[1].SetActive(true);
			// The first button moves left to -125 to make room for the second, and case 0 moves it
			// back to 0.
			pos = mBtn[0].transform.localPosition;
			pos.x = -125.0f;
			mBtn[0].transform.localPosition = pos;
			break;
		case 2: 
			mMoneylabel0.gameObject.SetActive(false);
			mMoneylabel.gameObject.SetActive(true);
			mMoneylabel.text = "无法查看";
			mBtn[0].SetActive(true);
			mBtn[1].SetActive(true);
			pos = mBtn[0].transform.localPosition;
			pos.x = -125.0f;
			mBtn[0].transform.localPosition = pos;
			ShowInfo(2);
			break;
		case 3: GameManager.sGameFunctionMgr.Show("是否添加对方为好友！",MessageBox.DialogType.OKCANCEL, AddFriend); 
			mFriendInfo.SetActive(false);
			break;
		case 4: mFriendInfo.SetActive(false);
			break;
		default: break;
		}
	}
	
	void AddFriend()
	{
		// mIndex holds the seat last passed to ShowInfo, so the confirmation acts on the player
		// currently shown.
		GameManager.Friend.AddFriend(System.Convert.ToInt32(GameManager.PlayerMgr.GetPlayer(mIndex).PlayerID));
	}
	
	void ShowInfo(int Index)
	{
		// Sex 0 gives one label and any other value gives the other. The head sprite name is H,
		// then sex, then HeadIndex + 1, so sex 0 with index 4 gives H05.
		mIndex = Index;
		mNamelable.text = GameManager.PlayerMgr.GetPlayer(Index).PlayerName;
		if(GameManager.PlayerMgr.GetPlayer(Index).Sex == 0)
			mSexlable.text = "男";
		else 
			mSexlable.text = "女";
		mTitlelable.text = PlayerData.sTitleString[GameManager.PlayerMgr.GetPlayer(Index).Title];
		mWinlable.text = GameManager.PlayerMgr.GetPlayer(Index).Winratio + "%";
		mHeadImage.spriteName = "H" + GameManager.PlayerMgr.GetPlayer(Index).Sex.ToString()
			+ (GameManager.PlayerMgr.GetPlayer(Index).HeadIndex + 1).ToString();
		mFriendInfo.SetActive(true);
	}
}
