/*
 * Awake builds every shared data object and the connection before other screens read the statics,
 * then loads the saved settings. Update pumps the connection once per frame, and quitting saves
 * the settings and then releases the connection. The Net constructor sets Net.msInstance, which
 * Update and OnApplicationQuit depend on.
 */
using UnityEngine;
using Network;

/// <summary>
/// The start of the game: holds the game's data for every screen, connects Net to the login server
/// named by its settings, services the connection every frame, and keeps the settings file.
/// </summary>
public class GameManager : MonoBehaviour {

	public static PlayerData msPlayerData;
	public static GameFunctionMgr sGameFunctionMgr;
	public static FriendData Friend;
	public static GlobalMsgData msGlobalMsgData;
	public static AvatarPlayer MainPlayer;
	public static PlayerManager PlayerMgr;
	public static RoomData msRoomData;
	public static RewardData RewardData;
	public static ChatData msChat;
	public static SystemData msSystemData;
	public static CardDef CardDef;
	public static CardLog CardLog;

	public string mLoginIp = "127.0.0.1";			//登陆服务器地址
	public int mLoginPort = 7000;
	public uint mVersion = 1;

	const string CONFIG_FILE = "config.dat";

	void Awake()
	{
		msPlayerData = new PlayerData();
		Friend = new FriendData();
		msGlobalMsgData = new GlobalMsgData();
		MainPlayer = new AvatarPlayer();
		// MainPlayer is built first because PlayerMgr seats it at seat 0.
		PlayerMgr = new PlayerManager(MainPlayer);
		msRoomData = new RoomData();
		RewardData = new RewardData();
		msChat = new ChatData();
		msSystemData = new SystemData();
		CardDef = new CardDef();
		CardLog = new CardLog();

		Net net = new Net();
		net.Init();
		net.mLoginIp = mLoginIp;
		net.mLoginPort = mLoginPort;
		net.SetVersion(mVersion);

		// The root path is set before any file is opened; if the config file cannot be opened,
		// SystemData keeps its defaults.
		StreamFile.SetRootPath(Application.persistentDataPath + "/");
		StreamFile file = new StreamFile();
		if(file.Open(CONFIG_FILE, "r"))
		{
			msSystemData.ReadConfigData(file);
			file.Close();
		}
	}

	void Update()
	{
		Net.msInstance.Service();
	}

	void OnApplicationQuit()
	{
		// Makes sure the data folder exists before the file is created and opened for writing.
		System.IO.Directory.CreateDirectory(Application.persistentDataPath);
		StreamFile file = new StreamFile();
		file.CreateFile(CONFIG_FILE);
		if(file.Open(CONFIG_FILE, "w"))
		{
			msSystemData.WriteConfigData(file);
			file.Close();
		}
		// Released last, after the settings are written.
		Net.msInstance.Release();
	}
}
