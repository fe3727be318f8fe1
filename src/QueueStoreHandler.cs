/*
 * Keeps one persistent MonoBehaviour that wraps the Soomla store behind static calls. Awake claims
 * the single static instance and survives scene loads, and Start initializes the store with
 * QueueStoreAssets only when isUsingStore is set. SetCurrencyFromStore must then fetch the coin
 * item before the coin getter and balance methods work. Every static member dereferences the
 * instance, so one must exist first.
 */
using UnityEngine;
using System;
using Soomla;
using Soomla.Store;

[RequireComponent(typeof(StoreEventHandler))]
public class QueueStoreHandler : MonoBehaviour {

	#region variable initialization
	private StoreEventHandler eventHandler;
	private VirtualItem coins;
	
	private static QueueStoreHandler instance = null;
	
	public bool isUsingStore = false;
	#endregion
	
	#region get coin balance
	public static int Coins{
		get{
			// Throws if no handler exists or SetCurrencyFromStore has not yet stored the coin
			// item.
			return instance.coins.GetBalance();
		}
	}
	#endregion
	#region initialize store handler
	private void Awake(){
		if(instance == null){
			DontDestroyOnLoad(gameObject);
			instance = this;
		}else if(instance != this){
			Debug.LogWarning("There's already a QueueStoreHandler game object. Destroying this game object.");
			DestroyImmediate(gameObject);
		}
	}
	
	
	private void Start(){
		eventHandler = GetComponent<StoreEventHandler>();
		// Start comes after Awake, so code that calls Create can still set isUsingStore before the
		// store is initialized.
		if(isUsingStore){
			SoomlaStore.Initialize(new QueueStoreAssets());
		}
	}
	
	private void OnDestroy(){
		if(instance == this){
			instance = null;
		}
	}
	
	public static bool Exists(){
		return instance != null;
	}
	
	public static void Create(){
		if(instance == null){
			GameObject go = new GameObject("QueueStoreHandler");
			// AddComponent runs Awake immediately, which sets instance; RequireComponent adds the
			// StoreEventHandler as well.
			go.AddComponent<QueueStoreHandler>();
		}else{
			Debug.LogWarning("There's already a QueueStoreHandler game object. Cancelled.");
		}
	}

	public static bool IsUsingStore(){
		return instance.isUsingStore;
	}
	
	#endregion
	#region buying actions

	public static void BuyGood(string itemID)
	{
		if(instance.isUsingStore){
			try {
				// The item ID is the good's display name. The stored GUID is passed as the
				// purchase payload, and failures are logged, not rethrown.
				StoreInventory.BuyItem (itemID, DatabaseController.LoadGuid());
			
			} catch (Exception e) {
				Debug.LogError("ERROR: Failed to buy " + itemID + ". " + e.Message);
			}
		}
	}
	#endregion
	#region prices 
	public static string GetOfflinePrice(string itemID)
	{
		if(instance.isUsingStore){
			MarketItem marketItem = null;
	    	for(int i = 0; i < StoreInfo.Goods.Count; i++)
	    	{
	    		if(StoreInfo.Goods[i].ItemId.CompareTo(itemID) == 0){
	    			// This cast holds because every good in QueueStoreAssets is bought through the
	    			// market.
	    			marketItem = ((PurchaseWithMarket)StoreInfo.Goods[i].PurchaseType).MarketItem;
	    			break;
	    		}
	    	}
	    	
			if(marketItem == null) {
					Debug.Log("ERROR: Virtual Goods with ItemID = \"" + itemID + "\" not found!");
					return null;
			}
	    	// No separator is added, so a price of 0.99 gives "USD0.99".
	    	return "USD" + marketItem.Price;
		}
		return null;
    }
    
    public static string GetRegionalPrice(string itemID)
	{
		if(instance.isUsingStore){
			MarketItem marketItem = null;
	    	for(int i = 0; i < StoreInfo.Goods.Count; i++)
	    	{
	    		if(StoreInfo.Goods[i].ItemId.CompareTo(itemID) == 0){
	    			marketItem = ((PurchaseWithMarket)StoreInfo.Goods[i].PurchaseType).MarketItem;
	    			break;
	    		}
	    	}
	    	
			if(marketItem == null) {
					Debug.Log("ERROR: Virtual Goods with ItemID = \"" + itemID + "\" not found!");
					return null;
			}
	    	return marketItem.MarketPriceAndCurrency;
		}
		return null;
    } 
    #endregion

    #region coin SOOMLA method
	public static void SetCurrencyFromStore() {
		instance.coins = StoreInfo.GetItemByItemId(QueueStoreAssets.COIN_CURRENCY_ITEM_ID);
		SoomlaUtils.LogDebug("CurrencyManager", "Coins Balance:" + Coins.ToString());
	}
	
	/// <summary>
	/// Calls made before SetCurrencyFromStore hit a null coin item; that exception is caught and
	/// logged as an error, and those coins are lost.
	/// </summary>
	public static void IncreaseCoin(int amount) {
		try{
		instance.coins.Give(amount);
		}catch(NullReferenceException){Debug.LogError("IncreaseCoin before SetCurrencyFromStore: " + amount + " coins lost");}
	}
	
	public static void DecreaseCoin(int amount) {
		// Requires SetCurrencyFromStore to have run; with a null coin item these calls throw.
		instance.coins.Take(amount);
	}
	
	public static void ResetCoin(int amount) {
		instance.coins.ResetBalance(amount);
	}
	#endregion
}
