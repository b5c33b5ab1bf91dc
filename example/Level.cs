// The example host: the level layout that lvl1 to lvl18 share, with every script of the game that
// plays in a level, joined as the scripts expect. Prefabs are active objects kept under one
// inactive holder.
using System.Linq;
using UnityEngine;

namespace Example
{
	static partial class Scenes
	{
		/// <summary>
		/// Made anew by each Level call at 136 and handed to every GUI script of the level,
		/// including the point texts that Points sets up, so it must be assigned before any tower
		/// or unit is built.
		/// </summary>
		static GUISkin skin;

		/// <summary>
		/// Registered for lvl1 to lvl18; number changes only whether the tutorial is added, so
		/// levels 2 to 18 get the same layout.
		/// </summary>
		static void Level (int number)
		{
			skin = new GUISkin ();
			// The camera sits 10 above the origin and, pitched 90 degrees, looks straight down;
			// the HUD box, info panel and selection marker are made its children, and Obj gives
			// each the camera's rotation.
			var cam = Camera (0, 10, 0, 90);
			// The build panel's screen area, tagged as interface.
			Box (Obj ("hud", cam, -1.08f, -0.95f, 2), V (0, 0, 0), V (1.95f, 0.42f, 0.05f), tag: "interface");
			// Built before the game object so that gameScript.infoOBJ can be given the panel at
			// 182.
			var info = InfoPanel (cam);
			// The marker starts inactive and gets a Renderer; gameScript receives only its
			// transform, at 183.
			var marker = Obj ("selection", cam, active: false);
			With<Renderer> (marker);

			var game = Obj ("game", null);
			// The tutorial and end scripts are handed this object as gameObj.
			game.tag = "game";
			var gameScript = With<gameSC> (game);
			var menu = With<gameMenuSC> (game);
			var end = With<endGameSC> (game);
			With<AudioSource> (game).clip = Asset<AudioClip> ("button");
			// One chained assignment gives the menu, end and game scripts the same skin.
			menu.guiSKIN = end.guiSKIN = gameScript.guiSKIN = skin;
			end.gameObj = game;
			end.imgWin = Asset<Texture> ("win");
			end.imgDef = Asset<Texture> ("defeat");

			var fps = Obj ("fps", null);
			// The GUIText on this object becomes the game script's fpsText; Game.Screen lists
			// every live GUIText.
			gameScript.fpsText = With<GUIText> (fps);
			// The four bounds sit at x -20 and 20 and at z -10 and 20, each 2 inside the ground's
			// edges, which run from x -22 to 22 and from z -12 to 22.
			gameScript.leftMapObst = Bound ("boundLeft", -20, 5);
			gameScript.rightMapObst = Bound ("boundRight", 20, 5);
			gameScript.downMapObst = Bound ("boundDown", 0, -10);
			gameScript.upMapObst = Bound ("boundUp", 0, 20);
			gameScript.lightObj = With<Light> (Obj ("light", null, 0, 20, 0));
			// Five trees, each with arbreRotSC, placed around the road at y 0.
			foreach (var (x, z) in new[] { (-8f, -5f), (8f, -5f), (-9f, 7f), (9f, 7f), (0f, 6f) })
				With<arbreRotSC> (Obj ("tree", null, x, 0, z));

			// A box 1 high centred at y -0.5 has its top at y 0; centred at z 5 with size 44 by
			// 34, it covers x -22 to 22 and z -12 to 22, all tagged buildGround.
			Box (Obj ("ground", null, 0, -0.5f, 5), V (0, 0, 0), V (44, 1, 34), tag: "buildGround");
			// The road boxes join the spawner at (-12, 3) to the waypoints in order: x -14 to -3
			// along z 3, then z -4 to 4 at x -4, x -5 to 5 along z -3, z -4 to 4 at x 4, and x 3
			// to 14 along z 3 past the last point (12, 3). Their tops are at y 0.01, just over the
			// ground, and they carry no tag.
			var points = new[] { (-4f, 3f), (-4f, -3f), (4f, -3f), (4f, 3f), (12f, 3f) };
			var path = points.Select ((p, i) => Obj ("waypoint" + (i + 1), null, p.Item1, 0, p.Item2)).ToArray ();
			// Each waypoint's npSC points to the next one; the fifth gets null as the end of the
			// road.
			for (int i = 0; i < path.Length; i++)
				With<npSC> (path[i]).nextNP = i + 1 < path.Length ? path[i + 1].transform : null;
			// The road is not buildable ground.
			foreach (var (x, z, w, d) in new[] { (-8.5f, 3f, 11f, 2f), (-4f, 0f, 2f, 8f), (0f, -3f, 10f, 2f), (4f, 0f, 2f, 8f), (8.5f, 3f, 11f, 2f) })
				Box (Obj ("road", null, x, -0.49f, z), V (0, 0, 0), V (w, 1, d));

			// Must exist before the towers, ghosts, hpBar, units, missile and blast are made under
			// it.
			var prefabs = Obj ("prefabs", null, active: false);
			// The order here fixes the index that towersPrebuild, towerPrice and towerImg share: 0
			// gun, 1 missile, 2 laser, 3 heal.
			var towers = new[] { GunTower (prefabs), MissileTower (prefabs), LaserTower (prefabs), HealTower (prefabs) };
			gameScript.towersPrefabs = towers;
			gameScript.towersPrebuild = towers.Select (t => Ghost (prefabs, t.name)).ToArray ();
			// The first upgrade price is the build price: 100, 150, 120 and 100.
			gameScript.towerPrice = towers.Select (t => t.GetComponent<towerSC> ().UpgradePrice[0]).ToArray ();
			// Each image is looked up by the tower's name, such as gunTower.
			gameScript.towerImg = towers.Select (t => Asset<Texture> (t.name)).ToArray ();
			gameScript.towersNmbr = towers.Length;
			// With 300 gold the player can afford, for example, three gun towers at 100 each.
			gameScript.gold = 300;
			gameScript.infoOBJ = info;
			gameScript.selectObj = marker.transform;
			gameScript.buildButtonImg = Asset<Texture> ("build");
			gameScript.interTexture = Asset<Texture> ("interface");

			var spawner = Obj ("spawner", null, -12, 0, 3);
			var spawn = With<spawnMob> (spawner);
			// One hpBar object under the prefab holder is shared by every unit kind below.
			var hpBar = Obj ("hpBar", prefabs);
			With<Renderer> (hpBar);
			With<hpUnits> (hpBar);
			// The tank has 100 hp, pays 5 gold and moves at 2.5; Unit sets armorType to heavy, and
			// the next line turns it back to low.
			var plain = Unit (prefabs, "tank", hpBar, 100, 5, 2.5f);
			plain.armorType = "low";
			// The tank's object fills the first two of the five entries; every array given to
			// spawn has five entries, matching WaweCount.
			spawn.unit = new[] { plain.gameObject, plain.gameObject, Gunner (prefabs, hpBar), Launcher (prefabs, hpBar), Flyer (prefabs, hpBar) }.Select (u => u.transform).ToArray ();
			spawn.WaweCount = 5;
			spawn.unitNmbr = new[] { 0, 3, 3, 3, 3 };
			spawn.spawnTime = new[] { 0, 1, 1.5f, 1.5f, 2 };
			spawn.hpMax = new[] { 1, 1, 1.2f, 1.4f, 1.6f };
			spawn.speed = new[] { 1, 1, 1, 1, 1.2f };
			spawn.gold = new[] { 1, 1, 1.2f, 1.4f, 1.6f };
			spawn.nextWaweTime = 5;
			// The spawner follows the same five waypoints as the npSC chain.
			spawn.np = path.Select (p => p.transform).ToArray ();
			spawn.guiSKIN = skin;
			// The next-wave icon hangs 2 above the spawner, as its child.
			spawn.mobIcon = Obj ("nextWave", spawner, 0, 2, 0);
			With<Renderer> (spawn.mobIcon);
			gameScript.spawnScript = spawn;
			// Both the game script and the end screen reach the spawner: one as its script, the
			// other as its object.
			end.spawnerObj = spawner;

			// Only level 1 gets the tutorial script, on the game object beside the game, menu and
			// end scripts.
			if (number == 1) {
				var tutorial = With<tutorialSC> (game);
				tutorial.guiSKIN = skin;
				tutorial.gameObj = game;
				tutorial.spawnObj = spawner;
				// Ten help texts, while partiMax has five entries: 1, 3, 5, 7 and 9.
				tutorial.helpT = new[] {
					"Stop the units before they reach the end of the road.", "Each unit that gets through costs a life.",
					"Your first tower is up.", "Click a tower to see its info.",
					"Here comes the first wave.", "Units that die pay gold.",
					"This is your tower's info.", "Upgrade it, sell it or repair it here.",
					"Wave 3: launchers shoot from afar.", "Good luck!" };
				tutorial.partiMax = new[] { 1, 3, 5, 7, 9 };
			}
		}

