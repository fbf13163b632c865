using UnityEngine;

/// <summary>
/// Displays the item held in the specified storage slot.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot = 0;

	/// <summary>
	/// Empty when no storage is assigned.
	/// </summary>
	protected override InvGameItem observedItem { get { return (storage != null) ? storage.GetItem(slot) : null; } }

	protected override InvGameItem Replace (InvGameItem item)
	{
		// Without storage the offered item is returned unchanged.
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
