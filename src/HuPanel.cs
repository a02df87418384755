/*
 * Popup showing a winning hand: main card, unions, tong groups and two counts. It closes itself
 * after the time passed to Show, measured in real time so time scaling does not affect it. Either
 * button reports acceptance to the main player.
 */
using UnityEngine;
using System.Collections.Generic;


public class HuPanel : MonoBehaviour {

	public DisplayGroup mHuGroup = null;
	public CombCard mJingCard = null;
	
	public UILabel mNumHu = null;
	public UILabel mNumPo = null;

	public LibClickEnableWidget mClolseButton = null;
	public LibClickEnableWidget mAcceptButton = null;
	
	bool mIsStartTime = false;
	float mfStartTime = 0;
	float mShowTime;
	
	// Use this for initialization
	void Start () {
	
		mClolseButton.eventReceiver = gameObject;
		// Both buttons send to OnClickResponse; their ids tell them apart.
		mClolseButton.functionName = "OnClickResponse";

		mAcceptButton.eventReceiver = gameObject;
		mAcceptButton.functionName = "OnClickResponse";
	}

	public void Hide()
	{
		mIsStartTime = false;
		gameObject.SetActive(false);
	}
	
	public void Show(float fShowTime)
	{
		gameObject.SetActive(true);
		mIsStartTime = true;
		mfStartTime = Time.realtimeSinceStartup;
		mShowTime = fShowTime;
	}

	void Update()
	{
		if(mIsStartTime)
		{
			if(Time.realtimeSinceStartup - mfStartTime >= mShowTime)
			{
				mIsStartTime = false;
				Hide();
			}
		}
	}
	
	public void Reset(HuCardStruct huStruct, List<TongCard> tongList)
	{
		mJingCard.SetCard(huStruct.MainJing * 5);
		mHuGroup.ResetGroup(huStruct.mCardUnionList, tongList);
		mNumHu.text = huStruct.numHu.ToString();
		// Integer arithmetic: numHu 27 gives 10/5 + 1 = 3, and 19 gives 0 + 1 = 1.
		mNumPo.text = ((huStruct.numHu - 17)/5 + 1).ToString();
	}
	
	public void OnClickResponse(int id)
	{
		bool bAccept = false;
		// Id 1 accepts; any other id declines.
		if(id == 1)
			bAccept = true;
		
		Hide();
		GameManager.MainPlayer.AcceptHu(bAccept);
	}
}
