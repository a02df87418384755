/*
 * Shows one message's sender, title and content. Sender id 100001 is shown as system mail, with
 * the reply button hidden and the first button centred. Other senders are shown by id, and the
 * first button moves left to make room for the reply button.
 */
using UnityEngine;


public class FriendEmailDetail : MonoBehaviour {

	public UILabel mPlayerid;
	public UILabel mTitle;
	public UILabel mContent;
	public SendEmail mSendemail;
	public GameObject[] mBtn;

	//显示
	public void Show(MessageInfo info)
	{
		if(info.playerId.ToString() == "100001")
		{
			mPlayerid.text = "系统邮件";
			mTitle.text = info.title;
			mContent.text = info.content;
			gameObject.SetActive(true);
			Vector3 pos = mBtn[0].transform.localPosition;
			pos.x = 0;
			mBtn[0].transform.localPosition = pos;
			mBtn[1].SetActive(false);
		}
		else
		{
			mPlayerid.text = info.playerId.ToString();
			mTitle.text = info.title;
			mContent.text = info.content;
			gameObject.SetActive(true);
			Vector3 pos = mBtn[0].transform.localPosition;
			pos.x = -100;
			mBtn[0].transform.localPosition = pos;
			mBtn[1].SetActive(true);
		}
	}
	//隐藏
	public void Hide()
	{
		gameObject.SetActive(false);
	}
	
	//showsendemail
	public void OnResponse()
	{
		// Takes the recipient from the label text, which holds the numeric id for any message not
		// shown as system mail.
		mSendemail.Show(mPlayerid.text);
		gameObject.SetActive(false);
	}
}
