/*
 * Listens to the store plugin's events when QueueStoreHandler reports the store is in use, and
 * removes the same handlers on destroy under the same check. A market purchase whose payload
 * matches the stored GUID does three things: it updates the character preview in the list scene,
 * records ownership in the database, and logs the buyer, item and price to analytics. A successful
 * transaction restore records every good with a positive balance. Store initialization asks for
 * that restore only until one succeeds, then loads currency from the store. Most of the other
 * handlers are empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Soomla.Store;
using GooglePlayGames;

public class StoreEventHandler : MonoBehaviour
{
	/// <summary>
	/// Set for the length of onMarketPurchase, so an event that arrives while one is being handled
	/// is skipped. It is cleared at the end whether or not the payload matched.
	/// </summary>
	bool isEventMarketPurchase = false;
	
	private void Awake()
	{
        if (QueueStoreHandler.IsUsingStore())
        {
    		// setup basic event handling
    		StoreEvents.OnMarketPurchase += onMarketPurchase;
    		StoreEvents.OnMarketRefund += onMarketRefund;
    		StoreEvents.OnItemPurchased += onItemPurchased;
    		StoreEvents.OnGoodEquipped += onGoodEquipped;
    		StoreEvents.OnGoodUnEquipped += onGoodUnequipped;
    		StoreEvents.OnGoodUpgrade += onGoodUpgrade;
    		StoreEvents.OnBillingSupported += onBillingSupported;
    		StoreEvents.OnBillingNotSupported += onBillingNotSupported;
    		StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
    		StoreEvents.OnItemPurchaseStarted += onItemPurchaseStarted;
    		StoreEvents.OnUnexpectedErrorInStore += onUnexpectedErrorInStore;
    		StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
    		StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
    		StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
    		StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;
    		StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
    		// this event is fired whenever SoomlaStore.Initialize is called and when SoomlaStore is already initialized.
    		StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
    		StoreEvents.OnIabServiceStarted += onIabServiceStarted;
    		StoreEvents.OnIabServiceStopped += onIabServiceStopped;
    	}
	}

	void OnDestroy()
	{
        if (QueueStoreHandler.IsUsingStore())
        {
    		StoreEvents.OnMarketPurchase -= onMarketPurchase;
    		StoreEvents.OnMarketRefund -= onMarketRefund;
    		StoreEvents.OnItemPurchased -= onItemPurchased;
    		StoreEvents.OnGoodEquipped -= onGoodEquipped;
    		StoreEvents.OnGoodUnEquipped -= onGoodUnequipped;
    		StoreEvents.OnGoodUpgrade -= onGoodUpgrade;
    		StoreEvents.OnBillingSupported -= onBillingSupported;
    		StoreEvents.OnBillingNotSupported -= onBillingNotSupported;
    		StoreEvents.OnMarketPurchaseStarted -= onMarketPurchaseStarted;
    		StoreEvents.OnItemPurchaseStarted -= onItemPurchaseStarted;
    		StoreEvents.OnUnexpectedErrorInStore -= onUnexpectedErrorInStore;
    		StoreEvents.OnCurrencyBalanceChanged -= onCurrencyBalanceChanged;
    		StoreEvents.OnGoodBalanceChanged -= onGoodBalanceChanged;
    		StoreEvents.OnMarketPurchaseCancelled -= onMarketPurchaseCancelled;
    		StoreEvents.OnRestoreTransactionsStarted -= onRestoreTransactionsStarted;
    		StoreEvents.OnRestoreTransactionsFinished -= onRestoreTransactionsFinished;
    		// this event is fired whenever SoomlaStore.Initialize is called and when SoomlaStore is already initialized.
    		StoreEvents.OnSoomlaStoreInitialized -= onSoomlaStoreInitialized;
    		StoreEvents.OnIabServiceStarted -= onIabServiceStarted;
    		StoreEvents.OnIabServiceStopped -= onIabServiceStopped;
    	}
	}

	public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
	{
		if (!isEventMarketPurchase)
		{
		    Debug.Log ("onMarketPurchase name = " + pvi.ID);
    		Debug.Log ("onMarketPurchase payload = " + payload);
    		
    		isEventMarketPurchase = true;
    		
		    string guid = DatabaseController.LoadGuid();
		    // Only purchases whose payload equals the GUID saved in the database are applied;
		    // others are ignored.
		    if (payload.CompareTo(guid) == 0)
		    {
		      #region GetCharFromCenterCollider
		      {			
				CharacterCenterCollider.instance.debugLabel.text = pvi.ID;
				CharacterCenterCollider.instance.ToggleButton(true);
				CharacterCenterCollider.instance.focusedChar.SetPart (	CharacterCenterCollider.instance.focusedChar.part	,
																		CharacterCenterCollider.instance.focusedChar.part	);

				// Set the child decal to Visible for character preview -> this is messy
				CharacterListController.instance.charPreviewFocus.transform.GetChild(1).GetComponent<Renderer>().material.color = Color.white;
				
				// Set the character mesh to Visible -> this is messy
				CharacterCenterCollider.instance.focusedChar.transform.Find("Char").GetComponent<Renderer>().material.color = Color.white;

				// Clear label text
				CharacterCenterCollider.instance.partLabel.text = string.Empty;
		      }
		      #endregion
		      
		      #region Analytics
		      {
    			// The cast expects the signed-in social user to be a Google Play Games user.
    			AnalyticsController.LogEvent("Market Purchased", "Buyer", ((PlayGamesLocalUser)Social.localUser).Email, 1);
    			AnalyticsController.LogEvent("Market Purchased", "Item Purchased", pvi.ID.ToString(), 1);
		      }
		      #endregion
		      
		      #region Trial Data Controller
		      {
				DatabaseController.SetIsGot(pvi.ID, true);
				CharData character = DatabaseController.RetrieveDataFromName(pvi.ID);
				// Database ids start at 1 and the owned list starts at 0, so id 5 updates entry 4.
				DatabaseController.UpdateIsGotListValue(character.id - 1, 1);
				
				TrialDataController.CheckCharValidity(pvi.ID);
		      }
		      #endregion
		      
		      #region Google Analytics
		      {
    			MarketItem market = null;
    
    			// Finds the goods entry with the purchased ID to read its market price, stopping
    			// at the first match.
    			for (int i=0; i<StoreInfo.Goods.Count; i++) 
    			{
    				if (StoreInfo.Goods[i].ItemId.CompareTo(pvi.ID) == 0) 
    				{
    					market = ((PurchaseWithMarket)((PurchasableVirtualItem)StoreInfo.Goods[i]).PurchaseType).MarketItem;
    					break;
    				}
    			}
    			
				if (market != null) {
				
				    double price = market.Price;
				    string currencyCode = "USD";
				    // If the store reports a price-and-currency string, its first three characters
				    // are the currency code and the rest is the price, so "EUR0.99" gives EUR and
				    // 0.99. Without that string, the base price is logged as USD.
				    if (!String.IsNullOrEmpty(market.MarketPriceAndCurrency))
				    {
				        price = System.Convert.ToDouble(market.MarketPriceAndCurrency.Substring(3, market.MarketPriceAndCurrency.Length - 3));
				        currencyCode = market.MarketPriceAndCurrency.Substring(0, 3);
				    }
					
				    // extra must contain an "orderId" key.
				    AnalyticsController.LogTransaction(
						extra["orderId"],
						pvi.ID,
						price,
						0,
						0,
						currencyCode); 
				}
				else
		            Debug.LogError("Cannot find Market Item ' " + pvi.ID + " '! Tis cannot be!");
		      }
		      #endregion
		      
		    }
    		isEventMarketPurchase = false;
		}
	}
	
	public void onMarketRefund(PurchasableVirtualItem pvi)
	{
	}

	public void onItemPurchased(PurchasableVirtualItem pvi, string payload)
	{
	}

	public void onGoodEquipped(EquippableVG good)
	{
	}
	public void onGoodUnequipped(EquippableVG good)
	{
	}

	public void onGoodUpgrade(VirtualGood good, UpgradeVG currentUpgrade)
	{
	}

	public void onBillingSupported()
	{
	}

	public void onBillingNotSupported()
	{
	}

	public void onMarketPurchaseStarted(PurchasableVirtualItem pvi)
	{
	}
	
	public void onItemPurchaseStarted(PurchasableVirtualItem pvi)
	{
	}
	
	public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi)
	{
	}

	public void onUnexpectedErrorInStore(string message)
	{
		Debug.Log("onUnexpectedErrorInStore. Message: " + message); 
		
		
	}

	public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded)
	{
	}

	public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded)
	{
	}
	
	public void onRestoreTransactionsStarted() 
	{
		Debug.Log("RestoreTransactionStarted");
	}

	public void onRestoreTransactionsFinished(bool success)
	{
		Debug.Log("Restore Transaction finished!");

		if (success)
		{
			// Marks the restore as done, so onSoomlaStoreInitialized stops calling
			// RefreshInventory at later store starts.
			PlayerPrefs.SetInt ("firstTimeIAP_Restored", 1);
			
			List<string> restore_inventory = new List<string>();

			for (int i = 0; i < StoreInfo.Goods.Count; i ++)
			{
				// Any good with a positive balance counts as owned and goes into the restored list
				// sent to the database.
				if (StoreInfo.Goods[i].GetBalance() > 0)
				{
					restore_inventory.Add(StoreInfo.Goods[i].ItemId);
				}
			}

			DatabaseController.SetRestoreInventory(restore_inventory);
		}
		
	}
	
	public void onSoomlaStoreInitialized()
	{
		// The default of 0 means no restore has succeeded yet. Each store start refreshes the
		// inventory until onRestoreTransactionsFinished succeeds and sets the flag.
		if (PlayerPrefs.GetInt("firstTimeIAP_Restored", 0) == 0) {
			SoomlaStore.RefreshInventory(); // only for restoring transactions
		}
		
		// Currency is loaded at every initialization, whether or not a refresh ran.
		QueueStoreHandler.SetCurrencyFromStore ();
	}
	
	public void onIabServiceStarted()
	{
	}
	
	public void onIabServiceStopped()
	{
	}
}
