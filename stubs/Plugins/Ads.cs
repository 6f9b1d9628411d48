// Ads stand-in: there is no ad network here. The game's cloud book id, load listeners that are told,
// with the next frame, that the ads data did not load, and a Show that shows nothing and logs the placement.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GBNHZinit
{
	/// <summary>The id of the game's cloud book.</summary>
	public static string cloudAdsIdPubl = "game";

	static readonly List<Action<bool>> listeners = new List<Action<bool>> ();

	public static void AddOnLoadListener (Action<bool> listener)
	{
		listeners.Add (listener);
		Engine.Later (() => { if (listeners.Contains (listener)) listener (false); });
	}

	public static void RemoveOnLoadListener (Action<bool> listener) { listeners.Remove (listener); }
}

public class GBNHZshow
{
	public static GBNHZshow Instance { get; } = new GBNHZshow ();
	public void Show (string placement) { Debug.Log ("Ad placement: " + placement); }
}
