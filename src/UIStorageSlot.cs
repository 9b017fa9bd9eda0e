using UnityEngine;

/// <summary>
/// Storage slot. Keeps track of items within the monitored storage.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot;

	protected override InvGameItem observedItem
	{
		// Without storage the slot shows nothing.
		get { return (storage != null) ? storage.GetItem(slot) : null; }
	}

	protected override InvGameItem Replace (InvGameItem item)
	{
		// Without storage the given item is handed back unchanged.
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
