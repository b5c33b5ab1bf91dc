// The example host: plays Unity's part for the game's scripts. It starts the game on scene 0,
// runs frames of 1/50 s, turns typed commands into pointer, touch and scene input, and prints
// what the GUI drew and the live texts.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Example
{
	public class Game
	{
		const int Width = 1920, Height = 1080;

		public Game ()
		{
			UnityEngine.Screen.width = Width;
			UnityEngine.Screen.height = Height;
			Scenes.Register ();
			Engine.Start ();
			Frames (1);
		}

		static float Number (string s) => float.Parse (s, CultureInfo.InvariantCulture);

		// One command; false once the game is to end.
		public bool Run (string line)
		{
			var words = line.Split ('#')[0].Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return true;
			listing = null;
			switch (words[0]) {
			case "wait": Frames ((int)Math.Round (Number (words[1]) / 0.02f)); break;
			case "click":
				Pointer (Number (words[1]), Number (words[2]), true, 1);
				Pointer (Number (words[1]), Number (words[2]), false, 1);
				break;
			case "drag":
				float x1 = Number (words[1]), y1 = Number (words[2]), x2 = Number (words[3]), y2 = Number (words[4]);
				Pointer (x1, y1, true, 25);
				for (int i = 1; i <= 25; i++) Pointer (x1 + (x2 - x1) * i / 25, y1 + (y2 - y1) * i / 25, true, 1);
				Pointer (x2, y2, false, 1);
				break;
			case "touch": Touch (Number (words[1]), Number (words[2]), Number (words[3]), Number (words[4])); break;
			case "send": GameObject.Find (words[1])?.SendMessage (words[2]); Frames (1); break;
			case "load":
				// Only the scenes that are not levels: a level starts from level select.
				var scene = int.TryParse (words[1], out int index) && index >= 0 && index < Engine.scenes.Count ? Engine.scenes[index].Key : words[1];
				if (scene != "mainMenu" && scene != "units") { listing = "load opens mainMenu and units only: levels start from level select (send menu MenuPlay)\n"; break; }
				Application.LoadLevel (scene);
				Frames (2);
				break;
			case "objects": listing = Objects (words.Length > 1 ? words[1] : null); break;
			case "quit": return false;
			default: listing = "unknown command: " + words[0] + "\n"; break;
			}
			return true;
		}

		public void Quit () => Engine.Quit ();

		static void Frames (int n)
		{
			for (int i = 0; i < n; i++) Engine.Frame ();
		}

		static void Pointer (float x, float y, bool down, int frames)
		{
			Input.mousePosition = new Vector3 (x, Height - y, 0);
			Input.mouseDown = down;
			Frames (frames);
		}

		// One finger from 1 to 2 over half a second, then it lifts.
		static void Touch (float x1, float y1, float x2, float y2)
		{
			var step = new Vector2 ((x2 - x1) / 25, (y1 - y2) / 25);
			for (int i = 0; i <= 26; i++) {
				int k = Math.Min (i, 25);
				var phase = i == 0 ? TouchPhase.Began : i == 26 ? TouchPhase.Ended : TouchPhase.Moved;
				Input.touches = new[] { new UnityEngine.Touch {
					position = new Vector2 (x1 + (x2 - x1) * k / 25, Height - (y1 + (y2 - y1) * k / 25)),
					deltaPosition = i == 0 || i == 26 ? new Vector2 () : step, phase = phase } };
				Frames (1);
			}
			Input.touches = new UnityEngine.Touch[0];
		}

		string listing;

		// Live objects: name, tag, world position and screen position from the top-left.
		static string Objects (string tag)
		{
			var text = new StringBuilder ();
			var cam = Camera.main;
			foreach (Transform t in UnityEngine.Object.FindObjectsOfType (typeof (Transform)))
				if (tag == null || t.tag == tag) {
					text.Append ($"object {t.name} [{t.tag}] at {t.position}");
					if (cam) {
						var p = cam.WorldToScreenPoint (t.position);
						if (p.z > 0) text.Append (FormattableString.Invariant ($" screen ({p.x:0}, {Height - p.y:0})"));
					}
					text.AppendLine ();
				}
			return text.ToString ();
		}

		// The scene's name, each control drawn in the last frame, and each live text.
		public string Screen ()
		{
			var text = new StringBuilder ($"== {Engine.scenes[Application.loadedLevel].Key}\n");
			foreach (var c in GUI.controls) text.AppendLine ($"{c.kind} '{c.text}' {c.rect}");
			foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType (typeof (TextMesh))) text.AppendLine ($"Text '{t.text}' ({t.name})");
			foreach (GUIText t in UnityEngine.Object.FindObjectsOfType (typeof (GUIText))) text.AppendLine ($"GUIText '{t.text}' ({t.name})");
			return text + (listing ?? "");
		}
	}
}
