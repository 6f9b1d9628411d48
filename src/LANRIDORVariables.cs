using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named values such as "%MONEY%"; texts that show them follow their changes.
/// </summary>
public class LANRIDORVariables : MonoBehaviour {
	static LANRIDORVariables _instance;
	public static LANRIDORVariables Instance {
		get {
			if (_instance == null)
			{
				_instance = FindObjectOfType<LANRIDORVariables>();
			}
			return _instance;
		}
	}

	Dictionary<string, float> variables = new Dictionary<string, float>();

	public void SetVariable (string name, float value) {
		variables[name] = value;
		LANRIDOREventManager.TriggerEvent (LANRIDOREvent.UPDATE_GUI);
	}

	public void SaveVariable (string name, float value) {
		PlayerPrefs.SetFloat (name, value);
		SetVariable (name, value);
	}

	/// <summary>
	/// Falls back to the saved value.
	/// </summary>
	public float GetVariable (string name) {
		float value;
		return variables.TryGetValue (name, out value) ? value : PlayerPrefs.GetFloat (name);
	}
}
