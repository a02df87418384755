/*
 * Exercises single screens of the game, mostly while logged in. Each test starts a game and builds
 * only the component under test, filling its fields before it wakes. It then calls handlers
 * through L.Press and checks dialog text, labels and the requests the test server got by id. Game,
 * Make and Item are the shared builders. The notice test points HttpClient's default proxy at the
 * test server, or at a second GameServer, to feed the notice download.
 */
extern alias gs;
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using UnityEngine;
using Xunit;

public class ScreenTests
{
	/// <summary>A new game with the dialog, logged in; gives the account id.</summary>
	static uint Game()
	{
		TestKit.StartGame();
		L.Box = TestKit.Dialog();
		return TestKit.Login();
	}

	/// <summary>The component on a new object, its fields set by init before it wakes.</summary>
	static T Make<T>(Action<T> init) where T : Component, new()
	{
		GameObject go = new GameObject(typeof(T).Name);
		// Inactive while init runs, so the component wakes with those fields already set when
		// SetActive(true) is called.
		go.SetActive(false);
		T t = go.AddComponent<T>();
		init(t);
		go.SetActive(true);
		return t;
	}

	static NoticItem Item(Component parent)
	{
		NoticItem item = TestKit.Add<NoticItem>("Item", parent);
		item.mIcon = TestKit.Add<UISprite>("Icon", item);
		item.mTitle = TestKit.Add<UILabel>("Title", item);
		// Hidden, so a test can see which rows the screen turns on.
		item.gameObject.SetActive(false);
		return item;
	}

	[Fact]
	public void PasswordRecovery()
	{
		uint id = Game();
		UILabel label = null;
		// Inputs in order: phone, code, password and password again, matching the checks below.
		CodeManage cm = Make<CodeManage>(c =>
		{
			c.mInput = new[] { L.In(c), L.In(c), L.In(c), L.In(c) };
			// The request button: its label shows the countdown, and its collider is off while the
			// countdown runs.
			UISprite button = TestKit.Add<UISprite>("Button", c);
			button.gameObject.AddComponent<BoxCollider>();
			label = c.mIdentifylabel = TestKit.Add<UILabel>("Label", button);
		});
		BoxCollider collider = label.transform.parent.gameObject.GetComponent<BoxCollider>();
		L.Press(cm, "OnReset");
		Assert.Equal("请先获取验证码", L.Box.mText.text);
		// A ten-digit number and one ending in a letter are both refused.
		foreach (string phone in new[] { "1380013800", "1380013800a" })
		{
			L.Box.Hide();
			cm.mInput[0].value = phone;
			L.Press(cm, "OnIdentify");
			Assert.Equal("请输入正确的手机号", L.Box.mText.text);
		}
		cm.mInput[0].value = "13800138000";
		L.Press(cm, "OnIdentify");
		// 12.4 seconds after a valid request, the label reads 48 s and the button can't be
		// pressed.
		EngineHost.Frame(12.4f);
		Assert.Equal("重发48s", label.text);
		Assert.False(collider.enabled);
		foreach (string[] c in new[] { new[] { "", "", "", "手机号或验证码不能为空" }, new[] { "12a", "abc", "abc", "请输入正确的验证码" }, new[] { "1234", "ab", "ab", "请输入三位以上的密码" }, new[] { "1234", "abc", "abd", "两次输入的密码不同" } })
		{
			for (int i = 1; i < 4; i++) cm.mInput[i].value = c[i - 1];
			L.Press(cm, "OnReset");
			Assert.Equal(c[3], L.Box.mText.text);
		}
		// Valid input shows the process indicator and sends request 98 once.
		cm.mInput[3].value = "abc";
		L.Press(cm, "OnReset");
		Assert.True(GameManager.sGameFunctionMgr.mProcess.activeSelf);
		Assert.Single(TestKit.Sent(98, id));
		// 48 more seconds end the countdown: the request text and the collider are back.
		EngineHost.Frame(48f);
		Assert.Equal("获取验证", label.text);
		Assert.True(collider.enabled);
		L.Press(cm, "OnReset");
		Assert.Equal(2, TestKit.Sent(98, id, 2).Count);
		// The first 96 request, at the default level, carried 0 at byte 4; with mLevel 1 the
		// second carries the account id.
		cm.mLevel = 1;
		L.Press(cm, "OnIdentify");
		Assert.Equal(2, TestKit.Sent(96, id, 2).Count);
		Assert.Equal(new uint[] { 0, id }, TestKit.Sent(96, id).ConvertAll(m => BitConverter.ToUInt32(m, 4)));
	}

