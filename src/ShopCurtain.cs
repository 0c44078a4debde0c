/*
 * Shop screen that mirrors purchase state on its three item buttons and passes button presses to
 * PurchaseManager. Button states are refreshed before each show and after every purchase
 * completion event. It listens for that event only while the component is enabled.
 */
using UnityEngine;

public class ShopCurtain : GUIElement
{
	public PurchaseItemButton removeAdsButton;
	public PurchaseItemButton w1LvlPackButton;
	public PurchaseItemButton w2LvlPackButton;
	public GameObject restorePurchasesButton;

	public override void Show()
	{
		UpdateShopButtonStates();
		base.Show();
	}

	void OnEnable()
	{
		PurchaseManager.UserPurchaseComplete += OnPurchaseComplete;
	}

	void OnDisable()
	{
		PurchaseManager.UserPurchaseComplete -= OnPurchaseComplete;
	}

	/// <summary>
	/// Refreshes whatever the success value is, because the purchase state reported by
	/// PurchaseManager decides what each button shows.
	/// </summary>
	public void OnPurchaseComplete(bool success)
	{
		UpdateShopButtonStates();
	}

	private void UpdateShopButtonStates()
	{
		removeAdsButton.SetHasPurchasedItem(PurchaseManager.HasRemovedAds());
		w1LvlPackButton.SetHasPurchasedItem(PurchaseManager.HasPurchasedWorldLevelPack(1));
		w2LvlPackButton.SetHasPurchasedItem(PurchaseManager.HasPurchasedWorldLevelPack(2));
	}

	public void RemoveAdsButtonPressed()
	{
		PurchaseManager.PurchaseRemoveAds();
	}

	public void W1PackButtonPressed()
	{
		PurchaseManager.PurchaseWorldLevelPack(1);
	}

	public void W2PackButtonPressed()
	{
		PurchaseManager.PurchaseWorldLevelPack(2);
	}

	public void RestorePurchasesPressed()
	{
		PurchaseManager.RestorePurchases();
	}
}
