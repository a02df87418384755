/*
 * Tests the login screen against the test server. L builds a fresh game with the dialog and a
 * LoginFunction whose panels and inputs are plain children. It waits until LoginFunction's start
 * has connected, then calls handlers by name through a throwaway LibClickEnableWidget. Other is a
 * second NetDriver on the same login server, used to log an account in from elsewhere. L.Box is
 * static and replaced by each Scene, so helpers that read it refer to the latest scene.
 */
using System;
using System.Reflection;
using Network;
using UnityEngine;
using Xunit;

/// <summary>The login scene's objects, buttons and a second client, for the login tests.</summary>
static class L
{
	public static MessageBox Box;
	static int sName;

	/// <summary>
	/// A counter plus the process id's last four digits, so names differ across calls and runs; the
	/// third call in process 123456 gives u33456.
	/// </summary>
	public static string Name() { return "u" + (++sName) + Environment.ProcessId % 10000; }

	/// <summary>
	/// Whether done became true within 300 frames of EngineHost.RunUntil.
	/// </summary>
	public static bool Run(Func<bool> done) { return EngineHost.RunUntil(done, 300); }

	/// <summary>Presses a button whose receiver is the component's object.</summary>
	public static void Press(Component to, string fn, int id = 0)
	{
		// A new button on each call; id reaches handlers that take one, as mID.
		LibClickEnableWidget b = TestKit.Add<LibClickEnableWidget>("Button");
		b.eventReceiver = to.gameObject;
		b.functionName = fn;
		b.mID = id;
		b.OnClick();
	}

	public static UIInput In(Component parent) { return TestKit.Add<UIInput>("Input", parent); }

	/// <summary>
	/// Panels and inputs are children of the LoginFunction object. Nothing here runs a frame, so
	/// its Start waits for the caller.
	/// </summary>
	public static LoginFunction Screen()
	{
		LoginFunction lf = TestKit.Add<LoginFunction>("LoginFunction");
		lf.mLoginPanel = TestKit.Add<UIWidget>("Login", lf).gameObject;
		lf.mRegisterPanel = TestKit.Add<UIWidget>("Register", lf).gameObject;
		lf.mLoginAcount = In(lf);
		lf.mLoginCode = In(lf);
		lf.mRegisterAcount = In(lf);
		lf.mRegisterCode = In(lf);
		lf.mRegisterCode2 = In(lf);
		return lf;
	}

	/// <summary>A new game with the dialog and the login screen, connected by LoginFunction.Start.</summary>
	public static LoginFunction Scene(uint version = 1)
	{
		TestKit.StartGame(null, version);
		Box = TestKit.Dialog();
		LoginFunction lf = Screen();
		// The first frame runs LoginFunction.Start, which leaves the net in state 1; state 0 is
		// then awaited as the connection coming up.
		EngineHost.Frame();
		Assert.Equal(1, Net.msInstance.GetNetState());
		Assert.True(Run(() => Net.msInstance.GetNetState() == 0));
		return lf;
	}

	public static void LogIn(LoginFunction lf, string name, string pass)
	{
		lf.mLoginAcount.value = name;
		lf.mLoginCode.value = pass;
		Press(lf, "OnLLoginClick");
	}

	/// <summary>
	/// True once the test server reports the client's current account id online within the frame
	/// limit.
	/// </summary>
	public static bool Online() { return Run(() => TestKit.Server.IsOnline(Net.msInstance.GetAccID())); }

	public static bool Shows(string text) { return Run(() => Box.gameObject.activeSelf && Box.mText.text == text); }
}

/// <summary>A second client beside the game's Net.</summary>
class Other : NetWork.NetDriver
{
	public bool Up, Kicked;

	public Other()
	{
		// Init comes before the address and Connect. The constructor returns only after
		// OnConnectLoginServerSucessful sets Up, or the assertion fails.
		Init();
		mLoginIp = "127.0.0.1";
		mLoginPort = TestKit.Server.LoginPort;
		Connect();
		Assert.True(Wait(() => Up));
	}

	/// <summary>
	/// The engine does not pump Other, so Wait calls Service on every frame while the game's own
	/// frames run.
	/// </summary>
	public bool Wait(Func<bool> done) { return L.Run(() => { Service(); return done(); }); }
	public override void OnConnectLoginServerSucessful() { Up = true; }
	public override void OnKickPlayer() { Kicked = true; }
}

