/*
 * Turns on the car body whose index is saved under "shop_trains_selected"; with no saved value
 * this is index 0.
 */
using UnityEngine;

public class CarSelector : MonoBehaviour {
	static CarSelector _instance;
	public static CarSelector Instance {
		get {
			if (_instance == null)
			{
				_instance = FindObjectOfType<CarSelector>();
			}
			return _instance;
		}
	}
	public GameObject[] carBodies;
    public Transform partsParent;
    public Transform[] partsParents;

    public void SetCar () {
		int chosenCar = PlayerPrefs.GetInt("shop_trains_selected");
		// Other bodies are left in whatever state the scene set them.
		carBodies[chosenCar].SetActive(true);
	}
}
