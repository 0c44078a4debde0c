/*
 * Shop row that shows an item's description and price; once the item is bought it shows a
 * purchased label and disables the buy button.
 */
using UnityEngine;

public class PurchaseItemButton : MonoBehaviour
{
	public UILabel descriptionLabel;
	public UILabel priceLabel;
	public UILabel purchasedLabel;
	public UIButton buyButton;

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

	public void SetItemDescription(string desc)
	{
		descriptionLabel.text = desc;
	}

	/// <summary>
	/// Setting a price resets the row to the not-purchased state, so SetHasPurchasedItem must be
	/// called afterwards for items already owned.
	/// </summary>
	public void SetItemPrice(float price, string currency)
	{
		priceLabel.text = "" + price + " " + currency;
		SetHasPurchasedItem(false);
	}

	public void SetItemPrice(string priceString)
	{
		priceLabel.text = priceString;
		SetHasPurchasedItem(false);
	}

	public void SetHasPurchasedItem(bool purchased)
	{
		priceLabel.gameObject.SetActive(!purchased);
		purchasedLabel.gameObject.SetActive(purchased);
		buyButton.isEnabled = !purchased;
	}
}
