/*
 * Shows the swap choice list. Show resets the scroll position, and SetGroup sets the title for
 * mode 1 or 2 and fills the list. SelectTong reports the chosen index and the stored mode to the
 * main player, then hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwapTongPanel : MonoBehaviour {

	public SwapTongGroupPanel mTongGroupMgr;
	public GameObject mScrollView;
	public UILabel mTitle;
	int mIndex;
	public void Show()
	{
		gameObject.SetActive(true);
		Vector3 newPos = mScrollView.transform.localPosition;
		newPos.x = 30.0f;
		mScrollView.transform.localPosition = newPos;
		Vector2 offset = mScrollView.GetComponent<UIPanel>().clipOffset;
		offset.x = 0;
		mScrollView.GetComponent<UIPanel>().clipOffset = offset;
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}

		
	public void SetGroup(int nCurCardIndex, List<TongCard> tongList)
	{
		string title = string.Empty;
		if(nCurCardIndex == 1){
			title = "请选择手中需要换下去的牌";
		}else if(nCurCardIndex == 2){
			title = "请选择已统的需要换上来的牌";
		}
		mTitle.text = string.Empty;
		for (int nIndex = 0; nIndex < title.Length; ++nIndex){
			mTitle.text += title[nIndex];
			// A break follows every second character, so a four-character title becomes two lines
			// of two.
			if(nIndex % 2 == 1){
				mTitle.text += "\n\r";
			}
		}
		mIndex = nCurCardIndex;
		mTongGroupMgr.SetGroup(nCurCardIndex, tongList);
	}	

	public void SelectTong(int index)
	{
		GameManager.MainPlayer.SelectSwapTong(index, mIndex);
		Hide();
	}

	void Update () {
	
	}
}
