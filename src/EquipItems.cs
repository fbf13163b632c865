using UnityEngine;

/// <summary>
/// 載入資料庫中放看特定clothing items的例子腳本
/// 實作中呼叫InvEquipment.Equip(的方法，來示範載入遊戲中的物品
/// 並且設定quality且物品等級，當真正玩遊戲的時候，你可能會想要實作特定的遊戲總覽。
/// Example script showing how to equip specific clothing items by loading them from the database.
/// Most likely you will want to implement something like this in your game, especially if you
/// want to set the quality and level of the items instead of just randomly creating them.
/// </summary>
[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	/// <summary>
	/// Array of item IDs to equip on start. Make sure that these correspond to actual IDs from the database.
	/// </summary>

	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			// Adds InvEquipment only if none is present.
			InvEquipment equipment = GetComponent<InvEquipment>();

			if (equipment == null)
			{
				equipment = gameObject.AddComponent<InvEquipment>();
			}

			// Quality is drawn from 0 to 11, since Random.Range's int upper bound is exclusive.
			int itemRarityCount = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int itemID = itemIDs[i];
				InvBaseItem baseItem = InvDatabase.FindByID(itemID);

				// Unknown IDs are logged and skipped; the remaining IDs still equip.
				if (baseItem != null)
				{
					InvGameItem item = new InvGameItem(itemID, baseItem);
					item.quality = (InvGameItem.Quality)Random.Range(0, itemRarityCount);
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					equipment.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + itemID);
			}
		}
		// Removes only this script, even when itemIDs is empty, so it runs once.
		Destroy(this);
	}
}
