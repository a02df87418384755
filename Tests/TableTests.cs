/*
 * Checks the main player's hand on a table of eight hand columns: dealing, sorting, adding and
 * removing cards, and selecting, playing and moving them. It then checks the table labels, the
 * played-card views and the shown groups. Table builds the UI into the fields ui, mgr, sprite,
 * group and box, so each test calls it first. Hand turns card ids into the per-value lists that
 * ResetCardGroup takes, and Items and Col read one column back in Pos order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TableTests
{
	MainPlayerTableUI ui;
	CoCardGroupManager mgr;
	GameObject sprite, group;
	MessageBox box;

	// Fills each empty object or component field with a new child of that name, as the scene holds it.
	static T Fill<T>(T c, int depth = 3) where T : Component
	{
		// Unlike the panel tests' Fill, each field gets a single child named after the field.
		// Array fields are skipped because an array type is neither GameObject nor a Component
		// subclass.
		foreach (var f in c.GetType().GetFields())
		{
			Type t = f.FieldType;
			if (f.IsStatic || f.GetValue(c) != null || (t != typeof(GameObject) && !t.IsSubclassOf(typeof(Component))) || depth == 0) continue;
			var go = new GameObject(f.Name);
			go.transform.parent = c.transform;
			if (t == typeof(GameObject)) { f.SetValue(c, go); continue; }
			if (t == typeof(CombCard)) go.AddComponent<UISprite>();
			f.SetValue(c, Fill(go.AddComponent(t), depth - 1));
		}
		return c;
	}

	// The table: eight hand columns 100 apart, the out-card button and the panels.
	MainPlayerTableUI Table()
	{
		TestKit.StartGame();
		box = TestKit.Dialog();
		EngineHost.SetScreen(960, 640);
		// Prefabs sit under an inactive root so their components never wake.
		var pre = new GameObject("Prefabs");
		pre.SetActive(false);
		sprite = TestKit.Add<UISprite>("Sprite", pre.transform).gameObject;
		var item = TestKit.Add<UISprite>("Card", pre.transform).gameObject;
		item.AddComponent<CoCardItem>();
		var cg = TestKit.Add<CardGroup>("Group", pre.transform);
		cg.mCardPrefab = sprite;
		group = cg.gameObject;
		var tong = Fill(TestKit.Add<TongGroup>("Tong", pre.transform), 1);
		tong.mCardGroup.mCardPrefab = sprite;

		var root = new GameObject("Table");
		// The table stays inactive until every reference is set.
		root.SetActive(false);
		ui = TestKit.Add<MainPlayerTableUI>("UI", root.transform);
		mgr = ui.mCardGroupMgr = TestKit.Add<CoCardGroupManager>("Hand", ui);
		mgr.mCardGroup = new CoCardGroup[8];
		for (int i = 0; i < 8; i++)
		{
			var g = mgr.mCardGroup[i] = TestKit.Add<CoCardGroup>("Col" + i, mgr);
			// Columns sit 100 apart, so column 3 is at x 300, the drop point in the drag test.
			g.transform.localPosition = new Vector3(i * 100, 0, 0);
			g.mItemPrefab = item;
			g.mInsertButton = TestKit.Add<LibClickEnableWidget>("Insert", g);
		}
		ui.mOutCardButton = TestKit.Add<LibClickEnableWidget>("OutCardButton", ui);
		ui.mOutCardButton.SetID(1);
		// The hand manager and the out button are set before Fill, which skips non-null fields, so
		// Fill leaves them in place.
		Fill(ui);
		ui.mSelectTongPanel.mTongGroupPrefab = tong.gameObject;
		ui.mHuCardPanel.mHuGroup.PreGroup = group;
		ui.mQingHuPanel.HuCardGroup.PreGroup = group;
		root.SetActive(true);
		EngineHost.Frame();
		return ui;
	}

	static List<int>[] Hand(params int[] ids)
	{
		// Builds 23 lists, one per card value, and id/5 picks the list. Cards 25-28 all go to list
		// 5 and 110 to list 22, and each list is ascending.
		var b = Enumerable.Range(0, 23).Select(i => new List<int>()).ToArray();
		foreach (int id in ids.OrderBy(x => x)) b[id / 5].Add(id);
		return b;
	}

	// A four (5), three-links 0-2, 6-8, 9-11, 12-14, two-links 3-4, 15-16, singles 19, 21 and a wild card.
	static readonly int[] Dealt = { 25, 26, 27, 28, 0, 5, 10, 30, 35, 40, 45, 50, 55, 60, 65, 70, 15, 20, 75, 80, 95, 105, 110 };

	/// <summary>
	/// Only children with a CoCardItem, ordered by Pos.
	/// </summary>
	CoCardItem[] Items(int col) => mgr.mCardGroup[col].transform.Cast<Transform>().Select(t => t.gameObject.GetComponent<CoCardItem>()).Where(c => c != null).OrderBy(c => c.Pos).ToArray();
	int[] Col(int col) => Items(col).Select(c => c.Card).ToArray();

	[Fact]
	public void HandSortsFoursThenLinksThenSingles()
	{
		Table();
		var log = new StringWriter();
		var old = Console.Out;
		// Console output is captured to check that the sort logs no error.
		Console.SetOut(log);
		ui.ResetCardGroup(Hand(Dealt));
		Console.SetOut(old);
		Assert.DoesNotContain("error", log.ToString());
		Assert.Equal(new[] { 25, 26, 27, 28 }, Col(0));
		Assert.Equal(new[] { 0, 5, 10 }, Col(1));
		Assert.Equal(new[] { 15, 20 }, Col(5));
		Assert.Equal(new[] { 75, 80 }, Col(6));
		Assert.Equal(new[] { 95, 105, 110 }, Col(7));
		// Every dealt card lands in exactly one column.
		Assert.Equal(Dealt.OrderBy(x => x), Enumerable.Range(0, 8).SelectMany(Col).OrderBy(x => x));
	}

	[Fact]
	public void CardsGoInAndOut()
	{
		Table();
		ui.ResetCardGroup(Hand(Dealt));
		// The new card 100 goes to the end of column 7 and becomes the selected card.
		ui.AddCard(100);
		Assert.Equal(new[] { 95, 105, 110, 100 }, Col(7));
		Assert.Equal(100, mgr.PeekSelectCard());
		// Its Pos is 3*30+20 = 110 in the fourth slot.
		Assert.Equal(3 * 30 + 20, Items(7)[3].Pos);
		ui.RemoveCard(26);
		ui.RemoveCards(new List<int> { 0, 100, 45 });
		Assert.Equal(new[] { 25, 27, 28 }, Col(0));
		// After 26 is removed, the rest of column 0 repacks at 0, 30 and 60.
		Assert.Equal(new[] { 0, 30, 60 }, Items(0).Select(c => c.Pos));
		Assert.Equal(new[] { 5, 10 }, Col(1));
		Assert.Equal(new[] { 95, 105, 110 }, Col(7));
		// 23 dealt, plus 100, minus 26, 0, 100 and 45, leaves 20.
		Assert.Equal(Dealt.Length - 3, Enumerable.Range(0, 8).Sum(i => Col(i).Length));
	}

	[Fact]
	public void SelectAndPlay()
	{
		Table();
		uint acc = TestKit.Login();
		ui.ResetCardGroup(Hand(Dealt));
		// Item 2 of column 7 is wild card 110, which may not be played.
		Items(7)[2].gameObject.SendMessage("OnSelect", true);
		ui.mOutCardButton.OnClick();
		Assert.Equal("不能打出赖子", box.mText.text);
		Items(7)[2].gameObject.SendMessage("OnSelect", false);
		ui.mOutCardButton.OnClick();
		Assert.Equal("请点击选择要出的牌", box.mText.text);
		Items(2)[1].gameObject.SendMessage("OnSelect", true);
		// Selecting a card shows the insert button of every column except its own.
		Assert.All(Enumerable.Range(0, 8), i => Assert.Equal(i != 2, mgr.mCardGroup[i].mInsertButton.gameObject.activeSelf));
		int card = Col(2)[1];
		ui.mOutCardButton.OnClick();
		Assert.False(ui.mOutCardButton.gameObject.activeSelf);
		// One 120 request whose int at byte 8 is the played card.
		Assert.Equal(card, BitConverter.ToInt32(Assert.Single(TestKit.Sent(120, acc)), 8));
	}

	[Fact]
	public void MoveCardsByInsertAndDrag()
	{
		Table();
		ui.ResetCardGroup(Hand(Dealt));
		Items(0)[0].gameObject.SendMessage("OnSelect", true);
		// Inserting moves the selected 25 to the end of column 1 and keeps it selected.
		mgr.mCardGroup[1].mInsertButton.OnClick();
		Assert.Equal(new[] { 26, 27, 28 }, Col(0));
		Assert.Equal(new[] { 0, 5, 10, 25 }, Col(1));
		Assert.Equal(25, mgr.PeekSelectCard());

		// The drag reads UICamera.currentCamera, so one is set first.
		UICamera.currentCamera = new GameObject("Camera").AddComponent<Camera>();
		var item = Items(7)[0];
		item.gameObject.SendMessage("OnPress", true);
		// x 300 is column 3's position, so card 95 drops there as its fourth card.
		EngineHost.SetPointer(300, 50);
		item.gameObject.SendMessage("OnDrag");
		item.gameObject.SendMessage("OnPress", false);
		Assert.Equal(new[] { 105, 110 }, Col(7));
		Assert.Equal(95, Col(3)[3]);
		Assert.Equal(95, mgr.PeekSelectCard());
	}

	[Fact]
	public void TableLabels()
	{
		Table();
		string[] money = { "9999", "2.5万", "1.5亿" }, types = { "三精花牌", "五精花牌", "单别花牌", "双别花牌", "" };
		uint[] values = { 9999, 25000, 150000000 };
		// Large amounts are shortened: 25000 shows as 2.5万 and 150000000 as 1.5亿.
		for (int i = 0; i < 3; i++) { ui.GameMoney = values[i]; Assert.Equal(money[i], ui.mMoneyLabel.text); }
		// Types 0-3 have names; 4 is blank.
		for (uint i = 0; i < 5; i++) { ui.GameType = i; Assert.Equal(types[i], ui.mGameTypeLabel.text); }
		ui.BaseMoney = 5000;
		Assert.Equal("倍率: 5000", ui.mBaseMoneyLabel.text);
		ui.BaseMoney = 15000;
		Assert.Equal("倍率: 1万", ui.mBaseMoneyLabel.text);
		ui.Double = false;
		Assert.False(ui.mDoubleBtn.activeSelf);
		ui.Double = true;
		Assert.True(ui.mDoubleBtn.activeSelf);

		ui.mPersonalRoomId.gameObject.SetActive(false);
		GameManager.msRoomData.mRoomId = 105;
		// Room 105 keeps the personal room id hidden; room 106 shows it.
		ui.PersonalRoomId = 7;
		Assert.False(ui.mPersonalRoomId.gameObject.activeSelf);
		GameManager.msRoomData.mRoomId = 106;
		ui.PersonalRoomId = 7;
		Assert.True(ui.mPersonalRoomId.gameObject.activeSelf);
		Assert.Equal("房间ID号\r\n7", ui.mPersonalRoomId.text);

		ui.ResetCardGroup(Hand(Dealt));
		ui.TriggleTongPanel(12, new List<TongCard> { Tong(0, 1, 2), Tong(3, 4, 5) });
		ui.TriggleHuPanel(new HuCardStruct { numHu = 27 }, null);
		GameManager.msPlayerData.GetPlayerInfo().dwNumDoublecard = 1;
		// Reset empties the hand and hides the panels and the out button. The double button shows
		// while dwNumDoublecard is 1, unless the room is 105.
		ui.Reset();
		Assert.Empty(Col(0));
		Assert.False(ui.mSelectTongPanel.gameObject.activeSelf || ui.mHuCardPanel.gameObject.activeSelf || ui.mOutCardButton.gameObject.activeSelf);
		Assert.True(ui.mDoubleBtn.activeSelf);
		GameManager.msRoomData.mRoomId = 105;
		ui.Reset();
		Assert.False(ui.mDoubleBtn.activeSelf);
	}

	static TongCard Tong(params int[] cards) => new TongCard { mCard = cards.ToList() };
	static CardUnion U(HuCardUnionType t, params int[] c) => new CardUnion { LinkType = t, mCard = c.ToList() };
	/// <summary>
	/// Counts the children that are active.
	/// </summary>
	static int Shown(Component c) => c.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf);
	static CardGroup[] Groups(Component c) => c.transform.Cast<Transform>().Select(t => t.gameObject.GetComponent<CardGroup>()).ToArray();

	[Fact]
	public void PlayedCards()
	{
		Table();
		var cur = Fill(TestKit.Add<CurOutCard>("Cur"));
		EngineHost.Frame();
		Assert.False(cur.mLeft.gameObject.activeSelf);
		// 12 is value 2, so the right sprite is Card_2.
		cur.SetCard(12);
		Assert.True(cur.mLeft.gameObject.activeSelf && cur.mRight.spriteName == "Card_2");
		GameManager.msSystemData.SetConfig(SystemData.Config.CARD_CONFIG, true);
		// With the large-card setting, 111 is value 22 and uses the LCard name.
		cur.SetCard(111);
		Assert.Equal("LCard_22", cur.mLeft.spriteName);
		cur.SetCard(112);
		// 112 is past the last card id, so both sprites hide.
		Assert.False(cur.mLeft.gameObject.activeSelf || cur.mRight.gameObject.activeSelf);
		cur.SetCard(0);
		cur.SetCard(-1);
		Assert.False(cur.mRight.gameObject.activeSelf);

		var outed = TestKit.Add<OutedCard>("Outed");
		outed.CardGroupPrefab = group;
		for (int i = 0; i < 6; i++) outed.AddCard(i);
		// Six cards fill two groups, five in the first, at x 40 and -40.
		Assert.Equal(new[] { 40f, -40 }, Groups(outed).Select(g => g.transform.localPosition.x));
		Assert.Equal(new[] { 5, 1 }, Groups(outed).Select(Shown));
		outed.Clear();
		for (int i = 0; i < 3; i++) outed.AddCard(i);
		// Clear keeps both groups, and three cards then reuse the first.
		Assert.Equal(new[] { 3, 0 }, Groups(outed).Select(Shown));
	}

	[Fact]
	public void ShownGroups()
	{
		Table();
		var d = ui.mHuCardPanel.mHuGroup;
		d.DiffSpace = 100;
		d.ResetGroup(new List<TongCard> { Tong(0, 1, 2), Tong(3, 4, 5) });
		var hu = new HuCardStruct { numHu = 27, mCardUnionList = { U(HuCardUnionType.SINGLE, 50), U(HuCardUnionType.TWO, 55, 56),
			U(HuCardUnionType.TWOLINK, 60, 65), U(HuCardUnionType.THREE, 70, 71, 72) } };
		ui.TriggleHuPanel(hu, new List<TongCard> { Tong(0, 1, 2) });
		// Tongs come first, then unions: one tong of 3, then unions of 1, 2, 2 and 3 cards.
		Assert.Equal(new[] { 3, 1, 2, 2, 3 }, d.TipGroups.Select(Shown));
		// DiffSpace 100 places the groups 100 apart, starting at 0.
		Assert.Equal(new[] { 0f, 100, 200, 300, 400 }, d.TipGroups.Select(g => g.transform.localPosition.x));
		Assert.Equal("3", ui.mHuCardPanel.mNumPo.text);
		d.ResetGroup(new List<TongCard> { Tong(7) });
		// A shorter reset leaves only the first group active.
		Assert.Equal(new[] { true, false, false, false, false }, d.TipGroups.Select(g => g.gameObject.activeSelf));
		var q = ui.mQingHuPanel.HuCardGroup;
		q.DiffSpace = 100;
		q.mAlignmode = DisplayGroup.AlignMode.ALIGH_RIGHT;
		q.ResetGroup(new List<TongCard> { Tong(0), Tong(1) });
		// Right alignment lays the groups out leftward: 0, then -100.
		Assert.Equal(new[] { 0f, -100 }, q.TipGroups.Select(g => g.transform.localPosition.x));
	}

	[Fact]
	public void SwapRequestCarriesTheAccount()
	{
		Table();
		uint acc = TestKit.Login();
		ui.SwapTong();
		// Request 107 carries the account id as an unsigned int at byte 4.
		Assert.Equal(acc, BitConverter.ToUInt32(Assert.Single(TestKit.Sent(107, acc)), 4));
	}
}
