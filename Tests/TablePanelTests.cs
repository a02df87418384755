using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TablePanelTests
{
	// Fills each empty object or component field (arrays: three) with new children, as the scene holds them.
	static T Fill<T>(T c, int depth = 3) where T : Component
	{
		foreach (var f in c.GetType().GetFields())
		{
			Type t = f.FieldType, e = t.IsArray ? t.GetElementType() : t;
			if (f.IsStatic || f.GetValue(c) != null || depth == 0 || (e != typeof(GameObject) && !e.IsSubclassOf(typeof(Component)))) continue;
			var a = Array.CreateInstance(e, 3);
			for (int i = 0; i < 3; i++)
			{
				var go = new GameObject(f.Name + i);
				go.transform.parent = c.transform;
				if (e == typeof(CombCard)) go.AddComponent<UISprite>();
				a.SetValue(e == typeof(GameObject) ? go : Fill(go.AddComponent(e), depth - 1), i);
			}
			f.SetValue(c, t.IsArray ? a : a.GetValue(0));
		}
		return c;
	}

	// Built inactive, set, then enabled and one frame run, as a scene starts.
	static T Build<T>(Action<T> set = null) where T : Component, new()
	{
		var go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		T c = go.AddComponent<T>();
		set?.Invoke(c);
		Fill(c);
		go.SetActive(true);
		EngineHost.Frame();
		return c;
	}

	static bool Sent(uint id, uint acc, params int[] v) => EngineHost.RunUntil(() => TestKit.Server.Messages().Any(m => m.Id == id && m.Account == acc && v.Select((x, i) => BitConverter.ToInt32(m.Data, 8 + 4 * i) == x).All(b => b)));
	static int Count(uint id, uint acc) => TestKit.Server.Messages().Count(m => m.Id == id && m.Account == acc);
	static bool Wait(Func<bool> done) => EngineHost.RunUntil(done, 600, 1 / 60f, 0);
	static string Sprite(Component c) => c.GetComponent<UISprite>().spriteName;
	static int Shown(Component c) => c.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf);
	static TongCard Tong(params int[] c) => new TongCard { mCard = c.ToList() };
	static List<TongCard> Tongs => new List<TongCard> { Tong(0, 1, 2), Tong(3, 4, 5, 6) };
	static HuCardStruct Hu => new HuCardStruct { MainJing = 3, numHu = 27, mCardUnionList = { new CardUnion { LinkType = HuCardUnionType.THREE, mCard = { 70, 71, 72 } } } };

	MessageBox box;
	uint acc;

	MainPlayerTableUI Table()
	{
		TestKit.StartGame();
		box = TestKit.Dialog();
		acc = TestKit.Login();
		var pre = new GameObject("Prefabs");
		pre.SetActive(false);
		var group = TestKit.Add<CardGroup>("Group", pre.transform);
		group.mCardPrefab = TestKit.Add<UISprite>("Card", pre.transform).gameObject;
		var tong = Fill(TestKit.Add<TongGroup>("Tong", pre.transform), 1);
		tong.mCardGroup.mCardPrefab = group.mCardPrefab;
		return Build<MainPlayerTableUI>(ui =>
		{
			Fill(ui);
			ui.mSelectTongPanel.mTongGroupPrefab = ui.mSwapTongPanel.mTongGroupMgr.TongZuType = tong.gameObject;
			ui.mHuCardPanel.mHuGroup.PreGroup = ui.mQingHuPanel.HuCardGroup.PreGroup = group.gameObject;
			ui.mSwapTongPanel.mTongGroupMgr.mSwapTongPanel = ui.mSwapTongPanel;
			ui.mSwapTongPanel.mTongGroupMgr.gameObject.AddComponent<UIGrid>();
			ui.mSwapTongPanel.mScrollView.AddComponent<UIPanel>();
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
		Assert.False(ui.mSwapTongPanel.gameObject.activeSelf);
		Assert.Equal(2, ui.mSelectTongPanel.mGrid.transform.childCount);
		Assert.True(Wait(() => !ui.mSelectTongPanel.gameObject.activeSelf));
		Assert.InRange(Time.realtimeSinceStartup - t0, 1f, 1.1f);
	}

	[Fact]
	public void HuChoice()
	{
		var ui = Table();
		var p = ui.mHuCardPanel;
		ui.TriggleHuPanel(Hu, Tongs);
		Assert.Equal("Card_3", Sprite(p.mJingCard));
		Assert.Equal(new[] { 3, 4, 3 }, p.mHuGroup.TipGroups.Select(Shown));
		Assert.Equal("27 3", p.mNumHu.text + " " + p.mNumPo.text);
		p.mAcceptButton.OnClick();
		Assert.False(p.gameObject.activeSelf);
		Assert.True(Sent(121, acc, 1));
		ui.TriggleHuPanel(Hu, null);
		p.mClolseButton.OnClick();
		Assert.True(Sent(121, acc, 0));
		ui.TriggleHuPanel(Hu, null, 1);
		Assert.True(Wait(() => !p.gameObject.activeSelf));
		EngineHost.RunUntil(() => false, 20);
		Assert.Equal(2, Count(121, acc));
	}

	[Fact]
	public void SwapChoice()
	{
		var ui = Table();
		var s = ui.mSwapTongPanel;
		ui.TriggleSwapTongPanel(Tongs, 1);
		Assert.Equal("请选\n\r择手\n\r中需\n\r要换\n\r下去\n\r的牌\n\r", s.mTitle.text);
		EngineHost.Frame();
		ui.TriggleSwapTongPanel(Tongs, 2);
		Assert.EndsWith("来的\n\r牌", s.mTitle.text);
		EngineHost.Frame();
		var b = s.mTongGroupMgr.transform.Cast<Transform>().Select(t => t.gameObject.GetComponent<TongGroup>().mButton).ToArray();
		Assert.Equal(2, b.Count(x => x.gameObject.activeSelf));
		b[1].OnClick();
		Assert.False(s.gameObject.activeSelf);
		Assert.True(Sent(123, acc, 1, 2));
	}

	[Fact]
	public void Results()
	{
		var ui = Table();
		var q = ui.mQingHuPanel;
		var pl = GameManager.PlayerMgr.GetPlayer(1);
		pl.PlayerID = 7;
		pl.PlayerName = "张三";
		var hu = new QingHu { WinPlayerID = 7, PoNum = 3, Reward = 500, LastCard = 12, mHuStruct = Hu, mCardTongList = Tongs,
			mPlayerData = { new PlayerHuData { mPlayerID = 7, mMoney = 90, Reputation = 2, mHuType = PlayerHuData.HuType.ZIMO }, new PlayerHuData { mPlayerID = 9, mHuType = PlayerHuData.HuType.LOSE } } };
		q.PlayerInfo[2].Name.text = "x";
		ui.TriggleQingHuPanel(hu);
		Assert.Equal("张三 27 3 500 Card_2 Card_3", string.Join(" ", q.PlayerName.text, q.HuNum.text, q.PoNum.text, q.Reward.text, Sprite(q.HuCard), Sprite(q.JingCard)));
		Assert.Equal(3, q.HuCardGroup.TipGroups.Count(g => g.gameObject.activeSelf));
		Assert.Equal("张三 90 2 自摸,玩家 0 0 输,   ", string.Join(",", q.PlayerInfo.Select(r => string.Join(" ", r.Name.text, r.Money.text, r.Reputation.text, r.Info.text))));
		Assert.False(box.gameObject.activeSelf);
		hu.WinPlayerID = 9;
		ui.GameMoney = 200000;
		for (int i = 0; i < 100 && !box.gameObject.activeSelf; i++) ui.TriggleQingHuPanel(hu);
		Assert.Equal("玩家", q.PlayerName.text);
		Assert.Contains("大于10万", box.mText.text);
		ui.TriggleHuangPanel(new List<PlayerHuData> { new PlayerHuData { mHuType = PlayerHuData.HuType.HUANG } });
		Assert.Equal("000黄牌", q.PlayerName.text + q.HuNum.text + q.PoNum.text + q.Reward.text + q.PlayerInfo[0].Info.text);
		Assert.False(q.HuCard.gameObject.activeSelf || q.JingCard.gameObject.activeSelf || q.PlayerInfo[1].Name.text != "");
		q.RetunButton.OnClick();
		Assert.False(q.gameObject.activeSelf);
		q.Show();
		q.ReadyButton.OnClick();
		Assert.False(q.gameObject.activeSelf);
		Assert.True(Sent(122, acc, 0));
		Assert.Equal(1, Count(122, acc));
	}

	[Fact]
	public void SeatView()
	{
		TestKit.StartGame();
		var fem = new[] { new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip() };
		var male = fem.Reverse().ToArray();
		var src = Build<SoundMgr>(m => { m.mMaleParse = male; m.mFemaleParse = fem; }).GetComponent<AudioSource>();
		var pl = GameManager.PlayerMgr.GetPlayer(1);
		pl.PlayerName = "李四";
		pl.Sex = 1;
		pl.HeadIndex = 2;
		var ui = Build<PlayerUI>(u => { u.mShowIndex = 1; u.mReady = TestKit.Add<PlayerReady>("Ready", u); });
		Assert.Equal("李四 LH13", ui.mPlayerNameLabel.text + " " + ui.mHeadSprite.spriteName);
		ui.HeadIndex = 1000;
		Assert.False(ui.mHead.activeSelf || ui.mHeadSprite.enabled);
		ui.Sex = 0;
		ui.HeadIndex = 4;
		Assert.Equal("LH05", ui.mHeadSprite.spriteName);
		var icons = new List<string>();
		for (int i = 0; i < 4; i++) { ui.SendCardNum = i; icons.Add(ui.mZhuangIndex.spriteName); }
		Assert.Equal(new[] { "Table_Icon_First", "Table_Icon_Seccond", "Table_Icon_Third", "" }, icons);
		ui.IsDouble = true;
		Assert.True(ui.mDoubleObject.activeSelf);
		var shown = new List<bool>();
		foreach (var r in new[] { ReadyBase.ReadyState.READIED, ReadyBase.ReadyState.NORMAL, ReadyBase.ReadyState.HIDE }) { ui.ReadyState = r; shown.Add(ui.mReady.gameObject.activeSelf); }
		Assert.Equal(new[] { true, false, true }, shown);

		ui.ParseChat(5);
		Assert.Same(male[5], src.clip);
		ui.Sex = 1;
		ui.ParseChat(5);
		Assert.Equal("土豪，我们做个朋友吧！", ui.mChatUI.mText.text);
		Assert.Same(fem[5], src.clip);
		ui.ParseChat(6);
		ui.TextChat("hi");
		Assert.Equal(new[] { "李四：美女，我们交换电话吧！", "李四：土豪，我们做个朋友吧！", "李四：hi" }, GameManager.msChat.GetChatList());
		GameManager.msSystemData.SetConfig(SystemData.Config.SOUND_CONFIG, false);
		ui.ParseChat(0);
		Assert.Same(fem[5], src.clip);
		ui.FaceChat(3);
		Assert.Equal("3_0", ui.mFaceAnimation.mSprite.spriteName);

		GameManager.msSystemData.SetConfig(SystemData.Config.SOUND_CONFIG, true);
		ui.mClockUI.mTipSound = new AudioClip();
		float t0 = Time.realtimeSinceStartup;
		ui.ShowClock(7);
		Assert.True(Wait(() => ui.mClockUI.mTimeLabel.text == "6"));
		Assert.NotSame(ui.mClockUI.mTipSound, src.clip);
		Assert.True(Wait(() => ui.mClockUI.mTimeLabel.text == "5"));
		Assert.Same(ui.mClockUI.mTipSound, src.clip);
		Assert.True(Wait(() => !ui.mClockUI.gameObject.activeSelf));
		Assert.InRange(Time.realtimeSinceStartup - t0, 6f, 6.1f);
	}

	[Fact]
	public void TableMenu()
	{
		TestKit.StartGame();
		box = TestKit.Dialog();
		acc = TestKit.Login();
		var m = Build<TableMenuMange>();
		var me = GameManager.MainPlayer;
		m.OnWidgetClick(0);
		Assert.True(m.mSmallMenu.activeSelf);
		m.OnWidgetClick(9);
		Assert.False(m.mSmallMenu.activeSelf);
		m.OnWidgetClick(1);
		Assert.True(Sent(124, acc));
		m.OnWidgetClick(2);
		Assert.Equal("牌局未开始不能托管", box.mText.text);
		Assert.False(me.AutoOutCard);
		me.IsInGame = true;
		m.OnWidgetClick(2);
		Assert.True(me.AutoOutCard && m.mHosting.activeSelf);
		m.OnWidgetClick(6);
		Assert.False(me.AutoOutCard || m.mHosting.activeSelf);
		m.OnWidgetClick(4);
		Assert.Equal("正在游戏不能换桌", box.mText.text);
		me.IsInGame = false;
		m.OnWidgetClick(4);
		Assert.True(Sent(125, acc));
		Assert.Equal(1, Count(125, acc));
		var shown = new List<bool>();
		m.OnWidgetClick(8);
		foreach (int id in new[] { 3, 7, 5, 8 }) { m.OnWidgetClick(id); shown.Add(m.mSmallReward.activeSelf); shown.Add(m.mChat.gameObject.activeSelf); }
		Assert.Equal(new[] { true, false, false, false, false, true, false, false }, shown);
		Assert.False(m.mIcon.activeSelf || m.mIcon2.activeSelf);
		GameManager.RewardData.SetShowIcon(true);
		Assert.True(m.mIcon.activeSelf && m.mIcon2.activeSelf);
		GameManager.RewardData.SetShowIcon(false);
		Assert.False(m.mIcon.activeSelf || m.mIcon2.activeSelf);
	}

	[Fact]
	public void PlayerInfoCard()
	{
		TestKit.StartGame();
		box = TestKit.Dialog();
		acc = TestKit.Login();
		GameManager.MainPlayer.GameMoney = 5000;
		var pl = GameManager.PlayerMgr.GetPlayer(2);
		pl.PlayerID = 42;
		pl.PlayerName = "王五";
		pl.Sex = 1;
		pl.Title = 2;
		pl.Winratio = 60;
		pl.HeadIndex = 3;
		var c = Build<TablePlayerInfo>();
		c.OnInfoShow(0);
		Assert.Equal("5000 男 0", c.mMoneylabel0.text + " " + c.mSexlable.text + " " + c.mBtn[0].transform.localPosition.x);
		Assert.False(c.mMoneylabel.gameObject.activeSelf || c.mBtn[1].activeSelf);
		c.OnInfoShow(2);
		Assert.Equal("无法查看 王五 女 秀才 60% H14 -125", string.Join(" ", c.mMoneylabel.text, c.mNamelable.text, c.mSexlable.text, c.mTitlelable.text, c.mWinlable.text, c.mHeadImage.spriteName, c.mBtn[0].transform.localPosition.x));
		Assert.True(c.mBtn[1].activeSelf && c.mFriendInfo.activeSelf && !c.mMoneylabel0.gameObject.activeSelf);
		c.OnInfoShow(3);
		Assert.Equal("是否添加对方为好友！", box.mText.text);
		Assert.False(c.mFriendInfo.activeSelf);
		box.OnOk();
		Assert.True(Sent(110, acc, 42));
		c.OnInfoShow(1);
		c.OnInfoShow(4);
		Assert.False(c.mFriendInfo.activeSelf);
	}

	[Fact]
	public void MatchBar()
	{
		TestKit.StartGame();
		var rd = GameManager.msRoomData;
		rd.mRoomId = 105;
		rd.GetMatchInofs().Add(new RoomData.MatchInfo { mSoccerNum = 8, RestTime = 150, playNum = 20, MaxNum = 64 });
		var b = Build<MatchTableUI>();
		Assert.Equal("8 2分钟 20/64", string.Join(" ", b.mInfo.Select(l => l.text)));
		rd.GetMatchInofs().Clear();
		b.UpdateUI();
		Assert.False(b.mMatch.activeSelf);
		rd.GetMatchInofs().Add(new RoomData.MatchInfo());
		foreach (uint t in new uint[] { 104, 19 }) { rd.mRoomId = t == 19 ? 105 : t; rd.mTableId = t; b.UpdateUI(); }
		Assert.False(b.mMatch.activeSelf);
		b.Detail.SetActive(false);
		b.OnDetail();
		Assert.True(b.Detail.activeSelf);
		b.OnDetail();
		Assert.False(b.Detail.activeSelf);
	}

	[Fact]
	public void FaceGrid()
	{
		TestKit.StartGame();
		acc = TestKit.Login();
		var pre = new GameObject("Prefabs");
		pre.SetActive(false);
		var face = TestKit.Add<UISprite>("Face", pre.transform).gameObject;
		face.AddComponent<LibClickEnableWidget>();
		var chat = Build<ChatPanel>();
		var grid = Build<InitFacePanel>(g => { g.mChatPanel = chat; g.mTotalFaceNum = 7; g.mFacePrefab = face; });
		var f = grid.transform.GetChild(6);
		Assert.Equal("6_0", Sprite(f));
		Assert.Equal(new Vector3(-160, -60, 0), f.localPosition);
		f.GetComponent<LibClickEnableWidget>().OnClick();
		Assert.False(chat.gameObject.activeSelf);
		Assert.True(Sent(130, acc, 6));
	}
}
