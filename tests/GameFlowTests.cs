// Pause, end of a level, tutorial, unit orders, scenery.
using System.Linq;
using UnityEngine;
using Xunit;

public class GameFlowTests
{
	/// <summary>
	/// The world origin, which is open ground where towers can be built in the levels these tests
	/// play.
	/// </summary>
	static readonly Vector3 Center = new Vector3 (0, 0, 0);

	[Fact]
	public void PauseFreezesPlayUntilResumeAndOffersRestartAndMenu ()
	{
		var game = Player.Start ();
		// One second into level 2 the countdown reads 4, so the first wave is due five seconds in.
		game.Play (2, "wait 1");
		var paused = game.Click ("pause");
		foreach (var button in new[] { "'main menu'", "'restart'", "'resume'" }) Assert.Contains ("Button " + button, paused);
		// Two seconds pass while paused and the countdown still reads 4, so play is frozen.
		Assert.Contains ("wave 1/5 next in 4", game.Do ("wait 2"));
		Assert.Contains ("'resume'", game.Click ("pause"));
		game.Click ("resume");
		// After resume, the same two seconds take the countdown from 4 to 2.
		Assert.Contains ("wave 1/5 next in 2", game.Do ("wait 2"));
		// The tower costs cash, so the 300 seen after restart shows that the level started over
		// instead of continuing.
		game.Build (0, Center);
		game.Click ("pause");
		var restarted = game.Click ("restart");
		Assert.StartsWith ("== lvl2", restarted);
		Assert.Contains ("Label 'Cash 300'", game.Do ("wait 0.1"));
		game.Click ("pause");
		// Press sends the click with no frame after it, so the loading scene shows first and the
		// main menu appears one 0.1 s frame later.
		game.Do (Player.Press ("main menu"));
		Assert.StartsWith ("== loadingLevel", game.Screen ());
		Assert.StartsWith ("== mainMenu", game.Do ("wait 0.1"));
	}

	/// <summary>
	/// Plays a level to its end with one gun tower at the centre, upgraded twice, and returns the
	/// screen one frame after the end flag is set. It does not check whether the level was won or
	/// lost; callers do that.
	/// </summary>
	static string Win (Example.Game game, int level)
	{
		game.Play (level);
		game.Build (0, Center);
		// A placed tower is finished about 3.2 s later (see LevelTests), so after 3.5 s it can be
		// selected and upgraded.
		game.Do ("wait 3.5");
		game.ClickAt (Center);
		for (int i = 0; i < 2; i++) game.ClickObject ("buttonUpgrade");
		// Until runs 50 frames of 0.02 s for each second, so this waits at most 7500 frames.
		Assert.True (game.Until (() => Player.Find<endGameSC> ("game").endGame, 150));
		return game.Do ("wait 0.1");
	}

	[Fact]
	public void WinningUnlocksTheLevelAndNextLoadsTheFollowingOne ()
	{
		var game = Player.Start ();
		// This is set after Start, because Start deletes the saved preferences; it lets levels
		// past four be played.
		PlayerPrefs.SetInt ("fullversion", 1);
		Win (game, 4);
		var screen = Win (game, 5);
		Assert.Contains ("Texture 'win'", screen);
		// Winning level 4 and then level 5 records 5.
		Assert.Equal (5, PlayerPrefs.GetInt ("lvlDeblock"));
		game.Do (Player.Press ("next"));
		Assert.StartsWith ("== lvl6", game.Do ("wait 0.1"));
		game.Do ("load mainMenu", "send menu MenuPlay");
		// Five clicks from level 1 reach level 6, which is open because level 5 was won; the next
		// click shows level 7, which is locked.
		for (int i = 0; i < 5; i++) game.Click (">");
		Assert.DoesNotContain ("'Lock'", game.Screen ());
		Assert.Contains ("'Lock'", game.Click (">"));
		Win (game, 2);
		// Winning a lower level leaves the record at 5 instead of lowering it to 2.
		Assert.Equal (5, PlayerPrefs.GetInt ("lvlDeblock"));
	}

