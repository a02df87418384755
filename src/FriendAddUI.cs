/*
 * Shows pending friend requests and sends new friend requests by id. OnAddPlayer asks for
 * confirmation, and AddFriend checks the typed id before passing it on. UpdateUI rebuilds the
 * request grid from a list of entries.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class FriendAddUI : MonoBehaviour {

	public GameObject mAddFriendItem;
	public FriendItemDetailUI mFriendDetail;
    public UIInput mAddPlayerid;

    public void OnAddPlayer()
    {
        GameManager.sGameFunctionMgr.Show("是否添加对方为好友！", MessageBox.DialogType.OKCANCEL, AddFriend, null);
    }

    private void AddFriend()
    {
        if (mAddPlayerid.value == string.Empty)
        {
            GameManager.sGameFunctionMgr.Show("id不能为空", MessageBox.DialogType.OK, null, null);
            return;
        }
        Regex reg=new Regex(@"[0-9]+");

        Match ma = reg.Match(mAddPlayerid.value);

        // The id must be all digits, at least 6 long and no more than 2147483647.
        int id;
        // The first digit run must cover the whole text; e.g. "12345a" fails, "123456" passes, and
        // "9999999999" fails because it does not fit in an int.
        if(ma.Length != mAddPlayerid.value.Length || mAddPlayerid.value.Length < 6 || !int.TryParse(mAddPlayerid.value, out id))
        {
            GameManager.sGameFunctionMgr.Show("id不正确", MessageBox.DialogType.OK, null, null);
            return;
        }
        GameManager.Friend.AddFriend(id);
    }

	public void UpdateUI(List<AddFriendInfo> infos)
	{
        // Old rows are destroyed only at the end of the frame, so they are still children while
        // the new rows are added.
        foreach (Transform element in transform)
        {
            Destroy(element.gameObject);
        }
        GameObject item;
        for (int i=0; i < infos.Count; i++)
        {
            item = NGUITools.AddChild(gameObject, mAddFriendItem);
            item.name = "addfriendItem" + i;
            item.transform.localScale = new Vector3(1, 1, 1);
            // The detail dialog is set before UpdateUI so the row can open it on click.
            item.GetComponent<FriendAddItem>().SetFriendDetailDialog(mFriendDetail);
            item.GetComponent<FriendAddItem>().UpdateUI(infos[i]);
            gameObject.GetComponent<UIGrid>().repositionNow = true;
		}
	}
}
