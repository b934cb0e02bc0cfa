// The host: does the engine's part for `dotnet run`. It lays out in code the objects that the scripts look up,
// scene by scene, and plays frames from typed commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Reads commands until input ends and prints the scene state after each one.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Begin();
		Report();
		string line;
		// ReadLine gives null at the end of input, which ends the loop. A report follows every
		// accepted command. A line that matches neither command prints the usage and skips the
		// report.
		while ((line = Console.ReadLine()) != null)
		{
			// Splitting into at most two parts keeps a name with spaces whole, so "tap Main
			// Camera" gives the words tap and Main Camera.
			string[] words = line.Trim().Split(' ', 2);
			// Seconds are parsed with the invariant culture, so "0.5" reads as half a second
			// whatever the machine's locale.
			float seconds;
			// A tap lands at the named object's position, so it hits the first enabled collider
			// within half a unit of that spot. An unknown name falls through to the usage line.
			if (words[0] == "tap" && words.Length == 2 && GameObject.Find(words[1]) != null)
				Engine.Tap(GameObject.Find(words[1]).transform.position);
			else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
				Engine.Wait(seconds);
			else
			{
				Console.WriteLine("tap NAME | wait SECONDS");
				continue;
			}
			Report();
		}
	}

	public static void Begin()
	{
		// The order fixes the indices 0, 1 and 2 that a load by number uses, and the names must
		// match a load by name. The first scene is laid out and given its first frame here.
		Engine.Begin(("Intro", Intro), ("Main Sence", Stall), ("FoodPresent", Dishes));
	}

	static void Report()
	{
		Console.WriteLine("[" + Engine.time.ToString("0.00") + "] aspect " + Camera.main.aspect);
		foreach (string name in new[] { "TextTalk", "Text_Food" })
			if (GameObject.Find(name) != null)
				Console.WriteLine("  " + name + ": " + GameObject.Find(name).GetComponent<TextMesh>().text);
		if (GameObject.Find("FoodPicture") != null)
			Console.WriteLine("  FoodPicture: " + GameObject.Find("FoodPicture").GetComponent<SpriteRenderer>().sprite?.name);
	}

	static GameObject Place(string name, float x, float y)
	{
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, 0);
		return o;
	}

	static GameObject MainCamera()
	{
		GameObject cam = Place("Main Camera", 0, 10);
		cam.AddComponent<Camera>();
		cam.AddComponent<AdjustScreen>();
		return cam;
	}

	/// <summary>
	/// A button gets a collider so a tap can hit it, and an Animation so a script can play it.
	/// </summary>
	static GameObject Button(string name, float x, float y)
	{
		GameObject o = Place(name, x, y);
		o.AddComponent<BoxCollider2D>();
		o.AddComponent<Animation>();
		return o;
	}

	static void Intro()
	{
		MainCamera().AddComponent<IntroScript>();
	}

	static void Stall()
	{
		MainCamera().AddComponent<MainSence>();
		Place("TextTalk", 0, 3).AddComponent<TextMesh>();
		Place("Man", -3, 2).AddComponent<Animator>();
		Place("Ms.Man", -3, 0).AddComponent<BoxCollider2D>();
		Place("Bowl", 0, -2).AddComponent<BoxCollider2D>();
		Place("Menu", 3, 0).AddComponent<BoxCollider2D>();
		Button("Btn_WhatEver", 3, -3);
	}

	// FoodName and FoodPicture are filled as Unity's inspector would: a name a line, and a blank sprite a dish.
	static void Dishes()
	{
		FoodPresent present = MainCamera().AddComponent<FoodPresent>();
		// Each line of data/FoodName.txt beside the built program is one dish. A missing file
		// throws here.
		present.FoodName = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "data", "FoodName.txt"));
		present.FoodPicture = present.FoodName.Select(n => new Sprite { name = n }).ToArray();
		Place("Text1", 0, 4).AddComponent<Animation>();
		Place("Text2", 0, 3).AddComponent<Animation>();
		GameObject picture = Place("FoodPicture", 0, 1);
		picture.AddComponent<SpriteRenderer>();
		picture.AddComponent<Animation>();
		Place("showFoodName", 0, -1).AddComponent<Animation>();
		Place("Text_Food", 0, -1.5f).AddComponent<TextMesh>();
		Button("Btn_Change", -2, -3);
		Button("Btn_Select", 2, -3);
	}
}
