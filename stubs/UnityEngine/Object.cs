// Plain stand-in for Unity's engine API, written from the scripts' calls: objects, components,
// scripts and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string ownName;
		[NonSerialized] internal bool destroyed;
		public virtual string name { get => ownName; set => ownName = value; }

		static bool Alive (Object o) => !ReferenceEquals (o, null) && !o.destroyed;
		public static implicit operator bool (Object o) => Alive (o);
		public static bool operator == (Object a, Object b) => Alive (a) || Alive (b) ? ReferenceEquals (a, b) : true;
		public static bool operator != (Object a, Object b) => !(a == b);

		public static void Destroy (Object obj) => Destroy (obj, 0);
		/// <summary>
		/// Only a live GameObject is queued for destruction in this stub; a component passed here
		/// is ignored, whereas Unity removes that component from its object.
		/// </summary>
		public static void Destroy (Object obj, float t)
		{
			if (!(obj is GameObject go) || !go) return;
			float at = Time.time + t;
			if (!Engine.destroys.TryGetValue (go, out float old) || at < old) Engine.destroys[go] = at;
		}

		// The host's part: the live components of a type, for printing the screen.
		public static Object[] FindObjectsOfType (Type type) =>
			Engine.objects.Where (o => o.live).SelectMany (o => o.components).Where (type.IsInstanceOfType).ToArray ();

		public static Object Instantiate (Object original) => Clone (original, null, default);
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) => Clone (original, position, rotation);

		static Object Clone (Object original, Vector3? position, Quaternion rotation)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object> ();
			var root = CopyTree (source, map);
			root.transform.localPosition = position ?? source.transform.position;
			root.transform.localRotation = position.HasValue ? rotation : source.transform.rotation;
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform))
					CopyFields (c, (Component)pair.Value, map);
			root.name = source.name + "(Clone)";
			Engine.WakeUp ();
			return map[original];
		}

		static GameObject CopyTree (GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject (source.name) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (var c in source.components)
				if (!(c is Transform)) map[c] = copy.Add ((Component)Activator.CreateInstance (c.GetType (), true));
			foreach (var child in source.transform.children.ToArray ()) {
				var childCopy = CopyTree (child.gameObject, map);
				childCopy.transform.parentTransform = copy.transform;
				copy.transform.children.Add (childCopy.transform);
			}
			return copy;
		}

		// Scripts copy their public fields; the engine's own components copy all but their bookkeeping.
		static void CopyFields (Component from, Component to, Dictionary<Object, Object> map)
		{
			for (var type = from.GetType (); type != typeof (Component); type = type.BaseType) {
				bool engineType = type.Assembly == typeof (Object).Assembly;
				// Only public fields of scripts are copied here, while Unity also copies private
				// fields marked SerializeField; lists and other non-array objects end up shared
				// between original and clone, where Unity would deep-copy serializable ones.
				foreach (var field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((engineType || field.IsPublic) && !field.IsNotSerialized)
						field.SetValue (to, Remap (field.GetValue (from), map));
			}
		}

		static object Remap (object value, Dictionary<Object, Object> map)
		{
			// Every Material value gets its own copy here, so a cloned renderer never shares its
			// material, whereas a Unity clone keeps referring to the same material.
			if (value is Material material) return material.Copy ();
			if (value is Object o && map.TryGetValue (o, out var copy)) return copy;
			if (value is Array array) {
				var result = (Array)array.Clone ();
				for (int i = 0; i < result.Length; i++) result.SetValue (Remap (result.GetValue (i), map), i);
				return result;
			}
			return value;
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component> ();
		internal bool activeSelf = true;
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public Transform transform { get; }

		// The host's part: scenes are built from new objects.
		public GameObject (string name)
		{
			this.name = name;
			transform = (Transform)Add (new Transform ());
			Engine.objects.Add (this);
		}

		public bool active { get => activeSelf; set { activeSelf = value; if (value) Engine.WakeUp (); } }
		internal bool live => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.live);
		public GameObject gameObject => this;
		public Animation animation => GetComponent<Animation> ();
		public Rigidbody rigidbody => GetComponent<Rigidbody> ();
		public bool CompareTag (string t) => tag == t;

		internal Component Add (Component c)
		{
			c.gameObject = this;
			components.Add (c);
			if (c is MonoBehaviour script) Engine.scripts.Add (script);
			if (c is Collider collider) Engine.colliders.Add (collider);
			return c;
		}

		// The host's part.
		public T AddComponent<T> () where T : Component, new ()
		{
			var c = (T)Add (new T ());
			Engine.WakeUp ();
			return c;
		}

		public Component GetComponent (Type type) => components.Find (c => type.IsInstanceOfType (c) && !c.destroyed);
		public T GetComponent<T> () where T : Component => (T)GetComponent (typeof (T));

		/// <summary>
		/// A tag that was never defined just finds nothing here, unlike Unity, which throws for an
		/// undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) => Engine.objects.Find (o => o.tag == tag && o.live);
		public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.objects.FindAll (o => o.tag == tag && o.live).ToArray ();

		// The host's part: scene buttons and lookups by name.
		public static GameObject Find (string name) => Engine.objects.Find (o => o.name == name && o.live);
		/// <summary>
		/// A message that no script answers is dropped silently here, whereas Unity's SendMessage
		/// logs an error by default.
		/// </summary>
		public void SendMessage (string message)
		{
			foreach (var c in components.ToArray ())
				if (c is MonoBehaviour script) Engine.Call (script, message);
		}
	}

	public class Component : Object
	{
		[NonSerialized] GameObject owner;
		public GameObject gameObject { get => owner; internal set => owner = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public bool active { set => gameObject.active = value; }
		public Animation animation => GetComponent<Animation> ();
		public AudioSource audio => GetComponent<AudioSource> ();
		public Rigidbody rigidbody => GetComponent<Rigidbody> ();
		public Renderer renderer => GetComponent<Renderer> ();
		public Collider collider => GetComponent<Collider> ();
		public Component GetComponent (Type type) => gameObject.GetComponent (type);
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		/// <summary>
		/// Returns nothing in this stub, unlike Unity, which returns a Coroutine handle.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) => Engine.Step (new Engine.Coroutine { owner = this, routine = routine });
	}

	public sealed class Transform : Component
	{
		[NonSerialized] internal Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition { get; set; }
		internal Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3 (1, 1, 1);

		Vector3 lossyScale => parent == null ? localScale : Vector3.Scale (parent.lossyScale, localScale);
		internal Vector3 TransformPoint (Vector3 p) => position + rotation * Vector3.Scale (lossyScale, p);

		public Vector3 position {
			get => parent == null ? localPosition : parent.TransformPoint (localPosition);
			set {
				if (parent == null) { localPosition = value; return; }
				var s = parent.lossyScale;
				var p = Quaternion.Inverse (parent.rotation) * (value - parent.position);
				localPosition = new Vector3 (p.x / s.x, p.y / s.y, p.z / s.z);
			}
		}

		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler (value); }

		// Setting the parent keeps the world pose.
		public Transform parent {
			get => parentTransform;
			set {
				Vector3 p = position, s = lossyScale;
				var r = rotation;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				var ps = value == null ? new Vector3 (1, 1, 1) : value.lossyScale;
				localScale = new Vector3 (s.x / ps.x, s.y / ps.y, s.z / ps.z);
				position = p;
				rotation = r;
				Engine.WakeUp ();
			}
		}

		public Vector3 TransformDirection (Vector3 d) => rotation * d;
		public void LookAt (Transform target) { if (target) LookAt (target.position); }
		public void LookAt (Vector3 point)
		{
			var d = point - position;
			if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation (d);
		}
		public void Rotate (float x, float y, float z) => localRotation = localRotation * Quaternion.Euler (x, y, z);
		public void Translate (float x, float y, float z) => position = position + rotation * new Vector3 (x, y, z);
	}
}
