// Unity engine stand-in: UI components as plain data, UnityEvent, the event system and scene loading.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction> ();
		public void AddListener (UnityAction call) { listeners.Add (call); }
		public void RemoveListener (UnityAction call) { listeners.Remove (call); }
		public void Invoke () { foreach (UnityAction call in listeners.ToArray ()) call (); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		[SerializeField] float fill = 1;
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp (value, 0, 1); } }
	}

	public class Shadow : Behaviour
	{
		public Color effectColor;
		public Vector2 effectDistance;
	}

	public class Outline : Shadow { }

	/// <summary>The host presses it by invoking onClick.</summary>
	public class Button : Behaviour
	{
		public Events.UnityEvent onClick = new Events.UnityEvent ();
	}
}

namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current = new EventSystem ();
		/// <summary>Set by the host when the pointer is over a UI element.</summary>
		public bool pointerOverUI;
		public bool IsPointerOverGameObject () { return pointerOverUI; }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Builds the scene of that index; set by the host.</summary>
		public static Action<int> sceneLoader;
		internal static int pending = -1;

		/// <summary>Destroys the scene's objects and builds the scene anew; inside a frame, at its end.</summary>
		public static void LoadScene (int sceneBuildIndex)
		{
			if (Engine.InFrame) { pending = sceneBuildIndex; return; }
			pending = -1;
			Engine.Clear ();
			Engine.Build (() => sceneLoader (sceneBuildIndex));
		}
	}
}
