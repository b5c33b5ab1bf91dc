// Plain stand-in for Unity's engine API, written from the scripts' calls: cameras, renderers,
// effects, animation and audio. Nothing is drawn or heard; each keeps the state it is given.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class Light : Behaviour { }

	public class Material : Object
	{
		internal Dictionary<string, Color> colors = new Dictionary<string, Color> ();
		internal Dictionary<string, Texture> textures = new Dictionary<string, Texture> ();
		public Vector2 mainTextureScale { get; set; }
		public Vector2 mainTextureOffset { get; set; }
		public Color GetColor (string property) => colors.TryGetValue (property, out var c) ? c : Color.white;
		public void SetColor (string property, Color color) => colors[property] = color;
		public void SetTexture (string property, Texture texture) => textures[property] = texture;
		public Texture GetTexture (string property) => textures.TryGetValue (property, out var t) ? t : null;
		internal Material Copy () => new Material {
			name = name, colors = new Dictionary<string, Color> (colors), textures = new Dictionary<string, Texture> (textures),
			mainTextureScale = mainTextureScale, mainTextureOffset = mainTextureOffset };
	}

	public class Renderer : Component
	{
		/// <summary>
		/// The same material is returned every time, whereas Unity's renderer.material makes a copy
		/// for the renderer on first access.
		/// </summary>
		public Material material { get; set; } = new Material ();
	}

	public class LineRenderer : Renderer
	{
		internal Vector3[] positions = new Vector3[2];
		public void SetPosition (int index, Vector3 position) => positions[index] = position;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
	}

	public enum RenderingPath { VertexLit, Forward, DeferredLighting }

	// Perspective, with the screen's aspect; screen points in pixels from the bottom-left.
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60;
		public RenderingPath renderingPath { get; set; } = RenderingPath.Forward;
		public static Camera main {
			get {
				foreach (var o in Engine.objects)
					if (o.tag == "MainCamera" && o.live && o.GetComponent<Camera> () is Camera c && c.enabled) return c;
				return null;
			}
		}
		float tanHalf => MathF.Tan (fieldOfView * Mathf.Deg2Rad / 2);
		float aspect => (float)Screen.width / Screen.height;

		public Ray ScreenPointToRay (Vector3 p) => new Ray (transform.position, transform.rotation * new Vector3 (
			(2 * p.x / Screen.width - 1) * tanHalf * aspect, (2 * p.y / Screen.height - 1) * tanHalf, 1));

		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			var v = Quaternion.Inverse (transform.rotation) * (p - transform.position);
			return new Vector3 ((v.x / (v.z * tanHalf * aspect) + 1) / 2 * Screen.width, (v.y / (v.z * tanHalf) + 1) / 2 * Screen.height, v.z);
		}
	}

	public class Projector : Behaviour
	{
		public float orthographicSize { get; set; }
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	public class GUIText : Behaviour
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; }
		public Vector2 pixelOffset { get; set; }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission { get; set; } = true;
		public float emissionRate { get; set; }
		public bool isPlaying { get; private set; }
		public void Stop () => isPlaying = false;
		// A script with OnParticleCollision here hears of the first collider ahead within 10 units.
		public void Play ()
		{
			isPlaying = true;
			if (Physics.Raycast (transform.position, transform.TransformDirection (Vector3.forward), out var hit, 10))
				Engine.Send (gameObject, "OnParticleCollision", hit.collider.gameObject);
		}
	}

	public static class QualitySettings
	{
		static int level;
		public static void SetQualityLevel (int index) => level = index;
		public static int GetQualityLevel () => level;
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawSphere (Vector3 center, float radius) { }
		public static void DrawWireCube (Vector3 center, Vector3 size) { }
	}

	public class AnimationState
	{
		internal bool playing;
		public float normalizedTime { get; set; }
		public float speed { get; set; } = 1;
	}

	// A state per clip name, one second long (the clips are blank).
	public class Animation : Behaviour, Moving
	{
		[NonSerialized] Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		[NonSerialized] string queued;
		/// <summary>
		/// Any clip name gets a new state here, whereas Unity gives null for a clip the component
		/// does not hold.
		/// </summary>
		public AnimationState this[string clip] => states.TryGetValue (clip, out var s) ? s : states[clip] = new AnimationState ();
		public bool isPlaying => states.Values.Any (s => s.playing);
		public bool IsPlaying (string clip) => this[clip].playing;
		public void Play (string clip)
		{
			foreach (var s in states.Values) s.playing = false;
			queued = null;
			this[clip].playing = true;
		}
		/// <summary>
		/// Switches at once with no blending, unlike Unity's cross-fade.
		/// </summary>
		public void CrossFade (string clip) => Play (clip);
		public void CrossFadeQueued (string clip) { if (isPlaying) queued = clip; else Play (clip); }

		void Moving.Move (float dt)
		{
			foreach (var s in states.Values) {
				if (!s.playing) continue;
				s.normalizedTime += s.speed * dt;
				if (s.speed >= 0 && s.normalizedTime >= 1 || s.speed < 0 && s.normalizedTime <= 0) { s.playing = false; s.normalizedTime = 0; }
			}
			if (queued != null && !isPlaying) Play (queued);
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool isPlaying { get; private set; }
		internal int oneShots;
		/// <summary>
		/// isPlaying never turns false again because nothing ends playback here, whereas Unity
		/// clears it when the clip finishes.
		/// </summary>
		public void Play () => isPlaying = true;
		/// <summary>
		/// The clip and the volume are ignored, and only a count of calls is kept.
		/// </summary>
		public void PlayOneShot (AudioClip clip, float volumeScale) => oneShots++;
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1;
	}
}