		/// <summary>
		/// A named point at (x, 0, z) with a mapObst script; the game script keeps only its
		/// transform.
		/// </summary>
		static Transform Bound (string name, float x, float z)
		{
			var bound = Obj (name, null, x, 0, z);
			With<mapObst> (bound);
			return bound.transform;
		}

		/// <summary>
		/// The panel is a child of the camera at (1.5, 0.2, 2), inactive until shown; its lines and
		/// buttons are children of it.
		/// </summary>
		static GameObject InfoPanel (GameObject cam)
		{
			var info = Obj ("info", cam, 1.5f, 0.2f, 2, active: false);
			var panel = With<infoSC> (info);
			// Each text line is a child TextMesh at height y: the stats run from 0.8 down to 0.4,
			// the prices at -0.3, -0.5 and -0.7.
			TextMesh Line (string name, float y) => With<TextMesh> (Obj (name, info, 0, y, 0));
			panel.nameT = Line ("infoName", 0.8f);
			panel.dmgT = Line ("infoDamage", 0.7f);
			panel.attSPT = Line ("infoReload", 0.6f);
			panel.attDT = Line ("infoDistance", 0.5f);
			panel.cibleT = Line ("infoTargets", 0.4f);
			panel.priceUPriceT = Line ("infoUpgrade", -0.3f);
			panel.sellPriceT = Line ("infoSell", -0.5f);
			panel.repairPriceT = Line ("infoRepair", -0.7f);
			panel.hpBAR = Obj ("infoHp", info, -0.3f, 0, 0);
			With<Renderer> (panel.hpBAR);
			// Each button sits at x 0.3 beside the price line of the same height, with a 0.35 by
			// 0.15 box tagged interface.
			GameObject Button (string name, float y)
			{
				var button = Obj (name, info, 0.3f, y, 0);
				Box (button, V (0, 0, 0), V (0.35f, 0.15f, 0.05f), tag: "interface");
				return button;
			}
			panel.buttonUpgrade = Button ("buttonUpgrade", -0.3f);
			panel.buttonSell = Button ("buttonSell", -0.5f);
			panel.buttonRepair = Button ("buttonRepair", -0.7f);
			panel.guiSKIN = skin;
			return info;
		}

