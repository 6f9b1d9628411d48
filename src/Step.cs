/*
 * Holds one tutorial step's setup, set in the Inspector: camera spot, target item, places and
 * mission text.
 */
using UnityEngine;

public class Step : MonoBehaviour {

	public Transform cameraPosition;
	public bool freeCameraAfter;
	public Item targetItem;
	public ItemPlace whereItShouldBe;
	public ItemPlace alternateItemPlace;
	public string missionInfo;
	public Item whatMustBeReleased;
	public Item whatMustBeFixated;
}
