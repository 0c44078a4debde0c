// Stand-in for the SmartIAP store plug-in (in-app billing; not available here): a billing stand-in that answers unpaid — no item data, purchases end cancelled, restores report nothing owned.
using System;
using UnityEngine;

public enum SmartIAPStoreType { }

public class SmartIAPItem
{
	public string price, currency;
}

public class SmartIAPReceipt
{
	public string sku, purchaseTime, orderId, purchaseState, packageName, developerPayload, data;
}

public class SmartIAP
{
	static SmartIAP instance;

	public static SmartIAP Instance()
	{
		if (instance == null)
		{
			Host.Print("store", "start");
			instance = new SmartIAP();
		}
		return instance;
	}

	// No store is reachable here, so there is no item data.
	public SmartIAPItem GetItemInfo(string sku) { return null; }

	// Answered unpaid: the buyer never completes the payment.
	public void Purchase(string sku)
	{
		Host.Print("store", "purchase " + sku);
		SmartIAPAgent.RaisePurchaseCancelled(sku);
	}

	// Nothing is owned at this store.
	public void RestoreCompletedTransactions()
	{
		Host.Print("store", "restore");
		SmartIAPAgent.RaiseCompletedTransactionsRestored();
	}

	// Host/tests: forget the instance, as a fresh start of the app.
	public static void HostReset() { instance = null; }
}

public static class SmartIAPAgent
{
	public static event Action<bool, string> OnBillingSupported;
	public static event Action<bool, string> OnSubscriptionSupported;
	public static event Action OnItemDataReady;
	public static event Action<string> OnItemDataFailed;
	public static event Action<string> OnOwnedItemReported;
	public static event Action<SmartIAPReceipt> OnPurchaseCompleted;
	public static event Action<string, string> OnPurchaseFailed;
	public static event Action<string> OnPurchaseCancelled;
	public static event Action<string> OnItemAlreadyOwned;
	public static event Action<string> OnPurchaseCancelledByStore;
	public static event Action<string> OnReceiptPosted;
	public static event Action<string> OnFailedToPostReceipt;
	public static event Action<SmartIAPStoreType> OnStoreDetected;
	public static event Action OnCompletedTransactionsRestored;
	public static event Action<string> OnCompletedTransactionsFailedToRestore;

	// Raise*: the stand-in raises only RaisePurchaseCancelled and RaiseCompletedTransactionsRestored itself.
	// The others are TEST HOOKS: only a test's own call may report a completed purchase or a failed restore.
	public static void RaisePurchaseCompleted(SmartIAPReceipt receipt) { OnPurchaseCompleted?.Invoke(receipt); }
	public static void RaisePurchaseCancelled(string sku) { OnPurchaseCancelled?.Invoke(sku); }
	public static void RaiseCompletedTransactionsRestored() { OnCompletedTransactionsRestored?.Invoke(); }
	public static void RaiseCompletedTransactionsFailedToRestore(string err) { OnCompletedTransactionsFailedToRestore?.Invoke(err); }
}
