// The start: plays Unity's part for the menu (scene 0) and the garage (scene 1; 2 is the garage with
// the tutorial), reading the player's input as commands, one a line, from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Player
{
	public const float Step = 0.02f;

	public Player ()
	{
		SceneManager.sceneLoader = Scenes.Build;
		Run ("scene 0");
	}

	static void Main ()
	{
		var player = new Player ();
		for (string line; (line = Console.ReadLine ()) != null;) player.Run (line);
	}

	/// <summary>
	/// press NAME|X Y, move NAME|X Y, release, drag NAME NAME, click BUTTON, wait SECONDS, scene N, show.
	/// </summary>
	public void Run (string line)
	{
		string[] words = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith ("#")) return;
		string[] args = words.Skip (1).ToArray ();
		switch (words[0]) {
		case "press": if (Point (args)) { Input.SetMouseButton (true); Wait (Step); } break;
		case "move": if (Point (args)) Wait (1); break;
		case "release": Input.SetMouseButton (false); Wait (0.5f); break;
		case "drag":
			if (args.Length == 2 && Find (args[0]) && Find (args[1])) {
				Run ("press " + args[0]);
				Run ("move " + args[1]);
				Run ("release");
			}
			break;
		case "click":
			Button button = Find (string.Join (" ", args))?.GetComponent<Button> ();
			if (button) { button.onClick.Invoke (); Wait (0.1f); }
			else Console.WriteLine ("No button named " + string.Join (" ", args));
			break;
		case "wait": Wait (float.Parse (args[0], CultureInfo.InvariantCulture)); break;
		case "scene": SceneManager.LoadScene (int.Parse (args[0])); Wait (0.1f); break;
		case "show":
			foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text> ())
				if (text.enabled && text.text != "") Console.WriteLine (text.name + ": " + text.text);
			break;
		default: Console.WriteLine ("Unknown command: " + line.Trim ()); break;
		}
	}

	public static void Wait (float seconds)
	{
		for (float t = 0; t < seconds - Step / 2; t += Step) Engine.Frame (Step);
	}

	static GameObject Find (string name)
	{
		GameObject found = GameObject.Find (name);
		if (!found) Console.WriteLine ("No object named " + name);
		return found;
	}

	/// <summary>Puts the mouse over the named object or at the screen point.</summary>
	static bool Point (string[] args)
	{
		if (args.Length == 2 && float.TryParse (args[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x) && float.TryParse (args[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y)) {
			Input.mousePosition = new Vector3 (x, y, 0);
			return true;
		}
		GameObject target = Find (string.Join (" ", args));
		if (!target) return false;
		Vector3 camera = Camera.main.transform.position, at = target.transform.position;
		Input.mousePosition = new Vector3 (at.x - camera.x + Screen.width / 2f, at.y - camera.y + Screen.height / 2f, 0);
		return true;
	}
}
