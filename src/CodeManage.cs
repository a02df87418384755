/*
 * Drives a password-recovery form. OnIdentify checks an 11-digit phone number and sends a request
 * message, then Update runs a 60-second cooldown on the request button's label and collider.
 * OnReset only proceeds once a code has been requested; it checks the phone, a numeric code and
 * two matching passwords of at least three characters, then sends an update-password message and
 * shows a progress indicator. OnEnable registers the form with the player data and clears it, and
 * OnDisable unregisters it.
 */
using UnityEngine;
using Network;
using System.Text.RegularExpressions;
using System;

public class CodeManage : MonoBehaviour {

	/// <summary>
	/// Read by index: 0 is the phone number, 1 the code, 2 the new password and 3 the repeated
	/// password.
	/// </summary>
	public UIInput[] mInput;
	public UILabel mIdentifylabel;
	/// <summary>
	/// True while the cooldown runs; it blocks new requests and makes Update redraw the label each
	/// frame.
	/// </summary>
	private bool mIsGetIdentify = false;
	private bool mHasCode = false;		/* a code was requested; stays after the cooldown ends */
	/// <summary>
	/// Cooldown length in seconds; currenttime counts up to it from the last request.
	/// </summary>
	private float waitTime = 60f;
	private float currenttime = 0;

	/// <summary>
	/// 0 sends account id 0 in both messages; any other value sends the logged-in account id.
	/// </summary>
	public int mLevel = 0;
	
	void Reset()
	{
		for(int i = 0; i < mInput.Length; ++i)
		{
			mInput[i].value = string.Empty;
		}
		
		mIdentifylabel.color = new Color(90f/255f,30f/255f,0);
		mIdentifylabel.parent.GetComponent<BoxCollider>().enabled = true;
		mIdentifylabel.text = "获取验证";
		mIsGetIdentify = false;
		mHasCode = false;
		waitTime = 60f;
		currenttime = 0f;
	}
	
	void OnEnable()
	{
		if(GameManager.msPlayerData != null)
		{
			GameManager.msPlayerData.SetCodeManageUI(this);
		}
		Reset();
	}
	
	void OnDisable()
	{
		if(GameManager.msPlayerData != null)
		{
			GameManager.msPlayerData.SetCodeManageUI(null);
		}
	}
	
	public void OnIdentify()
	{
		if(mIsGetIdentify) return;
		string IDnum = mInput[0].value;
		if(IDnum.Length != 11)
		{
			GameManager.sGameFunctionMgr.Show("请输入正确的手机号",MessageBox.DialogType.OK,null,null);
			return;
		}
		
		// Match finds only the first run of digits, so its length equals the input length only
		// when every character is a digit; e.g. "1380000000a" gives a 10-character match and is
		// rejected.
		Regex reg=new Regex(@"[0-9]+");
		Match ma = reg.Match(IDnum);
		if(ma.Length != IDnum.Length)
		{
			GameManager.sGameFunctionMgr.Show("请输入正确的手机号",MessageBox.DialogType.OK,null,null);
			return;
		}
		
		
		MSG_CLIENT2CENTER_REQBOUND msg = new MSG_CLIENT2CENTER_REQBOUND();
		msg.mId = 96;
        if (mLevel == 0)
            msg.mACCID = 0;
        else
            msg.mACCID = Net.msInstance.GetAccID();
		msg.mPhonenum = mInput[0].value;
		msg.mBoundId = 2;
		byte[] bytes = msg.ToBytes ();
		Net.msInstance.SendMessage (bytes, bytes.Length);
		
		
		// Restarts the cooldown from zero and unlocks OnReset.
		mIsGetIdentify = true;
		mHasCode = true;
		currenttime = 0;
	}
	
	public void OnReset()
	{
		if(!mHasCode)
		{
			GameManager.sGameFunctionMgr.Show("请先获取验证码",MessageBox.DialogType.OK,null,null);
			return;
		}
		
		if(mInput[0].value == string.Empty||mInput[1].value == string.Empty)
		{
			GameManager.sGameFunctionMgr.Show("手机号或验证码不能为空",MessageBox.DialogType.OK,null,null);
			return;
		}
		
		// The code must be a number from 0 to 4294967295.
		uint code;
		if(!uint.TryParse(mInput[1].value, out code))
		{
			GameManager.sGameFunctionMgr.Show("请输入正确的验证码",MessageBox.DialogType.OK,null,null);
			return;
		}
		
		if(mInput[2].value.Length < 3)
		{
			GameManager.sGameFunctionMgr.Show("请输入三位以上的密码",MessageBox.DialogType.OK,null,null);
			return;
		}
		
		if(mInput[2].value != mInput[3].value)
		{
			GameManager.sGameFunctionMgr.Show("两次输入的密码不同",MessageBox.DialogType.OK,null,null);
			return;
		}
		
	
		
		MSG_CLIENT2CENTER_UPDATEPASSROD msg = new MSG_CLIENT2CENTER_UPDATEPASSROD();
		msg.mId = 98;
        if (mLevel == 0)
            msg.mACCID = 0;
        else
            msg.mACCID = Net.msInstance.GetAccID();
		msg.mPhonenum = mInput[0].value;
		msg.mBoundstr = code;
		msg.passWord = mInput[2].value;
		byte[] bytes = msg.ToBytes ();
		Net.msInstance.SendMessage (bytes, bytes.Length);
		
		// Shows a progress indicator with no text while the update request is outstanding.
		GameManager.sGameFunctionMgr.ShowProcess(string.Empty);
	}
	
	public void OnHide()
	{
		gameObject.SetActive(false);
	}
	
	void Update () 
	{
		if(mIsGetIdentify)
		{
			currenttime += Time.deltaTime;
			if(currenttime >= waitTime)
			{
				mIdentifylabel.color = new Color(90f/255f,30f/255f,0);
				mIdentifylabel.text = "获取验证";
				mIsGetIdentify = false;
				mIdentifylabel.parent.GetComponent<BoxCollider>().enabled = true;
			}
			else
			{
				float color = 150f/255f;
				mIdentifylabel.color = new Color(color,color,color);
				// Convert.ToInt32 rounds to the nearest whole number, so 59.7 seconds left shows
				// as "60s" and 0.4 shows as "0s".
				mIdentifylabel.text = "重发" + Convert.ToInt32(waitTime - currenttime).ToString() + "s";
				// Disabling the parent's collider blocks taps on the button during the cooldown,
				// in addition to the mIsGetIdentify check in OnIdentify.
				mIdentifylabel.parent.GetComponent<BoxCollider>().enabled = false;
			}
		}
	}


}
