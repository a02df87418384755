using UnityEngine;

/// <summary>
/// The dialogs every screen uses: the message box and the process indicator. It registers itself as
/// GameManager.sGameFunctionMgr while it exists.
/// </summary>
public class GameFunctionMgr : MonoBehaviour
{
	public MessageBox mMessageBox;
	public GameObject mProcess;			//等待提示
	public UILabel mProcessText;

	void Awake()
	{
		GameManager.sGameFunctionMgr = this;
	}

	void OnDestroy()
	{
		if(GameManager.sGameFunctionMgr == this)
		{
			GameManager.sGameFunctionMgr = null;
		}
	}

	public void Show(string text, MessageBox.DialogType type, MessageBox.CallBack onOk, MessageBox.CallBack onCancel = null)
	{
		mMessageBox.Show(text, type, onOk, onCancel);
	}

	public void Hide()
	{
		mMessageBox.Hide();
	}

	public void ShowProcess(string text)
	{
		mProcessText.text = text;
		mProcess.SetActive(true);
	}

	public void HideProcess()
	{
		mProcess.SetActive(false);
	}
}
