using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The notices and the login reward of SystemData, shown again whenever SystemData changes them.
/// </summary>
public class NotifyPanelUI : MonoBehaviour
{
	public NoticItem[] mItem;			//公告
	public UILabel mLoginReward;		//登录奖励

	void OnEnable()
	{
		if(GameManager.msSystemData != null)
		{
			// Registered only while enabled; disabling clears the registration so a hidden panel
			// is not kept.
			GameManager.msSystemData.SetNotifyUI(this);
		}
	}

	void OnDisable()
	{
		if(GameManager.msSystemData != null)
		{
			GameManager.msSystemData.SetNotifyUI(null);
		}
	}

	public void UpdateUI()
	{
		SystemData data = GameManager.msSystemData;
		List<SystemData.NotifyData> notify = data.GetNotifyData();
		for(int i = 0; i < mItem.Length; ++i)
		{
			// Items past the notice count are hidden, so a shorter list leaves no stale buttons.
			mItem[i].gameObject.SetActive(i < notify.Count);
			if(i < notify.Count)
			{
				mItem[i].UpdateUI(notify[i].Type, notify[i].strTitle);
			}
		}
		// The 已领取 suffix appears whenever IsMayGet is false.
		mLoginReward.text = "连续登录" + data.GetLoginDay() + "天，奖励" + data.GetLoginMoney() + "金币" + (data.IsMayGet() ? "" : "（已领取）");
	}
}
