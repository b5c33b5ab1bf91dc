// Towers fight, units die, tower info, upgrade/sell/repair, units fight back, heal tower.
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests
{
	static readonly Vector3 Center = new Vector3 (0, 0, 0);

	static Example.Game WithTower (int kind, Vector3 at)
	{
		var game = Player.Start ();
		game.Play (2);
		game.Build (kind, at);
		return game;
	}

	/// <summary>
	/// True only strictly between 0 and full health, so neither a full tower nor one at 0 hp
	/// counts.
	/// </summary>
	static bool Damaged (towerSC t) => t.hp > 0 && t.hp < t.hpMAX;
	/// <summary>
	/// The first unit below full health with hp above 0, or null; inside Until, Object's implicit
	/// bool turns null into false.
	/// </summary>
	static unitSC Hurt () => Player.All<unitSC> ("unit").FirstOrDefault (u => u.hp > 0 && u.hp < u.hpmax);

	[Fact]
	public void GunTowerShootsTheUnitFurthestAlong ()
	{
		var game = WithTower (0, Center);
		var tower = Player.Find<towerSC> ("tower");
		Assert.True (game.Until (() => Hurt (), 15));
		var inRange = Player.All<unitSC> ("unit").Where (u => Vector3.Distance (u.transform.position, Center) < 5);
		// The hurt unit must be the one with the lowest avance among the units within 5 of the
		// tower, the same 5 the info panel shows as the gun tower's range.
		Assert.Same (inRange.OrderBy (u => u.avance).First (), Hurt ());
		// 70 is 100 less one 30-point shot taken in full.
		Assert.Equal (70, Hurt ().hp);
		Assert.True (tower.imgAttack.gameObject.active);
		game.Do ("wait 0.02");
		Assert.Equal (3, Hurt ().particlesBreak[0].GetComponent<ParticleSystem> ().emissionRate);
	}

	[Fact]
	public void TargetingCopesWithMoreUnitsThanItsListHolds ()
	{
		var game = WithTower (0, Center);
		var scan = Player.Find<towerTarget> ("tower");
		// With one-slot lists the tower sees more units than it can store, and the asserts below
		// want nothing written to standard error and one target counted.
		scan.dist = new float[1];
		scan.targets = new GameObject[1];
		var errors = new System.IO.StringWriter ();
		var stderr = System.Console.Error;
		// Standard error goes to a buffer so anything written there is caught, and the finally
		// block restores the old writer even when Until throws.
		System.Console.SetError (errors);
		try {
			// The first unit dies with two more behind it, and the tower looks again.
			Assert.True (game.Until (() => Player.Find<gameSC> ("game").gold > 200, 20));
			game.Do ("wait 0.1");
		} finally { System.Console.SetError (stderr); }
		Assert.Equal ("", errors.ToString ());
		Assert.Equal (1, scan.nOfTragets);
	}

	[Fact]
	public void MissilesHomeInAndHurtByTheArmourRule ()
	{
		var game = WithTower (1, Center);
		var pool = Player.Find<towerSC> ("tower").missilPool;
		Assert.True (game.Until (() => pool.Any (m => m && m.active), 15));
		// Any loss in steps of 20 passes the check below, for example hp 80 after one missile or
		// 60 after two that land in the same frame.
		Assert.True (game.Until (() => Hurt (), 3));
		// Each missile that touches takes 40 x armour 0.5; both may touch in one frame.
		Assert.Equal (0, (100 - Hurt ().hp) % (40 * 0.5f));
	}

	[Fact]
	public void LaserSlowsForAWhileAndHurtsOncePerShot ()
	{
		var game = WithTower (2, new Vector3 (-8, 0, 0));
		Assert.True (game.Until (() => Hurt (), 10));
		var unit = Hurt ();
		// 95 is 100 less one laser hit of 5, and the base speed of 2.5 cut to 70 percent gives
		// 1.75.
		Assert.Equal (95, unit.hp);
		Assert.Equal (2.5f * 0.7f, unit.speed, 3);
		// Still slowed after 1.9 s and back to 2.5 after 0.2 s more, so the slow must end between
		// about 1.9 and 2.1 s after the hit.
		game.Do ("wait 1.9");
		Assert.Equal (1.75f, unit.speed, 3);
		game.Do ("wait 0.2");
		Assert.Equal (2.5f, unit.speed);
	}

	[Fact]
	public void ArmourOfTheSameTypeTakesDamageInFull ()
	{
		var game = Player.Start ();
		game.Play (2, "wait 5.1");
		var unit = Player.Find<unitSC> ("unit");
		// 30 "low" damage is taken in full (100 to 70), while the following 30 "heavy" takes only
		// half, 15 (70 to 55).
		unit.dmgCalcul (30, "low");
		Assert.Equal (70, unit.hp);
		unit.dmgCalcul (30, "heavy");
		Assert.Equal (55, unit.hp);
	}

	[Fact]
	public void ADeadUnitPaysFloatsItsGoldAndThrowsDebris ()
	{
		var game = WithTower (0, Center);
		Assert.True (game.Until (() => Hurt (), 15));
		var dead = Hurt ();
		// A piece of the death burst is held before the unit dies, so that it can be seen
		// destroyed 0.1 s after the death; the debris must then be unparented, be moving
		// vertically and be gone 3 s later.
		var burst = dead.deathObj.GetComponent<rigidObjSC> ().partis[1];
		Assert.True (game.Until (() => !dead, 5));
		var screen = game.Do ("wait 0.1");
		Assert.False (burst);
		Assert.Contains ("Label 'Cash 205'", screen);
		Assert.Contains ("Label '+5'", screen);
		Assert.All (dead.partiOfobjAfterDeath, d => { Assert.Null (d.transform.parent); Assert.True (d.rigidbody.velocity.y != 0); });
		game.Do ("wait 3");
		Assert.All (dead.partiOfobjAfterDeath, d => Assert.False (d));
	}

	[Fact]
	public void ClickingATowerShowsItsInfoAndRange ()
	{
		var game = WithTower (0, Center);
		var tower = Player.Find<towerSC> ("tower");
		game.Do ("wait 3.5");
		var screen = game.ClickAt (Center);
		// Each value must appear as a Text entry on the printed screen, and the last one must be
		// an empty text named infoRepair.
		foreach (var text in new[] { "'gunTower'", "'Dmg  30x1'", "'Reload 1'", "'Distance  5'", "'ground/air'", "'80'", "'60'", "'' (infoRepair)" })
			Assert.Contains ("Text " + text, screen);
		Assert.True (tower.distanceOBJ.active);
		Assert.Equal (5, tower.distanceOBJ.GetComponent<Projector> ().orthographicSize);
		// A click on open ground away from the tower must clear every info text and hide the range
		// projector.
		Assert.DoesNotContain ("Text '", game.ClickAt (new Vector3 (-8, 0, -1)));
		Assert.False (tower.distanceOBJ.active);
	}

	[Fact]
	public void UpgradeToTheTopThenSell ()
	{
		var game = WithTower (0, Center);
		var tower = Player.Find<towerSC> ("tower");
		game.Do ("wait 3.5");
		game.ClickAt (Center);
		var screen = game.ClickObject ("buttonUpgrade");
		// Cash falls from 120 to 0 at the second upgrade, so that upgrade costs 120, and the first
		// upgrade raises the range from 5 to 5.5.
		Assert.Contains ("Label 'Cash 120'", screen);
		Assert.Contains ("Text 'Distance  5.5'", screen);
		Assert.Equal (5.5f, tower.GetComponent<towerTarget> ().distance);
		screen = game.ClickObject ("buttonUpgrade");
		Assert.Contains ("Label 'Cash 0'", screen);
		Assert.Contains ("Text 'max'", screen);
		Assert.Equal (2, tower.lvl);
		// Selling at level 2 pays 180; the turret then sinks below a height of 1 within 4 s, and
		// the tower is destroyed within 8 s.
		screen = game.ClickObject ("buttonSell");
		Assert.Contains ("Label 'Cash 180'", screen);
		Assert.Contains ("Label '+180'", screen);
		game.Do ("wait 4");
		Assert.True (tower.rotat.position.y < 1);
		game.Do ("wait 4");
		Assert.False (tower);
	}

	[Fact]
	public void NoUpgradeWithoutTheCash ()
	{
		var game = WithTower (0, Center);
		game.Build (1, new Vector3 (0, 0, 6));
		game.Do ("wait 3.5");
		game.ClickAt (Center);
		// With a second tower paid for, only 50 is left, the level stays 0 after the upgrade
		// click, and selling still pays 60.
		Assert.Contains ("Label 'Cash 50'", game.ClickObject ("buttonUpgrade"));
		Assert.Equal (0, Player.All<towerSC> ("tower")[0].lvl);
		Assert.Contains ("Label '+60'", game.ClickObject ("buttonSell"));
	}

	[Fact]
	public void RepairRaisesHpWhileTheCashDrains ()
	{
		var game = WithTower (0, Center);
		var tower = Player.Find<towerSC> ("tower");
		var gameScript = Player.Find<gameSC> ("game");
		game.Do ("wait 3.5");
		game.ClickAt (Center);
		// Waits for a damaged tower while no unit is left on the field.
		Assert.True (game.Until (() => Damaged (tower) && !GameObject.FindGameObjectWithTag ("unit"), 60));
		float hp = tower.hp, cash = gameScript.gold;
		game.ClickObject ("buttonRepair");
		game.Do ("wait 1");
		// 2 hp a second for sellPrice / hpMAX x 0.5 x 2 gold.
		Assert.InRange (tower.hp - hp, 1.6f, 2.1f);
		// A ratio of 4 hp per gold means, for example, 2 hp bought for 0.5 gold.
		Assert.Equal (4, (tower.hp - hp) / (cash - gameScript.gold), 2);
	}

	[Fact]
	public void NoRepairWithoutTheCash ()
	{
		var game = WithTower (3, new Vector3 (-8, 0, 0));
		var tower = Player.Find<towerSC> ("tower");
		game.Do ("wait 3.5");
		game.ClickAt (new Vector3 (-8, 0, 0));
		// Two upgrades of this tower spend all the cash, so repair meets 0 gold and must not
		// start.
		game.ClickObject ("buttonUpgrade");
		game.ClickObject ("buttonUpgrade");
		Assert.True (game.Until (() => Damaged (tower), 60));
		game.ClickObject ("buttonRepair");
		Assert.False (tower.repairF);
		Assert.Equal (0, Player.Find<gameSC> ("game").gold);
	}

	[Fact]
	public void UnitsShootTowersThatSmokeAndBlowUp ()
	{
		var at = new Vector3 (-8, 0, 0);
		var game = WithTower (2, at);
		var tower = Player.Find<towerSC> ("tower");
		Assert.True (game.Until (() => Damaged (tower), 40));
		Assert.Equal ("gunner(Clone)", GameObject.FindGameObjectWithTag ("unit").name);
		game.Do ("wait 0.02");
		Assert.True (tower.particlesBreak[0].GetComponent<ParticleSystem> ().enableEmission);
		Assert.True (game.Until (() => GameObject.Find ("launcher(Clone)"), 40));
		float hp = tower.hp;
		var rocket = GameObject.Find ("launcher(Clone)").GetComponent<unitSC> ().missil;
		Assert.True (game.Until (() => rocket.active, 20));
		Assert.True (game.Until (() => !tower, 20));
		Assert.True (hp > 0);
		Assert.True (tower.deathParticle.active);
		Assert.Null (tower.deathParticle.transform.parent);

		Assert.True (game.Until (() => GameObject.Find ("flyer(Clone)"), 40));
		game.Build (3, at);
		var healer = Player.Find<towerSC> ("tower");
		Assert.True (game.Until (() => Damaged (healer), 20));
		Assert.Equal ("flyer(Clone)", GameObject.FindGameObjectWithTag ("unit").name);
	}

	[Fact]
	public void HealDroneHealsTheDamagedTowersInRange ()
	{
		var game = WithTower (0, Center);
		game.Build (0, new Vector3 (-2, 0, 5.5f));
		var towers = Player.All<towerSC> ("tower");
		Assert.True (game.Until (() => towers.All (Damaged) && !GameObject.FindGameObjectWithTag ("unit"), 60));
		game.Build (3, new Vector3 (1, 0, 3));
		var drone = GameObject.Find ("drone").GetComponent<healDroneSC> ();
		Assert.True (game.Until (() => drone.healing, 10));
		var patient = drone.target.GetComponent<towerSC> ();
		// The patient has the largest hpMAX / hp, which means the lowest share of health left;
		// with hpMAX 120, hp 60 gives 2 and beats hp 90 at about 1.33.
		Assert.Same (towers.OrderBy (t => t.hpMAX / t.hp).First (), patient);
		float hp = patient.hp, mana = drone.healMana;
		Assert.True (game.Until (() => drone.healMana < mana, 2));
		// One heal adds 10 hp for 2 mana, and the drone must then recharge within 0.2 of its base.
		Assert.Equal (hp + 10, patient.hp);
		Assert.Equal (mana - 2, drone.healMana);
		Assert.True (game.Until (() => drone.recharge && Vector3.Distance (drone.transform.position, drone.@base.position) < 0.2f, 10));
	}
}
