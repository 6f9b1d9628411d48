/*
 * Runs OnBalanceLoaded once the shop balance is available: at once if LANRIDORShopBalance is
 * already inited, otherwise on the CLOUD_LOADED event, whose listener is removed on disable.
 */
using UnityEngine;
using UnityEngine.Events;
using BraroLia.LANRIDORShop;



public class GameTestBalance : MonoBehaviour 
{
	void Start()
	{
		if(LANRIDORShopBalance.Instance.IsInited)
		{
			OnBalanceLoaded();
		}
		else
		{
			LANRIDOREventManager.AddEventListener(LANRIDOREvent.CLOUD_LOADED, OnBalanceLoaded);
		}
	}

	void OnDisable()
	{
		LANRIDOREventManager.RemoveEventListener(LANRIDOREvent.CLOUD_LOADED, OnBalanceLoaded);
	}

	void OnBalanceLoaded () 
	{
	}

	// Update is called once per frame
	void Update () 
	{
	}
}
