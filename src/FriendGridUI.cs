/*
 * Rebuilds the friend grid from a list. Old rows are destroyed, and each friend gets a new row
 * from the prefab. Each row is wired to the shared detail dialog and send panel before it is
 * filled.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendGridUI : MonoBehaviour {

	public GameObject mFriendItem;
	public FriendItemDetailUI mFriendDetail;
	public SendEmail mSendpanel;

	public void UpdateUI(List<FriendInfo> infos)
	{
		foreach(Transform element in transform)
		{
			Destroy(element.gameObject);
		}

		GameObject item;
		for(int i = 0; i < infos.Count; ++i)
		{
			item = NGUITools.AddChild(gameObject, mFriendItem);
			item.name = "friendItem"+i;
			item.transform.localScale = new Vector3(1,1,1);
            item.GetComponent<FriendItem>().SetFriendDetailDialog(mFriendDetail, mSendpanel);
			item.GetComponent<FriendItem>().UpdateUI(infos[i]);
            gameObject.GetComponent<UIGrid>().repositionNow = true;
		}
	}
}
