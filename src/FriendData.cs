/*
 * Keeps three client-side lists (friends, incoming friend requests and mail) and pairs most player
 * actions with a request to the center server. An action that touches a list changes it first,
 * then fills a message struct, serializes it with ToBytes, sends it through Net.msInstance and
 * refreshes the panel. AddFriend only sends, and AddToFriendList only changes the list, so a
 * friend appears locally only when AddToFriendList is called.
 */
using System.Collections.Generic;
using Network;

public class FriendInfo
{
	public int PlayerId;
	public string PlayerName;
	public int Playersex;
	public int Title;
	public int Winratio;		//万分比
	public int HeadIndex;
}

public class AddFriendInfo
{
	public int PlayerId;
	public string PlayerName;
	public int Playersex;
	public int Title;
	public int Winratio;
	public int HeadIndex;
}

public class MessageInfo
{
	public int playerId;
	public string playerName;
	public string title;
	public string content;
	public int mailId;
	public int mIsread;			//0-未读
}

/// <summary>
/// The player's friends, friend requests and mail; every change updates the friend panel set with
/// SetUI, and the player's actions are sent to the server.
/// </summary>
public class FriendData
{
	private List<FriendInfo> mFriendInfos = new List<FriendInfo>();
	private List<AddFriendInfo> mAddFriendInfos = new List<AddFriendInfo>();
	private List<MessageInfo> mMsgInfos = new List<MessageInfo>();
	private FriendPanelUI mUI;

	/// <summary>
	/// Refreshes at once, so a panel set after the data arrived shows the current lists; passing
	/// null stops the refreshes.
	/// </summary>
	public void SetUI(FriendPanelUI ui)
	{
		mUI = ui;
		UpdateUI();
	}

	/// <summary>
	/// Returns the live list, so a caller that changes it skips UpdateUI.
	/// </summary>
	public List<FriendInfo> GetFriendInfos()
	{
		return mFriendInfos;
	}

	public List<AddFriendInfo> GetAddFriendInfos()
	{
		return mAddFriendInfos;
	}

	public List<MessageInfo> GetMsgInfos()
	{
		return mMsgInfos;
	}

	/// <summary>
	/// True when no mail has mIsread 0, which includes having no mail at all; any non-zero value
	/// counts as read.
	/// </summary>
	public bool GetIsAllRead()
	{
		foreach(MessageInfo info in mMsgInfos)
		{
			if(info.mIsread == 0)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Only sends the request; nothing is added to mFriendInfos here.
	/// </summary>
	public void AddFriend(int id)
	{
		MSG_CLIENT2CENTER_ADDFRIEND msg = new MSG_CLIENT2CENTER_ADDFRIEND();
		msg.mId = 110;
		msg.mAccId = Net.msInstance.GetAccID();
		msg.mPlayerId = id;
		byte[] bytes = msg.ToBytes();
		Net.msInstance.SendMessage(bytes, bytes.Length);
	}

	//reply: 2-同意 3-拒绝
	public void AcceptFriend(AddFriendInfo info, int reply)
	{
		// Removed by reference, so info must be the object held in this list; the reply is sent
		// even when nothing was removed.
		mAddFriendInfos.Remove(info);
		MSG_CLIENT2CENTER_REPLYFRIEND msg = new MSG_CLIENT2CENTER_REPLYFRIEND();
		msg.mId = 111;
		msg.mAccId = Net.msInstance.GetAccID();
		msg.mPlayerId = info.PlayerId;
		msg.mReply = reply;
		byte[] bytes = msg.ToBytes();
		Net.msInstance.SendMessage(bytes, bytes.Length);
		UpdateUI();
	}

	/// <summary>False, and nothing added, when the player is already a friend.</summary>
	public bool AddToFriendList(FriendInfo info)
	{
		// Duplicates are judged by PlayerId alone: a second info with PlayerId 7 is refused even
		// if its name differs.
		if(mFriendInfos.Exists(f => f.PlayerId == info.PlayerId))
		{
			return false;
		}
		mFriendInfos.Add(info);
		UpdateUI();
		return true;
	}

	public void DelFriend(int id)
	{
		// Removes every entry with this id, then tells the server even if none matched.
		mFriendInfos.RemoveAll(f => f.PlayerId == id);
		MSG_CLIENT2CENTER_DELFRIEND msg = new MSG_CLIENT2CENTER_DELFRIEND();
		msg.mId = 112;
		msg.mAccId = Net.msInstance.GetAccID();
		msg.mPlayerId = id;
		byte[] bytes = msg.ToBytes();
		Net.msInstance.SendMessage(bytes, bytes.Length);
		UpdateUI();
	}

	public void DelMessage(int mailId)
	{
		// Every mail with this id is dropped locally before the request is sent.
		mMsgInfos.RemoveAll(m => m.mailId == mailId);
		MSG_CLIENT2CENTER_DELMAIL msg = new MSG_CLIENT2CENTER_DELMAIL();
		msg.mId = 113;
		msg.mAccId = Net.msInstance.GetAccID();
		msg.mMailId = mailId;
		byte[] bytes = msg.ToBytes();
		Net.msInstance.SendMessage(bytes, bytes.Length);
		UpdateUI();
	}

	public void ViewMessage(int mailId)
	{
		// No early exit, so every entry sharing this mailId is marked read (1).
		foreach(MessageInfo info in mMsgInfos)
		{
			if(info.mailId == mailId)
			{
				info.mIsread = 1;
			}
		}
		MSG_CLIENT2CENTER_READMAIL msg = new MSG_CLIENT2CENTER_READMAIL();
		msg.mId = 114;
		msg.mAccId = Net.msInstance.GetAccID();
		msg.mMailId = mailId;
		byte[] bytes = msg.ToBytes();
		Net.msInstance.SendMessage(bytes, bytes.Length);
		UpdateUI();
	}

	/// <summary>
	/// The one null check shared by every change, so the lists can change while no panel is set.
	/// </summary>
	private void UpdateUI()
	{
		if(mUI != null)
		{
			mUI.UpdateUI();
		}
	}
}
