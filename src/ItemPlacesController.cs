using System.Collections.Generic;
using UnityEngine;

public class ItemPlacesController : MonoBehaviour {
	static ItemPlacesController _instance;
	public static ItemPlacesController Instance {
		get {
			if (_instance == null)
			{
				_instance = FindObjectOfType<ItemPlacesController>();
			}
			return _instance;
		}
	}

	public List<ItemPlace> allItemPlaces = new List<ItemPlace>();
	public ItemPlace whereItemWillBeDropped;

	/// <summary>
	/// The car places where the item belongs get the correct aura, the others that take it the possible one.
	/// </summary>
	public void SetGoodPlaces (Item item) {
		foreach (ItemPlace place in allItemPlaces)
			if (place != item.myLastPlace && place.Takes (item))
				AllColors.Instance.CreateNewAura (place, place.placeType == ItemPlace.PlaceType.InsideCar ? Colorizator.AuraType.correctDetailPlace : Colorizator.AuraType.possibleDetailPlace);
	}

	/// <summary>
	/// The nearest place that takes the item; with none, its own place.
	/// </summary>
	public void FindClosestPlaceToReleaseItem (Item item) {
		whereItemWillBeDropped = item.myLastPlace;
		float closest = float.MaxValue;
		foreach (ItemPlace place in allItemPlaces) {
			float distance = (place.transform.position - item.transform.position).sqrMagnitude;
			if (distance < closest && place.Takes (item)) {
				closest = distance;
				whereItemWillBeDropped = place;
			}
		}
	}

	public void ClearAllPlacesAuras () {
		foreach (ItemPlace place in allItemPlaces) {
			AllColors.Instance.RemoveAura (place, Colorizator.AuraType.correctDetailPlace);
			AllColors.Instance.RemoveAura (place, Colorizator.AuraType.possibleDetailPlace);
		}
	}
}
