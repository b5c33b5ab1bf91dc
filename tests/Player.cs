// Drives the example as a player does: typed commands, and clicks on what the screen shows.
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

static class Player
{
	// A new start; fresh drops the saved preferences first.
	public static Game Start (bool fresh = true)
	{
		if (fresh) File.Delete ("PlayerPrefs.txt");
		return new Game ();
	}

	public static string Do (this Game game, params string[] commands)
	{
		foreach (var c in commands) game.Run (c);
		return game.Screen ();
	}

	public static GUI.Control Control (string text) => GUI.controls.Last (c => c.text == text);

	// The click on a control, then one frame so the screen shows what it did.
	public static string Click (this Game game, string text) => game.Do (Press (text), "wait 0.02");
	public static string Press (string text)
	{
		var r = Control (text).rect;
		return $"click {r.x + r.width / 2} {r.y + r.height / 2}";
	}

	// Starts level n as a player does: level select, `>` to it, play, then the loading screen and
	// the level's first frame; then the given commands.
	public static string Play (this Game game, int level, params string[] then)
	{
		game.Do ("load mainMenu", "send menu MenuPlay");
		for (int i = 1; i < level; i++) game.Click (">");
		game.Do (Press ("play"), "wait 0.04");
		return game.Do (then);
	}

	// Where a world point is on screen, from the top-left.
	public static string At (Vector3 world)
	{
		var p = Camera.main.WorldToScreenPoint (world);
		return $"{p.x} {Screen.height - p.y}";
	}

	public static string ClickAt (this Game game, Vector3 world) => game.Do ("click " + At (world), "wait 0.1");

	// Clicks a named object where it is on screen, then one frame.
	public static string ClickObject (this Game game, string name) => game.Do ("click " + At (GameObject.Find (name).transform.position), "wait 0.02");

	// Opens the build panel and drags tower i (gun, missile, laser, heal) onto a world point.
	public static string Build (this Game game, int tower, Vector3 world)
	{
		if (!GUI.controls.Any (c => c.kind == "RepeatButton")) game.Do ("click 128 976", "wait 1");
		var r = GUI.controls.Where (c => c.kind == "RepeatButton").ElementAt (tower).rect;
		return game.Do ($"drag {r.x + r.width / 2} {r.y + r.height / 2} " + At (world));
	}

	// Plays on a frame at a time until the condition holds, for at most the given seconds.
	public static bool Until (this Game game, System.Func<bool> condition, float seconds)
	{
		for (int i = 0; i < seconds * 50 && !condition (); i++) game.Run ("wait 0.02");
		return condition ();
	}

	public static T Find<T> (string tag) where T : Component => GameObject.FindGameObjectWithTag (tag).GetComponent<T> ();
	public static T[] All<T> (string tag) where T : Component => GameObject.FindGameObjectsWithTag (tag).Select (o => o.GetComponent<T> ()).ToArray ();
}
