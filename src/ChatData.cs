using System.Collections.Generic;

/// <summary>
/// The table's chat history, one "name：text" line per message.
/// </summary>
public class ChatData
{
	private List<string> mChatList = new List<string>();

	public List<string> GetChatList()
	{
		return mChatList;
	}

	public void AddChat(string name, string text)
	{
		mChatList.Add(name + "：" + text);
	}
}
