using UnityEngine;
using Network;

/// <summary>
/// Chat panel of the table. Its face buttons (ids from 100, see InitFacePanel) send the face to the table.
/// </summary>
public class ChatPanel : MonoBehaviour {

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void OnWidgetClick(int ID)
	{
		if(ID < 100)
			return;
		MSG_CLIENT2TABLE_FACECHAT msg = new MSG_CLIENT2TABLE_FACECHAT();
		msg.mId = 130;
		msg.mAccId = Net.msInstance.GetAccID();
		msg.mFaceIndex = ID - 100;
		byte[] bytes = msg.ToBytes();
		Net.msInstance.SendMessage(bytes, bytes.Length);
		Hide();
	}
}