	[Fact]
	public void InviteCode()
	{
		uint id = Game();
		// On success the screen sends 101, clears both fields and hides itself.
		CommitCard cc = Make<CommitCard>(c => { c.mCode = L.In(c); c.mPassword = L.In(c); });
		L.Press(cc, "OnCommit");
		Assert.Equal("卡号不能为空", L.Box.mText.text);
		cc.mCode.value = "C123";
		L.Press(cc, "OnCommit");
		Assert.Equal("密码不能为空", L.Box.mText.text);
		cc.mPassword.value = "P456";
		L.Press(cc, "OnCommit");
		Assert.Equal("信息已提交，验证成功后，系统将直接发放奖励", L.Box.mText.text);
		Assert.Single(TestKit.Sent(101, id));
		Assert.True(cc.mCode.value == "" && cc.mPassword.value == "" && !cc.gameObject.activeSelf);
	}

	[Fact]
	public void HeadSelect()
	{
		uint id = Game();
		HeadSelect hs = TestKit.Add<HeadSelect>("HeadSelect");
		// UIToggle.current is set by hand: OnHead3 runs with it on and OnHead5 with it off, and
		// the change then sends 2 at byte 8 of request 100.
		UIToggle.current = TestKit.Add<UIToggle>("Head3", hs);
		UIToggle.current.value = true;
		L.Press(hs, "OnHead3");
		UIToggle.current.value = false;
		L.Press(hs, "OnHead5");
		L.Press(hs, "OnChangeHead");
		Assert.False(hs.gameObject.activeSelf);
		Assert.Equal(2, BitConverter.ToInt32(TestKit.Sent(100, id)[0], 8));
		hs.gameObject.SetActive(true);
		// Back only hides: 20 frames later there is still one request 100.
		L.Press(hs, "OnBack");
		Assert.False(hs.gameObject.activeSelf);
		EngineHost.RunUntil(() => false, 20);
		Assert.Single(TestKit.Sent(100, id));
	}

	[Fact]
	public void Settings()
	{
		// A new directory, so the second StartGame reads only what the first game saved: music
		// off, card on and sound left on.
		string dir = Path.Combine(Path.GetTempPath(), "cardgame-set-" + Guid.NewGuid().ToString("N"));
		TestKit.StartGame(dir);
		GameManager.msSystemData.SetConfig(SystemData.Config.MUSIC_CONFIG, false);
		GameManager.msSystemData.SetConfig(SystemData.Config.CARD_CONFIG, true);
		EngineHost.Quit();
		TestKit.StartGame(dir);
		SystemData sd = GameManager.msSystemData;
		Assert.False(sd.IsConfigOpen(SystemData.Config.MUSIC_CONFIG));
		Assert.True(sd.IsConfigOpen(SystemData.Config.SOUND_CONFIG) && sd.IsConfigOpen(SystemData.Config.CARD_CONFIG));
		uint id = TestKit.Login();
		// Feedback needs a login and sends request 82.
		sd.CommitFeedBack("t", "c");
		Assert.Single(TestKit.Sent(82, id));
	}

	static NoticeInfo NoticePanel()
	{
		TestKit.StartGame();
		L.Box = TestKit.Dialog();
		return Make<NoticeInfo>(n =>
		{
			n.mNotcieShowPanel = new GameObject("Show");
			n.mNotcieShowPanel.SetActive(false);
			n.mTitle = TestKit.Add<UILabel>("Title", n);
			n.mTime = TestKit.Add<UILabel>("Time", n);
			n.mContent = TestKit.Add<UITextList>("Content", n);
			n.mItem = new[] { Item(n), Item(n), Item(n) };
		});
	}

