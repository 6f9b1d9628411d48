/*
 * Loads the game's cloud balance data on start. The loading panel appears at Start and is hidden
 * once the ads callback fires. When the matching book arrives, OnLoad fills the item shop and then
 * the skill and character balance, in an order that leaves LANRIDORShopBalance marked as
 * initialized, and finally raises CLOUD_LOADED.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using BraroLia.LANRIDORShop;
using ShopManager = BraroLia.LANRIDORShop.ItemsShop.LANRIDORItemsShop;

public class CustomLoadFromCloud : MonoBehaviour {
    [SerializeField]
	private GameObject loadingPanel;
    [SerializeField]
    private Text statusText;
	[SerializeField]
	private Text charText;
    [SerializeField]
    private string bookId; // This needs to match the bookId you set in the cloud settings

    [Serializable]
    public class ItemInfo {
        public string name;
        public int cost;
        public float worktime;
    }

	[Serializable]
	public class CharInfo {
		public string name;
		public int age;
		public float health;
	}

	void Start() {
		loadingPanel.SetActive(true);
        LANRIDORCloud.FetchBook(bookId, OnLoad);
		GBNHZinit.AddOnLoadListener (OnAdsLoad);
    }

	void OnDestroy() {
		// Removes the listener so the static list no longer calls into this component after it is
		// destroyed.
		GBNHZinit.RemoveOnLoadListener (OnAdsLoad);
	}

	void OnAdsLoad(bool ok){
		loadingPanel.SetActive(false);
	}

    void OnLoad(string id, bool succsess)
    {
        // Callbacks for any other book id are ignored, as are failed fetches.
        if (succsess && id == bookId)
        {
	        var shoppingItems = LANRIDORCloud.ReadSheet<ItemInfo>(bookId, "shop_crowbars");

	        ShopManager.Instance.LoadInfoFromCloud(shoppingItems);

	        LANRIDORShopBalance.Instance.InitSkillsBalnce(LANRIDORCloud.ReadTable<int>(bookId, "skills"));
	        // Characters are loaded after skills because this call is the one that sets IsInited.
	        LANRIDORShopBalance.Instance.InitCharactersBalnce(LANRIDORCloud.ReadTable<int>(bookId, "characters"));
	        LANRIDOREventManager.TriggerEvent(LANRIDOREvent.CLOUD_LOADED);
        }
        else
        {
	        Debug.Log("Не удалось подключиться к облаку");
        }
    }

    public void UpdateData() {
        // Fetches the book again and passes the result to the same OnLoad path.
        LANRIDORCloud.FetchBook(bookId, OnLoad);
    }

    public void Restart() {
        SceneManager.LoadScene(0);
    }
}
