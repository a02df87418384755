/*
 * Fills the panel with mTotalFaceNum clickable face icons, laid out in a 5-column grid. Each
 * icon's clicks go to the chat panel.
 */
using UnityEngine;

public class InitFacePanel : MonoBehaviour {


	public ChatPanel mChatPanel = null;
	public int mTotalFaceNum;
	public GameObject mFacePrefab = null;

	// Use this for initialization
	void Start () {
		for(int i=0; i < mTotalFaceNum; i++)
		{
			GameObject newFace = Instantiate(mFacePrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			newFace.name = "FaceItem" + i;
            newFace.transform.parent = transform;
            newFace.GetComponent<UISprite>().spriteName = i.ToString() + "_0";
            // Columns are 160 apart from x=−320, and rows go down 150 from y=90; icon 7 lands at
            // (0, −60).
            newFace.transform.localPosition = new Vector3((i % 5) * 160 - 320, 90 - (i / 5) * 150, 0);
			newFace.transform.localScale = new Vector3(1, 1, 1);
            newFace.GetComponent<LibClickEnableWidget>().eventReceiver = mChatPanel.gameObject;
            newFace.GetComponent<LibClickEnableWidget>().functionName = "OnWidgetClick";
            // Ids are offset by 100, so face 0 reports id 100.
            newFace.GetComponent<LibClickEnableWidget>().mID = i + 100;
		}
	}
}