		// What every tower has: hp, prices by level, the rise from the ground, the building
		// animation, range projector, sell text, break smoke and death effect.
		static towerSC Tower (GameObject prefabs, string name, float hp, int[] prices, float[] dmg, float[] reload, float[] range)
		{
			// The tower box is centred 1 up and 2 high, so it spans y 0 to 2 above the tower's
			// base, and it is tagged tower.
			var root = Obj (name, prefabs);
			Box (root, V (0, 1, 0), V (1.2f, 2, 1.2f), tag: "tower");
			var tower = With<towerSC> (root);
			With<Animation> (root);
			With<AudioSource> (root).clip = Asset<AudioClip> ("shot");
			// tower.tower points back at the tower's own object.
			tower.tower = root;
			tower.nameTower = name;
			tower.hpMAX = hp;
			tower.UpgradePrice = prices;
			tower.dmg = dmg;
			tower.reloadingT = reload;
			tower.AttDistance = range;
			// These four start as empty arrays, not null; Turret, MissileTower and LaserTower
			// replace the ones their kind uses.
			tower.ralentisment = new float[0];
			tower.muzzleFlash = new GameObject[0];
			tower.guns = new Transform[0];
			tower.missilPool = new GameObject[0];
			tower.tournSpeed = 720;
			// Bit 8 alone, value 256: the tower's mask matches only the layer that Unit puts every
			// unit on.
			tower.layerM = new LayerMask { value = 1 << UnitLayer };
			// The sixth argument of Obj is active, so the range projector and the sell text start
			// inactive.
			tower.distanceOBJ = Obj ("range", root, 0, 0.1f, 0, false);
			With<Projector> (tower.distanceOBJ);
			tower.sellT = Obj ("sellText", root, 0, 2, 0, false);
			Points (tower.sellT);
			tower.particlesBreak = new[] { Obj ("smoke", root, 0, 2, 0) };
			With<ParticleSystem> (tower.particlesBreak[0]);
			tower.deathParticle = Obj ("towerExplosion", root, 0, 1, 0, false);
			With<ParticleSystem> (tower.deathParticle);
			var model = Obj ("model", root);
			With<Animation> (model);
			var anim = With<towerAnimSC> (model);
			anim.towerScript = tower;
			anim.toweObj2 = Obj ("base", model);
			With<Animation> (anim.toweObj2);
			var building = With<buildingTower> (root);
			// Two seconds of building is 100 frames at the host's 0.02 s step.
			building.buildingTime = 2;
			return tower;
		}

