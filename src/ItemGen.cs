/*
 * Turns a numeric item ID into a new Item with its name, starting amount, icon texture and mesh
 * name filled in. Inventory calls it once per slot and then zeroes the amounts.
 */
using UnityEngine;

/// <summary>
/// Builds an item from its ID. Unknown IDs fall back to a Rocks item with ID 2.
/// </summary>
public static class ItemGen {

	public static Item CreateItem(int ItemID)
	{
		Item curItem = new Item();

		string itemName = "";
		// Crafted items 100 to 102 never set quantity, so they start at 0, while resources start
		// at 1.
		int quantity = 0;
		string icon = "";
		string mesh = "";

		switch(ItemID)
		{
			//resources
			case 0:
				itemName = "Sticks";
				quantity = 1;
				mesh = "Stick";
				icon = "Stick";
				break;
			case 1:
				itemName = "Vines";
				quantity = 1;
				mesh = "Vine";
				icon = "Vine";
				break;
			case 2:
				itemName = "Rocks";
				quantity = 1;
				mesh = "Rock";
				icon = "Rock";
				break;
			case 3:
				itemName = "Logs";
				quantity = 1;
				mesh = "Log";
				icon = "Log";
				break;
			case 4:
				itemName = "Grass";
				quantity = 1;
				mesh = "Grass";
				icon = "Grass";
				break;
			case 100:
				itemName = "Fire";
				mesh = "Fire";
				icon = "Fire";
				break;
			case 101:
				itemName = "Bridge";
				mesh = "Bridge";
				icon = "Bridge";
				break;
			case 102:
				itemName = "Sling Shot";
				mesh = "Slingshot";
				icon = "Slingshot";
				break;
			default:
				ItemID = 2;
				itemName = "Rocks";
				quantity = 1;
				mesh = "Rock";
				icon = "Rock";
				break;
		}

		curItem.Name = itemName;
		// This is set after the switch, so the ID stored is the one the default case rewrote.
		curItem.ID = ItemID;
		curItem.Amount = quantity;

		// Resources.Load searches Resources folders. A missing icon, or an asset that is not a
		// texture, leaves Icon null.
		curItem.Icon = Resources.Load("Icons/" + icon) as Texture2D;
		curItem.MeshName = mesh;

		return curItem;
	}
}
