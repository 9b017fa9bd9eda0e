using UnityEngine;

/// <summary>
/// Automatically equip the items specified by the array of IDs.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	/// <summary>
	/// Start assigning items as soon as the game starts, then disable itself.
	/// </summary>

	void Start ()
	{
		// With no IDs nothing is equipped, yet the component is still destroyed.
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
			// Adds an equipment component if the object has none.
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			const int maxQualityValue = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int baseItemID = itemIDs[i];
				InvBaseItem baseItem = InvDatabase.FindByID(baseItemID);
				
				if (baseItem != null)
				{
					InvGameItem item = new InvGameItem(baseItemID, baseItem);
					// Random.Range with int bounds excludes the upper one, so quality is 0 to 11.
					item.quality = (InvGameItem.Quality)Random.Range(0, maxQualityValue);
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					eq.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + baseItemID);
			}
		}
		// Removes only this script, so the items are equipped once.
		Destroy(this);
	}
}
