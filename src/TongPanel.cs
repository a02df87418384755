using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows the current card and the tongs, one TongGroup from mTongGroupPrefab each in mGrid, for
/// fShowTime seconds of real time.
/// </summary>
public class TongPanel : MonoBehaviour {

	public CombCard mCurCard;
	public UIGrid mGrid;
	public GameObject mTongGroupPrefab;

	bool mIsStartTime = false;
	float mfStartTime = 0;
	float mShowTime;

	public void Show(float fShowTime)
	{
		gameObject.SetActive(true);
		mIsStartTime = true;
		mfStartTime = Time.realtimeSinceStartup;
		mShowTime = fShowTime;
	}

	public void Hide()
	{
		mIsStartTime = false;
		gameObject.SetActive(false);
	}

	void Update()
	{
		if(mIsStartTime && Time.realtimeSinceStartup - mfStartTime >= mShowTime)
			Hide();
	}

	public void SetGroup(int nCurCard, List<TongCard> tongList)
	{
		mCurCard.SetCard(nCurCard);
		foreach(Transform child in mGrid.transform) {
			Destroy(child.gameObject);
		}
		for(int i = 0; i < tongList.Count; ++i) {
			GameObject newObject = NGUITools.AddChild(mGrid.gameObject, mTongGroupPrefab);
			newObject.name = "tongItem" + i;
			newObject.GetComponent<TongGroup>().ResetGroup(tongList[i], false);
		}
		mGrid.repositionNow = true;
	}
}
