/*
 * Fills the end-of-run summary. It counts the good items whose last place is inside the car and
 * shows the parts and repair rewards from AwardsManager with a sign. It also shows the saved money
 * total and then activates the panel. An out-of-time run replaces the header text.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinPanel : MonoBehaviour {

	public Text textHeader;

	public Text textPartsReplaced;
	public Text textPartsForgotten;
	public Text textPartsNotFixed;
	public Text textCompletedRepair;

	public Text textPartsReplacedReward;
	public Text textPartsForgottenReward;
	public Text textPartsNotFixedReward;

	int partsPlaced;
	int partsForgotten;
	int partsNotFixed;

	int rewardPartsPlaced;
	int finePartsForgotten;
	int finePartsNotFixed;
	int rewardCompletedRepair;
	int rewardThisCar;

	public Text textThisCarReward;
	public Text textTotalCash;

	bool rewardGiven = false;

	public void SetTexts (bool outOfTime) {
		if (outOfTime)
			textHeader.text = "Out of time";

		for (int i = 0; i < MissionController.Instance.goodItems.Count; i++) {
			// Counts good items whose last place is in the car.
			if (MissionController.Instance.goodItems [i].myLastPlace.placeType == ItemPlace.PlaceType.InsideCar)
				partsPlaced++;
		}

		rewardPartsPlaced = (int)AwardsManager.Instance.totalAwardForParts;
		MoneyTextVisualize (textPartsReplacedReward, rewardPartsPlaced);

		// The repair reward is what remains of the run's award after the parts share. For example,
		// a total of 500 with 200 for parts gives 300.
		rewardCompletedRepair = (int)(AwardsManager.Instance.awardInThisRun - AwardsManager.Instance.totalAwardForParts);
		MoneyTextVisualize (textCompletedRepair, rewardCompletedRepair);

		// The int casts drop any fraction, so 299.9 shows as 299.
		rewardThisCar = (int)AwardsManager.Instance.awardInThisRun;
		MoneyTextVisualize (textThisCarReward, rewardThisCar);


		// The total cash text is set only on the first call, and later calls keep it.
		if(!rewardGiven) {
			// Reads the stored money under the key %MONEY%. GetFloat returns 0 when the key is
			// absent.
			float money = PlayerPrefs.GetFloat ("%MONEY%");
			textTotalCash.text = ((int)money).ToString();
			rewardGiven = true;
		}

		gameObject.SetActive (true);
	}

	/// <summary>
	/// Positive amounts get a plus sign, while zero and negative amounts print as they are. For
	/// example, 50 gives "+50", 0 gives "0" and -20 gives "-20".
	/// </summary>
	void MoneyTextVisualize (Text txt, int amount) {
		// plus
		if(amount > 0)
			txt.text = "+"+amount;
		// minus
		if(amount <= 0)
			txt.text = ""+amount;
	}
}
