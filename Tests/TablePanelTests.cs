/*
 * Drives the table's panels, seat view, menu, player card, match bar and face grid through their
 * public methods, then checks labels, sprites, active flags and the requests that reach the game
 * server. Each test starts a fresh game through TestKit. Components are made with Build, which
 * keeps them inactive until their fields are set and filled with generated children, and results
 * are then read back. Requests are matched by id and by the logged-in account in acc, which Start
 * sets, so any test that calls Sent or Count must call Start first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class TablePanelTests
{
	// Empty object/component fields (arrays: 3) get new children.
	static T Fill<T>(T c, int d = 3) where T : Component
	{
		// Walks the public fields by reflection. For each null field whose type, or array element
		// type, is GameObject or a Component subclass, it makes three children named after the
		// field plus an index, such as mGrid0 to mGrid2, and fills each added component one level
		// shallower. A non-array field takes only element 0, but all three children stay parented
		// under c, which counts when a test counts children.
		foreach (var f in c.GetType().GetFields())
		{
			Type t = f.FieldType, e = t.IsArray ? t.GetElementType() : t;
			// Static fields, fields already set and non-component fields are skipped, so values
			// assigned in a set callback survive; d == 0 ends the recursion.
			if (f.IsStatic || f.GetValue(c) != null || d == 0 || (e != typeof(GameObject) && !e.IsSubclassOf(typeof(Component)))) continue;
			var a = Array.CreateInstance(e, 3);
			for (int i = 0; i < 3; i++)
			{
				var go = new GameObject(f.Name + i);
				go.transform.parent = c.transform;
				if (e == typeof(CombCard)) go.AddComponent<UISprite>();
				a.SetValue(e == typeof(GameObject) ? go : Fill(go.AddComponent(e), d - 1), i);
			}
			f.SetValue(c, t.IsArray ? a : a.GetValue(0));
		}
		return c;
	}

	// Built inactive, set, filled, enabled, one frame run.
	static T Build<T>(Action<T> set = null) where T : Component, new()
	{
		var go = new GameObject(typeof(T).Name);
		// Components on an inactive GameObject are not awakened, so the set callback and Fill
		// finish before the component first sees its fields.
		go.SetActive(false);
		T c = go.AddComponent<T>();
		set?.Invoke(c);
		Fill(c);
		go.SetActive(true);
		EngineHost.Frame();
		return c;
	}

	/// <summary>
	/// Waits until the server holds a request with this id from acc whose 32-bit ints, starting at
	/// byte 8, equal v in order. Sent(123, 1, 2) checks bytes 8-11 for 1 and bytes 12-15 for 2;
	/// with no v, any request of that id matches.
	/// </summary>
	static bool Sent(uint id, params int[] v) => EngineHost.RunUntil(() => TestKit.Server.Messages().Any(m => m.Id == id && m.Account == acc && v.Select((x, i) => BitConverter.ToInt32(m.Data, 8 + 4 * i) == x).All(b => b)));
	/// <summary>
	/// Counts at once without running the engine, so it follows a Sent or a wait that has let the
	/// requests arrive.
	/// </summary>
	static int Count(uint id) => TestKit.Server.Messages().Count(m => m.Id == id && m.Account == acc);
	static bool Wait(Func<bool> f) => EngineHost.RunUntil(f, 600, 1 / 60f, 0);
	/// <summary>
	/// Takes a GameObject or a Component and reads activeSelf, so an object under a hidden parent
	/// still counts as on.
	/// </summary>
	static bool On(object o) => (o as GameObject ?? ((Component)o).gameObject).activeSelf;
	static string Sprite(Component c) => c.GetComponent<UISprite>().spriteName;
	/// <summary>
	/// The int is cast to HuType: 1 is ZIMO, 4 LOSE, 6 HUANG.
	/// </summary>
	static PlayerHuData D(uint id, int t, int m = 0, int r = 0) => new PlayerHuData { mPlayerID = id, mHuType = (PlayerHuData.HuType)t, mMoney = m, Reputation = r };
	static TongCard Tong(params int[] c) => new TongCard { mCard = c.ToList() };
	/// <summary>
	/// Two tongs, one of three cards and one of a single card, built anew on each read so tests
	/// never share lists.
	/// </summary>
	static List<TongCard> Tongs => new List<TongCard> { Tong(0, 1, 2), Tong(3) };
	/// <summary>
	/// One union holding card 70, so a panel showing Tongs plus this hand lists three groups.
	/// </summary>
	static HuCardStruct Hu => new HuCardStruct { MainJing = 3, numHu = 27, mCardUnionList = { new CardUnion { mCard = { 70 } } } };

	static Transform Pre() { var p = new GameObject("Prefabs"); p.SetActive(false); return p.transform; }
	static Player P(int seat) => GameManager.PlayerMgr.GetPlayer(seat);
	static MessageBox box;
	/// <summary>
	/// Account id from the last Login; Sent and Count filter by it.
	/// </summary>
	static uint acc;

	static void Start() { TestKit.StartGame(); box = TestKit.Dialog(); acc = TestKit.Login(); }

	/// <summary>
	/// Starts a logged-in game and builds the main table UI. The card group and tong prefabs sit
	/// under an inactive Prefabs root, and the prefab references Fill cannot create are wired
	/// before the UI is enabled.
	/// </summary>
	static MainPlayerTableUI Table()
	{
		Start();
		var pre = Pre();
		var group = TestKit.Add<CardGroup>("Group", pre);
		group.mCardPrefab = TestKit.Add<UISprite>("Card", pre).gameObject;
		var tong = Fill(TestKit.Add<TongGroup>("Tong", pre), 1);
		tong.mCardGroup.mCardPrefab = group.mCardPrefab;
		return Build<MainPlayerTableUI>(ui =>
		{
			// Filled inside the callback so the nested panels exist for the wiring below; Build's
			// own Fill then finds these fields already set.
			Fill(ui);
			var s = ui.mSwapTongPanel;
			ui.mSelectTongPanel.mTongGroupPrefab = s.mTongGroupMgr.TongZuType = tong.gameObject;
			ui.mHuCardPanel.mHuGroup.PreGroup = ui.mQingHuPanel.HuCardGroup.PreGroup = group.gameObject;
			s.mTongGroupMgr.mSwapTongPanel = s;
			s.mTongGroupMgr.gameObject.AddComponent<UIGrid>();
			s.mScrollView.AddComponent<UIPanel>();
			ui.mHuCardPanel.mAcceptButton.SetID(1);
			ui.mQingHuPanel.ReadyButton.SetID(1);
		});
	}

	[Fact]
	public void TongChoice()
	{
		var ui = Table();
		float t0 = Time.realtimeSinceStartup;
		ui.TriggleTongPanel(12, Tongs, 1);
		False(On(ui.mSwapTongPanel));
		// One grid child per tong in Tongs.
		Equal(2, ui.mSelectTongPanel.mGrid.transform.childCount);
		True(Wait(() => !On(ui.mSelectTongPanel)));
		// The third argument 1 makes the select panel close itself after 1 to 1.1 seconds of real
		// time.
		InRange(Time.realtimeSinceStartup - t0, 1f, 1.1f);
	}

	[Fact]
	public void HuChoice()
	{
		var ui = Table();
		var p = ui.mHuCardPanel;
		ui.TriggleHuPanel(Hu, Tongs);
		Equal("Card_3 27 3", Sprite(p.mJingCard) + " " + p.mNumHu.text + " " + p.mNumPo.text);
		// Two tongs plus one union give three shown tip groups.
		Equal(3, p.mHuGroup.TipGroups.Count(On));
		p.mAcceptButton.OnClick();
		False(On(p));
		// 121 is the AcceptHu request; 1 means accepted, and the 0 below means closed.
		True(Sent(121, 1));
		ui.TriggleHuPanel(Hu, null);
		p.mClolseButton.OnClick();
		True(Sent(121, 0));
		// With the third argument the panel hides on its own. Letting more time pass afterwards
		// must still leave only the two requests sent above, so the timed close sends none.
		ui.TriggleHuPanel(Hu, null, 1);
		True(Wait(() => !On(p)));
		EngineHost.RunUntil(() => false, 20);
		Equal(2, Count(121));
	}

	[Fact]
	public void SwapChoice()
	{
		var ui = Table();
		var s = ui.mSwapTongPanel;
		ui.TriggleSwapTongPanel(Tongs, 1);
		// Mode 1 and mode 2 set different title endings.
		EndsWith("下去\n\r的牌\n\r", s.mTitle.text);
		EngineHost.Frame();
		ui.TriggleSwapTongPanel(Tongs, 2);
		EndsWith("来的\n\r牌", s.mTitle.text);
		EngineHost.Frame();
		// The accept buttons of the TongGroups the manager built, one per tong.
		var b = s.mTongGroupMgr.transform.Cast<Transform>().Select(t => t.GetComponent<TongGroup>().mButton).ToArray();
		Equal(2, b.Count(On));
		b[1].OnClick();
		False(On(s));
		// SelectSwapTong writes the index before the mode, so the request carries 1 and then 2.
		True(Sent(123, 1, 2));
	}

	[Fact]
	public void Results()
	{
		var ui = Table();
		var q = ui.mQingHuPanel;
		var pl = P(1);
		(pl.PlayerID, pl.PlayerName) = (7, "张三");
		var hu = new QingHu { WinPlayerID = 7, PoNum = 3, Reward = 500, LastCard = 12, mHuStruct = Hu, mCardTongList = Tongs,
			mPlayerData = { D(7, 1, 90, 2), D(9, 4) } };
		// Preset so the check below proves that a row absent from mPlayerData is blanked.
		q.PlayerInfo[2].Name.text = "x";
		ui.TriggleQingHuPanel(hu);
		// LastCard 12 maps to CardDef value 12/5 = 2, hence Card_2.
		Equal("张三 27 3 500 Card_2 Card_3", string.Join(" ", q.PlayerName.text, q.HuNum.text, q.PoNum.text, q.Reward.text, Sprite(q.HuCard), Sprite(q.JingCard)));
		Equal(3, q.HuCardGroup.TipGroups.Count(On));
		// Player 9 has no seated player, so its row shows a generic name; the third row ends
		// empty.
		Equal("张三 90 2 自摸,玩家 0 0 输,   ", string.Join(",", q.PlayerInfo.Select(r => string.Join(" ", r.Name.text, r.Money.text, r.Reputation.text, r.Info.text))));
		False(On(box));
		hu.WinPlayerID = 9;
		ui.GameMoney = 200000;
		// Repeats the trigger, at most 100 times, until the dialog shows; the winner is now the
		// unnamed player 9.
		for (int i = 0; i < 100 && !On(box); i++) ui.TriggleQingHuPanel(hu);
		Equal("玩家", q.PlayerName.text);
		Contains("大于10万", box.mText.text);
		// A drawn round (type 6, HUANG) zeroes the number labels and hides both card sprites.
		ui.TriggleHuangPanel(new List<PlayerHuData> { D(0, 6) });
		Equal("000黄牌", q.PlayerName.text + q.HuNum.text + q.PoNum.text + q.Reward.text + q.PlayerInfo[0].Info.text);
		False(On(q.HuCard) || On(q.JingCard) || q.PlayerInfo[1].Name.text != "");
		// Return only hides the panel. Ready then sends one 122 request with 0, and the single
		// Count proves that Return sent nothing.
		q.RetunButton.OnClick();
		False(On(q));
		q.Show();
		q.ReadyButton.OnClick();
		False(On(q));
		True(Sent(122, 0));
		Equal(1, Count(122));
	}

	[Fact]
	public void SeatView()
	{
		TestKit.StartGame();
		var fem = Enumerable.Range(0, 6).Select(i => new AudioClip()).ToArray();
		// male is fem reversed, so male[5] is fem[0] and a wrong pick by sex shows up as a
		// different clip.
		var male = fem.Reverse().ToArray();
		var src = Build<SoundMgr>(m => (m.mMaleParse, m.mFemaleParse) = (male, fem)).GetComponent<AudioSource>();
		var pl = P(1);
		(pl.PlayerName, pl.Sex, pl.HeadIndex) = ("李四", 1, 2);
		var ui = Build<PlayerUI>(u => (u.mShowIndex, u.mReady) = (1, TestKit.Add<PlayerReady>("Ready", u)));
		var seen = new List<object> { ui.mPlayerNameLabel.text, ui.mHeadSprite.spriteName };
		// An out-of-range head index is expected to hide the head.
		ui.HeadIndex = 1000;
		seen.Add(On(ui.mHead) || ui.mHeadSprite.enabled);
		ui.Sex = 0;
		ui.HeadIndex = 4;
		seen.Add(ui.mHeadSprite.spriteName);
		// SendCardNum 0-2 select the three seat icons. 3 gives an empty name, which is the double
		// space in the expected string.
		for (int i = 0; i < 4; i++) { ui.SendCardNum = i; seen.Add(ui.mZhuangIndex.spriteName); }
		// ReadyState values 1, 0 and 2 expect the ready mark on, off, then on.
		foreach (int r in new[] { 1, 0, 2 }) { ui.ReadyState = (ReadyBase.ReadyState)r; seen.Add(On(ui.mReady)); }
		ui.IsDouble = true;
		seen.Add(On(ui.mDoubleObject));
		Equal("李四 LH13 False LH05 Table_Icon_First Table_Icon_Seccond Table_Icon_Third  True False True True", string.Join(" ", seen));
		var chat = GameManager.msChat.GetChatList();
		ui.ParseChat(5);
		Same(male[5], src.clip);
		ui.Sex = 1;
		ui.ParseChat(5);
		Same(fem[5], src.clip);
		ui.ParseChat(6);
		Equal("李四：土豪，我们做个朋友吧！", chat[1]);
		ui.TextChat("hi");
		// chat[1] held the ParseChat(6) line; TextChat brings the list to three entries.
		Equal("hi 3", ui.mChatUI.mText.text + " " + chat.Count);
		ui.FaceChat(3);
		Equal("3_0", ui.mFaceAnimation.mSprite.spriteName);
		var c = ui.mClockUI;
		c.mTipSound = new AudioClip();
		// A count of 7 ticks down. The tip clip plays at 5 but not at 6, and the clock hides with
		// 1 as the last number shown.
		ui.ShowClock(7);
		True(Wait(() => c.mTimeLabel.text == "6") && src.clip != c.mTipSound);
		True(Wait(() => c.mTimeLabel.text == "5") && src.clip == c.mTipSound);
		True(Wait(() => !On(c)));
		Equal("1", c.mTimeLabel.text);
		// With sound off, ParseChat must leave the last clip in place.
		GameManager.msSystemData.SetConfig(SystemData.Config.SOUND_CONFIG, false);
		ui.ParseChat(0);
		Same(c.mTipSound, src.clip);
	}

	[Fact]
	public void TableMenu()
	{
		Start();
		var m = Build<TableMenuMange>();
		// Clicks are fed by widget id straight to OnWidgetClick.
		Action<int> k = m.OnWidgetClick;
		var me = GameManager.MainPlayer;
		k(0);
		True(On(m.mSmallMenu));
		k(9);
		False(On(m.mSmallMenu));
		k(1);
		True(Sent(124));
		k(2);
		// Hosting is refused outside a game, and AutoOutCard stays false.
		Equal("牌局未开始不能托管", box.mText.text);
		False(me.AutoOutCard);
		me.IsInGame = true;
		k(2);
		True(me.AutoOutCard && On(m.mHosting));
		k(6);
		False(me.AutoOutCard || On(m.mHosting));
		k(4);
		Equal("正在游戏不能换桌", box.mText.text);
		me.IsInGame = false;
		k(4);
		True(Sent(125));
		// Exactly one 125 request, so the refused click before it sent none.
		Equal(1, Count(125));
		k(8);
		k(3);
		True(On(m.mSmallReward));
		k(7);
		k(5);
		True(On(m.mChat) && !On(m.mSmallReward));
		k(8);
		False(On(m.mChat));
		False(On(m.mIcon) || On(m.mIcon2));
		// The reward icons follow RewardData's show flag.
		GameManager.RewardData.SetShowIcon(true);
		True(On(m.mIcon) && On(m.mIcon2));
	}

	[Fact]
	public void PlayerInfoCard()
	{
		Start();
		GameManager.MainPlayer.GameMoney = 5000;
		var pl = P(2);
		(pl.PlayerID, pl.PlayerName, pl.Sex, pl.Title, pl.Winratio, pl.HeadIndex) = (42, "王五", 1, 2, 60, 3);
		var c = Build<TablePlayerInfo>();
		Action<int> k = c.OnInfoShow;
		// Index 0 is the local player: its own money label shows and there is no second button.
		k(0);
		Equal("5000 男 0 False False", string.Join(" ", c.mMoneylabel0.text, c.mSexlable.text, c.mBtn[0].transform.localPosition.x, On(c.mMoneylabel), On(c.mBtn[1])));
		k(2);
		// Another seat shows that player's name, sex, title, win ratio and head, and moves the
		// first button to x -125.
		Equal("无法查看 王五 女 秀才 60% H14 -125", string.Join(" ", c.mMoneylabel.text, c.mNamelable.text, c.mSexlable.text, c.mTitlelable.text, c.mWinlable.text, c.mHeadImage.spriteName, c.mBtn[0].transform.localPosition.x));
		True(On(c.mBtn[1]) && On(c.mFriendInfo) && !On(c.mMoneylabel0));
		k(3);
		Equal("是否添加对方为好友！", box.mText.text);
		False(On(c.mFriendInfo));
		box.OnOk();
		// Confirming the dialog sends request 110 carrying player id 42.
		True(Sent(110, 42));
		k(1);
		k(4);
		False(On(c.mFriendInfo));
	}

	[Fact]
	public void MatchBar()
	{
		TestKit.StartGame();
		var rd = GameManager.msRoomData;
		var list = rd.GetMatchInfos();
		rd.mRoomId = 105;
		list.Add(new RoomData.MatchInfo { mSoccerNum = 8, RestTime = 150, playNum = 20, MaxNum = 64 });
		var b = Build<MatchTableUI>();
		// Room 105 with one match info fills the three labels.
		Equal("8 2分钟 20/64", string.Join(" ", b.mInfo.Select(l => l.text)));
		list.Clear();
		b.UpdateUI();
		False(On(b.mMatch));
		list.Add(new RoomData.MatchInfo());
		rd.mRoomId = 104;
		b.UpdateUI();
		(rd.mRoomId, rd.mTableId) = (105, 19);
		b.UpdateUI();
		// A cleared list, another room id or a set table id all leave the bar hidden.
		False(On(b.mMatch));
		b.Detail.SetActive(false);
		// OnDetail flips Detail between shown and hidden.
		b.OnDetail();
		True(On(b.Detail));
		b.OnDetail();
		False(On(b.Detail));
	}

	[Fact]
	public void FaceGrid()
	{
		Start();
		var face = TestKit.Add<UISprite>("Face", Pre()).gameObject;
		face.AddComponent<LibClickEnableWidget>();
		var chat = Build<ChatPanel>();
		// Seven faces built from the face prefab; child 6 is face 6.
		var grid = Build<InitFacePanel>(g => (g.mChatPanel, g.mTotalFaceNum, g.mFacePrefab) = (chat, 7, face));
		var f = grid.transform.GetChild(6);
		Equal("6_0", Sprite(f));
		Equal(new Vector3(-160, -60, 0), f.localPosition);
		f.GetComponent<LibClickEnableWidget>().OnClick();
		False(On(chat));
		// Clicking a face hides the chat panel and sends request 130 with the face index.
		True(Sent(130, 6));
	}
}