public class LoginTests
{
	[Fact]
	public void LogIn()
	{
		string name = L.Name();
		TestKit.StartGame();
		// The account is made first in a separate game, then a fresh scene logs in with it; the
		// test relies on that account accepting pass1.
		uint id = TestKit.Login(name);
		LoginFunction lf = L.Scene();
		// Empty fields are refused locally: the dialog text is set as soon as Press returns, and
		// 20 more frames bring no account id.
		L.LogIn(lf, "", "pass1");
		Assert.Equal("帐户名不能为空", L.Box.mText.text);
		L.LogIn(lf, name, "");
		Assert.Equal("密码不能为空", L.Box.mText.text);
		EngineHost.RunUntil(() => false, 20);
		Assert.Equal(0u, Net.msInstance.GetAccID());
		L.LogIn(lf, name, "wrong");
		Assert.True(L.Shows("帐户名或密码错误"));
		L.LogIn(lf, name, "pass1");
		Assert.True(L.Online());
		Assert.Equal(id, Net.msInstance.GetAccID());

		// A socket that connects before it is given a receiver.
		System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		listener.Start();
		NetWork.NetSocket socket = new NetWork.NetSocket();
		socket.Connect("127.0.0.1", ((System.Net.IPEndPoint)listener.LocalEndpoint).Port);
		listener.AcceptSocket();
		// Pumps the accepted socket for 40 frames with no receiver; the test passes as long as
		// nothing throws.
		EngineHost.RunUntil(() => { socket.Update(); return false; }, 40);
		socket.Release();
		listener.Stop();
	}

	[Fact]
	public void Register()
	{
		LoginFunction lf = L.Scene();
		L.Press(lf, "OnLRegisterClick");
		Assert.True(lf.mRegisterPanel.activeSelf && !lf.mLoginPanel.activeSelf);
		string name = L.Name(), len = "帐户名长度不正确，请输入3-10位字符";
		// Each case is account, expected message, password and second password. A missing password
		// is empty, and a missing second password copies the first.
		string[][] cases = {
			new[] { "", "帐户名不能为空" }, new[] { "1_", "帐户名只能是字母或数字" }, new[] { "12", "帐户名必须含有字母" },
			new[] { "ab", len }, new[] { "abcdefghijk", len }, new[] { name, "密码不能为空", "" },
			new[] { name, "密码长度不正确，请输入3-10位字符", "ab" }, new[] { name, "两次输入的密码不一致，请重新输入", "abc", "abd" } };
		foreach (string[] c in cases)
		{
			lf.mRegisterAcount.value = c[0];
			lf.mRegisterCode.value = c.Length > 2 ? c[2] : "";
			lf.mRegisterCode2.value = c.Length > 3 ? c[3] : lf.mRegisterCode.value;
			L.Press(lf, "OnRegisterOk");
			Assert.Equal(c[1], L.Box.mText.text);
		}
		// Clears the last error, then registers the remaining valid name with abc; the game ends
		// online with no dialog.
		L.Box.Hide();
		lf.mRegisterCode.value = lf.mRegisterCode2.value = "abc";
		L.Press(lf, "OnRegisterOk");
		Assert.True(L.Online());
		Assert.False(L.Box.gameObject.activeSelf);

		// A new scene registering the same name is refused by the server.
		lf = L.Scene();
		lf.mRegisterAcount.value = name;
		lf.mRegisterCode.value = lf.mRegisterCode2.value = "abc";
		L.Press(lf, "OnRegisterOk");
		Assert.True(L.Shows("帐户名已存在，请重新输入"));

		// Two one-tap registers, as from two devices: each is logged in with an account of its own.
		uint first = 0;
		// Each pass needs a fresh scene. The private m_dwAccountType, read by reflection, must be
		// 0, and each account id must differ from the one before.
		for (int i = 0; i < 2; i++)
		{
			lf = L.Scene();
			L.Press(lf, "OnQuikeRegister");
			Assert.Equal(0u, typeof(NetWork.NetDriver).GetField("m_dwAccountType", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Net.msInstance));
			Assert.True(L.Online());
			Assert.NotEqual(first, Net.msInstance.GetAccID());
			first = Net.msInstance.GetAccID();
		}
	}

	[Fact]
	public void KickAndReLogin()
	{
		string name = L.Name();
		L.LogIn(L.Scene(), name, "pw1");
		Assert.True(L.Online());
		// Other logs in with the same name and password. Its Wait also runs the game's frames, so
		// the game shows the kicked dialog and its net state becomes 2.
		Other other = new Other();
		other.SetAccountInfo(1, name, "pw1");
		other.Login();
		Assert.True(other.Wait(() => L.Box.gameObject.activeSelf));
		Assert.Equal("您的帐号在别处登录", L.Box.mText.text);
		Assert.Equal(2, Net.msInstance.GetNetState());

		// A new login screen on the dropped connection shows the lost-link dialog. After OK, the
		// test expects Other to be kicked and the game back online.
		L.Screen();
		Assert.True(L.Shows("与服务器失去链接，需要重新登录"));
		L.Box.OnOk();
		Assert.True(other.Wait(() => other.Kicked));
		Assert.True(L.Online());
		other.Release();
	}

	/// <summary>An unknown name is registered and logged in; a client version the server does not accept is told so.</summary>
	[Fact]
	public void VersionCheck()
	{
		// Scene(2) starts a client at version 2: the name is still registered and online, but the
		// outdated-version dialog follows. Version 1 shows no dialog for 20 frames.
		L.LogIn(L.Scene(2), L.Name(), "pw1");
		Assert.True(L.Online());
		Assert.True(L.Shows("游戏版本已过期，请更新到最新版本"));
		L.LogIn(L.Scene(), L.Name(), "pw1");
		Assert.True(L.Online());
		EngineHost.RunUntil(() => false, 20);
		Assert.False(L.Box.gameObject.activeSelf);
	}
}
