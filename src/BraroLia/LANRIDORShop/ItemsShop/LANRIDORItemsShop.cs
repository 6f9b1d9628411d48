/*
 * Builds the item shop from spreadsheet rows and pages through a fixed set of item slots. Start
 * restores the page index saved in PlayerPrefs and reads rows from the sheet named by sheetName.
 * FillSlots then turns each row into an ItemBalance, hands row i to slot i and hides slots without
 * a row. Show activates the slots on the current page, and SelectItem marks the slot whose index
 * is saved under "<sheet>_selected". LoadInfoFromCloud rebuilds the shop the same way from rows
 * passed in. The slots array must hold at least slotCountTotal entries.
 */
using System;
using UnityEngine;
using GoogleSheetsToUnity;
using UnityEngine.UI;



namespace BraroLia.LANRIDORShop.ItemsShop
{
	[Serializable]
	public class ItemBalanceSerialized
	{
		public string name;
		public bool onStart;
		public int cost;
		public float worktime;
		public bool fullVersionOnStart;
	}

	public class ItemBalance
	{

		public string name;
		public bool onStart;
		public int cost;
		public float worktime;
		public bool fullVersionOnStart;
		public string varHasItem;
		public string varItemCost;

		/// <summary>
		/// Derives two variable names from the row name. For a row "Shield" costing 50,
		/// %Shield_COST% is set to 50, and "HAS Shield" is seeded in PlayerPrefs with 1 if onStart
		/// is true, else 0. An existing key is kept, so purchases survive reloads of the sheet.
		/// </summary>
		public ItemBalance (ItemBalanceSerialized data) {
			this.name = data.name;
			this.onStart = data.onStart;
			this.cost = data.cost;
			this.worktime = data.worktime;
			this.fullVersionOnStart = data.fullVersionOnStart;

			this.varItemCost = "%" + data.name + "_COST%";
			LANRIDORVariables.Instance.SetVariable (this.varItemCost, data.cost);

			this.varHasItem = "HAS " + data.name;
			if (! PlayerPrefs.HasKey (this.varHasItem))
				PlayerPrefs.SetInt (this.varHasItem, data.onStart ? 1 : 0);
		}

	}

	public class LANRIDORItemsShop : MonoBehaviour
	{
		static LANRIDORItemsShop _instance;
		public static LANRIDORItemsShop Instance {
			get {
				if (_instance == null)
					_instance = FindObjectOfType<LANRIDORItemsShop> ();
				return _instance;
			}
		}

		public string sheetName;

		private ItemBalance[] itemsFromCloud;
		private ItemBalanceSerialized[] itemsFromCloudSerialized;

		public GameObject buttonPrev;
		public GameObject buttonNext;

		public int pagesTotal;
		public int pageIndex = 0;


		public LANRIDORItemSlot[] items;

		public int slotCountOnScene = 3;
		public int slotCountTotal = 6;
		public int slideSlotCountToSlide = 1;

		// Use this for initialization
		void Start ()
		{
			Debug.Log ("ItemShop Init");
			// With 6 slots, 3 on screen and a step of 1, this gives (6 - 3 + 1) / 1 = 4 pages, so
			// pageIndex runs from 0 to 3.
			pagesTotal = (slotCountTotal - slotCountOnScene + 1) / slideSlotCountToSlide;
			if (!PlayerPrefs.HasKey ("itemsShopPageIndex")) {
				PlayerPrefs.SetInt ("itemsShopPageIndex", pageIndex);
			} else {
				// A stored index outside the current page range is clamped, so 7 becomes 3 with 4
				// pages.
				pageIndex = Mathf.Clamp (PlayerPrefs.GetInt ("itemsShopPageIndex"), 0, pagesTotal-1);
			}

			itemsFromCloudSerialized = LANRIDORCloud.ReadSheet<ItemBalanceSerialized> (GBNHZinit.cloudAdsIdPubl, this.sheetName);
			FillSlots ();
		}

