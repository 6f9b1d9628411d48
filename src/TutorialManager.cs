/*
 * Runs the tutorial as a fixed sequence of Step entries. NextStep puts tutorial auras on the
 * current step's items, then either moves the camera to the step's spot or frees it, and shows the
 * task text. Once progress passes the last step it calls Win(false). CheckIfStepCompleted, which
 * BTN_Next also reaches, tests the target item's place and the fixate and release conditions.
 * ClearStep then removes the auras and advances.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour {

    public Item brokenPart;
    public Item goodPart;

    public CameraMovement cameraMovement;

	int progress = 0;
	public Step[] steps;
    public Step step;

	[Header("GUI")]
	public GameObject tutorialPanel;
    public GameObject buttonHelp;

	public Text taskId, taskText;

	void Start () {
        buttonHelp.SetActive(true);
		NextStep ();
    }

	void NextStep () {
		if(progress < steps.Length) {
			step = steps[progress];

			AllColors.Instance.CreateNewAura(step.targetItem, Colorizator.AuraType.tutorialFocus);
			AllColors.Instance.CreateNewAura(step.whatMustBeFixated, Colorizator.AuraType.tutorialFocus);
			AllColors.Instance.CreateNewAura(step.whatMustBeReleased, Colorizator.AuraType.tutorialFocus);

			// itemSpecial targets get no item-to-place aura. Other targets also get an aura that
			// links the item to whereItShouldBe.
			if(step.targetItem && step.targetItem.GetType() != typeof (itemSpecial))
				AllColors.Instance.CreateNewAura(step.targetItem, step.whereItShouldBe, Colorizator.AuraType.tutorialFocus);

			// A step with a camera spot locks the camera there. Without one the camera moves
			// freely.
			if(step.cameraPosition) {
				cameraMovement.targetTransform.position = step.cameraPosition.position;
				cameraMovement.targetTransform.rotation = step.cameraPosition.rotation;
				cameraMovement.freeMove = false;
			} else
				cameraMovement.freeMove = true;

			// Tasks are numbered from 1, so progress 0 shows Trainee #1.
			taskId.text = "Trainee #"+(progress+1);
			taskText.text = step.missionInfo;
			tutorialPanel.SetActive (true);

		}
		else
			GameController.Instance.Win(false);
	}

	public void ClearStep () {
		AllColors.Instance.RemoveAura(step.targetItem, Colorizator.AuraType.tutorialFocus);
		AllColors.Instance.RemoveAura(step.whereItShouldBe, Colorizator.AuraType.tutorialFocus);
		AllColors.Instance.RemoveAura(step.whatMustBeFixated, Colorizator.AuraType.tutorialFocus);
		AllColors.Instance.RemoveAura(step.whatMustBeReleased, Colorizator.AuraType.tutorialFocus);

		// progress is raised only after the auras are removed, because NextStep replaces step with
		// the next entry.
		progress++;
		NextStep ();
	}

	public void BTN_Next () {
		// freeCameraAfter frees the camera before the check, so it is freed even when the step
		// isn't complete yet.
		if(step.freeCameraAfter)
			cameraMovement.freeMove = true;
		CheckIfStepCompleted();
	}

	public void CheckIfStepCompleted () {
		// A step with no target item passes the place check. Otherwise the item's last place must
		// equal whereItShouldBe, or the alternate place when one is set.
		if(!step.targetItem || step.targetItem.myLastPlace == step.whereItShouldBe || 
			(step.alternateItemPlace && step.targetItem.myLastPlace == step.alternateItemPlace)) {
			
				// A missing fixate or release item counts as done. Fixate needs the item to be
				// connected, and release needs it to be disconnected.
				bool fixateComplete = !step.whatMustBeFixated || step.whatMustBeFixated.isConnected;
				bool releaseComplete = !step.whatMustBeReleased || !step.whatMustBeReleased.isConnected;

			if(releaseComplete)
				if(fixateComplete)
					ClearStep();
		}
	}
}
