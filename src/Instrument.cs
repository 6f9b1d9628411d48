using System;
using UnityEngine;

/// <summary>
/// A tool. Its work time is the worktime of the item selected in its shop, where one was selected.
/// </summary>
public class Instrument : Item {

	[Serializable]
	public class Characteristic {
		public Sprite icon;
	}

	public float workTime = 3;
	public Characteristic characteristic = new Characteristic();
	public string textReleasing, textFixating;
	public AudioClip soundsWork;
	public string shopSheetName = "";

	void Start () {
		workTime = PlayerPrefs.GetFloat (shopSheetName + "_worktime", workTime);
	}
}
