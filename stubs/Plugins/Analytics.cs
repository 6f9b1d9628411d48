// Analytics stand-in: each event is logged.
using UnityEngine;

public class LANRIDORFlurry
{
	public static LANRIDORFlurry Instance { get; } = new LANRIDORFlurry ();
	public void pSetEventStr (string name) { Debug.Log ("Analytics event: " + name); }
	public void pSetEventKeyVal (string key, string value) { Debug.Log ("Analytics event: " + key + " = " + value); }
}