		/// <summary>
		/// Shared by a tower's sell text and a unit's cash text: a "+" text in yellow with the
		/// level's skin, marked to be destroyed.
		/// </summary>
		static void Points (GameObject text)
		{
			var points = With<pointSC> (text);
			points.pt = "+";
			points.destroy = true;
			points.PointSkin = skin;
			points.colorT = Color.yellow;
		}

		// A turret that rises into place, turns and pitches toward its aim.
		static Transform Turret (towerSC tower, params float[] gunsX)
		{
			var root = tower.gameObject;
			var turret = Obj ("turret", root, 0, 0.6f, 0);
			// Relies on Tower having added buildingTower, so Turret must run after Tower.
			var building = root.GetComponent<buildingTower> ();
			building.towerRotatObj = turret.transform;
			building.rotatePlace = Obj ("top", root, 0, 1, 0).transform;
			var pitch = Obj ("pitch", turret);
			tower.rotat = turret.transform;
			tower.rotatUP = pitch.transform;
			tower.rotatTo = Obj ("aim", root, 0, 1, 0).transform;
			// One gun per x value, 0.3 forward on the pitch object: the gun and laser towers get
			// one, the missile tower two at -0.3 and 0.3.
			tower.guns = gunsX.Select (x => Obj ("gun", pitch, x, 0, 0.3f).transform).ToArray ();
			// Each gun gets its own flash 0.2 further forward, in the same order as guns.
			tower.muzzleFlash = tower.guns.Select (g => Obj ("flash", g.gameObject, 0, 0, 0.2f)).ToArray ();
			foreach (var flash in tower.muzzleFlash) With<ParticleSystem> (flash);
			var target = With<towerTarget> (root);
			target.towerScript = tower;
			// Room for 50 targets.
			target.targets = new GameObject[50];
			return turret.transform;
		}

