using System.Collections.Generic;

/// <summary>
/// The global messages shown on the scrolling line, and the line while it is shown.
/// </summary>
public class GlobalMsgData
{
	private List<string> mMsgList = new List<string>();
	private GlobalMsgUI mUI;

	public List<string> GetMsgList()
	{
		return mMsgList;
	}

	public void SetUI(GlobalMsgUI ui)
	{
		mUI = ui;
		if(mUI != null)
		{
			mUI.UpdateUI();
		}
	}
}
