/*
 * A base class that starts each test from a fresh engine with the menu loaded and console output
 * captured into Log. Because Console.SetOut is process-wide, tests run one at a time. Dispose puts
 * the console back.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the example for each test: the menu loaded, the log captured.
/// </summary>
public abstract class Harness : IDisposable
{
	readonly StringWriter log = new StringWriter ();
	readonly TextWriter console = Console.Out;
	protected Player player;

	protected Harness ()
	{
		Console.SetOut (log);
		Engine.Reset ();
		// The cloud book is read from the Data folder beside the test binaries.
		LANRIDORCloud.folder = Path.Combine (AppContext.BaseDirectory, "Data");
		player = new Player ();
	}

	public void Dispose () { Console.SetOut (console); }

	protected string Log { get { return log.ToString (); } }

	protected void Run (params string[] lines)
	{
		foreach (string line in lines) player.Run (line);
	}

	/// <summary>
	/// A name that is not in the scene gives no null here: the call on a null object throws.
	/// </summary>
	protected static T Find<T> (string name) { return GameObject.Find (name).GetComponent<T> (); }

	protected static string Shown (string name) { return Find<UnityEngine.UI.Text> (name).text; }

	protected static float Money { get { return PlayerPrefs.GetFloat ("%MONEY%"); } }
}
