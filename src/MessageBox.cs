using UnityEngine;

/// <summary>
/// The dialog: a text with OK, or OK and Cancel. Each button hides the dialog, then calls back.
/// </summary>
public class MessageBox : MonoBehaviour
{
	public enum DialogType { OK, OKCANCEL }

	public delegate void CallBack();

	public UILabel mText;
	public GameObject mOkButton;
	public GameObject mCancelButton;

	CallBack mOnOk;
	CallBack mOnCancel;

	public void Show(string text, DialogType type, CallBack onOk, CallBack onCancel)
	{
		mText.text = text;
		mOnOk = onOk;
		mOnCancel = onCancel;
		mCancelButton.SetActive(type == DialogType.OKCANCEL);
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void OnOk()
	{
		Hide();
		if(mOnOk != null)
		{
			mOnOk();
		}
	}

	public void OnCancel()
	{
		Hide();
		if(mOnCancel != null)
		{
			mOnCancel();
		}
	}
}
