extern alias gs;
using System.Collections.Generic;
using System.IO;
using Network;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What a scene and the engine give the game: objects built as a scene holds them, the game started
/// with GameManager as its first object, and the game server stand-in on loopback.
/// </summary>
static class TestKit
{
	static gs::GameServer.Server sServer;
	static int sAccount;

	public static gs::GameServer.Server Server
	{
		get
		{
			if (sServer == null)
			{
				// The test thread blocks a pool thread while sockets spin on both cores; the pool then holds back the connects' callbacks.
				System.Threading.ThreadPool.SetMinThreads(16, 16);
				sServer = new gs::GameServer.Server(0, 0, 0, Path.Combine(RepoRoot(), "stubs/GameServer/notice.txt"), 1);
				sServer.Start();
			}
			return sServer;
		}
	}

	public static string RepoRoot()
	{
		string dir = System.AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "CardGame.csproj"))) dir = Path.GetDirectoryName(dir);
		return dir;
	}

	/// <summary>A new scene whose first object is GameManager, set to the server stand-in and the client version.</summary>
	public static GameManager StartGame(string dataPath = null, uint version = 1)
	{
		if (Net.msInstance != null) Net.msInstance.Release();
		EngineHost.Reset();
		Application.persistentDataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "cardgame-test-" + System.Guid.NewGuid().ToString("N"));
		GameObject go = new GameObject("GameManager");
		go.SetActive(false);
		GameManager gm = go.AddComponent<GameManager>();
		gm.mLoginPort = Server.LoginPort;
		gm.mVersion = version;
		go.SetActive(true);
		return gm;
	}

	/// <summary>A new object with the component, under the parent, as the scene holds it.</summary>
	public static T Add<T>(string name, Component parent = null) where T : Component, new()
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	/// <summary>The dialog of GameManager.sGameFunctionMgr, hidden until something is shown.</summary>
	public static MessageBox Dialog()
	{
		GameFunctionMgr mgr = Add<GameFunctionMgr>("GameFunctionMgr");
		mgr.mMessageBox = Add<MessageBox>("MessageBox", mgr);
		mgr.mMessageBox.mText = Add<UILabel>("Text", mgr.mMessageBox);
		mgr.mMessageBox.mOkButton = new GameObject("OK");
		mgr.mMessageBox.mCancelButton = new GameObject("Cancel");
		mgr.mMessageBox.gameObject.SetActive(false);
		mgr.mProcessText = Add<UILabel>("Process", mgr);
		mgr.mProcess = mgr.mProcessText.gameObject;
		mgr.mProcess.SetActive(false);
		return mgr.mMessageBox;
	}

	/// <summary>The requests of that id the account has sent, once n of them reached the server (or time ran out).</summary>
	public static List<byte[]> Sent(uint id, uint account, int n = 1)
	{
		System.Func<List<byte[]>> got = () => Server.Messages().FindAll(m => m.Id == id && m.Account == account).ConvertAll(m => m.Data);
		EngineHost.RunUntil(() => got().Count >= n);
		return got();
	}

	/// <summary>Connects and logs in a new account (the server registers an unknown name); gives its id.</summary>
	public static uint Login(string name = null)
	{
		name = name ?? "user" + (++sAccount) + System.Environment.ProcessId % 1000;
		Net net = Net.msInstance;
		net.Connect();
		Assert.True(EngineHost.RunUntil(() => net.GetNetState() == 0), "no connection to the login server");
		net.SetAccountInfo(1, name, "pass1");
		net.Login();
		Assert.True(EngineHost.RunUntil(() => net.GetAccID() != 0 && Server.IsOnline(net.GetAccID())), "no login");
		return net.GetAccID();
	}
}
