using System;
using System.Collections.Generic;
using UnityEngine;

public class MissionController : MonoBehaviour {
	static MissionController _instance;
	public static MissionController Instance {
		get {
			if (_instance == null)
			{
				_instance = FindObjectOfType<MissionController>();
			}
			return _instance;
		}
	}

	[Serializable]
	public class DetailsLayer {
		public List<Item> details = new List<Item>();
	}

	/// <summary>
	/// [0] is the good part that replaces the corrupted part corruptedItems[0].
	/// </summary>
	public List<Item> goodItems = new List<Item>();
	public List<Item> corruptedItems = new List<Item>();
	public DetailsLayer[] detailsLayers;
	public int difficulty;
	public bool isTutorial;

	void Awake () {
		difficulty = PlayerPrefs.GetInt ("difficulty", 1);
	}

	void Start () {
		TimerManager.Instance.SetTimer (difficulty);
		CarSelector.Instance.SetCar ();
	}

	/// <summary>
	/// Called when the hood has closed (and in the tutorial also when it has opened).
	/// </summary>
	public void CheckIfComplete () {
		if (isTutorial)
			FindObjectOfType<TutorialManager> ().CheckIfStepCompleted ();
		else
			GameController.Instance.HoodClosing ();
	}
}