	[Fact]
	public void Notices()
	{
		// The default proxy sends the notice download to the test server's HTTP port.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + TestKit.Server.HttpPort);
		NoticeInfo ni = NoticePanel();
		Assert.True(L.Run(() => ni.mItem[1].gameObject.activeSelf));
		Assert.Equal("新版本上线", ni.mItem[0].mTitle.text);
		Assert.Equal("Lg_Noti_new", ni.mItem[0].mIcon.spriteName);
		Assert.Equal("Lg_Noti_active", ni.mItem[1].mIcon.spriteName);
		Assert.False(ni.mItem[2].gameObject.activeSelf);
		// Ids 1 and then 2 are clicked; the detail panel shows the last notice chosen, with its
		// time and two content lines.
		L.Press(ni, "OnWidgetClick", 1);
		L.Press(ni, "OnWidgetClick", 2);
		Assert.True(ni.mNotcieShowPanel.activeSelf);
		Assert.Equal("冬季活动", ni.mTitle.text);
		Assert.Equal("发布时间：2026.12.10", ni.mTime.text);
		Assert.Equal(new[] { "每日登录送金币", "连胜有奖" }, ni.mContent.Lines);

		// A separate GameServer built from a temporary file; with the proxy on it, the download
		// fails and the network-error dialog shows.
		string file = Path.GetTempFileName();
		File.WriteAllText(file, "2-0");
		gs::GameServer.Server down = new gs::GameServer.Server(0, 0, 0, file, 1);
		down.Start();
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + down.HttpPort);
		NoticePanel();
		Assert.True(L.Shows("您的网络环境异常，请稍候重试"));
		// The proxy still names the stopped server, so the next panel's request fails as well.
		down.Stop();
		// The request fails: the notices the game already holds are listed.
		ni = NoticePanel();
		GameManager.msSystemData.GetNotifyData().Add(new SystemData.NotifyData { Type = 1, strTitle = "冬季活动" });
		// A notice added after the panel was built is still listed once the request fails.
		Assert.True(L.Run(() => ni.mItem[0].gameObject.activeSelf));
		Assert.Equal("冬季活动", ni.mItem[0].mTitle.text);
	}

	[Fact]
	public void Share()
	{
		uint id = Game();
		Share share = TestKit.Add<Share>("Share");
		StringWriter log = new StringWriter();
		TextWriter output = Console.Out;
		Console.SetOut(log);
		// The first click, with no screenshot yet, logs a failure and a frame writes
		// Screenshot.png. The second click sends request 91 with the account id at byte 4.
		share.gameObject.SendMessage("OnClick");
		Console.SetOut(output);
		Assert.Contains("分享失败", log.ToString());
		EngineHost.Frame();
		Assert.True(File.Exists(Application.persistentDataPath + "/Screenshot.png"));
		share.gameObject.SendMessage("OnClick");
		Assert.Equal(id, BitConverter.ToUInt32(Assert.Single(TestKit.Sent(91, id)), 4));
	}

	[Fact]
	public void Analytics()
	{
		TestKit.StartGame();
		TestKit.Add<Analytic>("Analytic");
		EngineHost.Frame();
		// Analytic sets the key and channel during its first frame.
		Assert.Equal("YOUR_UMENG_APP_KEY", Umeng.Analytics.AppKey);
		Assert.Equal("sdr_web", Umeng.Analytics.ChannelId);
	}

	[Fact]
	public void GlobalMessages()
	{
		TestKit.StartGame();
		GameObject go = new GameObject("GlobalMsg");
		UILabel label = go.AddComponent<UILabel>();
		GlobalMsgUI ui = go.AddComponent<GlobalMsgUI>();
		EngineHost.Frame(0.5f);
		Assert.Equal(0f, go.transform.localPosition.x);
		GameManager.msGlobalMsgData.GetMsgList().AddRange(new[] { "ab", "c" });
		ui.UpdateUI();
		// Each message is followed by a 14-space gap.
		string gap = "              ";
		Assert.Equal("ab" + gap + "c" + gap, label.text);
		// Half a second moves the text 40 to the left, 80 units a second.
		EngineHost.Frame(0.5f);
		Assert.Equal(-40f, go.transform.localPosition.x);
		go.transform.localPosition = new Vector3(-1153, 0, 0);		// its end (31 * 24 further) at -409
		// One step takes it to -1193, 40 further; the step after puts it at 290 rather than -1233.
		EngineHost.Frame(0.5f);
		Assert.Equal(-1193f, go.transform.localPosition.x);
		EngineHost.Frame(0.5f);
		Assert.Equal(290f, go.transform.localPosition.x);
	}

	[Fact]
	public void NotifyPanel()
	{
		TestKit.StartGame();
		SystemData sd = GameManager.msSystemData;
		sd.AddNotifyData(new SystemData.NotifyData { Type = 3, strTitle = "维护" });
		// SystemData changes after the panel woke show at once: type 3 gets its own icon, and a
		// false third argument adds a suffix to the reward text.
		sd.SetLoginData(2, 500, true);
		NotifyPanelUI np = Make<NotifyPanelUI>(p => { p.mItem = new[] { Item(p), Item(p) }; p.mLoginReward = TestKit.Add<UILabel>("Reward", p); });
		Assert.Equal("维护", np.mItem[0].mTitle.text);
		Assert.Equal("Lg_Noti_maint", np.mItem[0].mIcon.spriteName);
		Assert.False(np.mItem[1].gameObject.activeSelf);
		Assert.Equal("连续登录2天，奖励500金币", np.mLoginReward.text);
		sd.AddNotifyData(new SystemData.NotifyData { Type = 0, strTitle = "活动" });
		sd.SetLoginData(3, 600, false);
		Assert.Equal("活动", np.mItem[1].mTitle.text);
		Assert.Equal("连续登录3天，奖励600金币（已领取）", np.mLoginReward.text);
	}
}
