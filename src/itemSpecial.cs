/*
 * A hinged part that Tap toggles between its open and closed places. Update turns it toward the
 * current place's rotation. When the part arrives, Update asks MissionController to check
 * completion once, but only if the part is closed or this is the tutorial.
 */
using UnityEngine;

public class itemSpecial : Item {

    public Transform positionA, positionB;

    public ItemPlace hoodOpen, hoodClose;
    public GameObject dust;

    public bool isOpen;
    bool isPlaced;

    public void Tap() {
        /// hod zakrit'\otkryt
        isOpen = !isOpen;

        if (isOpen) {
            myLastPlace = hoodOpen;
        }
        else {
            myLastPlace = hoodClose;
        }

        // Clearing isPlaced lets Update report the arrival again after each Tap.
        isPlaced = false;
	}

	// Update is called once per frame
	void Update () {
        // Slerp with a factor of deltaTime*2 eases the rotation in, so it comes close to the
        // target but may not reach it exactly. That is why the arrival test below uses a
        // threshold.
        transform.rotation = Quaternion.Slerp(transform.rotation, myLastPlace.transform.rotation, Time.deltaTime*2);

		// A dot product above 0.99 counts as arrived. isPlaced makes this fire once per Tap.
		if (!isPlaced && Quaternion.Dot (transform.rotation, myLastPlace.transform.rotation) > 0.99f) {
			isPlaced = true;
            if (!isOpen || MissionController.Instance.isTutorial)
                MissionController.Instance.CheckIfComplete();
        }
	}

	void Start () {
		// With a Colorizator component this script stays disabled. Otherwise the part starts
		// closed and already counts as placed, so no check fires at startup.
		if (GetComponent<Colorizator> ()) {
			enabled = false;
		} else {
			transform.rotation = hoodClose.transform.rotation;
			isPlaced = true;
		}
	}
}
