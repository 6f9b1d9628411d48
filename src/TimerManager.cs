/*
 * Counts down the time limit for the chosen difficulty and shows it as minutes:seconds. When the
 * time runs out it calls GameController.Instance.Win(true). SetTimer must be called first:
 * difficulty 0 hides the display and disables Update, so that level has no limit.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerManager : MonoBehaviour {


	private static TimerManager _instance;

	public float[] timers = new float[] { 0, 90f, 4*60f, 280 };

	public GameObject timerGo;
	public Text timerText;

	public float timer;

	private int timerInt, timerIntTemp;

	public static TimerManager Instance {
		get {

			if (_instance == null) {
				_instance = FindObjectOfType<TimerManager>();
			}

			return _instance;
		}
	}


	
	public void SetTimer (int difficulty) {
		timerGo.SetActive (difficulty > 0);
		// difficulty indexes timers directly, so it must be 0 to 3. For example, 2 gives 240
		// seconds.
		timer = timers [difficulty];
		enabled = difficulty > 0;		
	}

	void Update ()
	{
		timer -= Time.deltaTime;
		if (timer <= 0) {
			GameController.Instance.Win (true);
			enabled = false;
		}

		timerIntTemp = (int)timer;
		// The text is rebuilt only when the whole-second value changes, not on every frame.
		if (timerInt != timerIntTemp) {
			timerInt = timerIntTemp;
			// Seconds below 10 get a leading zero, so 125 shows as 2:05.
			if (timerInt % 60 > 9) {
				timerText.text = timerInt / 60 + ":" + timerInt % 60;
			} else {
				timerText.text = timerInt / 60 + ":0" + timerInt % 60;
			}
		}

	}
}
