/*
 * Holds client-side notices, the daily login reward state and three on/off settings. Setters that
 * change notices or login data refresh the notify panel if one is registered, and SetNotifyUI
 * refreshes it on registration. Settings are saved and loaded as three booleans in enum order.
 * CommitFeedBack builds and sends a feedback message for the current account.
 */
using UnityEngine;
using Network;
using System.Collections.Generic;
using System;

public class SystemData
{
	private int mLoginDay;
	private int mLoginRewardMoney;
	private bool mIsMayGet;
	/// <summary>
	/// Holds one flag per Config value, indexed by the value's number.
	/// </summary>
	private bool[] mOpened = new bool[3];
	
	public class NotifyData
	{
		public int Type;
		public string strTitle;
		public string strTime;
		public int ContentCount;
		public string[] strContent;
	}
	
	public enum Config
	{
		MUSIC_CONFIG = 0,
		SOUND_CONFIG,
		CARD_CONFIG
	}
	
	private List<NotifyData> mNotifyData;
	private NotifyPanelUI mNotifyUI;
	
	public SystemData()
	{
		mNotifyData = new List<NotifyData>();
		for(int i = 0; i < 3; ++i)
		{
			mOpened[i] = true;
		}
		// Defaults are music and sound on, card setting off.
		mOpened[(int)Config.CARD_CONFIG] = false;
	}
	
	public List<NotifyData> GetNotifyData()
	{
		return mNotifyData;
	}
	
	public void SetNotifyUI(NotifyPanelUI ui)
	{
		mNotifyUI = ui;
		if(mNotifyUI != null)
		{
			mNotifyUI.UpdateUI();
		}
	}
	
	public void SetNotifyData(List<NotifyData> data)
	{
		// Keeps a reference to the caller's list rather than a copy, so later changes to that list
		// show here.
		mNotifyData = data;
		if(mNotifyUI != null)
		{
			mNotifyUI.UpdateUI();
		}
	}
	
	public void SetLoginData(int nDay, int nMoney, bool isMayGet)
	{
		mLoginDay = nDay;
		mLoginRewardMoney = nMoney;
		mIsMayGet = isMayGet;
		if(mNotifyUI != null)
		{
			mNotifyUI.UpdateUI();
		}
	}
	
	public int GetLoginDay()
	{
		return mLoginDay;
	}
	
	public int GetLoginMoney()
	{
		return mLoginRewardMoney;
	}
	
	public bool IsMayGet()
	{
		return mIsMayGet;
	}

	public void AddNotifyData(NotifyData data)
	{
		mNotifyData.Add (data);
		if(mNotifyUI != null)
		{
			mNotifyUI.UpdateUI();
		}
	}
	
	/// <summary>
	/// The Config value indexes mOpened directly, so a new enum member also needs a larger array and
	/// matching read/write loop counts.
	/// </summary>
	public bool IsConfigOpen(Config cf)
	{
		return mOpened[(int)cf];
	}
	
	public void SetConfig(Config cf, bool bConfig)
	{
		mOpened[(int)cf] = bConfig;
	}
	
	
	public void CommitFeedBack(string title, string content)
	{
		MSG_CLIENT2CENTER_FADEBACK data;
		data.mId = 82;
		data.mAccId = Net.msInstance.GetAccID();
		// The title sent is "Feedback" followed directly by the given title, with no separator.
		data.strTitile = "Feedback" + title;
		data.strContent = content;
		data.mGold = 0;
		byte[] buffer = data.ToBytes();
		Net.msInstance.SendMessage (buffer, buffer.Length);
	}

	public void ReadConfigData(StreamFile file)
	{
		// Reads the flags in the same order WriteConfigData writes them: music, sound, card.
		for(int i = 0; i< 3; ++i)
		{
			file.Read(out mOpened[i]);
		}
	}
	
	public void WriteConfigData(StreamFile file)
	{
		for(int i = 0; i < 3; ++i)
		{
			file.Write(mOpened[i]);
		}
	}
}
