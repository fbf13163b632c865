using UnityEngine;

/// <summary>
/// Very simple example script showing how to equip random items onto the character.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	// Equipment to apply the item to
	public InvEquipment equipment;

	void OnClick ()
	{
		// Does nothing until equipment is assigned.
		if (equipment == null) return;

		// Only the first database in InvDatabase.list is drawn from.
		var availableItems = InvDatabase.list[0].items;

		// Make sure there are items to equip
		if (availableItems.Count == 0) return;

		int raritycount = 12;

		// Random index from the database
		int databaseIndex = Random.Range(0, availableItems.Count);
		InvBaseItem baseItem = availableItems[databaseIndex];

		InvGameItem item = new InvGameItem(databaseIndex, baseItem);
		// Quality ranges 0 to 11; the int upper bound is exclusive.
		item.quality = (InvGameItem.Quality)Random.Range(0, raritycount);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
		equipment.Equip(item);
	}
}
