/*
 * Checks screen fitting and touch widgets on a bare engine scene. NewScreen resets the engine,
 * sets a screen size and clears LibGameScreen's cached statics, so the scales follow the new size.
 * Touch replays the messages a widget gets from a press with drags. The tests read the scales, the
 * positions widgets give objects, and the ids a receiver gets.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ScreenAndWidgetTests
{
	/// <summary>
	/// Keeps the last id it got, either through the OnWidgetClick override or the private OnPick
	/// that buttons call by name; -1 means none yet.
	/// </summary>
	class Picker : LibClickResponseWidget
	{
		public int Got = -1;
		public override void OnWidgetClick(int ID) { Got = ID; }
		void OnPick(int id) { Got = id; }
	}

	// A new scene on a screen of that size, with LibGameScreen's cached scales cleared.
	static void NewScreen(int width, int height)
	{
		EngineHost.Reset();
		EngineHost.SetScreen(width, height);
		// Static fields survive EngineHost.Reset, so they are set back here for each new screen.
		foreach (string f in new[] { "msWidthScale", "msHeightScale", "msfConvertRatio" })
			typeof(LibGameScreen).GetField(f, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, -1f);
	}

	// As NGUI sends them: press, a drag event per frame, release, click.
	static void Touch(Component c, params Vector2[] moves)
	{
		c.gameObject.SendMessage("OnPress", true);
		foreach (Vector2 d in moves)
		{
			EngineHost.Frame();
			c.gameObject.SendMessage("OnDrag", d);
		}
		c.gameObject.SendMessage("OnPress", false);
		c.gameObject.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// For 1136x640 the width scale is 1136/960, about 1.1833, and the height scale is 1. For
	/// 1024x768 the scales are 1 and 1.125, and the ratio is 0.9375.
	/// </summary>
	[Theory]
	[InlineData(1136, 640, 1136 / 960f, 1f, 1f)]
	[InlineData(1024, 768, 1f, 1.125f, 0.9375f)]
	public void ScreenFitting(int width, int height, float ws, float hs, float ratio)
	{
		NewScreen(width, height);
		Assert.Equal(ws, LibGameScreen.WidthScale, 4);
		Assert.Equal(hs, LibGameScreen.HeightScale, 4);
		Assert.Equal(10 * ratio, LibGameScreen.ScreenSizeToGameSize(10), 4);
		GameObject go = new GameObject("Panel");
		go.transform.localPosition = new Vector3(100, 100, 0);
		go.transform.localScale = new Vector3(2, 2, 1);
		go.AddComponent<LibAnchorRatio>();
		go.AddComponent<LibStretchWidth>().IsStretchHeight = true;
		EngineHost.Frame();
		EngineHost.Frame();
		// Both fitting components have removed themselves within the two frames.
		Assert.Null(go.GetComponent<LibAnchorRatio>());
		Assert.Null(go.GetComponent<LibStretchWidth>());
		// The position grows by the larger scale over the smaller. For 1136x640 that makes x about
		// 118.33 and y 100; for 1024x768, x is 100 and y is 112.5.
		Assert.Equal(100 * Math.Max(1, ws / hs), go.transform.localPosition.x, 3);
		Assert.Equal(100 * Math.Max(1, hs / ws), go.transform.localPosition.y, 3);
		Assert.Equal(2 * ws, go.transform.localScale.x, 4);
		Assert.Equal(2 * hs, go.transform.localScale.y, 4);
	}

	[Fact]
	public void Clicks()
	{
		NewScreen(960, 640);
		Picker picker = TestKit.Add<Picker>("Receiver");
		LibClickEnableWidget button = TestKit.Add<LibClickEnableWidget>("Button");
		button.eventReceiver = picker.gameObject;
		button.functionName = "OnPick";
		button.SetID(7);
		// The button's OnClick calls functionName on eventReceiver with the id set by SetID.
		button.gameObject.SendMessage("OnClick");
		Assert.Equal(7, picker.Got);
		TextWriter stdout = Console.Out, log = new StringWriter();
		Console.SetOut(log);
		// An unknown handler name must write nothing to the console.
		button.functionName = "NoSuchMethod";
		button.OnClick();
		Console.SetOut(stdout);
		Assert.Equal("", log.ToString());

		LibDragAndClickWidget card = TestKit.Add<LibDragAndClickWidget>("Card");
		LibDragMoveWidget hand = TestKit.Add<LibDragMoveWidget>("Hand");
		hand.mMaxPos = 1000;
		card.DragWidget = hand;
		card.ClickResWidget = picker;
		card.ID = 3;
		// A touch with no drag is a click: it goes to ClickResWidget with the card's ID, or to
		// clickFuntionName on clickEventReceiver when that is null.
		Touch(card);
		Assert.Equal(3, picker.Got);
		card.ClickResWidget = null;
		card.clickEventReceiver = picker.gameObject;
		card.clickFuntionName = "OnPick";
		card.ID = 4;
		Touch(card);
		Assert.Equal(4, picker.Got);
		picker.Got = -1;
		// A touch with a drag moves the hand by the drag's x, 30, and sends no click.
		Touch(card, new Vector2(30, 0));
		Assert.Equal(-1, picker.Got);
		Assert.Equal(30, hand.transform.localPosition.x);
	}

	[Fact]
	public void DragScrolling()
	{
		NewScreen(1024, 768);
		LibDragMoveWidget list = TestKit.Add<LibDragMoveWidget>("List");
		list.mMinPos = -2000;
		LibDragEnableWidget area = TestKit.Add<LibDragEnableWidget>("DragArea");
		area.DragWidget = list;
		// Slow drag past the upper limit: it springs back and rests on it.
		Touch(area, new Vector2(16, 40), new Vector2(16, 40), new Vector2(16, 40));
		// Three drags of 16 take x past 30, beyond the rest position 0.
		Assert.True(list.transform.localPosition.x > 30);
		EngineHost.RunUntil(() => false, 300, 1 / 60f, 0);
		Assert.Equal(new Vector3(0, 0, 0), list.transform.localPosition);
		// Quick drag: along x only, then it keeps moving until friction stops it.
		Touch(area, new Vector2(-32, 50), new Vector2(-32, 50));
		// Two drags of -32 leave x at -60 and y at 0; the move then continues on the next frame.
		Assert.Equal(new Vector3(-60, 0, 0), list.transform.localPosition);
		EngineHost.Frame();
		Assert.True(list.transform.localPosition.x < -60);
		EngineHost.RunUntil(() => false, 300, 1 / 60f, 0);
		// After 300 frames the list has stopped: one more frame leaves x the same, resting between
		// -1000 and -400.
		float x = list.transform.localPosition.x;
		EngineHost.Frame();
		Assert.Equal(x, list.transform.localPosition.x);
		Assert.InRange(x, -1000, -400);
	}
}
