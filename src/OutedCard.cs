/*
 * Lays played cards out in groups made from a prefab, moving to the next group whenever the
 * current one refuses more cards, and reuses the existing groups after Clear.
 */
using UnityEngine;
using System.Collections.Generic;

public class OutedCard : MonoBehaviour {
	
	public GameObject CardGroupPrefab;
	private List<CardGroup> mCardGroupList = new List<CardGroup>();
	private int mnCurrentGroup = -1;
	
	public void AddCard(int CardIndex) {
		// The Count check comes first so index -1 is never read. On the first call, mnCurrentGroup
		// -1 equals Count - 1, so a group is made and the index becomes 0.
		if(mCardGroupList.Count == 0 || !mCardGroupList[mnCurrentGroup].IsMayAdd()) {
			if(mnCurrentGroup == mCardGroupList.Count -1) {
				AddGroup();
			}
			++mnCurrentGroup;
		} 
		mCardGroupList[mnCurrentGroup].AddCard(CardIndex);
	}
	
	private void AddGroup() {
		GameObject newObj = Instantiate(CardGroupPrefab) as GameObject;
		newObj.transform.parent = transform;
		Vector3 pos = Vector3.one;
		// Groups step left by 80 units, so x is 40, -40 and -120 for the first three.
		pos.x = 40 - 80 * mCardGroupList.Count;
		newObj.transform.localPosition = pos;
		newObj.transform.localScale = Vector3.one;
		newObj.transform.localRotation = new Quaternion(0, 0, 0, 1);
		mCardGroupList.Add(newObj.GetComponent<CardGroup>());
	}
	
	public void Clear() {
		for(int i = 0; i <= mnCurrentGroup; ++i) {
			mCardGroupList[i].Clear();
		}
		if(mCardGroupList.Count > 0) {
			mnCurrentGroup = 0;
		}
	}
}
