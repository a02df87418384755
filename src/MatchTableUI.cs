/*
 * Registers with the room data while enabled and fills the match status labels from the first
 * entry of its match list. OnDetail toggles the detail view.
 */
using UnityEngine;

public class MatchTableUI : MonoBehaviour {

	public UILabel[] mInfo;
	public GameObject mMatch;
	public GameObject Detail;
	bool mIsShowDetail = false;

	void OnEnable() {
		if(GameManager.msRoomData != null) {
			GameManager.msRoomData.SetMatchTableUI(this);
		}
	}
	
	void OnDisable() {
		if(GameManager.msRoomData != null) {
			GameManager.msRoomData.SetMatchTableUI(null);
		}
	}

	public void OnDetail()
	{
		if(mIsShowDetail == true)
			Detail.SetActive(false);
		else
			Detail.SetActive(true);
		mIsShowDetail = !mIsShowDetail;
	}

	public void UpdateUI()
	{
		// Only room 105 at a table other than 19 updates the match view; in every other case the
		// labels are left untouched.
		if(GameManager.msRoomData.GetCurrentRoomId() != 105 || GameManager.msRoomData.GetCurrentTableId() == 19)
			return;
		if(GameManager.msRoomData.GetMatchInfos().Count > 0)
		{
			mMatch.SetActive(true);
			mInfo[0].text = GameManager.msRoomData.GetMatchInfos()[0].mSoccerNum.ToString();
			// RestTime is divided by 60 and labelled in minutes.
			mInfo[1].text = (GameManager.msRoomData.GetMatchInfos()[0].RestTime/60) + "分钟";
			mInfo[2].text = GameManager.msRoomData.GetMatchInfos()[0].playNum + "/" + GameManager.msRoomData.GetMatchInfos()[0].MaxNum;
		}
		else
			mMatch.SetActive(false);
	}
}