		/// <summary>
		/// Fills the slots from the rows that the cloud loader hands on.
		/// </summary>
		public void LoadInfoFromCloud (CustomLoadFromCloud.ItemInfo[] rows) {
			// Only name, cost and worktime are copied, and the other fields keep their defaults,
			// so onStart is false.
			itemsFromCloudSerialized = Array.ConvertAll (rows, row => new ItemBalanceSerialized { name = row.name, cost = row.cost, worktime = row.worktime });
			FillSlots ();
		}

		void FillSlots () {
			// Each call creates new ItemBalance objects, which set the cost variables again, while
			// ownership keys already saved are left alone.
			itemsFromCloud = new ItemBalance [itemsFromCloudSerialized.Length];
			for (int i = 0; i < itemsFromCloud.Length; i++) {
				itemsFromCloud [i] = new ItemBalance (itemsFromCloudSerialized [i]);
			}

			for (int i = 0; i < slotCountTotal; i++) {
				if (i < itemsFromCloud.Length) {
					items [i].SetItemBalance (itemsFromCloud [i]);
				} else {
					items [i].gameObject.SetActive (false);
				}
			}

			// Show must follow the per-slot setup because it decides again which slots are active.
			Show ();
			SelectItem ();
		}

		/// <summary>
		/// Saves the position of the given slot in items as this sheet's selection. A slot not in
		/// the array saves nothing, and the marks are redrawn either way.
		/// </summary>
		public void SelectItem (LANRIDORItemSlot selectedItemSlot) {
			for (int i = 0; i < items.Length; i++) {
				if (items [i] == selectedItemSlot) {
					PlayerPrefs.SetInt (sheetName + "_selected", i);
				}
			}
			SelectItem ();

		}

		public void SelectItem () {
			for (int i = 0; i < items.Length; i++) {
				items [i].buttonSelectedItem.SetActive (false);
			}

			// With no saved selection, or one past the sheet's rows, slot 0 is treated as selected;
			// an empty sheet selects nothing. The selected item's worktime is saved under
			// "<sheet>_worktime".
			int index = PlayerPrefs.GetInt (sheetName + "_selected", 0);
			if (itemsFromCloud.Length == 0)
				return;
			if (index >= itemsFromCloud.Length)
				index = 0;
			PlayerPrefs.SetFloat(sheetName + "_worktime", itemsFromCloud [index].worktime);
			items [index].buttonSelectedItem.SetActive (true);
		}

		private void OnLoad(string id, bool succsess) {
			if (succsess)
			{
				itemsFromCloud = LANRIDORCloud.ReadSheet<ItemBalance>(id, sheetName);
			}
			else
			{
				Debug.Log("Не удалось подключиться к облаку");
			}
		}

		public void Show () {

			buttonPrev.SetActive (pageIndex > 0);
			// Next is hidden on the last page, index pagesTotal - 1.
			buttonNext.SetActive (pageIndex < pagesTotal - 1);

			for (int i = 0; i < slotCountTotal; i++) {
				// Slots from pageIndex to pageIndex+slotCountOnScene-1 that have a row are shown. For
				// example, pageIndex 2 with 3 on screen shows slots 2, 3 and 4.
				items [i].gameObject.SetActive (i < itemsFromCloud.Length && i >= pageIndex && i < pageIndex + slotCountOnScene);
			}
			LANRIDOREventManager.TriggerEvent (LANRIDOREvent.UPDATE_GUI);
		}

		public void PrevPage () {
			// Moves back by slideSlotCountToSlide and stays within 0 to pagesTotal - 1. The new
			// index is saved so the shop reopens on the same page.
			pageIndex = Mathf.Clamp (pageIndex - slideSlotCountToSlide, 0, pagesTotal - 1);
			PlayerPrefs.SetInt ("itemsShopPageIndex", pageIndex);
			Show ();
		}

		public void NextPage () {
			// Same as PrevPage but forward, so on the last page the index stays put.
			pageIndex = Mathf.Clamp (pageIndex + slideSlotCountToSlide, 0, pagesTotal - 1);
			PlayerPrefs.SetInt ("itemsShopPageIndex", pageIndex);
			Show ();
		}

		// Update is called once per frame
		void Update ()
		{
		}
			

	}
}
