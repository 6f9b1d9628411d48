using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A part, a tool or the hood that the player handles. Once released it moves to myLastPlace over
/// the next frames, until it is there.
/// </summary>
public class Item : MonoBehaviour {

	public List<Colorizator> myColorizators = new List<Colorizator>();
	public AwardType awardType;
	public bool isCorrupted;
	public bool isConnected;
	public ItemPlace myLastPlace;
	public int instrumentType;
	public bool isMovingToPlace;

	public void TakeItem () {
		isMovingToPlace = false;
	}

	public void ReleaseItem () {
		isMovingToPlace = true;
	}

	void Update () {
		if (isMovingToPlace) {
			transform.position = Vector3.Lerp (transform.position, myLastPlace.transform.position, Time.deltaTime * 10);
			if ((transform.position - myLastPlace.transform.position).sqrMagnitude < 0.01f) {
				transform.position = myLastPlace.transform.position;
				isMovingToPlace = false;
			}
		}
	}
}
