/*
 * Shows one row in the friend-request list and routes its button clicks to OnClickResponse. That
 * method refuses the request, accepts it after adding a copy to the friend list, or opens the
 * detail dialog. UpdateUI must run before any click, because every branch reads mInfo.
 */
using UnityEngine;
using Network;

public class FriendAddItem : LibClickResponseWidget {

	public LibClickEnableWidget[] m_Buttons;
	private FriendItemDetailUI mFriendDetail;
	private AddFriendInfo mInfo;
	void Start()
	{
		for(int i = 0; i< m_Buttons.Length;++i)
		{
			// Every button sends its click to OnClickResponse on this object; buttons 2 and 3 also
			// carry the id and name labels.
			m_Buttons[i].eventReceiver = gameObject;
			m_Buttons[i].functionName = "OnClickResponse";		
		}
	}

	public void SetFriendDetailDialog(FriendItemDetailUI detail)
	{
		mFriendDetail = detail;
	}

	public void UpdateUI(AddFriendInfo info)
	{
		mInfo = info;
		m_Buttons[2].GetComponent<UILabel>().text = info.PlayerId.ToString();
		m_Buttons[3].GetComponent<UILabel>().text = info.PlayerName;
	}

	//0-refuse 1-agree 2-改头像 3-名字
	public void OnClickResponse(int ID)
	{
		switch (ID) {
		case 0:		//拒绝添加
			GameManager.Friend.AcceptFriend(mInfo, 3);
			break;
		case 1:		//同意
			FriendInfo mfriend = new FriendInfo();
			mfriend.PlayerId = mInfo.PlayerId;
			mfriend.PlayerName = mInfo.PlayerName;
			mfriend.Playersex = mInfo.Playersex;
			mfriend.Title = mInfo.Title;
			mfriend.Winratio = mInfo.Winratio;
            mfriend.HeadIndex = mInfo.HeadIndex;
			// Acceptance (code 2) is sent only when the friend list takes the new entry; refusal
			// sends code 3.
			if(GameManager.Friend.AddToFriendList(mfriend))
			{
				GameManager.Friend.AcceptFriend(mInfo, 2);
			}
			break;
		case 2:
		case 3:
			mFriendDetail.Show(mInfo.PlayerId, mInfo.PlayerName,mInfo.Playersex, mInfo.Title, mInfo.Winratio, mInfo.HeadIndex);
			print (3);				//跳转到详细信息
			break;
		default:
			break;
		}
	}
}