		static GameObject GunTower (GameObject prefabs)
		{
			// Per-level arrays of three: prices 100, 80, 120 (300 to reach the top level), damage
			// 30 to 60, reload 1 to 0.6 and range 5 to 6.
			var tower = Tower (prefabs, "gunTower", 200, new[] { 100, 80, 120 }, new float[] { 30, 45, 60 }, new[] { 1, 0.8f, 0.6f }, new float[] { 5, 5.5f, 6 });
			Turret (tower, 0);
			tower.missilParticle = With<ParticleSystem> (Obj ("hitFx", tower.gameObject)).transform;
			// guns[0] exists because Turret was given one x; the bullets particle sits on that
			// gun.
			tower.balls = Obj ("bullets", tower.guns[0].gameObject);
			With<ParticleSystem> (tower.balls);
			var line = Obj ("attackLine", tower.gameObject, active: false);
			With<LineRenderer> (line);
			tower.imgAttack = line.transform;
			var barrel = Obj ("barrel", tower.guns[0].gameObject);
			// The rotatObj arrays run in parallel with one entry each: the barrel, turned only
			// about z by 360.
			var spin = With<rotatObj> (tower.gameObject);
			spin.obj = new[] { barrel.transform };
			spin.x = new[] { 0 };
			spin.y = new[] { 0 };
			spin.z = new[] { 360 };
			return tower.gameObject;
		}

		static GameObject MissileTower (GameObject prefabs)
		{
			// Two guns and a missilPool of two entries; damage 40 to 90 with reload 2 to 1.5.
			var tower = Tower (prefabs, "missileTower", 300, new[] { 150, 100, 150 }, new float[] { 40, 60, 90 }, new[] { 2, 1.8f, 1.5f }, new float[] { 6, 7, 8 });
			Turret (tower, -0.3f, 0.3f);
			tower.dmgType = "heavy";
			tower.missilPool = new GameObject[2];
			tower.missilAutoGuid = true;
			// The missile prefab is inactive under the holder, on layer 2, with a trigger box 0.6
			// long.
			var missile = Obj ("missile", prefabs, active: false);
			missile.layer = IgnoreRaycast;
			Box (missile, V (0, 0, 0), V (0.3f, 0.3f, 0.6f), true);
			var flight = With<missilSC> (missile);
			flight.speed = 8;
			flight.tournSpeed = 720;
			flight.lifeM = 3;
			// Its active time starts at 0.5, inside a life of 3.
			flight.activeTimeStart = 0.5f;
			flight.autoGuide = true;
			flight.rotatAngl = Obj ("aim", missile).transform;
			// The blast is made under the prefab holder, not under the missile.
			flight.particles = Obj ("blast", prefabs);
			With<ParticleSystem> (flight.particles);
			tower.missil = missile;
			return tower.gameObject;
		}

		static GameObject LaserTower (GameObject prefabs)
		{
			var tower = Tower (prefabs, "laserTower", 250, new[] { 120, 90, 130 }, new float[] { 10, 15, 20 }, new[] { 1.5f, 1.2f, 1 }, new float[] { 5, 5.5f, 6 });
			Turret (tower, 0);
			tower.dmgType = "energy";
			// One slowing value per tower level, like dmg and reloadingT.
			tower.ralentisment = new[] { 0.3f, 0.4f, 0.5f };
			tower.timeRalent = 2;
			// The laser hangs 3 ahead of the gun with a trigger box 6 long, so it covers 0 to 6
			// ahead, the top level's range.
			tower.laser = Obj ("laser", tower.guns[0].gameObject, 0, 0, 3, false);
			tower.laser.layer = IgnoreRaycast;
			Box (tower.laser, V (0, 0, 0), V (0.2f, 0.2f, 6), true);
			With<towerAttackLaserSC> (tower.laser).towerScript = tower;
			var upDown = With<upDownSC> (tower.gameObject);
			// towerScirpt is the field's name in upDownSC.
			upDown.towerScirpt = tower;
			upDown.obj = Obj ("emitter", tower.gameObject, 0, 1, 0).transform;
			return tower.gameObject;
		}

