/*
 * Registers itself with the friend manager while enabled. UpdateUI refreshes the friend, request
 * and message lists from that manager, skipping any container left unset. It also shows the
 * request badge when any request is pending, and the mail badge unless every message is read.
 */
using UnityEngine;

public class FriendPanelUI : LibClickResponseWidget {

	public FriendGridUI mFriendContainer;
	public FriendAddUI mFriendAddContainer;
	public FriendEmailUI mFriendEmailContainer;
	public GameObject mAddFriendIcon;
	public GameObject mEmaiIcon;

	void OnEnable()
	{
		GameManager.Friend.SetUI (this);
	}
	
	void OnDisable()
	{
		if(GameManager.Friend != null)
		{
			GameManager.Friend.SetUI (null);
		}
	}

	public void UpdateUI()
	{
		if(mFriendContainer != null)
		{
			mFriendContainer.UpdateUI(GameManager.Friend.GetFriendInfos());
		}
		if(mFriendAddContainer != null)
		{
			mFriendAddContainer.UpdateUI(GameManager.Friend.GetAddFriendInfos());
		}
		if(mFriendEmailContainer != null)
		{
			mFriendEmailContainer.UpdateUI(GameManager.Friend.GetMsgInfos());
		}
        if (GameManager.Friend.GetAddFriendInfos().Count > 0)
        {
            mAddFriendIcon.SetActive(true);
        }
        else
        {
            mAddFriendIcon.SetActive(false);
        }

        if (GameManager.Friend.GetIsAllRead())
        {
            mEmaiIcon.SetActive(false);
        }
        else
        {
            mEmaiIcon.SetActive(true);
        }
	}
	
	public override void OnWidgetClick(int ID)
	{

	}
}
