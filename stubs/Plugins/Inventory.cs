// Stand-in for the UI plug-in's inventory example classes: item templates, item instances, the
// item database, equipment that attaches item prefabs to the object's attachment points, and
// item slots and storage that show and swap items.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Shoulders, Bracers, Boots, Trinket }
	public int id16;
	public string name;
	public Slot slot;
	public int minItemLevel = 1, maxItemLevel = 50;
	public GameObject attachment;
}

public class InvGameItem
{
	public enum Quality { Broken, Cursed, Damaged, Worn, Sturdy, Polished, Improved, Crafted, Superior, Enchanted, Epic, Legendary }
	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;
	public InvBaseItem baseItem { get; private set; }
	public InvGameItem(int id, InvBaseItem baseItem) { this.baseItem = baseItem; }
	public string name { get { return baseItem == null ? null : quality + " " + baseItem.name; } }
}

/// <summary>A list of item templates; every database in the scene is in list.</summary>
public class InvDatabase : MonoBehaviour
{
	public static readonly List<InvDatabase> list = new List<InvDatabase>();
	public int databaseID;
	public List<InvBaseItem> items = new List<InvBaseItem>();

	void Awake() { list.Add(this); }
	void OnDestroy() { list.Remove(this); }

	/// <summary>The high 16 bits name the database, the low 16 bits the item's id16.</summary>
	public static InvBaseItem FindByID(int id32)
	{
		foreach (var db in list)
			if (db.databaseID == (id32 >> 16))
				return db.items.Find(i => i.id16 == (id32 & 0xFFFF));
		return null;
	}
}

/// <summary>Items worn by slot; equipping one attaches its prefab to the matching attachment points below.</summary>
public class InvEquipment : MonoBehaviour
{
	readonly Dictionary<InvBaseItem.Slot, InvGameItem> items = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	public InvGameItem Equip(InvGameItem item) { return item == null ? null : Replace(item.baseItem.slot, item); }

	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		if (item != null && item.baseItem.slot != slot) return item;
		items.TryGetValue(slot, out var prev);
		items[slot] = item;
		// The attachment points are the game's own scripts, reached by name as the engine would.
		foreach (var point in GetComponentsInChildren<MonoBehaviour>())
		{
			if (point.GetType().Name != "InvAttachmentPoint") continue;
			var t = point.GetType();
			if ((InvBaseItem.Slot)t.GetField("slot").GetValue(point) != slot) continue;
			t.GetMethod("Attach").Invoke(point, new object[] { item?.baseItem.attachment });
		}
		return prev;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot) { return items.TryGetValue(slot, out var i) ? i : null; }
}

/// <summary>A fixed number of item places.</summary>
public class UIItemStorage : MonoBehaviour
{
	public int maxItemCount = 8;
	readonly List<InvGameItem> items = new List<InvGameItem>();

	public InvGameItem GetItem(int slot) { return slot < items.Count ? items[slot] : null; }

	public InvGameItem Replace(int slot, InvGameItem item)
	{
		if (slot >= maxItemCount) return item;
		while (items.Count <= slot) items.Add(null);
		var prev = items[slot];
		items[slot] = item;
		return prev;
	}
}

/// <summary>Shows the observed item's name in its label; a click swaps it with the item in hand.</summary>
public abstract class UIItemSlot : MonoBehaviour
{
	public UILabel label;
	/// <summary>The item picked up by the last click, if any.</summary>
	public static InvGameItem DraggedItem;

	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace(InvGameItem item);

	void OnClick() { DraggedItem = Replace(DraggedItem); }

	void Update()
	{
		if (label != null) label.text = observedItem == null ? string.Empty : observedItem.name;
	}
}
