// Stand-in for the NGUI interface kit's inventory pieces (not the kit's code), written from the
// scripts that use them: items, their databases, equipment, storage and the slots that show them.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class InvBaseItem {
	public enum Slot { None, Head, Body, Hands, Legs, Feet, Weapon }

	public int id;
	public string name;
	public Slot slot;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
}

public class InvGameItem {
	// Twelve grades, from worst to best.
	public enum Quality { Junk, Poor, Plain, Common, Fine, Good, Great, Rare, Choice, Prime, Heroic, Mythic }

	public readonly int id;
	public readonly InvBaseItem baseItem;
	public Quality quality = Quality.Common;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem baseItem) {
		this.id = id;
		this.baseItem = baseItem;
	}
}

// The databases in the scene, each registered while it is enabled.
public class InvDatabase : MonoBehaviour {
	public static List<InvDatabase> list = new List<InvDatabase>();
	public List<InvBaseItem> items = new List<InvBaseItem>();

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	// The base item of that id in any database, or null.
	public static InvBaseItem FindByID(int id) {
		foreach (InvDatabase db in list) {
			foreach (InvBaseItem item in db.items) {
				if (item.id == id) return item;
			}
		}
		return null;
	}
}

public class InvEquipment : MonoBehaviour {
	Dictionary<InvBaseItem.Slot, InvGameItem> equipped = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	public void Equip(InvGameItem item) {
		Replace(item.baseItem.slot, item);
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot) {
		InvGameItem item;
		return equipped.TryGetValue(slot, out item) ? item : null;
	}

	// Puts item into the slot and gives back what was there.
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item) {
		InvGameItem old = GetItem(slot);
		equipped[slot] = item;
		return old;
	}
}

public class UIItemStorage : MonoBehaviour {
	public int maxItemCount = 8;
	Dictionary<int, InvGameItem> items = new Dictionary<int, InvGameItem>();

	public InvGameItem GetItem(int index) {
		InvGameItem item;
		return items.TryGetValue(index, out item) ? item : null;
	}

	// Puts item at the index and gives back what was there; an index past the slots takes nothing.
	public InvGameItem Replace(int index, InvGameItem item) {
		if (index < 0 || index >= maxItemCount) return item;
		InvGameItem old = GetItem(index);
		items[index] = item;
		return old;
	}
}

/// <summary>
/// A slot that shows its item's name, and on a click swaps the item the player carries with its own.
/// </summary>
public abstract class UIItemSlot : MonoBehaviour {
	public UILabel label;
	static InvGameItem carried;

	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace(InvGameItem item);

	void OnClick() {
		carried = Replace(carried);
	}

	void Update() {
		InvGameItem item = observedItem;
		label.text = item != null ? item.baseItem.name : "";
	}
}
