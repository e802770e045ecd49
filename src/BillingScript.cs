/*
 * Starts the store with the item definitions from IAPAssetsScript and subscribes this object's
 * handlers to store events. When a level-unlock good's balance becomes 1, it saves the unlocked
 * level index in PlayerPrefs under "Level" and returns to the menu scene.
 */
using UnityEngine;
using Soomla.Store;
using System.Collections.Generic;

public class BillingScript : MonoBehaviour
{
	
	public BillingScript ()
	{
	
	}
	
	void Awake ()
	{
		// The object survives scene loads, so the handlers subscribed below keep a live target.
		DontDestroyOnLoad (gameObject.transform);
		SoomlaStore.Initialize (new IAPAssetsScript ());
		StoreEvents.OnRestoreTransactionsStarted += (this.onRestoreTransactionsStarted);
		StoreEvents.OnRestoreTransactionsFinished += (this.onRestoreTransactionsFinished);
		StoreEvents.OnGoodBalanceChanged += (this.onGoodBalanceChanged);
		StoreEvents.OnIabServiceStarted += (this.onIabServiceStarted);
		StoreEvents.OnIabServiceStopped += (this.onIabServiceStopped);
	}
	
	void Start ()
	{
	}
	
	void Update ()
	{
	}
	
	public void onMarketPurchase (PurchasableVirtualItem pvi, string payload, Dictionary<string,string> extra)
	{
	}
	
	public void onItemPurchased (PurchasableVirtualItem pvi, string payload)
	{
	}
	
	public void onGoodBalanceChanged (VirtualGood good, int balance, int amountAdded)
	{
		// Each unlock good stores an index one below its level number: level 2 stores 1, up to
		// level 5 storing 4. Only a balance of exactly 1 counts, and a later match overwrites
		// "Level".
		if (good.ItemId == IAPAssetsScript.ULVL2_LTVG.ItemId && balance == 1) {
			Debug.Log ("Lvl2 Unlocked");
			PlayerPrefs.SetInt ("Level", 1);
		}
		if (good.ItemId == IAPAssetsScript.ULVL3_LTVG.ItemId && balance == 1) {
			Debug.Log ("Lvl3 Unlocked");
			PlayerPrefs.SetInt ("Level", 2);
		}
		if (good.ItemId == IAPAssetsScript.ULVL4_LTVG.ItemId && balance == 1) {
			Debug.Log ("Lvl4 Unlocked");
			PlayerPrefs.SetInt ("Level", 3);
		}
		if (good.ItemId == IAPAssetsScript.ULVL5_LTVG.ItemId && balance == 1) {
			Debug.Log ("Lvl5 Unlocked");
			PlayerPrefs.SetInt ("Level", 4);
		}
		// This runs on every balance change, matching or not, so any change sends the player back
		// to the menu.
		Application.LoadLevel ("MenuScene");	
	}
	
	public void onRestoreTransactionsStarted ()
	{
	}
	
	public void onRestoreTransactionsFinished (bool success)
	{
	}
	
	public void onIabServiceStarted ()
	{
	}
	
	public void onIabServiceStopped ()
	{
	}
}
