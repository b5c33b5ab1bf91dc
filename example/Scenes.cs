// The example host: the game's scenes, built in code in their plainest working form (the scenes,
// prefabs and art are not in the project: textures, sprites and sounds are blank placeholders).
using System;
using System.Linq;
using UnityEngine;

namespace Example
{
	static partial class Scenes
	{
		/// <summary>
		/// Layer 8 carries every unit, and the towers aim with the mask 1 &lt;&lt; 8 built from it;
		/// layer 2 is Unity's Ignore Raycast layer, given to missiles and lasers.
		/// </summary>
		const int UnitLayer = 8, IgnoreRaycast = 2;

		// Build Settings order.
		public static void Register ()
		{
			// Cleared first so a second Register does not add the scenes twice; the indexes come
			// out as 0 mainMenu, 1 to 18 lvl1 to lvl18, 19 loadingLevel and 20 units.
			Engine.scenes.Clear ();
			Engine.scenes.Add (new ("mainMenu", MainMenu));
			for (int i = 1; i <= 18; i++) {
				// A copy made in each pass: the lambda would otherwise share the loop's i and see
				// 19 for every level.
				int level = i;
				Engine.scenes.Add (new ("lvl" + level, () => Level (level)));
			}
			Engine.scenes.Add (new ("loadingLevel", Loading));
			Engine.scenes.Add (new ("units", Units));
		}

		static T Asset<T> (string name) where T : UnityEngine.Object => (T)Resources.Load (name, typeof (T));
		static Texture[] Textures (string prefix, int n) => Enumerable.Range (1, n).Select (i => Asset<Texture> (prefix + i)).ToArray ();

		static GameObject Obj (string name, GameObject parent, float x = 0, float y = 0, float z = 0, bool active = true)
		{
			var o = new GameObject (name);
			// Unity's bool test on objects: a null or destroyed parent counts as none.
			if (parent) {
				o.transform.parent = parent.transform;
				// Taking the parent's rotation leaves the child unrotated relative to it, so the
				// local position below is measured along the parent's axes.
				o.transform.rotation = parent.transform.rotation;
				o.transform.localScale = new Vector3 (1, 1, 1);
			}
			o.transform.localPosition = new Vector3 (x, y, z);
			o.active = active;
			return o;
		}

		static BoxCollider Box (GameObject o, Vector3 center, Vector3 size, bool trigger = false, string tag = null)
		{
			var box = o.AddComponent<BoxCollider> ();
			box.center = center;
			box.size = size;
			box.isTrigger = trigger;
			if (tag != null) o.tag = tag;
			return box;
		}

		static T With<T> (GameObject o) where T : Component, new () => o.AddComponent<T> ();
		static Vector3 V (float x, float y, float z) => new Vector3 (x, y, z);

		static GameObject Camera (float x, float y, float z, float pitch)
		{
			var cam = Obj ("camera", null, x, y, z);
			cam.tag = "MainCamera";
			// Pitch 90 turns the camera to look straight down; the menu scenes use 0 and look
			// along z.
			cam.transform.rotation = Quaternion.Euler (pitch, 0, 0);
			With<Camera> (cam);
			return cam;
		}

		static void MainMenu ()
		{
			Camera (0, 1, -10, 0);
			var menu = Obj ("menu", null);
			var main = With<mainMenu> (menu);
			var options = With<optionsSC> (menu);
			var levels = With<lvlsManagerSC> (menu);
			// One skin object serves all five skin fields of the menu scripts.
			main.guiSKIN = options.guiSKIN = levels.guiSKIN = levels.guiSKINworld = levels.guiSKINText1 = new GUISkin ();
			main.optionsSCRIPT = options;
			main.lvlManager = levels;
			// Range(1, 18) gives the names lvl1 to lvl18.
			levels.buttonImg = Textures ("lvl", 18);
		}

		static void Loading ()
		{
			Camera (0, 1, -10, 0);
			var loading = With<loadingLevelSC> (Obj ("loading", null));
			loading.img = Obj ("image", null);
			With<SpriteRenderer> (loading.img);
			loading.texturesLVL = Enumerable.Range (1, 18).Select (i => Asset<Sprite> ("lvl" + i)).ToArray ();
		}

		static void Units ()
		{
			With<cameraSC> (Camera (0, 10, 0, 90));
			Box (Obj ("ground", null, 0, -0.5f, 0), V (0, 0, 0), V (40, 1, 40), tag: "buildGround");
			for (int i = 0; i < 2; i++) {
				var unit = Obj ("unit" + (i + 1), null, -2 + 4 * i, 0, 0);
				Box (unit, V (0, 0.5f, 0), V (0.8f, 1, 0.8f), tag: "unit");
				With<NavMeshAgent> (unit);
				With<mobSC> (unit);
			}
		}
	}
}
