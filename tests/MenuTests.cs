// Main menu, options, level select, loading screen.
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void OpensOnTheMainMenuWithOnePanelAtATime ()
	{
		var game = Player.Start ();
		// A fresh start opens on the main menu.
		Assert.StartsWith ("== mainMenu", game.Screen ());
		var options = game.Do ("send menu MenuButt");
		// The options panel replaces the level panel, and the level panel replaces the options
		// panel in turn.
		Assert.Contains ("Sound volume : 0.5", options);
		Assert.DoesNotContain ("'play'", options);
		var levels = game.Do ("send menu MenuPlay");
		Assert.Contains ("'play'", levels);
		Assert.DoesNotContain ("Sound volume", levels);
		// The saved volume is 5 while the label shows 0.5.
		Assert.Equal (5, PlayerPrefs.GetFloat ("soundVolum"));
		Assert.Equal (0, PlayerPrefs.GetFloat ("shadowQuality"));
	}

	[Fact]
	public void OptionsAreSavedAndKeptOnTheNextStart ()
	{
		var game = Player.Start ();
		game.Do ("send menu MenuButt");
		// The first two controls on the options panel are the volume and shadow sliders.
		Rect volume = GUI.controls[0].rect, shadows = GUI.controls[1].rect;
		// Drags from one pixel in to 80% and 70% of each slider's width give a volume of 0.8 and
		// medium shadows.
		game.Do ($"drag {volume.x + 1} {volume.y + 5} {volume.x + volume.width * 0.8f} {volume.y + 5}",
			$"drag {shadows.x + 1} {shadows.y + 5} {shadows.x + shadows.width * 0.7f} {shadows.y + 5}", "wait 0.1");
		Assert.Contains ("Sound volume : 0.8", game.Screen ());
		Assert.Contains ("Shadow quality : medium", game.Screen ());
		Assert.Equal (0.8f, AudioListener.volume, 2);
		game.Do ("quit");
		game.Quit ();

		// Starting with fresh set to false keeps the preferences file, so the values saved here
		// come back.
		var again = Player.Start (fresh: false).Do ("send menu MenuButt");
		Assert.Contains ("Sound volume : 0.8", again);
		Assert.Contains ("Shadow quality : medium", again);
	}

	[Fact]
	public void LevelSelectBrowsesSetsDifficultyAndPlays ()
	{
		var game = Player.Start ();
		game.Do ("send menu MenuPlay");
		Assert.Contains ("Box 'lvl 2'", game.Click (">"));
		Assert.Contains ("Box 'lvl 1'", game.Click ("<"));
		// Control takes the last control whose text is "1", which is the difficulty slider.
		var slider = Player.Control ("1").rect;
		Assert.Contains ("Difficulty : hard", game.Do ($"drag {slider.x + 1} {slider.y + 5} {slider.x + slider.width * 0.75f} {slider.y + 5}", "wait 0.1"));
		// Hard is stored as 1.4.
		Assert.Equal (1.4f, PlayerPrefs.GetFloat ("difficulte"), 1);
		game.Click (">");
		// Play shows the loading screen first and the level one frame later.
		Assert.StartsWith ("== loadingLevel", game.Do (Player.Press ("play")));
		Assert.StartsWith ("== lvl2", game.Do ("wait 0.02"));
	}

	[Fact]
	public void LevelsPastFourNeedTheFullVersion ()
	{
		var game = Player.Start ();
		game.Do ("send menu MenuPlay");
		// Four clicks from level 1 reach level 5.
		for (int i = 0; i < 4; i++) game.Click (">");
		var screen = game.Screen ();
		Assert.Contains ("Box 'lvl 5'", screen);
		Assert.Contains ("Box 'you need full version'", screen);
		Assert.Contains ("Box 'Lock'", screen);
		// Pressing play on a locked level stays on the main menu.
		game.Click ("play");
		Assert.StartsWith ("== mainMenu", game.Do ("wait 0.1"));
		// Loading the level directly also sends the game back to the menu.
		Assert.StartsWith ("== mainMenu", game.Do ("load lvl5", "load 5", "wait 0.1"));
	}

	[Fact]
	public void LoadingScreenShowsTheLevelAndLoadsIt ()
	{
		var game = Player.Start ();
		game.Do ("send menu MenuPlay");
		game.Click (">");
		game.Click (">");
		game.Do (Player.Press ("play"));
		// The image is taken while the loading screen is showing, before the level replaces it.
		var image = GameObject.Find ("image").GetComponent<SpriteRenderer> ();
		Assert.StartsWith ("== lvl3", game.Do ("wait 0.02"));
		Assert.Equal ("lvl3", image.sprite.name);
	}
}
