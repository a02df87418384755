/*
 * Drives the friend panel against a logged-in game. The constructor starts the game, takes the
 * dialog and logs in. It then builds inactive row templates, the detail and mail dialogs, and a
 * FriendPanelUI whose three containers share them. Each test fills GameManager.Friend's lists,
 * wakes the panel with Open and presses row buttons through Press. It then checks labels, dialog
 * text, list contents and the requests the server received, which Sent reads back as ints. Rows
 * are reached by child index under each container, so the tests depend on the order rows are laid
 * out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FriendTests
{
	/// <summary>
	/// Rebuilt by the constructor for every test, since xUnit makes a new instance per test method;
	/// acc is the logged-in account that Sent filters requests by.
	/// </summary>
	uint acc; MessageBox box; FriendData fd; FriendPanelUI panel; FriendItemDetailUI det; SendEmail mail;
	FriendEmailDetail edet; FriendGridUI grid; FriendAddUI addUI; FriendEmailUI mailUI;

	static UILabel L(Component p) => TestKit.Add<UILabel>("l", p);

	/// <summary>
	/// Gives a row n buttons, each with mID equal to its index and a UILabel of its own. Press
	/// reaches them by that same child index, and later tests read buttons 2 and 3's labels for a
	/// friend's id and name.
	/// </summary>
	static LibClickEnableWidget[] Btns(Component row, int n)
	{
		var b = new LibClickEnableWidget[n];
		for (int i = 0; i < n; i++)
		{
			b[i] = TestKit.Add<LibClickEnableWidget>("b" + i, row);
			b[i].mID = i;
			b[i].gameObject.AddComponent<UILabel>();
		}
		return b;
	}

	/// <summary>
	/// The container gets a UIGrid on its own object, next to it.
	/// </summary>
	static T Ui<T>(Component p) where T : MonoBehaviour, new()
	{
		T t = TestKit.Add<T>(typeof(T).Name, p);
		t.gameObject.AddComponent<UIGrid>();
		return t;
	}

	public FriendTests()
	{
		TestKit.StartGame(); box = TestKit.Dialog(); acc = TestKit.Login(); fd = GameManager.Friend;
		// The templates sit under an inactive parent so they never wake; the rows the tests press
		// are children of the containers instead.
		var pre = new GameObject("prefabs"); pre.SetActive(false);
		var fi = TestKit.Add<FriendItem>("fi", pre.transform); fi.m_Buttons = Btns(fi, 4);
		var ai = TestKit.Add<FriendAddItem>("ai", pre.transform); ai.m_Buttons = Btns(ai, 4);
		var ei = TestKit.Add<FriendEmailItem>("ei", pre.transform); ei.m_Buttons = Btns(ei, 2);
		ei.mTitle = L(ei); ei.mPlayer = L(ei); ei.mIcon = L(ei).gameObject;
		det = TestKit.Add<FriendItemDetailUI>("det");
		det.mIdlable = L(det); det.mNamelable = L(det); det.mSexlable = L(det); det.mTitlelable = L(det); det.mWinlable = L(det);
		// Starts hidden; a test checks that a row's button 3 makes it active.
		det.mHeadImage = TestKit.Add<UISprite>("h", det); det.Hide();
		mail = TestKit.Add<SendEmail>("mail"); mail.mPlayerid = L(mail); mail.gameObject.SetActive(false);
		edet = TestKit.Add<FriendEmailDetail>("edet"); edet.mPlayerid = L(edet); edet.mTitle = L(edet); edet.mContent = L(edet);
		edet.mSendemail = mail; edet.mBtn = new[] { new GameObject("close"), new GameObject("reply") }; edet.Hide();
		// Inactive until Open, so every field below is set before FriendPanelUI and its containers
		// wake.
		var p = new GameObject("panel"); p.SetActive(false);
		panel = p.AddComponent<FriendPanelUI>();
		panel.mFriendContainer = grid = Ui<FriendGridUI>(panel);
		grid.mFriendItem = fi.gameObject; grid.mFriendDetail = det; grid.mSendpanel = mail;
		panel.mFriendAddContainer = addUI = Ui<FriendAddUI>(panel);
		addUI.mAddFriendItem = ai.gameObject; addUI.mFriendDetail = det; addUI.mAddPlayerid = TestKit.Add<UIInput>("in");
		panel.mFriendEmailContainer = mailUI = Ui<FriendEmailUI>(panel);
		mailUI.mMessageItem = ei.gameObject; mailUI.mEmailDetail = edet;
		panel.mAddFriendIcon = new GameObject("addIcon"); panel.mEmaiIcon = new GameObject("mailIcon");
	}

	void Open() { panel.gameObject.SetActive(true); EngineHost.Frame(); }

	/// <summary>
	/// Fixed values give known detail texts: Winratio 5234 shows as 52.34%, and odd and even ids
	/// give the two different sex labels checked below.
	/// </summary>
	static FriendInfo F(int id) => new FriendInfo { PlayerId = id, PlayerName = "n" + id, Playersex = id % 2, Title = 2, Winratio = 5234, HeadIndex = 2 };
	static AddFriendInfo A(int id) => new AddFriendInfo { PlayerId = id, PlayerName = "n" + id };
	static MessageInfo M(int from, int id) => new MessageInfo { playerId = from, playerName = "n" + from, title = "t", content = "c", mailId = id };

	/// <summary>
	/// Clicks button b of the row-th child of a container; row 0 is the first entry laid out.
	/// </summary>
	static void Press(Component ui, int row, int b) => ui.transform.GetChild(row).GetChild(b).GetComponent<LibClickEnableWidget>().OnClick();

	// Requests of that id sent: ints after the id.
	List<int[]> Sent(uint id, int n)
	{
		// Waits for at least n requests of that id from acc. Each message then loses its first
		// four bytes and the rest is read as ints, so a 12-byte message gives two ints, such as {
		// acc, 200001 }.
		List<byte[]> got = TestKit.Sent(id, acc, n);
		Assert.True(got.Count >= n);
		return got.Select(d => Enumerable.Range(1, d.Length / 4 - 1).Select(i => BitConverter.ToInt32(d, 4 * i)).ToArray()).ToList();
	}

	/// <summary>
	/// Row y positions in child order; the grid spaces rows 200 apart: 0, -200, -400.
	/// </summary>
	static float[] Ys(Component ui) => Enumerable.Range(0, ui.transform.childCount).Select(i => ui.transform.GetChild(i).localPosition.y).ToArray();

	[Fact]
	public void PanelBuildsRowsAndIcons()
	{
		fd.GetFriendInfos().Add(F(200001)); fd.GetFriendInfos().Add(F(200002));
		fd.GetMsgInfos().Add(M(100001, 1));
		// The only mail is marked read, so the mail icon starts off.
		fd.GetMsgInfos()[0].mIsread = 1;
		Open();
		Assert.Equal(new float[] { 0, -200 }, Ys(grid));
		Assert.Equal(0, addUI.transform.childCount);
		Assert.Equal(1, mailUI.transform.childCount);
		Assert.False(panel.mAddFriendIcon.activeSelf);
		Assert.False(panel.mEmaiIcon.activeSelf);
		// The request and the unread mail go straight into the lists without a frame. The test
		// expects the next frame to add their rows and turn both icons on.
		fd.GetAddFriendInfos().Add(A(200003)); fd.GetMsgInfos().Add(M(200003, 2));
		Assert.True(fd.AddToFriendList(F(200004)));
		EngineHost.Frame();
		Assert.Equal(new float[] { 0, -200, -400 }, Ys(grid));
		Assert.Equal(1, addUI.transform.childCount);
		Assert.Equal(new float[] { 0, -200 }, Ys(mailUI));
		Assert.True(panel.mAddFriendIcon.activeSelf);
		Assert.True(panel.mEmaiIcon.activeSelf);
	}

	[Fact]
	public void FriendRowDeletesMailsAndShowsDetail()
	{
		fd.GetFriendInfos().Add(F(200001)); fd.GetFriendInfos().Add(F(200002));
		Open();
		var row = grid.transform.GetChild(0).GetComponent<FriendItem>();
		Assert.Equal("200001", row.m_Buttons[2].GetComponent<UILabel>().text);
		Assert.Equal("n200001", row.m_Buttons[3].GetComponent<UILabel>().text);
		// Button 1 opens the send-mail dialog addressed to that friend.
		Press(grid, 0, 1);
		Assert.True(mail.gameObject.activeSelf);
		Assert.Equal("200001", mail.mPlayerid.text);
		// Button 2 fills the detail dialog; the odd id and Winratio 5234 give the expected sex and
		// percentage texts.
		Press(grid, 0, 2);
		Assert.Equal(new[] { "200001", "n200001", "女", "秀才", "52.34%", "H13" },
			new[] { det.mIdlable.text, det.mNamelable.text, det.mSexlable.text, det.mTitlelable.text, det.mWinlable.text, det.mHeadImage.spriteName });
		// Row 1 has an even id, so the sex label and head sprite change.
		Press(grid, 1, 3);
		Assert.Equal("男", det.mSexlable.text);
		Assert.Equal("H03", det.mHeadImage.spriteName);
		// Button 0 deletes the friend. Request 112 carries the account and the friend id, and the
		// friend is already gone from the local list.
		Press(grid, 0, 0);
		Assert.Equal(new[] { (int)acc, 200001 }, Sent(112, 1)[0]);
		Assert.Equal(200002, fd.GetFriendInfos().Single().PlayerId);
	}

	[Fact]
	public void AddByIdChecksTheId()
	{
		Open();
		// Every id is confirmed through the dialog first. After OK, "" gets the empty-id message,
		// while 12345a and the five-digit 12345 get the bad-id message. Only 200005 is sent, as
		// request 110.
		foreach (string s in new[] { "", "12345a", "12345", "200005" })
		{
			addUI.mAddPlayerid.value = s;
			addUI.OnAddPlayer();
			Assert.Equal("是否添加对方为好友！", box.mText.text);
			box.OnOk();
			if (s != "200005") Assert.Equal(s == "" ? "id不能为空" : "id不正确", box.mText.text);
		}
		// The accepted id leaves no dialog open.
		Assert.False(box.gameObject.activeSelf);
		Assert.Equal(new[] { (int)acc, 200005 }, Sent(110, 1).Single());
	}

	[Fact]
	public void RequestRowRefusesAgreesAndShowsDetail()
	{
		fd.GetFriendInfos().Add(F(200001));
		foreach (int id in new[] { 200001, 200002, 200003 }) fd.GetAddFriendInfos().Add(A(id));
		Open();
		// Button 1 on the request from 200001, already a friend, sends nothing and keeps all three
		// requests.
		Press(addUI, 0, 1);
		Assert.Equal(3, fd.GetAddFriendInfos().Count);
		// Button 0 on the last row sends 111 for 200003 without adding a friend. The frame lets
		// the rows rebuild before row 1 is pressed.
		Press(addUI, 2, 0);
		EngineHost.Frame();
		Press(addUI, 1, 1);
		List<int[]> sent = Sent(111, 2);
		Assert.Equal(new[] { (int)acc, 200003, 3 }, sent[0]);
		Assert.Equal(new[] { (int)acc, 200002, 2 }, sent[1]);
		Assert.Equal(new[] { 200001, 200002 }, fd.GetFriendInfos().Select(f => f.PlayerId));
		EngineHost.Frame();
		// Only the request from 200001 remains as a row.
		Assert.Equal(1, addUI.transform.childCount);
		// Button 3 opens the detail for that row's player.
		Press(addUI, 0, 3);
		Assert.True(det.gameObject.activeSelf);
		Assert.Equal("200001", det.mIdlable.text);
	}

	[Fact]
	public void MailRowsViewReplyAndDelete()
	{
		fd.GetMsgInfos().Add(M(100001, 1)); fd.GetMsgInfos().Add(M(200002, 2));
		Open();
		FriendEmailItem Row(int i) => mailUI.transform.GetChild(i).GetComponent<FriendEmailItem>();
		// Sender 100001 is listed as a system mail, while other senders show id and name.
		Assert.Equal("系统邮件", Row(0).mPlayer.text);
		Assert.Equal("ID: 200002-名字:n200002", Row(1).mPlayer.text);
		Assert.True(Row(1).mIcon.activeSelf);
		// Opening an unread mail sends 114 with its mail id, clears that row's icon and fills the
		// detail. The panel icon stays on because row 0 is still unread.
		Press(mailUI, 1, 1);
		EngineHost.Frame();
		Assert.Equal(new[] { (int)acc, 2 }, Sent(114, 1)[0]);
		Assert.False(Row(1).mIcon.activeSelf);
		Assert.True(panel.mEmaiIcon.activeSelf);
		Assert.Equal("200002", edet.mPlayerid.text);
		// A player's mail shows the reply button.
		Assert.True(edet.mBtn[1].activeSelf);
		// Replying hides the detail and opens the send dialog to the sender.
		edet.OnResponse();
		Assert.False(edet.gameObject.activeSelf);
		Assert.True(mail.gameObject.activeSelf);
		Assert.Equal("200002", mail.mPlayerid.text);
		// A system mail hides the reply button and centres close at x 0; with no unread mail left,
		// the panel icon goes off.
		Press(mailUI, 0, 1);
		Assert.Equal("系统邮件", edet.mPlayerid.text);
		Assert.False(edet.mBtn[1].activeSelf);
		Assert.Equal(0, edet.mBtn[0].transform.localPosition.x);
		Assert.False(panel.mEmaiIcon.activeSelf);
		EngineHost.Frame();
		// Button 0 deletes: request 113 carries mail id 1, and only mail 2 remains.
		Press(mailUI, 0, 0);
		Assert.Equal(new[] { (int)acc, 1 }, Sent(113, 1)[0]);
		Assert.Equal(2, fd.GetMsgInfos().Single().mailId);
	}
}
