/*
 * Shows one row in the friend list and routes its button clicks to OnClickResponse. That method
 * deletes the friend, opens the send panel addressed to the friend's id, or shows the detail
 * dialog. SetFriendDetailDialog and UpdateUI must both run before a click.
 */
using UnityEngine;

public class FriendItem : LibClickResponseWidget {

	public LibClickEnableWidget[] m_Buttons;
	private FriendItemDetailUI mFriendDetail;
	private SendEmail mSendemail;

	private FriendInfo mInfo;

	void Start()
	{
		for(int i = 0; i< m_Buttons.Length;++i)
		{
			m_Buttons[i].eventReceiver = gameObject;
			m_Buttons[i].functionName = "OnClickResponse";
		}
	}

	public void SetFriendDetailDialog(FriendItemDetailUI detail,SendEmail email)
	{
		mSendemail = email;
		mFriendDetail = detail;
	}

	public void UpdateUI(FriendInfo info)
	{
		mInfo = info;
		// Buttons 2 and 3 carry the id and name labels, so m_Buttons needs at least four entries.
		m_Buttons[2].GetComponent<UILabel>().text = info.PlayerId.ToString();
		m_Buttons[3].GetComponent<UILabel>().text = info.PlayerName;
	}

	//0-delete 1-email 2-改头像 3-名字
	public void OnClickResponse(int ID)
	{
		switch (ID) {
		case 0:		//删除friend
			GameManager.Friend.DelFriend(mInfo.PlayerId);
			break;
		case 1:		//发送邮件
			mSendemail.Show(mInfo.PlayerId.ToString());
			break;
		case 2:
		case 3:
			mFriendDetail.Show(mInfo.PlayerId, mInfo.PlayerName,mInfo.Playersex, mInfo.Title, mInfo.Winratio, mInfo.HeadIndex);
			break;
		default:
			break;
		}
	}
}
