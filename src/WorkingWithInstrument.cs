/*
 * Shows a timed progress bar while an instrument works on an item. StartWorking sets the icon,
 * label, looping sound and sparks at GameController's closest item, then starts the timer. Update
 * fills the bar. Once the instrument's workTime has passed, it hides the bar, calls
 * CompleteWorkWithInstrument and moves the sparks away. The instance is looked up in the scene on
 * first access.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorkingWithInstrument : MonoBehaviour {

	private static WorkingWithInstrument _instance;

	public GameObject barGo;
	public Image progressBar, instrumentIcon;
	public Text progressText;

	bool isWorking;
	float	workTimer, workTimerMax;

    public GameObject sparks;

    public static WorkingWithInstrument Instance {
		get {

			if (_instance == null) {
				_instance = FindObjectOfType<WorkingWithInstrument>();
			}

			return _instance;
		}
	}
	
	public void StartWorking (Instrument instrument, bool releasing) {
		isWorking = true;
		// workTime is both the bar's full duration and the length passed for the work sound, so
		// the two end together.
		workTimerMax = instrument.workTime;
		workTimer = 0;
		instrumentIcon.sprite = instrument.characteristic.icon;

		if(releasing)
			progressText.text = instrument.textReleasing;
		else
			progressText.text = instrument.textFixating;

		SoundsManager.Instance.PlayLongSound (instrument.soundsWork, instrument.workTime);

		barGo.SetActive (true);


        sparks.transform.position = GameController.Instance.closestItem.transform.position;
    }

	void Update () {
		if(isWorking) {
			workTimer += Time.deltaTime;
			// fillAmount is the elapsed fraction of the work time. For example, 1.5 s of 3 s fills
			// half the bar.
			progressBar.fillAmount = workTimer/workTimerMax;
			// The test is strict, so completion fires on the first frame after workTimerMax.
			if (workTimer > workTimerMax) {
				isWorking = false;
				barGo.SetActive (false);
                GameController.Instance.CompleteWorkWithInstrument();
                // The sparks are moved 100 units along their local down instead of being
                // deactivated. The next StartWorking places them back at the item.
                sparks.transform.Translate(Vector3.down * 100);
			}
		}
	}


}
