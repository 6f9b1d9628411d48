using System.Collections.Generic;

/// <summary>
/// A place a part can lie in. A car place takes the parts listed for it, a table place any item
/// while it is free, the trash anything.
/// </summary>
public class ItemPlace : Item {

	public enum PlaceType { InsideCar, OnTable, Trash }

	public PlaceType placeType;
	public Item item;
	public ItemPlace[] blockedBy = new ItemPlace[0];
	public List<Item> partsItTakes = new List<Item>();

	public bool Takes (Item what) {
		if (placeType == PlaceType.Trash)
			return true;
		if (item && item != what)
			return false;
		return placeType == PlaceType.OnTable || partsItTakes.Contains (what);
	}
}
