/*
 * Rebuilds a grid of tong items, one per list entry. Each button is tagged with its list index, so
 * a click forwards that index to mSwapTongPanel.SelectTong.
 */
using UnityEngine;
using System.Collections.Generic;
public class SwapTongGroupPanel : MonoBehaviour {

	public SwapTongPanel mSwapTongPanel;
	public GameObject TongZuType;
	public void SetGroup(int nCurCardIndex, List<TongCard> tongList)
	{
		foreach(Transform child in transform) {
			// Old items are destroyed before new ones are added, so the grid holds only the
			// current list.
			Destroy(child.gameObject);
		}
		for(int i = 0; i < tongList.Count; ++i) {
			GameObject newObject = NGUITools.AddChild(gameObject, TongZuType);
			newObject.name = "tongItem" + i;
			newObject.transform.localScale = new Vector3 (1f, 1f, 1f);
			TongGroup tongGroup = newObject.GetComponent<TongGroup>();
			
			tongGroup.mButton.eventReceiver = gameObject;
			tongGroup.mButton.functionName = "OnClickResponse";
			tongGroup.mButton.SetID(i);
			tongGroup.transform.parent = transform;
			tongGroup.ResetGroup(tongList[i], true);
			
			gameObject.GetComponent<UIGrid>().repositionNow = true;
		}			
	}	
	public void OnClickResponse(int id){
		mSwapTongPanel.SelectTong(id);
	}
}