	[Fact]
	public void LosingEveryLifeEndsInDefeat ()
	{
		var game = Player.Start ();
		// No tower is built, so units get through until every life is gone.
		game.Play (2);
		Assert.True (game.Until (() => Player.Find<endGameSC> ("game").endGame, 150));
		var screen = game.Do ("wait 0.1");
		Assert.Contains ("Label 'Life 0'", screen);
		Assert.Contains ("Texture 'defeat'", screen);
		Assert.Contains ("Button 'restart'", screen);
		// The end screen stops time by setting timeScale to zero.
		Assert.Equal (0, Time.timeScale);
		// Two short frames after the exit press are needed before the main menu shows.
		game.Do (Player.Press ("exit"), "wait 0.02");
		Assert.StartsWith ("== mainMenu", game.Do ("wait 0.02"));
	}

	[Fact]
	public void TutorialWaitsBehindItsHelpAndComesBackAtEachMoment ()
	{
		var game = Player.Start ();
		var screen = game.Play (1, "wait 1");
		Assert.Contains ("Stop the units", screen);
		// After one second the countdown still reads 5, because it waits while the help text is
		// up.
		Assert.Contains ("wave 1/5 next in 5", screen);
		Assert.Contains ("costs a life", game.Click ("[next]"));
		game.Click ("[next]");
		// Two [next] clicks close this help, and the prompt stays gone while the level runs.
		Assert.DoesNotContain ("[next]", game.Do ("wait 1"));
		game.Build (0, Center);
		// Building the first tower brings up the next help at once.
		Assert.Contains ("Your first tower is up.", game.Do ("wait 0.1"));
		game.Click ("[next]");
		game.Click ("[next]");
		// The help comes back about five seconds later, when the first wave is due.
		Assert.Contains ("Here comes the first wave.", game.Do ("wait 5"));
		game.Click ("[next]");
		game.Click ("[next]");
		game.Do ("wait 3");
		// Selecting the finished tower opens its info help.
		Assert.Contains ("This is your tower's info.", game.ClickAt (Center));
		game.Click ("[next]");
		game.Click ("[next]");
		// Waits up to 60 s for the next help, which is the one for wave 3.
		Assert.True (game.Until (() => game.Screen ().Contains ("[next]"), 60));
		Assert.Contains ("Wave 3", game.Screen ());
	}

	[Fact]
	public void UnitOrdersMoveTheSelectedUnit ()
	{
		var game = Player.Start ();
		game.Do ("load units");
		var unit = GameObject.Find ("unit1");
		game.ClickAt (unit.transform.position);
		game.ClickAt (new Vector3 (3, 0, 4));
		game.Do ("wait 3");
		// In three seconds unit1 reaches the ordered point (3, 4) to one decimal place on x and z,
		// while unit2, which was not selected, stays at x 2.
		Assert.Equal (3, unit.transform.position.x, 1);
		Assert.Equal (4, unit.transform.position.z, 1);
		Assert.Equal (2, GameObject.Find ("unit2").transform.position.x);
	}

	[Fact]
	public void TreesGetASizeAndTurnAndTheGunSpins ()
	{
		var game = Player.Start ();
		game.Play (2);
		// Each tree has a size between 0.8 and 1.2, and the size is the same on x and z.
		foreach (var tree in Object.FindObjectsOfType (typeof (arbreRotSC)).Cast<arbreRotSC> ()) {
			Assert.InRange (tree.transform.localScale.x, 0.8f, 1.2f);
			Assert.Equal (tree.transform.localScale.x, tree.transform.localScale.z);
		}
		// At least two trees face different ways.
		Assert.True (Object.FindObjectsOfType (typeof (arbreRotSC)).Cast<arbreRotSC> ().Select (t => t.transform.eulerAngles.y).Distinct ().Count () > 1);
		game.Build (0, Center);
		var barrel = GameObject.Find ("barrel").transform;
		float before = barrel.eulerAngles.z;
		game.Do ("wait 0.1");
		// 36 degrees in 0.1 s is a spin of 360 degrees a second. DeltaAngle takes the signed
		// shortest difference, so wrapping past 360 does not break the check.
		Assert.Equal (36, Mathf.DeltaAngle (before, barrel.eulerAngles.z), 0);
	}
}
