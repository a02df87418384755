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

	// Fills each empty object or component field with a new child of that name, as the scene holds it.
	static T Fill<T>(T c, int depth = 3) where T : Component
	{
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

	// The table of the issue: eight hand columns 100 apart, the out-card button and the panels.
	MainPlayerTableUI Table()
	{
		TestKit.StartGame();
		TestKit.Dialog();
		EngineHost.SetScreen(960, 640);
		var pre = new GameObject("Prefabs");
		pre.SetActive(false);
		sprite = TestKit.Add<UISprite>("Sprite", pre.transform).gameObject;
		var item = TestKit.Add<UISprite>("Card", pre.transform).gameObject;
		item.AddComponent<CoCardItem>();
		var cg = TestKit.Add<CardGroup>("Group", pre.transform);
		cg.mCardPrefab = sprite;
		group = cg.gameObject;
		var tong = Fill(TestKit.Add<TongGroup>("Tong", pre.transform));
		tong.mCardGroup.mCardPrefab = sprite;

		var root = new GameObject("Table");
		root.SetActive(false);
		ui = TestKit.Add<MainPlayerTableUI>("UI", root.transform);
		mgr = ui.mCardGroupMgr = TestKit.Add<CoCardGroupManager>("Hand", ui);
		mgr.mCardGroup = new CoCardGroup[8];
		for (int i = 0; i < 8; i++)
		{
			var g = mgr.mCardGroup[i] = TestKit.Add<CoCardGroup>("Col" + i, mgr);
			g.transform.localPosition = new Vector3(i * 100, 0, 0);
			g.mItemPrefab = item;
			g.mInsertButton = TestKit.Add<LibClickEnableWidget>("Insert", g);
		}
		ui.mOutCardButton = TestKit.Add<LibClickEnableWidget>("OutCardButton", ui);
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
		var b = Enumerable.Range(0, 23).Select(i => new List<int>()).ToArray();
		foreach (int id in ids.OrderBy(x => x)) b[id / 5].Add(id);
		return b;
	}

	// A four (5), three-links 0-2, 6-8, 9-11, 12-14, two-links 3-4, 15-16, singles 19, 21 and a wild card.
	static readonly int[] Dealt = { 25, 26, 27, 28, 0, 5, 10, 30, 35, 40, 45, 50, 55, 60, 65, 70, 15, 20, 75, 80, 95, 105, 110 };

	CoCardItem[] Items(int col) => mgr.mCardGroup[col].transform.Cast<Transform>().Select(t => t.gameObject.GetComponent<CoCardItem>()).Where(c => c != null).OrderBy(c => c.Pos).ToArray();
	int[] Col(int col) => Items(col).Select(c => c.Card).ToArray();

	[Fact]
	public void HandSortsFoursThenLinksThenSingles()
	{
		Table();
		var log = new StringWriter();
		var old = Console.Out;
		Console.SetOut(log);
		ui.ResetCardGroup(Hand(Dealt));
		Console.SetOut(old);
		Assert.DoesNotContain("error", log.ToString());
		Assert.Equal(new[] { 25, 26, 27, 28 }, Col(0));
		Assert.Equal(new[] { 0, 5, 10 }, Col(1));
		Assert.Equal(new[] { 15, 20 }, Col(5));
		Assert.Equal(new[] { 75, 80 }, Col(6));
		Assert.Equal(new[] { 95, 105, 110 }, Col(7));
		Assert.Equal(Dealt.OrderBy(x => x), Enumerable.Range(0, 8).SelectMany(Col).OrderBy(x => x));
	}
}
