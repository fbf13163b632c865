/*
 * Binds a UI item slot to one equipment slot, reading and swapping its item through the equipment.
 */
using UnityEngine;

/// <summary>
/// Displays equipped items on the specified slot.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	protected override InvGameItem observedItem { get { return (equipment != null) ? equipment.GetItem(slot) : null; } }

	protected override InvGameItem Replace (InvGameItem item)
	{
		// With no equipment set, the item is handed back unchanged.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
