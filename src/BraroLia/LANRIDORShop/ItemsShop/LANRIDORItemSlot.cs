/*
 * Shows one shop item in a slot and lets the player buy and select it. SetItemBalance must run
 * before BuyItem, because it stores the item, fills the texts and reads the owned flag saved under
 * the item's varHasItem key. A purchase takes the cost from the %MONEY% variable, saves ownership
 * and then selects the slot through the scene's LANRIDORItemsShop.
 */
using UnityEngine;



namespace BraroLia.LANRIDORShop.ItemsShop
{
	public class LANRIDORItemSlot : MonoBehaviour
	{
		public LANRIDORTextLocalizator titleText;
		public LANRIDORTextLocalizator costText;
		public LANRIDORTextLocalizator descriptionText;
		public GameObject buttonBuyItem;
		public GameObject buttonSelectItem;
		public GameObject buttonSelectedItem;

		private ItemBalance item;

		private bool isBought;

		private LANRIDORItemsShop _myShop;

		/// <summary>
		/// Looked up in the scene on first use and cached, and searched for again if the cached
		/// shop has been destroyed.
		/// </summary>
		private LANRIDORItemsShop myShop 
		{
			get {
				if (!_myShop) {
					_myShop = FindObjectOfType<LANRIDORItemsShop> ();
				}
				return _myShop;
			}
		}

		public void SetItemBalance (ItemBalance itemBalance) {
			this.item = itemBalance;

			titleText.GetComponent<UnityEngine.UI.Text>().text = item.name;
			costText.TextKey = item.cost.ToString();

			// A worktime of -1 leaves the description empty, while 12.5 shows "Worktime: 12.5s".
			if (item.worktime != -1f) {
				descriptionText.GetComponent <UnityEngine.UI.Text>().text = "Worktime: " + item.worktime + "s"; 
			} else {
				descriptionText.GetComponent <UnityEngine.UI.Text>().text = string.Empty;
			}



			isBought = PlayerPrefs.GetInt (item.varHasItem) != 0;
			buttonBuyItem.SetActive (! isBought);
			buttonSelectItem.SetActive (isBought);
		}

		public void BuyItem () {
			if (!isBought) {
				float money = LANRIDORVariables.Instance.GetVariable ("%MONEY%");

				// Money equal to the cost is enough and leaves 0.
				if (money >= item.cost) {
					LANRIDORVariables.Instance.SaveVariable("%MONEY%", money - item.cost);
					PlayerPrefs.SetInt(item.varHasItem, 1);
					isBought = true;
					buttonBuyItem.SetActive (! isBought);
					buttonSelectItem.SetActive (isBought);
					SelectItem ();

					GBNHZshow.Instance.Show("buyitem");
					LANRIDORFlurry.Instance.pSetEventKeyVal("Buy Item", item.name);
				
				} else {
					LANRIDOREventManager.TriggerEvent (LANRIDOREvent.NO_MONEY);
				}
			}
		}

		public void SelectItem () {
			myShop.SelectItem (this);
		}

	}
}
