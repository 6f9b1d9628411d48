// Unity engine stand-in (not an engine): objects, components and their messages, driven by the host
// through Engine. Only what the game's scripts, the example and the tests call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull (Object o) { return ReferenceEquals (o, null) || o.destroyed; }
		public static implicit operator bool (Object o) { return !IsNull (o); }
		public static bool operator == (Object a, Object b) { return IsNull (a) || IsNull (b) ? IsNull (a) && IsNull (b) : ReferenceEquals (a, b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object other) { return other is Object o ? this == o : other == null && IsNull (this); }
		public override int GetHashCode () { return base.GetHashCode (); }

		public static T Instantiate<T> (T original) where T : Object { return Engine.Clone (original); }
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = Engine.Clone (original);
			Transform tr = copy is GameObject go ? go.transform : ((Component)(Object)copy).transform;
			tr.position = position;
			tr.rotation = rotation;
			return copy;
		}
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy (Object obj) { Engine.destroyQueue.Add (obj); }
		public static void DestroyImmediate (Object obj) { Engine.DestroyNow (obj); }
		public static T FindObjectOfType<T> () where T : Object { return FindObjectsOfType<T> ().FirstOrDefault (); }
		public static T[] FindObjectsOfType<T> () where T : Object
		{
			// Results come in the order the game objects and their components were created; Unity
			// does not promise any order.
			return Engine.objects.Where (go => go.activeInHierarchy).SelectMany (go => go.components).OfType<T> ().ToArray ();
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		bool active = true;
		public int layer;
		public Transform transform { get; internal set; }

		public GameObject (string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform ();
			Attach (transform);
			Engine.objects.Add (this);
		}

		internal void Attach (Component c) { c.gameObject = this; components.Add (c); }

		/// <summary>Puts a Transform of another kind (a RectTransform) in place of the one it has.</summary>
		internal void UseTransform (Transform tr)
		{
			components.Remove (transform);
			transform = tr;
			tr.gameObject = this;
			components.Insert (0, tr);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			if (value == active) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Engine.ActiveChanged (this, !was);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			if (c is Transform tr) { tr.position = transform.position; UseTransform (tr); }
			else Attach (c);
			if (c is MonoBehaviour b && activeInHierarchy) Engine.Awaken (b);
			return c;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }
		public T[] GetComponentsInChildren<T> ()
		{
			return Engine.Hierarchy (this).Where (go => go.activeInHierarchy).SelectMany (go => go.components).OfType<T> ().ToArray ();
		}

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find (string name) { return Engine.objects.FirstOrDefault (go => go.name == name && go.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T[] GetComponents<T> () { return gameObject.GetComponents<T> (); }
		public T[] GetComponentsInChildren<T> () { return gameObject.GetComponentsInChildren<T> (); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (this is MonoBehaviour b && b.awake && gameObject.activeInHierarchy) b.Send (value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo> ();

		/// <summary>Calls the message by name as Unity does, private methods too, the most derived first.</summary>
		internal void Send (string message)
		{
			var key = (GetType (), message);
			if (!messages.TryGetValue (key, out MethodInfo method)) {
				for (Type t = GetType (); t != null && method == null; t = t.BaseType)
					method = t.GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[key] = method;
			}
			method?.Invoke (this, null);
		}
	}

	public class Transform : Component
	{
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 scale = Vector3.one;
		Transform parentTr;
		internal List<Transform> children = new List<Transform> ();

		public Transform parent { get { return parentTr; } set { SetParent (value); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }

		public void SetParent (Transform newParent, bool worldPositionStays = true)
		{
			Vector3 pos = position, lossy = lossyScale;
			Quaternion rot = rotation;
			parentTr?.children.Remove (this);
			parentTr = newParent;
			newParent?.children.Add (this);
			if (!worldPositionStays) return;
			position = pos;
			rotation = rot;
			scale = parentTr == null ? lossy : Vector3.Scale (lossy, Inverse (parentTr.lossyScale));
		}

		static Vector3 Inverse (Vector3 v) { return new Vector3 (1 / v.x, 1 / v.y, 1 / v.z); }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }
		public Vector3 lossyScale { get { return parentTr == null ? scale : Vector3.Scale (parentTr.lossyScale, scale); } }

		public Vector3 position
		{
			get { return parentTr == null ? localPos : parentTr.position + parentTr.rotation * Vector3.Scale (parentTr.lossyScale, localPos); }
			set { localPos = parentTr == null ? value : Vector3.Scale (Inverse (parentTr.lossyScale), Quaternion.Inverse (parentTr.rotation) * (value - parentTr.position)); }
		}

		public Quaternion rotation
		{
			get { return parentTr == null ? localRot : parentTr.rotation * localRot; }
			set { localRot = parentTr == null ? value : Quaternion.Inverse (parentTr.rotation) * value; }
		}

		public void Translate (Vector3 translation) { position += rotation * translation; }
	}

	/// <summary>
	/// The host's side: it builds scenes, runs frames and keeps every object.
	/// </summary>
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Object> destroyQueue = new List<Object> ();
		static bool building, inFrame;
		static readonly List<Action> later = new List<Action> ();

		/// <summary>For the stand-ins of outside services: the answer comes with the next frame.</summary>
		internal static void Later (Action answer) { later.Add (answer); }

		/// <summary>Objects made inside build get Awake and OnEnable once all their fields are set.</summary>
		public static void Build (Action build)
		{
			building = true;
			try { build (); } finally { building = false; }
			foreach (MonoBehaviour b in Behaviours ())
				if (b.gameObject.activeInHierarchy && !b.awake) Awaken (b);
		}

		/// <summary>Runs one frame: pending Starts, Update on every active and enabled behaviour, then pending destroys.</summary>
		public static void Frame (float seconds)
		{
			inFrame = true;
			Time.Advance (seconds);
			Input.BeginFrame ();
			Action[] answers = later.ToArray ();
			later.Clear ();
			foreach (Action answer in answers) answer ();
			MonoBehaviour[] all = Behaviours ();
			foreach (MonoBehaviour b in all)
				if (!b.started && !b.destroyed && b.isActiveAndEnabled) { b.started = true; b.Send ("Start"); }
			foreach (MonoBehaviour b in all)
				if (b.started && !b.destroyed && b.isActiveAndEnabled) b.Send ("Update");
			while (destroyQueue.Count > 0) {
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt (0);
				DestroyNow (o);
			}
			Input.EndFrame ();
			inFrame = false;
			if (SceneManagement.SceneManager.pending >= 0) SceneManagement.SceneManager.LoadScene (SceneManagement.SceneManager.pending);
		}

		/// <summary>Destroys every object and forgets input, time and saved values: a fresh start.</summary>
		public static void Reset ()
		{
			Clear ();
			PlayerPrefs.DeleteAll ();
			Time.timeScale = 1;
			Input.Reset ();
		}

		internal static bool InFrame { get { return inFrame; } }

		internal static void Clear ()
		{
			foreach (GameObject go in objects.Where (go => go.transform.parent == null).ToArray ()) DestroyNow (go);
			destroyQueue.Clear ();
			later.Clear ();
		}

		static MonoBehaviour[] Behaviours () { return objects.SelectMany (go => go.components).OfType<MonoBehaviour> ().ToArray (); }

		internal static IEnumerable<GameObject> Hierarchy (GameObject root)
		{
			yield return root;
			foreach (Transform child in root.transform.children.ToArray ())
				foreach (GameObject go in Hierarchy (child.gameObject)) yield return go;
		}

		internal static void Awaken (MonoBehaviour b)
		{
			if (building) return;
			if (!b.awake) { b.awake = true; b.Send ("Awake"); }
			if (b.enabled && b.gameObject.activeInHierarchy) b.Send ("OnEnable");
		}

		internal static void ActiveChanged (GameObject go, bool nowActive)
		{
			if (building) return;
			foreach (GameObject child in Hierarchy (go).ToArray ())
				if (ActiveBelow (child, go))
					foreach (MonoBehaviour b in child.components.OfType<MonoBehaviour> ().ToArray ()) {
						if (nowActive) Awaken (b);
						else if (b.awake && b.enabled) b.Send ("OnDisable");
					}
		}

		static bool ActiveBelow (GameObject child, GameObject root)
		{
			return child == root || child.activeSelf && ActiveBelow (child.transform.parent.gameObject, root);
		}

		internal static void DestroyNow (Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go) {
				foreach (Transform child in go.transform.children.ToArray ()) DestroyNow (child.gameObject);
				foreach (Component c in go.components.ToArray ()) DestroyComponent (c);
				go.transform.parent?.children.Remove (go.transform);
				objects.Remove (go);
			} else if (obj is Component c) {
				DestroyComponent (c);
				c.gameObject.components.Remove (c);
			}
			obj.destroyed = true;
		}

		static void DestroyComponent (Component c)
		{
			if (c is MonoBehaviour b && b.awake) {
				if (b.isActiveAndEnabled) b.Send ("OnDisable");
				b.Send ("OnDestroy");
			}
			c.destroyed = true;
		}

		/// <summary>
		/// Copies a game object with its children and components; the public and [SerializeField] fields
		/// are copied, references inside the copied hierarchy pointing to their copies.
		/// </summary>
		internal static T Clone<T> (T original) where T : Object
		{
			GameObject root = original is GameObject g ? g : ((Component)(Object)original).gameObject;
			var map = new Dictionary<Object, Object> ();
			var fresh = new List<MonoBehaviour> ();
			bool wasBuilding = building;
			building = true;
			GameObject copy = CloneTree (root, null, map);
			foreach (var pair in map.ToArray ())
				if (pair.Key is Component from) {
					CopyFields (from, (Component)pair.Value, map);
					if (pair.Value is MonoBehaviour mb) fresh.Add (mb);
				}
			building = wasBuilding;
			if (!building)
				foreach (MonoBehaviour b in fresh)
					if (b.gameObject.activeInHierarchy) Awaken (b);
			return (T)map[original];
		}

		static GameObject CloneTree (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			// The copy keeps the source's name; Unity's Instantiate adds "(Clone)" to the name of
			// the copied root.
			var copy = new GameObject (source.name) { layer = source.layer };
			if (!source.activeSelf) copy.SetActive (false);
			map[source] = copy;
			foreach (Component c in source.components) {
				Component cc;
				if (c is Transform) {
					if (c.GetType () != typeof (Transform)) copy.UseTransform ((Transform)Activator.CreateInstance (c.GetType ()));
					cc = copy.transform;
					Transform from = (Transform)c, to = (Transform)cc;
					if (parent != null) to.SetParent (parent, false);
					to.localPosition = parent == null ? from.position : from.localPosition;
					to.localRotation = parent == null ? from.rotation : from.localRotation;
					to.localScale = parent == null ? from.lossyScale : from.localScale;
				} else {
					cc = (Component)Activator.CreateInstance (c.GetType ());
					copy.Attach (cc);
					if (c is Behaviour b) ((Behaviour)cc).enabled = b.enabled;
				}
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children) CloneTree (child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields (object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType (); t != typeof (Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined (typeof (SerializeField))) && !f.IsDefined (typeof (NonSerializedAttribute)) && !f.IsInitOnly)
						f.SetValue (to, CopyValue (f.GetValue (from), map));
		}

		/// <summary>
		/// Objects outside the copied hierarchy keep their reference, as in Unity. An instance of a
		/// plain class, such as a [Serializable] one, is shared by the original and the copy here,
		/// whereas Unity's Instantiate gives the copy its own instance.
		/// </summary>
		static object CopyValue (object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue (o, out Object mapped) ? mapped : o;
			if (value is Array array) {
				Array copy = (Array)array.Clone ();
				for (int i = 0; i < copy.Length; i++) copy.SetValue (CopyValue (array.GetValue (i), map), i);
				return copy;
			}
			if (value is System.Collections.IList list && value.GetType ().IsGenericType) {
				var copy = (System.Collections.IList)Activator.CreateInstance (value.GetType ());
				foreach (object item in list) copy.Add (CopyValue (item, map));
				return copy;
			}
			return value;
		}
	}
}
