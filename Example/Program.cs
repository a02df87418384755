// The engine's part for the login screen, and no more: builds the objects the login scene holds, runs
// frames, types the account and password given on the command line, presses login (or register) and
// prints the outcome.
//   Example login <account> <password> [--server 127.0.0.1:7000]
//   Example register <account> <password> <password again> [--server 127.0.0.1:7000]
using System;
using System.Collections.Generic;
using Network;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		List<string> words = new List<string>(args);
		string server = "127.0.0.1:7000";
		int at = words.IndexOf("--server");
		if (at >= 0 && at + 1 < words.Count)
		{
			server = words[at + 1];
			words.RemoveRange(at, 2);
		}
		bool register = words.Count == 4 && words[0] == "register";
		if (!register && !(words.Count == 3 && words[0] == "login"))
		{
			Console.Error.WriteLine("usage: Example login <account> <password> [--server ip:port]");
			Console.Error.WriteLine("       Example register <account> <password> <password again> [--server ip:port]");
			return 2;
		}

		// GameManager first, its settings set before it wakes: the login server's address.
		GameObject gmObject = new GameObject("GameManager");
		gmObject.SetActive(false);
		GameManager gm = gmObject.AddComponent<GameManager>();
		gm.mLoginIp = server.Split(':')[0];
		gm.mLoginPort = int.Parse(server.Split(':')[1]);
		gmObject.SetActive(true);

		// The dialog and the process indicator.
		GameFunctionMgr mgr = Add<GameFunctionMgr>("GameFunctionMgr", null);
		mgr.mMessageBox = Add<MessageBox>("MessageBox", mgr.gameObject);
		mgr.mMessageBox.mText = Add<UILabel>("Text", mgr.mMessageBox.gameObject);
		mgr.mMessageBox.mOkButton = new GameObject("OK");
		mgr.mMessageBox.mCancelButton = new GameObject("Cancel");
		mgr.mMessageBox.gameObject.SetActive(false);
		mgr.mProcessText = Add<UILabel>("Process", mgr.gameObject);
		mgr.mProcess = mgr.mProcessText.gameObject;
		mgr.mProcess.SetActive(false);

		// The login screen: its two panels with their inputs and buttons, and LoginFunction.
		LoginFunction login = Add<LoginFunction>("LoginFunction", null);
		login.mLoginPanel = new GameObject("LoginPanel");
		login.mLoginAcount = Add<UIInput>("Account", login.mLoginPanel);
		login.mLoginCode = Add<UIInput>("Password", login.mLoginPanel);
		LibClickEnableWidget loginButton = Button("Login", login.mLoginPanel, login.gameObject, "OnLLoginClick");
		LibClickEnableWidget toRegister = Button("Register", login.mLoginPanel, login.gameObject, "OnLRegisterClick");
		login.mRegisterPanel = new GameObject("RegisterPanel");
		login.mRegisterAcount = Add<UIInput>("Account", login.mRegisterPanel);
		login.mRegisterCode = Add<UIInput>("Password", login.mRegisterPanel);
		login.mRegisterCode2 = Add<UIInput>("Password2", login.mRegisterPanel);
		LibClickEnableWidget registerOk = Button("OK", login.mRegisterPanel, login.gameObject, "OnRegisterOk");
		login.mRegisterPanel.SetActive(false);

		// LoginFunction.Start connects to the login server.
		Net net = Net.msInstance;
		MessageBox box = mgr.mMessageBox;
		Run(() => net.GetNetState() == 0 || box.gameObject.activeSelf, 300);
		if (!box.gameObject.activeSelf)
		{
			if (register)
			{
				toRegister.OnClick();
				login.mRegisterAcount.value = words[1];
				login.mRegisterCode.value = words[2];
				login.mRegisterCode2.value = words[3];
				registerOk.OnClick();
			}
			else
			{
				login.mLoginAcount.value = words[1];
				login.mLoginCode.value = words[2];
				loginButton.OnClick();
			}
			Run(() => net.GetAccID() != 0 || box.gameObject.activeSelf, 600);
			Run(() => box.gameObject.activeSelf, 30);		// the gate: a few more frames
		}

		Console.WriteLine("dialog: " + (box.gameObject.activeSelf ? box.mText.text : "(none)"));
		Console.WriteLine("account id: " + net.GetAccID());
		EngineHost.Quit();
		return net.GetAccID() != 0 ? 0 : 1;
	}

	static T Add<T>(string name, GameObject parent) where T : Component, new()
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	static LibClickEnableWidget Button(string name, GameObject parent, GameObject receiver, string function)
	{
		LibClickEnableWidget button = Add<LibClickEnableWidget>(name, parent);
		button.eventReceiver = receiver;
		button.functionName = function;
		return button;
	}

	/// <summary>Runs frames, about 60 a second, until the condition holds or the frames are spent.</summary>
	static void Run(Func<bool> done, int maxFrames)
	{
		for (int i = 0; i < maxFrames && !done(); i++)
		{
			EngineHost.Frame(1 / 60f);
			System.Threading.Thread.Sleep(16);
		}
	}
}
