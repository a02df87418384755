/*
 * Holds one seat's widgets and registers with the player at mShowIndex while enabled, so that
 * player's data arrives through the setters. HeadIndex and Sex each rebuild the head sprite name
 * from both stored values, so either can be set first. Chat, face and clock calls forward to their
 * widgets, and quick chat also logs to the shared chat and plays a voice clip.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerUI : MonoBehaviour {

	uint mSex = 0;
	uint mHeadIndex = 0;

	public ReadyBase mReady;
	public UILabel mPlayerNameLabel;
	public GameObject mHead;
	public UISprite mHeadSprite;
	public UISprite mZhuangIndex;
	public GameObject mDoubleObject;
	public TableClockUI mClockUI;
	public int mShowIndex;
	public DisplayGroup mTongCardGroup;
	public ChatShowUI mChatUI;
	public FaceAnimation mFaceAnimation;
	private static string[] mParseText = {		"你这是要逆天的节奏啊！"
												,"我打错牌啦，整个一个怀具啊！"
												,"我了个去的，我的牌太奇葩啦！"
												,"我得意的笑，我得意的笑~~~"
												,"我一秒钟几十万上下的，你快点~"
												,"美女，我们交换电话吧！"
												,"土豪，我们做个朋友吧！" };


	public ReadyBase.ReadyState ReadyState {

		set {
			// The ready widget runs OnStateChange only when the new value differs from its current
			// state.
			mReady.State = value;
		}
	}
	

	public int SendCardNum {

		set {
			if(mZhuangIndex == null) {
				return;
			}
			string strSpriteName = string.Empty;
			// Values 0, 1 and 2 pick a sprite; any other value sets an empty sprite name.
			switch(value) {
			case 0:
				strSpriteName = "Table_Icon_First";
				break;
			case 1:
				strSpriteName = "Table_Icon_Seccond";
				break;
			case 2:
				strSpriteName = "Table_Icon_Third";
				break;
			}
			mZhuangIndex.spriteName = strSpriteName;
		}
	}

	public List<TongCard> ListTongCard {
		set {
			mTongCardGroup.ResetGroup(value);
		}
	}
	
	public string PlayerName {

		set {
			mPlayerNameLabel.text = value;
		}
	}
	
	public uint HeadIndex {
		set {

			mHeadIndex = value;
			// 1000 means no head and hides the avatar. Otherwise the sprite name is LH, then sex,
			// then index + 1, so index 2 with sex 1 gives LH13.
			if(mHeadIndex == 1000) {
				mHead.SetActive(false);
				mHeadSprite.enabled = false;
			}
			else {
				mHead.SetActive(true);
				mHeadSprite.enabled = true;
				mHeadSprite.spriteName = "LH" + mSex.ToString() + (mHeadIndex + 1).ToString();
			}
		}
	}
	
	public uint Sex {
		set {
			mSex = value;
			if(mHeadIndex == 1000) {
				mHeadSprite.enabled = false;
			}
			else {
				mHeadSprite.enabled = true;
				mHeadSprite.spriteName = "LH" + mSex.ToString() + (mHeadIndex + 1).ToString();
			}
		}
	}

	public uint VipLevel {
		set {
		}
	}
	
	public bool IsDouble {
		set {
			mDoubleObject.SetActive(value);
		}
	}
	
	void OnEnable() {
		if(GameManager.PlayerMgr != null) {
			GameManager.PlayerMgr.GetPlayer(mShowIndex).SetPlayerUI(this);
		}
		
	}

	void OnDisable() {
		if(GameManager.PlayerMgr != null) {
			GameManager.PlayerMgr.GetPlayer(mShowIndex).SetPlayerUI(null);
		}
		
	}
	

	public void ParseChat(int index) {
		// Only indices 0 to 5 are accepted. Index 5 for a player with non-zero sex shows and logs
		// entry 6 instead, while the sound still uses index 5.
		if(index < 0 || index > 5) {
			return;
		}
		if(index == 5 && mSex > 0)
		{
			mChatUI.SetText("土豪，我们做个朋友吧！");
			if(GameManager.msChat != null)
				GameManager.msChat.AddChat(mPlayerNameLabel.text, mParseText[6]);
		}
		else
		{
			mChatUI.SetText(mParseText[index]);
			if(GameManager.msChat != null)
				GameManager.msChat.AddChat(mPlayerNameLabel.text, mParseText[index]);
		}
		SoundMgr.msInstance.PlayParseSound(mSex == 0, index);
	}

	public void TextChat(string content)
	{
		mChatUI.SetText(content);
		if(GameManager.msChat != null)
			GameManager.msChat.AddChat(mPlayerNameLabel.text, content);
	}

	public void FaceChat(int index) {
		mFaceAnimation.Play(index);
	}
	
	public void ShowClock(int time) {
		mClockUI.Show(time);
	}
	
	public void HideClock() {
		mClockUI.Hide();
	}
	
	public void HideBgReady()
	{
		// Hides the ready widget directly, without going through ReadyBase.State.
		mReady.gameObject.SetActive(false);
	}
}
