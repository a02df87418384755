/*
 * Controls the login screen. Start connects on first launch, or offers to log in again after a
 * lost connection. The handlers switch between the login and register panels, open password
 * recovery, and check input before passing account details to the network layer. Login and
 * register both call SetAccountInfo before Login or Register. Quick registration uses type 0 and
 * the typed forms use type 1.
 */
using UnityEngine;
using Network;
using System.Text.RegularExpressions;

public class LoginFunction : MonoBehaviour {

	public GameObject mLoginPanel;					//登陆panel
	public GameObject mRegisterPanel;				//注册panel

	public UIInput mLoginAcount;					//登陆帐户名
	public UIInput mLoginCode;						//登陆密码

	public UIInput mRegisterAcount;					//注册帐户名
	public UIInput mRegisterCode;					//注册密码
	public UIInput mRegisterCode2;					//再次输入密码

	public TweenAlpha mSplashScreen = null;
	public GameObject mCodeManage;					//找回密码


	void Start()
	{

		// Writes the "isfirst" key as "true" each time this screen starts.
		PlayerPrefs.SetString ("isfirst", "true");
		// Only states 1 and 2 are handled; any other state leaves the connection as it is.
		int netState = Net.msInstance.GetNetState ();
		if(netState == 1)                  //第一次登陆
		{
			Net.msInstance.Connect ();
		}
		else if (netState == 2)            //断线之后网络重连
		{
			//1.弹出提示
			//2.确定连接--登陆，取消--回到登陆界面
			if(GameManager.sGameFunctionMgr != null)
			{
				// OK calls the network layer's ReLoginIn, and Cancel just hides the dialog.
				GameManager.sGameFunctionMgr.Show("与服务器失去链接，需要重新登录",MessageBox.DialogType.OKCANCEL,Net.msInstance.ReLoginIn,GameManager.sGameFunctionMgr.Hide);
			}
		}
	}

	public void OnLRegisterClick()
	{
		mLoginPanel.SetActive (false);
		mRegisterPanel.SetActive (true);
	}

	public void OnLLoginClick()
	{
		//帐户名和密码不能为空

		string acount = mLoginAcount.value;
		string code = mLoginCode.value;
		if(acount == string.Empty)
		{
			GameManager.sGameFunctionMgr.Show("帐户名不能为空",MessageBox.DialogType.OK,null,null);
			return;
		}
		else if(code == string.Empty)
		{
			GameManager.sGameFunctionMgr.Show("密码不能为空",MessageBox.DialogType.OK,null,null);
			return;
		}


		
		Net.msInstance.SetAccountInfo (1, acount, code);
		Net.msInstance.Login();
		print (acount + "登陆中");

	}

	public void OnRegisterOk()
	{
		//帐户名和密码不能为空

		string acount = mRegisterAcount.value;
		string code = mRegisterCode.value;
		string code2 = mRegisterCode2.value;

		// Each Match finds only the first run, so ma covering the whole name means every character
		// is an ASCII letter or digit, and a non-empty ma1 means at least one letter; e.g. "ab_12"
		// fails the first test and "12345" the second.
		Regex reg=new Regex(@"[A-Za-z0-9]+");
		Match ma = reg.Match(acount);

		Regex reg1=new Regex(@"[A-Za-z]+");
		Match ma1 = reg1.Match(acount);

		// Checks run in order and stop at the first failure: empty name, characters, letter
		// present, name length 3 to 10, empty password, password length 3 to 10, passwords match.
		if(acount == null || acount == string.Empty)
		{
			GameManager.sGameFunctionMgr.Show("帐户名不能为空",MessageBox.DialogType.OK,null,null);
			return;
		}
		else if(ma.Length != acount.Length)
		{
			GameManager.sGameFunctionMgr.Show("帐户名只能是字母或数字",MessageBox.DialogType.OK,null,null);
			return;
		}
		else if(ma1.Length == 0)
		{
			GameManager.sGameFunctionMgr.Show("帐户名必须含有字母",MessageBox.DialogType.OK,null,null);
			return;
		}
		else if(acount.Length < 3 || acount.Length > 10)
		{
			GameManager.sGameFunctionMgr.Show("帐户名长度不正确，请输入3-10位字符",MessageBox.DialogType.OK,null,null);
			return;
		}
		else if(code == null || code == string.Empty)
		{
			GameManager.sGameFunctionMgr.Show("密码不能为空",MessageBox.DialogType.OK,null,null);
			return;
		}
		else if(code.Length < 3 || code.Length > 10)
		{
			GameManager.sGameFunctionMgr.Show("密码长度不正确，请输入3-10位字符",MessageBox.DialogType.OK,null,null);
			return;
		}
		else if(code != code2)
		{
			GameManager.sGameFunctionMgr.Show("两次输入的密码不一致，请重新输入",MessageBox.DialogType.OK,null,null);
			return;
		}
		
		Net.msInstance.SetAccountInfo(1,acount,code);
		Net.msInstance.Register();
		print (acount + "注册中.......");

	}

	public void OnRegisterCancel()
	{
		mLoginPanel.SetActive (true);
		mRegisterPanel.SetActive (false);
	}

	public void ShowCode()
	{
		mCodeManage.SetActive (true);
	}

	public void OnQuikeRegister()
	{
		// Quick registration skips all input checks and passes type 0 with "auto" for both name
		// and password.
		Net.msInstance.SetAccountInfo (0, "auto", "auto");
		Net.msInstance.Register();
		print ("一键注册注册中.......");
	}


}
