/*
 * Rebuilds the message grid. It destroys the existing rows, then adds one row per message from the
 * prefab. Each row is linked to the shared detail dialog and filled, and the grid is asked to lay
 * the rows out again.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendEmailUI : MonoBehaviour {

	public GameObject mMessageItem;
	public FriendEmailDetail mEmailDetail;

	public void UpdateUI(List<MessageInfo> infos)
	{
        foreach (Transform element in transform)
        {
            Destroy(element.gameObject);
        }
        GameObject item;
        for (int i = 0; i < infos.Count; i++)
        {
            item = NGUITools.AddChild(gameObject, mMessageItem);
            item.name = "messageItem" + i;
            item.transform.localScale = new Vector3(1, 1, 1);
            item.GetComponent<FriendEmailItem>().SetFriendDetailDialog(mEmailDetail);
            item.GetComponent<FriendEmailItem>().UpdateUI(infos[i]);
            gameObject.GetComponent<UIGrid>().repositionNow = true;
        }
	}
}
