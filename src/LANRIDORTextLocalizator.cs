using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows its key on the Text beside it, each %NAME% in it replaced by that variable's value; shown
/// again whenever the GUI updates.
/// </summary>
public class LANRIDORTextLocalizator : MonoBehaviour {

	[SerializeField]
	string textKey;

	public string TextKey {
		get { return textKey; }
		set {
			textKey = value;
			Show ();
		}
	}

	void OnEnable () {
		LANRIDOREventManager.AddEventListener (LANRIDOREvent.UPDATE_GUI, Show);
		Show ();
	}

	void OnDisable () {
		LANRIDOREventManager.RemoveEventListener (LANRIDOREvent.UPDATE_GUI, Show);
	}

	void Show () {
		if (textKey != null)
			GetComponent<Text> ().text = Regex.Replace (textKey, "%[^% ]+%", variable => LANRIDORVariables.Instance.GetVariable (variable.Value).ToString ());
	}
}