		static GameObject HealTower (GameObject prefabs)
		{
			// Without Turret the heal tower keeps the empty guns and muzzleFlash arrays from
			// Tower.
			var tower = Tower (prefabs, "healTower", 250, new[] { 100, 80, 120 }, new float[] { 10, 15, 20 }, new[] { 2, 1.5f, 1 }, new float[] { 5, 6, 7 });
			tower.battleTower = false;
			var root = tower.gameObject;
			var heal = With<healTarget> (root);
			// Three parallel arrays of 50 slots.
			heal.units = new GameObject[50];
			heal.targets = new GameObject[50];
			heal.dist = new float[50];
			var drone = Obj ("drone", root, 0, 2, 0);
			var pilot = With<healDroneSC> (drone);
			pilot.anim = With<Animation> (drone);
			// @ lets the keyword base be used as the field's name.
			pilot.@base = Obj ("dock", root, 0, 2, 0).transform;
			pilot.rotTarget = Obj ("droneAim", root, 0, 2, 0).transform;
			pilot.manaBar = Obj ("manaBar", root, 0, 3, 0).transform;
			With<Renderer> (pilot.manaBar.gameObject);
			pilot.healParticle = With<ParticleSystem> (Obj ("healFx", drone));
			pilot.healLine = With<LineRenderer> (Obj ("healLine", drone, active: false));
			pilot.healManaMax = 10;
			pilot.speed = 3;
			pilot.healDistance = 3;
			return root;
		}

		// The see-through tower that follows the pointer while it is placed; its model takes its tint.
		static GameObject Ghost (GameObject prefabs, string name)
		{
			// Named after the tower, as gunTowerGhost; made in the same order as towers so each
			// index matches.
			var ghost = Obj (name + "Ghost", prefabs);
			With<Renderer> (ghost);
			var model = Obj ("ghostModel", ghost);
			With<Renderer> (model);
			With<colorBuildSC> (model);
			return ghost;
		}

		// What every unit has: hp bar, smoke, tracks, cash text, flying debris and a wreck that throws its
		// parts (one vanishes as it bursts).
		static unitSC Unit (GameObject prefabs, string name, GameObject hpBar, float hp, int gold, float speed, float height = 0.5f)
		{
			var root = Obj (name, prefabs);
			// Layer 8, the one the towers' layerM selects.
			root.layer = UnitLayer;
			// The box is centred at height: for the flyer, at height 2, it spans y 1.5 to 2.5.
			Box (root, V (0, height, 0), V (0.8f, 1, 0.8f), tag: "unit");
			With<NavMeshAgent> (root);
			var unit = With<unitSC> (root);
			With<AudioSource> (root).clip = Asset<AudioClip> ("unitShot");
			unit.hpmax = hp;
			unit.gold = gold;
			unit.speedmax = speed;
			// Every unit starts with heavy armour of 0.5; the tank sets its type to low.
			unit.armorType = "heavy";
			unit.armor = 0.5f;
			// Ten empty slots; the level's path has five waypoints.
			unit.np = new Transform[10];
			unit.hpBar = hpBar;
			unit.imgIcon = Asset<Texture> (name);
			unit.targetObj = Obj ("center", root, 0, height, 0).transform;
			// Two wheels at x -0.4 and 0.4, 0.2 above the base.
			unit.wheels = new[] { Obj ("wheel", root, -0.4f, 0.2f, 0).transform, Obj ("wheel", root, 0.4f, 0.2f, 0).transform };
			unit.particlesBreak = new[] { Obj ("smoke", root, 0, height + 0.5f, 0) };
			With<ParticleSystem> (unit.particlesBreak[0]);
			unit.textureMove = new[] { Obj ("tracks", root) };
			With<Renderer> (unit.textureMove[0]);
			unit.cashT = Obj ("cash", root, 0, 1, 0, false);
			Points (unit.cashT);
			// The two loose pieces are made with held false, so they start inactive and not
			// kinematic.
			unit.partiOfobjAfterDeath = new[] { Debris (root, "debris", false), Debris (root, "debris", false) };
			// The wreck starts inactive, so its two held parts stay out of play until it is turned
			// on.
			unit.deathObj = Obj ("wreck", root, 0, height, 0, false);
			var wreck = With<rigidObjSC> (unit.deathObj);
			wreck.dead = true;
			var burst = Debris (unit.deathObj, "burstPart", true);
			// Only the burst part gets rigidCillisionSC.
			With<rigidCillisionSC> (burst);
			wreck.partis = new[] { Debris (unit.deathObj, "wreckPart", true), burst };
			unit.tournSpeed = 360;
			return unit;
		}

