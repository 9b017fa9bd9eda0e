using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Simple script example showing how to add a new random item to the inventory
/// every time the object it's attached to is clicked on.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;
		const int maxQualityValue = 12;
		// Picks only from the first database list; the list index also serves as the item ID.
		List<InvBaseItem> items = InvDatabase.list[0].items;
		// Without equipment or items, the click does nothing.
		if (items.Count == 0) return;
		int itemIndex = Random.Range(0, items.Count);
		InvBaseItem baseItem = items[itemIndex];
		InvGameItem item = new InvGameItem(itemIndex, baseItem);
		item.quality = (InvGameItem.Quality)Random.Range(0, maxQualityValue);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
		
		equipment.Equip(item);
	}
}
