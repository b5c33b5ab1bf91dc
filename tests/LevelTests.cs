// Level start, HUD, building, camera pan, waves, units walking.
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// Open ground takes towers; the road at z -3 refuses them.
	/// </summary>
	static readonly Vector3 OpenGround = new Vector3 (0, 0, 0), Road = new Vector3 (0, 0, -3);

	[Fact]
	public void LevelStartAppliesTheSavedOptions ()
	{
		var game = Player.Start ();
		game.Play (2, "wait 0.1");
		// With fresh preferences the level uses vertex-lit rendering and quality level 0.
		Assert.Equal (RenderingPath.VertexLit, Camera.main.renderingPath);
		Assert.Equal (0, QualitySettings.GetQualityLevel ());

		game.Do ("load mainMenu", "send menu MenuButt");
		var shadows = GUI.controls[1].rect;
		// Drags the shadow slider from one pixel in to 70% of its width, which the options panel
		// shows as medium.
		game.Do ($"drag {shadows.x + 1} {shadows.y + 5} {shadows.x + shadows.width * 0.7f} {shadows.y + 5}");
		var screen = game.Play (2, "wait 0.1", "objects");
		// Medium shadows switch the level to deferred lighting and quality level 2.
		Assert.Equal (RenderingPath.DeferredLighting, Camera.main.renderingPath);
		Assert.Equal (2, QualitySettings.GetQualityLevel ());
		// The default volume of 0.5 is applied to the listener.
		Assert.Equal (0.5f, AudioListener.volume);
		Assert.DoesNotContain ("GUIText", screen);
		// The level creates a music object and has no GUIText.
		Assert.Contains ("object musick(Clone)", screen);
	}

	[Fact]
	public void HudShowsCashLifeAndTheWaveCountdown ()
	{
		var game = Player.Start ();
		var screen = game.Play (2, "wait 1");
		Assert.Contains ("Label 'Cash 300'", screen);
		Assert.Contains ("Label 'Life 10'", screen);
		// One second in, the countdown shows 4, so the first wave comes at five seconds.
		Assert.Contains ("Label 'wave 1/5 next in 4'", screen);
		Assert.Contains ("Button 'build'", screen);
		Assert.Contains ("Label '150'", screen);
		// Play reloads level 2; 5.1 s later the first wave has come and the label names wave 2.
		Assert.Contains ("Label 'wave 2/5'", game.Play (2, "wait 5.1"));
	}

	[Fact]
	public void ADraggedTowerIsBuiltPaidAndRises ()
	{
		var game = Player.Start ();
		// The point 128 976 opens the build panel, as Player.Build does.
		game.Play (2, "click 128 976", "wait 1");
		var button = GUI.controls.First (c => c.kind == "RepeatButton").rect;
		// GUI rects count y from the top and Input counts it from the bottom of a 1080-high
		// screen, hence 1080 minus y; the press lands 90 pixels right and down from the button's
		// corner.
		Input.mousePosition = new Vector3 (button.x + 90, 1080 - button.y - 90, 0);
		Input.mouseDown = true;
		for (int i = 0; i < 10; i++) Engine.Frame ();
		// Moves the pointer over a world point, runs two frames so the ghost follows it, and reads
		// the ghost's tint.
		Color Tint (Vector3 at)
		{
			Input.mousePosition = Camera.main.WorldToScreenPoint (at);
			Engine.Frame ();
			Engine.Frame ();
			return GameObject.Find ("ghostModel").GetComponent<Renderer> ().material.GetColor ("_TintColor");
		}
		// The ghost turns red over the road and green over open ground.
		Assert.Equal (1, Tint (Road).r);
		Assert.Equal (1, Tint (OpenGround).g);
		Input.mouseDown = false;
		// Releasing the button drops the tower at the last point, which is open ground.
		var screen = game.Do ("wait 0.1");

		// A gun tower costs 100 of the starting 300.
		Assert.Contains ("Label 'Cash 200'", screen);
		var tower = Player.Find<towerSC> ("tower");
		Assert.Equal (0, tower.transform.position.x, 2);
		// The tower exists at once but is not finished; its building animation plays about two
		// seconds in, and it is done by about 3.2 s.
		Assert.False (tower.build);
		game.Do ("wait 2");
		Assert.True (tower.animation.IsPlaying ("building"));
		Assert.Equal (1, tower.rotat.position.y, 2);
		game.Do ("wait 1.1");
		Assert.True (tower.build);
	}

	[Fact]
	public void NothingIsBuiltOffBuildableGroundOrWithoutTheCash ()
	{
		var game = Player.Start ();
		game.Play (2);
		game.Build (0, Road);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("tower"));
		// This point, off the buildable area, is refused as well.
		game.Build (0, new Vector3 (-5.7f, 0, -5.6f));
		Assert.Empty (GameObject.FindGameObjectsWithTag ("tower"));
		game.Build (0, OpenGround);
		game.Build (1, new Vector3 (0, 0, 6));
		// The gun at 100 plus tower 1 at 150 leave 50 of the starting 300.
		Assert.Contains ("Label 'Cash 50'", game.Do ("wait 0.1"));
		// With only 50 left, tower 3 is not built, so there are still two towers and the cash is
		// unchanged.
		game.Build (3, new Vector3 (-8, 0, 0));
		Assert.Equal (2, GameObject.FindGameObjectsWithTag ("tower").Length);
		Assert.Contains ("Label 'Cash 50'", game.Do ("wait 0.1"));
	}

	[Fact]
	public void TouchPansTheCameraInsideTheMapBounds ()
	{
		var game = Player.Start ();
		// Dragging a touch 500 px left from the centre moves the camera 10 units on x.
		game.Play (2, "touch 960 540 460 540");
		Assert.Equal (10, Camera.main.transform.position.x, 1);
		game.Do ("touch 960 540 460 540");
		// The second drag stops at the bound: 20 minus 4 times the 1920/1080 aspect, about 12.89.
		Assert.Equal (20 - 1920f / 1080 * 4, Camera.main.transform.position.x, 2);
		game.Do ("touch 460 540 1900 540", "touch 460 540 1900 540");
		// Two long drags the other way stop at the mirror bound, about -12.89.
		Assert.Equal (-20 + 1920f / 1080 * 4, Camera.main.transform.position.x, 2);
		game.Do ("touch 960 900 960 100");
		// An 800 px upward drag moves z to -10.
		Assert.Equal (-10, Camera.main.transform.position.z, 2);
		game.Do ("touch 960 100 960 1000", "touch 960 100 960 1000", "touch 960 100 960 1000");
		// Three downward drags stop at the bound of 10, and the camera height stays at 10.
		Assert.Equal (10, Camera.main.transform.position.z, 2);
		Assert.Equal (10, Camera.main.transform.position.y);
	}

	[Fact]
	public void WavesSpawnScaledUnitsAndCountDownToTheNext ()
	{
		var game = Player.Start ();
		game.Do ("send menu MenuPlay");
		var slider = Player.Control ("1").rect;
		// Moves the difficulty slider to 75%, which is hard (stored as 1.4 in MenuTests).
		game.Do ($"drag {slider.x + 1} {slider.y + 5} {slider.x + slider.width * 0.75f} {slider.y + 5}");
		game.Play (2, "wait 7.1");
		var units = Player.All<unitSC> ("unit");
		// By 7.1 s three units are out, each with 140 max hp on hard.
		Assert.Equal (3, units.Length);
		Assert.All (units, u => Assert.Equal (140, u.hpmax, 0));
		var icon = GameObject.Find ("nextWave");
		// The next-wave icon shows the gunner texture.
		Assert.Equal ("gunner", icon.GetComponent<Renderer> ().material.GetTexture ("_MainTex").name);
		// Twenty seconds on, the countdown runs again for wave 2.
		Assert.Contains ("Label 'wave 2/5 next in", game.Do ("wait 20"));
	}

	[Fact]
	public void UnitsWalkThePathAndTakeALifeAtTheEnd ()
	{
		var game = Player.Start ();
		game.Play (2, "wait 5.1");
		var unit = Player.Find<unitSC> ("unit");
		game.Do ("wait 4");
		// Four seconds after the unit spawns, its npQ has moved to 1.
		Assert.Equal (1, unit.npQ);
		Assert.Contains ("Label 'Life 9'", game.Do ("wait 9.7"));
		// At the end of the path the unit costs a life and its object is destroyed, so Unity's
		// bool test on it is false.
		Assert.False (unit);
		game.Build (0, OpenGround);
		game.Do ("wait 16");
		var hurt = Player.All<unitSC> ("unit").First (u => u.hp < u.hpmax);
		// A unit hit by the tower shows its health bar.
		Assert.True (hurt.hpBar.active);
	}
}
