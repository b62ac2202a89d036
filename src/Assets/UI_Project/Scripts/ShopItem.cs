/*
 * Plain data record for one shop entry, filled positionally by the constructor. consumableAmount
 * defaults to 0 when omitted, and itemPrice is a float even though the catalog passes whole
 * numbers.
 */
using UnityEngine;

public class ShopItem {
	
	public int categoryNumber;
	public string itemId;
	public string itemName;
	public string description;
	public float itemPrice;
	public string itemPrefab;
	public string itemType;
	public int consumableAmount;

	public ShopItem(int categoryNumber, string itemId, string itemName, string description, float itemPrice, string itemPrefab, string itemType, int consumableAmount = 0) {
		this.categoryNumber = categoryNumber;
		this.itemId = itemId;
		this.itemName = itemName;
		this.description = description;
		this.itemPrice = itemPrice;
		this.itemPrefab = itemPrefab;
		this.itemType = itemType;
		this.consumableAmount = consumableAmount;
	}
}
