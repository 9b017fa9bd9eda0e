using UnityEngine;

/// <summary>
/// Item slot on a player or an NPC.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	protected override InvGameItem observedItem
	{
		// Without equipment the slot shows nothing.
		get { return (equipment != null) ? equipment.GetItem(slot) : null; }
	}

	protected override InvGameItem Replace (InvGameItem item)
	{
		// Without equipment the given item is handed back unchanged.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
