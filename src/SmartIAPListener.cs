/*
 * Receives store billing events from SmartIAPAgent and turns them into game effects: debug
 * logging, granting items through PurchaseManager, purchase analytics, and refreshing whichever
 * menu is in the scene. Awake keeps only the first instance, keeps it across scene loads and calls
 * SmartIAP.Instance(). OnEnable and OnDisable add and remove the same fifteen static event
 * handlers, so the two lists must stay in step when a handler changes. Handlers find menus with
 * FindObjectOfType on each event and mostly prefer NewUIMenuController, falling back to AdsCanvas
 * in several cases. Each handler tolerates neither menu being present.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

public class SmartIAPListener : MonoBehaviour {
	
	/// <summary>
	/// Gates every diagnostic Debug.Log in the handlers and has no effect on purchase handling
	/// itself.
	/// </summary>
	private bool _debug = true;

    /// <summary>
    /// Static, so the flag outlives scene loads and marks that a listener has already claimed the
    /// single-instance role.
    /// </summary>
    private static bool _instanceFound = false;
    void Awake()
    {
        // Any later copy destroys its whole GameObject and returns before subscribing or
        // initializing anything.
        if (_instanceFound)
        {
            Destroy(this.gameObject);
            return;
        }

        _instanceFound = true;
        // Keeps this listener across scene loads, so store events still have a subscriber after
        // the scene changes.
        DontDestroyOnLoad(this);

        SmartIAP.Instance();
    }
	
	/// <summary>
	/// The agent events are static, so each subscription must be removed in OnDisable, or a
	/// disabled or destroyed listener would keep receiving callbacks.
	/// </summary>
	void OnEnable()
	{		
		SmartIAPAgent.OnBillingSupported += OnBillingSupported;
		SmartIAPAgent.OnSubscriptionSupported += OnSubscriptionSupported;
		SmartIAPAgent.OnItemDataReady += OnItemDataReady;
		SmartIAPAgent.OnItemDataFailed += OnItemDataFailed;
		SmartIAPAgent.OnOwnedItemReported += OnOwnedItemReported;
		SmartIAPAgent.OnPurchaseCompleted += OnPurchaseCompleted;
		SmartIAPAgent.OnPurchaseFailed += OnPurchaseFailed;
		SmartIAPAgent.OnPurchaseCancelled += OnPurchaseCancelled;
		SmartIAPAgent.OnItemAlreadyOwned += OnItemAlreadyOwned;
		SmartIAPAgent.OnPurchaseCancelledByStore += OnPurchaseCancelledByStore;
		SmartIAPAgent.OnReceiptPosted += OnReceiptPosted;
		SmartIAPAgent.OnFailedToPostReceipt += OnFailedToPostReceipt;
		SmartIAPAgent.OnStoreDetected += OnStoreDetected;
		SmartIAPAgent.OnCompletedTransactionsRestored += OnCompletedTransactionsRestored;
		SmartIAPAgent.OnCompletedTransactionsFailedToRestore += OnCompletedTransactionsFailedToRestore;
	}

	void OnDisable()
	{
		SmartIAPAgent.OnBillingSupported -= OnBillingSupported;
		SmartIAPAgent.OnSubscriptionSupported -= OnSubscriptionSupported;
		SmartIAPAgent.OnItemDataReady -= OnItemDataReady;
		SmartIAPAgent.OnItemDataFailed -= OnItemDataFailed;
		SmartIAPAgent.OnOwnedItemReported -= OnOwnedItemReported;
		SmartIAPAgent.OnPurchaseCompleted -= OnPurchaseCompleted;
		SmartIAPAgent.OnPurchaseFailed -= OnPurchaseFailed;
		SmartIAPAgent.OnPurchaseCancelled -= OnPurchaseCancelled;
		SmartIAPAgent.OnItemAlreadyOwned -= OnItemAlreadyOwned;
		SmartIAPAgent.OnPurchaseCancelledByStore -= OnPurchaseCancelledByStore;
		SmartIAPAgent.OnReceiptPosted -= OnReceiptPosted;
		SmartIAPAgent.OnFailedToPostReceipt -= OnFailedToPostReceipt;
		SmartIAPAgent.OnStoreDetected -= OnStoreDetected;
		SmartIAPAgent.OnCompletedTransactionsRestored -= OnCompletedTransactionsRestored;
		SmartIAPAgent.OnCompletedTransactionsFailedToRestore -= OnCompletedTransactionsFailedToRestore;
	}

	void OnBillingSupported( bool supported, string response )
	{
		if( _debug ){
			Debug.Log( GetType().ToString() + " - OnBillingSupported: supported -> " + supported + ", response -> " + response );
		}
	}

	void OnSubscriptionSupported( bool supported, string response )
	{
		if( _debug ){
			Debug.Log( GetType().ToString() + " - OnSubscriptionSupported: supported -> " + supported + ", response -> " + response );
		}
	}

	void OnStoreDetected( SmartIAPStoreType store )
	{
		if( _debug ){
			Debug.Log( GetType().ToString() + " - OnStoreDetected Fired. Detected Store -> " + store );
		}
	}
	
	void OnItemDataReady()
	{
		if( _debug ){
			Debug.Log( GetType().ToString() + " - OnItemDataReady() Fired." );
		}
	}
	
	void OnItemDataFailed( string err )
	{
		if( _debug ){
			Debug.Log( GetType().ToString() + " - OnItemDataFailed Fired. Err -> " + err );
		}
	}
	
	void OnOwnedItemReported( string sku )
	{
		if( _debug ){
			Debug.Log( GetType().ToString() + " - OnOwnedItemReported(" + sku + ") Fired." );
		}

        // Owned items reported by the store are granted through the same PurchaseManager call as
        // completed purchases.
        PurchaseManager.UserPurchasedItem(sku);

        WorldSelectCanvas otherMenu = UnityEngine.Object.FindObjectOfType<WorldSelectCanvas>();
        if (otherMenu != null) {
            // World 2 is unlocked in an open world-select menu when the SKU is the world-pack SKU
            // built as prefix + "2" + suffix, or either value pack.
            if (sku.Equals(PurchaseManager.SKU_WORLDPACK_PREFIX + "2" + PurchaseManager.SKU_WORLDPACK_SUFFIX) || sku.Equals(PurchaseManager.SKU_VALUEPACK1) || sku.Equals(PurchaseManager.SKU_VALUEPACK2)) {
                otherMenu.boughtWorld(2);
            }
        }

       
        NewUIMenuController shopMenu = UnityEngine.Object.FindObjectOfType<NewUIMenuController> ();
        if (shopMenu != null) {
            shopMenu.showShop();
        }
	}
	
	void OnPurchaseCompleted( SmartIAPReceipt receipt )
	{
		if( _debug ){	
			Debug.Log( GetType().ToString() + " - OnPurchaseCompleted Fired.\n" +
				"{\n" +
				"  sku -> " + receipt.sku + ", \n" +
				"  purchaseTime -> " + receipt.purchaseTime + ", \n" +
				"  orderId -> " + receipt.orderId + ", \n" +
				"  purchaseToken -> <redacted>, \n" +
				"  purchaseState -> " + receipt.purchaseState + ", \n" +
				"  packageName -> " + receipt.packageName + ", \n" +
				"  originalJson -> <redacted>, \n" +
				"  developerPayload -> " + receipt.developerPayload + ", \n" +
				"  data -> " + receipt.data + "\n" +
				"}\n" );
		}


        // send purchase analytics
        SmartIAPItem purchased = SmartIAP.Instance().GetItemInfo(receipt.sku);
        
        // GetItemInfo may return null for the SKU; the transaction and the custom event are still
        // recorded then, with price 0 and currency "???".
        if (purchased != null ) {
            // The price is converted to decimal for Analytics.Transaction, while the custom event
            // keeps the item's own price value.
            Analytics.Transaction(receipt.sku, System.Convert.ToDecimal(purchased.price), purchased.currency);
            
            Dictionary<string, object> purchase = new Dictionary<string, object>();
            purchase.Add("sku", receipt.sku);
            purchase.Add("shop", PurchaseManager.shop);
            purchase.Add("price", purchased.price);
            purchase.Add("currency", purchased.currency);

            Analytics.CustomEvent("purchase", purchase);
        } else {
            Analytics.Transaction(receipt.sku, 0, "???");

            Dictionary<string, object> purchase = new Dictionary<string, object>();
            purchase.Add("sku", receipt.sku);
            purchase.Add("shop", PurchaseManager.shop);
            purchase.Add("price", 0f);
            purchase.Add("currency", "???");

            Analytics.CustomEvent("purchase", purchase);
        }
        
        // The item is granted after analytics, whether or not item info was found.
        PurchaseManager.UserPurchasedItem(receipt.sku);

        WorldSelectCanvas otherMenu = UnityEngine.Object.FindObjectOfType<WorldSelectCanvas>();
        if (otherMenu != null) {
            if (receipt.sku.Equals(PurchaseManager.SKU_WORLDPACK_PREFIX + "2" + PurchaseManager.SKU_WORLDPACK_SUFFIX) || receipt.sku.Equals(PurchaseManager.SKU_VALUEPACK1) || receipt.sku.Equals(PurchaseManager.SKU_VALUEPACK2)) {
                otherMenu.boughtWorld(2);
            }
        }
        
        NewUIMenuController shopMenu = UnityEngine.Object.FindObjectOfType<NewUIMenuController> ();
        if (shopMenu != null) {
            // If the locked overlay's canvas is showing, it is hidden and animated out instead of
            // reopening the shop; without a shop menu, AdsCanvas is told that the purchase
            // completed.
            if (shopMenu.locked.canvas.enabled) {
                shopMenu.locked.hideCanvas(true);
                shopMenu.locked.hideAnimation();
            } else {
                shopMenu.showShop();
            }
        } else {
            AdsCanvas adm = UnityEngine.Object.FindObjectOfType<AdsCanvas> ();
            if (adm != null) {
                adm.purchaseCompleted ();
            }
        }
	}
	
	/// <summary>
	/// Only logged; unlike a store cancellation, no menu is notified.
	/// </summary>
	void OnPurchaseFailed( string sku, string err )
	{
		if( _debug ){
			Debug.Log( GetType().ToString() + " - OnPurchaseFailed Fired. sku -> " + sku + ", err -> " + err );
		}
	}
	
	void OnPurchaseCancelled( string sku )
	{
		if( _debug ){
			Debug.Log( GetType().ToString() + " - OnPurchaseCancelled Fired. sku -> " + sku );
		}
	}
	
	void OnItemAlreadyOwned( string sku )
	{
		if( _debug ){
			Debug.Log( GetType().ToString() + " - OnItemAlreadyOwned(" + sku + ") Fired." );
		}

		// An already-owned item drives the UI the same way a completed purchase does, but nothing
		// is granted through PurchaseManager here.
		NewUIMenuController shopMenu = UnityEngine.Object.FindObjectOfType<NewUIMenuController> ();
		if (shopMenu != null) {
			shopMenu.showShop ();
		} else {
			AdsCanvas adm = UnityEngine.Object.FindObjectOfType<AdsCanvas> ();
			if (adm != null) 
			{
				adm.purchaseCompleted ();
			}
		}
	}

	void OnPurchaseCancelledByStore( string sku )
	{
		if( _debug ){
			Debug.Log( GetType().ToString() + " - OnPurchaseCancelledByStore: sku -> " + sku );
		}

		NewUIMenuController shopMenu = UnityEngine.Object.FindObjectOfType<NewUIMenuController> ();
		// Only the ads canvas reacts to a store cancellation; when a shop menu exists, nothing
		// changes.
		if (shopMenu == null) {
			AdsCanvas adm = UnityEngine.Object.FindObjectOfType<AdsCanvas> ();
			if (adm != null) 
			{
				adm.purchaseFailed ();
			}
		}
	}
		
	void OnReceiptPosted( string response )
	{
		if( _debug ){
			Debug.Log( GetType().ToString() + " - OnReceiptPosted Fired. Server Response: " + response );
		}
	}
	
	void OnFailedToPostReceipt( string err )
	{
		if( _debug ){
			Debug.Log( GetType().ToString() + " - OnFailedToPostReceipt Fired. Err: " + err );
		}
	}
	
	void OnCompletedTransactionsRestored()
	{
		if( _debug ){
			Debug.Log( GetType().ToString() + " - OnCompletedTransactionsRestored() Fired." );
		}

		// A successful restore only redraws the shop if one is open; nothing is granted in this
		// handler.
		NewUIMenuController shopMenu = UnityEngine.Object.FindObjectOfType<NewUIMenuController> ();
		if (shopMenu != null) {
			shopMenu.showShop ();
		}
	}
	
	void OnCompletedTransactionsFailedToRestore( string err )
	{
		if( _debug ){
			Debug.Log( GetType().ToString() + " - OnCompletedTransactionsFailedToRestore Fired. err -> " + err );
		}

		NewUIMenuController shopMenu = UnityEngine.Object.FindObjectOfType<NewUIMenuController> ();
		if (shopMenu != null) {
			// Hides the shop canvas and shows a localized failure message, with the store's error
			// text appended after a blank line.
			shopMenu.shop.hideCanvas (true);
			shopMenu.shopResponse (LocalizationManager.GetString ("RestoreFailed"), LocalizationManager.GetString ("TryLater") + " \n\n" + err);
		}
	}
}
