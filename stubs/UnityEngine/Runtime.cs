// Unity engine stand-in: time, input, saved values, the log, physics rays against boxes, the camera
// and assets as plain data. Only what the scripts, the example and the tests call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }
	public class ExecuteInEditMode : Attribute { }
	public class Header : Attribute { public Header (string header) { } }

	public enum KeyCode { None, W, Escape }

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale { get; set; } = 1;
		internal static void Advance (float seconds)
		{
			unscaledDeltaTime = seconds;
			deltaTime = seconds * timeScale;
			time += deltaTime;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// These can be set so the host can choose a screen size; in Unity they are read-only.
		/// </summary>
		public static int width { get; set; } = 1000;
		public static int height { get; set; } = 600;
	}

	/// <summary>The host sets the mouse and the keys for the next frame; down and up are the changes between frames.</summary>
	public static class Input
	{
		static bool held, heldBefore, heldNow;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		public static Vector3 mousePosition { get; set; }
		public static void SetMouseButton (bool down) { held = down; }
		public static void PressKey (KeyCode key) { keys.Add (key); }
		internal static void BeginFrame () { heldNow = held; }
		internal static void EndFrame () { heldBefore = heldNow; keys.Clear (); }
		internal static void Reset () { held = heldBefore = heldNow = false; keys.Clear (); }
		/// <summary>
		/// Only the left button (0) is ever reported; Unity reports the right and middle buttons
		/// too.
		/// </summary>
		public static bool GetMouseButton (int button) { return button == 0 && heldNow; }
		public static bool GetMouseButtonDown (int button) { return button == 0 && heldNow && !heldBefore; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && !heldNow && heldBefore; }
		public static bool GetKeyDown (KeyCode key) { return keys.Contains (key); }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();
		public static bool HasKey (string key) { return values.ContainsKey (key); }
		public static int GetInt (string key, int defaultValue = 0) { return values.TryGetValue (key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat (string key, float defaultValue = 0) { return values.TryGetValue (key, out object v) && v is float f ? f : defaultValue; }
		public static void SetInt (string key, int value) { values[key] = value; }
		public static void SetFloat (string key, float value) { values[key] = value; }
		public static void DeleteAll () { values.Clear (); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
		/// <summary>
		/// The context is ignored; in Unity it picks the object highlighted in the editor.
		/// </summary>
		public static void Log (object message, Object context) { Console.WriteLine (message); }
	}

	public struct LayerMask
	{
		/// <summary>The project's layer names by index, as its settings would hold them.</summary>
		public static string[] layerNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Details", "Plane" };
		public int value;
		public static implicit operator int (LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask (int value) { return new LayerMask { value = value }; }
		public static int NameToLayer (string name) { return Array.IndexOf (layerNames, name); }
		public static int GetMask (params string[] names) { return names.Sum (n => 1 << NameToLayer (n)); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public BoxCollider collider;
		public Transform transform { get { return collider.transform; } }
	}

	/// <summary>An axis-aligned box: the transform's position and scale times size.</summary>
	public class BoxCollider : Component
	{
		public Vector3 size = Vector3.one;
	}

	public static class Physics
	{
		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll (ray, maxDistance, layerMask);
			hit = hits.FirstOrDefault ();
			return hits.Length > 0;
		}

		/// <summary>Nearest first.</summary>
		public static RaycastHit[] RaycastAll (Ray ray, float maxDistance, int layerMask)
		{
			var hits = new List<RaycastHit> ();
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider> ()) {
				if ((layerMask & (1 << box.gameObject.layer)) == 0) continue;
				Vector3 c = box.transform.position, s = Vector3.Scale (box.transform.lossyScale, box.size) * 0.5f;
				float near = 0, far = maxDistance;
				float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] lo = { c.x - Math.Abs (s.x), c.y - Math.Abs (s.y), c.z - Math.Abs (s.z) }, hi = { c.x + Math.Abs (s.x), c.y + Math.Abs (s.y), c.z + Math.Abs (s.z) };
				for (int i = 0; i < 3 && near <= far; i++) {
					if (d[i] == 0) { if (o[i] < lo[i] || o[i] > hi[i]) far = -1; continue; }
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					near = Math.Max (near, Math.Min (t1, t2));
					far = Math.Min (far, Math.Max (t1, t2));
				}
				// A box that holds the ray's origin is hit at distance 0; Unity's raycasts skip
				// colliders they start inside.
				if (near <= far) hits.Add (new RaycastHit { collider = box, distance = near, point = ray.origin + ray.direction * near });
			}
			return hits.OrderBy (h => h.distance).ToArray ();
		}
	}

	/// <summary>Orthographic: one world unit a screen pixel, centred on the camera, looking along +z.</summary>
	public class Camera : Behaviour
	{
		/// <summary>
		/// Any enabled camera counts; Unity returns the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Object.FindObjectsOfType<Camera> ().FirstOrDefault (c => c.enabled); } }
		public Ray ScreenPointToRay (Vector3 point)
		{
			Vector3 p = transform.position;
			return new Ray (new Vector3 (p.x + point.x - Screen.width / 2f, p.y + point.y - Screen.height / 2f, p.z), Vector3.forward);
		}
	}

	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Material () { }
		public Material (Material source) { color = source.color; name = source.name; }
	}

	/// <summary>Reading material gives this renderer its own copy, as Unity does.</summary>
	public class Renderer : Component
	{
		[SerializeField] Material shared;
		bool own;
		public Material material
		{
			get { if (!own && shared != null) { shared = new Material (shared); own = true; } return shared; }
			set { shared = value; own = false; }
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Play only sets a flag, and isPlaying stays true until Stop, whereas in Unity it turns
		/// false when a non-looping clip ends.
		/// </summary>
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}
}
