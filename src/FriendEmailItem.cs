/*
 * Shows one row in the message list, with its title, its sender and an icon for unread mail. On
 * click it either deletes the message, or opens it in the detail dialog and reports it as viewed.
 */
using UnityEngine;

public class FriendEmailItem : LibClickResponseWidget {

	public LibClickEnableWidget[] m_Buttons;
	public UILabel mTitle;
	public UILabel mPlayer;
    public GameObject mIcon;
	private MessageInfo mInfo;
	private FriendEmailDetail mEmailDetail;

	void Start()
	{
		for(int i = 0; i< m_Buttons.Length;++i)
		{
			m_Buttons[i].eventReceiver = gameObject;
			m_Buttons[i].functionName = "OnClickResponse";		
		}
	}
	
	public void SetFriendDetailDialog(FriendEmailDetail detail)
	{
		mEmailDetail = detail;
	}

	//0-delete1-view
	public void OnClickResponse(int ID)
	{
		switch (ID) {
		case 0:
			GameManager.Friend.DelMessage(mInfo.mailId);
			break;
		case 1:
			mEmailDetail.Show(mInfo);
            GameManager.Friend.ViewMessage(mInfo.mailId);
			break;
		default:
			break;
		}
	}
	
	public void UpdateUI(MessageInfo info)
	{
		mInfo = info;
		mTitle.text = mInfo.title;
		// Sender id 100001 is labelled as system mail instead of being shown by id and name.
		if (mInfo.playerId.ToString () == "100001") 
		{
			mPlayer.text = "系统邮件";		
		} 
		else
		{
			mPlayer.text = "ID: " + mInfo.playerId.ToString () + "-名字:" +mInfo.playerName;
		}
        // An mIsread of 0 means unread and shows the icon; any other value hides it.
        if (info.mIsread == 0)
            mIcon.SetActive(true);
        else
            mIcon.SetActive(false);
	}
}
