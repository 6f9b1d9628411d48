/*
 * Switches the shop between tabs, pairing each tab image with the window at the same index.
 */
using UnityEngine;
using UnityEngine.UI;

public class LANRIDORTopPanelHelper : MonoBehaviour {
    public Sprite tabOn;
    public Sprite tabOff;
    public Image[] shopTabs;
    public GameObject[] shopWindows;

    void Start () {
        // A length mismatch is only logged, and SetTab still indexes shopWindows by the count of
        // shopTabs.
        if(shopTabs.Length != shopWindows.Length)
        {
            Debug.Log("Lengths does not match!");
        }
        SetTab(0);
	}
	
	public void SetTab (int tabId) {
        // Turns every tab off first so that only the selected one is left showing.
        for (int i = 0; i < shopTabs.Length; i++)
        {
            shopTabs[i].sprite = tabOff;
            shopWindows[i].SetActive(false);
        }
        shopTabs[tabId].sprite = tabOn;
        shopWindows[tabId].SetActive(true);
    }
}
