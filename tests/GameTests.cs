/*
 * The tests play the game through Program's scenes on the stepped clock and judge it by the texts
 * shown, the Man's Talk flag, the camera aspect and the times in the engine log. Every test starts
 * over through Program.Begin, which resets time, log and objects. Dialogue is checked against the
 * MainSence table itself, so the tests hold whatever its words are.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// One class, so that the tests, which share the engine's static state, run one after another.
public class GameTests
{
	static string Text() { return GameObject.Find("TextTalk").GetComponent<TextMesh>().text; }

	static bool Talking() { return GameObject.Find("Man").GetComponent<Animator>().bools["Talk"]; }

	static void Tap(string name) { Engine.Tap(GameObject.Find(name).transform.position); }

	static float[] Played(string name)
	{
		return Engine.log.Where(l => l.text == name + " animation plays").Select(l => l.time).ToArray();
	}

	static string[,] Rows()
	{
		MainSence auntie = GameObject.Find("Main Camera").GetComponent<MainSence>();
		// Reads the private DialogMans table of the MainSence on the camera. After a rename,
		// GetField gives null and this line throws.
		return (string[,])typeof(MainSence).GetField("DialogMans", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(auntie);
	}

	// The stall at 1.5 s, and its greeting done.
	static void Greeted()
	{
		Program.Begin();
		Engine.Wait(4.5f);
	}

	static FoodPresent Dishes()
	{
		Greeted();
		Tap("Btn_WhatEver");
		// The load happens at the end of the tap's own frame, so this extra step is the one that
		// runs the dish scene's Start.
		Engine.Step();
		return GameObject.Find("Main Camera").GetComponent<FoodPresent>();
	}

	[Fact]
	public void IntroLoadsTheStallAfterOneAndAHalfSeconds()
	{
		Program.Begin();
		// Wait stops at 1.48. The step to 1.50 is the frame whose end loads the stall, logged at
		// that time.
		Engine.Wait(1.48f);
		Assert.Null(GameObject.Find("TextTalk"));
		Engine.Step();
		Assert.Equal((1.5f, "load Main Sence"), Engine.log.Last());
	}

	[Fact]
	public void CameraIsSixteenByTenInEachScene()
	{
		Program.Begin();
		Assert.Equal(1.6f, Camera.main.aspect);
		// 1.52 is the first frame after the load at 1.50, so the stall's scripts have run Start.
		Engine.Wait(1.52f);
		Assert.Equal(1.6f, Camera.main.aspect);
		Tap("Btn_WhatEver");
		Engine.Step();
		Assert.Equal(1.6f, Camera.main.aspect);
	}

	[Fact]
	public void AuntieGreetsOneCharacterAtATime()
	{
		Program.Begin();
		Engine.Wait(2.1f);
		Assert.Equal("", Text());
		Engine.Step();
		Assert.Equal(Rows()[0, 0].Substring(0, 1), Text());
		Assert.True(Talking());
		Assert.Empty(Played("Btn_WhatEver"));
		Engine.Wait(3);
		Assert.Equal(Rows()[0, 0], Text());
		Assert.False(Talking());
		Assert.Single(Played("Btn_WhatEver"));
	}

	[Fact]
	public void TappingMsManTypesTheRowsInOrderThenDraws()
	{
		Greeted();
		string[,] rows = Rows();
		for (int row = 1; row <= 8; row++)
		{
			Tap("Ms.Man");
			Engine.Wait(0.04f);
			Tap("Ms.Man");
			Assert.False(GameObject.Find("Ms.Man").GetComponent<BoxCollider2D>().enabled);
			Engine.Wait(8);
			// The last non-empty of the row's four cells is the line left showing. For example, it
			// is index 1 when only cells 0 and 1 hold text.
			Assert.Equal(rows[row, Enumerable.Range(0, 4).Last(c => rows[row, c] != "")], Text());
		}
		Tap("Ms.Man");
		Engine.Wait(8);
		// After row 8 the test accepts any of the 36 cells of rows 0 to 8.
		Assert.Contains(Text(), Enumerable.Range(0, 9).SelectMany(r => Enumerable.Range(0, 4).Select(c => rows[r, c])));
	}

	[Fact]
	public void BowlTypesRowNineUpToItsFirstEmptyCellAndIgnoresTapsWhileTyping()
	{
		Greeted();
		Tap("Bowl");
		Engine.Wait(0.3f);
		Tap("Bowl");
		// At most 200 frames, four seconds, so a row that never finishes fails the assert instead
		// of hanging.
		for (int frames = 0; Text() != Rows()[9, 1] && frames < 200; frames++)
			Engine.Step();
		Engine.Wait(0.1f);
		Assert.Equal(Rows()[9, 1], Text());
		Assert.False(Talking());
	}

	[Fact]
	public void MenuTypesRowTen()
	{
		Greeted();
		Tap("Menu");
		Engine.Wait(3);
		Assert.Equal(Rows()[10, 0], Text());
	}

	[Fact]
	public void TapWithNoColliderDoesNothing()
	{
		Greeted();
		int said = Engine.log.Count;
		// No collider lies within half a unit of TextTalk, so the tap hits nothing and the log
		// must not grow.
		Tap("TextTalk");
		Engine.Wait(3);
		Assert.Equal(Rows()[0, 0], Text());
		Assert.Equal(said, Engine.log.Count);
	}

	[Fact]
	public void BtnWhatEverLoadsTheDishScene()
	{
		Greeted();
		Tap("Btn_WhatEver");
		// The load runs at the end of the tap's frame, so it is already the last log line without
		// another step.
		Assert.Equal("load FoodPresent", Engine.log.Last().text);
		Assert.NotNull(GameObject.Find("Text_Food"));
	}

	[Fact]
	public void DishSceneRollsOneOfFiftySixDishesAndRevealsItStaggered()
	{
		FoodPresent present = Dishes();
		float start = Engine.time;
		Assert.Equal(56, present.FoodName.Length);
		Assert.InRange(present.NumberFromRandom, 0, 55);
		Assert.Equal(present.FoodName[present.NumberFromRandom], GameObject.Find("Text_Food").GetComponent<TextMesh>().text);
		Assert.Equal(present.FoodName[present.NumberFromRandom], GameObject.Find("FoodPicture").GetComponent<SpriteRenderer>().sprite.name);
		Engine.Wait(4);
		Assert.Equal(new[] { start }, Played("Text1"));
		Assert.Equal(new[] { start }, Played("Text2"));
		// The third argument compares to three decimal places.
		Assert.Equal(start + 2.7f, Played("FoodPicture").Single(), 3);
		// Reveals land on frame boundaries, so each check allows one step of lateness.
		Assert.InRange(Played("showFoodName").Single() - start, 3.07f, 3.07f + Engine.step);
		Assert.InRange(Played("Btn_Select").Single() - start, 3.57f, 3.57f + Engine.step);
		Assert.Equal(Played("Btn_Select"), Played("Btn_Change"));
	}

	[Fact]
	public void DishSceneShowsASmartBannerAtTheBottom()
	{
		Dishes();
		Assert.Contains(Engine.log, l => l.text.EndsWith(" SmartBanner Bottom shown"));
	}

	[Fact]
	public void BtnChangeRollsAgainFromTheStartLayout()
	{
		Greeted();
		Tap("Btn_WhatEver");
		string[] moved = { "Text1", "Text2", "FoodPicture", "showFoodName", "Btn_Change", "Btn_Select" };
		Vector3[] start = moved.Select(n => GameObject.Find(n).transform.position).ToArray();
		Engine.Wait(4);
		for (int i = 0; i < moved.Length; i++)
			GameObject.Find(moved[i]).transform.position = new Vector3(9 + i, 9, 0);
		Tap("Btn_Change");
		Engine.Step();
		Assert.Equal(start, moved.Select(n => GameObject.Find(n).transform.position).ToArray());
		FoodPresent present = GameObject.Find("Main Camera").GetComponent<FoodPresent>();
		Assert.Equal(present.FoodName[present.NumberFromRandom], GameObject.Find("Text_Food").GetComponent<TextMesh>().text);
		Assert.Equal(Engine.time, Played("Text1").Last());
	}

	[Fact]
	public void BtnSelectHidesTheBannerAndTheAuntieGreetsAgain()
	{
		Dishes();
		Tap("Btn_Select");
		Assert.EndsWith(" hidden", Engine.log[Engine.log.Count - 3].text);
		Assert.Equal("load Main Sence", Engine.log.Last().text);
		Engine.Wait(3);
		Assert.Equal(Rows()[0, 0], Text());
	}
}