		/// <summary>
		/// held decides two things at once: a held part is active and kinematic, a loose one
		/// inactive and not kinematic.
		/// </summary>
		static GameObject Debris (GameObject parent, string name, bool held)
		{
			var part = Obj (name, parent, 0, 0.5f, 0, held);
			With<Rigidbody> (part).isKinematic = held;
			With<riggidBodysDeadSC> (part);
			return part;
		}

		// A unit with a turret that fights back: it picks a tower in range, turns and shoots.
		static unitSC Shooter (GameObject prefabs, string name, GameObject hpBar, float hp, int gold, float speed, int damage, float reload, float height = 0.5f)
		{
			var unit = Unit (prefabs, name, hpBar, hp, gold, speed, height);
			var root = unit.gameObject;
			// The turret sits 0.3 above the centre height; the aim point is placed at the same
			// height.
			var turret = Obj ("turret", root, 0, height + 0.3f, 0);
			unit.tower = turret.transform;
			unit.gun = Obj ("gun", turret, 0, 0, 0.5f).transform;
			unit.rotatTo = Obj ("aim", root, 0, height + 0.3f, 0).transform;
			unit.gunParticle = Obj ("gunFlash", unit.gun.gameObject, 0, 0, 0.3f);
			With<ParticleSystem> (unit.gunParticle);
			unit.attackDmg = damage;
			// The attack distance of 4 matches the targeting distance of 4 set at 487.
			unit.attackDistance = 4;
			unit.attackSpeed = reload;
			var target = With<mobTarget> (root);
			target.units = new GameObject[50];
			target.targets = new GameObject[50];
			target.dist = new float[50];
			target.distance = 4;
			return unit;
		}

		static GameObject Gunner (GameObject prefabs, GameObject hpBar)
		{
			// Shooter's numbers in order: hp 120, gold 10, speed 2, damage 5, reload 2.
			var unit = Shooter (prefabs, "gunner", hpBar, 120, 10, 2, 5, 2);
			// The gun flash gets particleRiggid with the single tag tower.
			With<particleRiggid> (unit.gunParticle).tags = new[] { "tower" };
			With<AudioSource> (unit.gunParticle);
			return unit.gameObject;
		}

		static GameObject Launcher (GameObject prefabs, GameObject hpBar)
		{
			var unit = Shooter (prefabs, "launcher", hpBar, 140, 15, 1.8f, 20, 3);
			// The rocket is an inactive child 1 above the unit, on layer 2, with a trigger box.
			unit.missil = Obj ("rocket", unit.gameObject, 0, 1, 0, false);
			unit.missil.layer = IgnoreRaycast;
			Box (unit.missil, V (0, 0, 0), V (0.3f, 0.3f, 0.6f), true);
			var rocket = With<missilMobs> (unit.missil);
			rocket.autoGuide = true;
			rocket.lifeM = 3;
			unit.speedMissil = 6;
			return unit.gameObject;
		}

		static GameObject Flyer (GameObject prefabs, GameObject hpBar)
		{
			// hp 80, gold 15, speed 3, damage 8, reload 1, and a height of 2 instead of 0.5.
			var unit = Shooter (prefabs, "flyer", hpBar, 80, 15, 3, 8, 1, 2);
			unit.typeMove = "air";
			unit.laser = true;
			// The turret sits at y 2.3, so the laser box, centred 1 below and 2 ahead of it and
			// 2.5 high, reaches from about y 0.05 to 2.55 and from 0 to 4 ahead, the unit's attack
			// distance.
			unit.laserObj = Obj ("laser", unit.tower.gameObject, 0, -1, 2, false);
			unit.laserObj.layer = IgnoreRaycast;
			Box (unit.laserObj, V (0, 0, 0), V (0.5f, 2.5f, 4), true);
			With<laserMob> (unit.laserObj).mobSC = unit;
			return unit.gameObject;
		}
	}
}
