/*
 * On click, builds one random item from the first database's list, with random quality and level,
 * and equips it. Nothing happens without equipment or items.
 */
using UnityEngine;

/// <summary>
/// Example script showing how items can be equipped in the inventory system.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;
	
	void OnClick()
	{
		if (equipment == null) return;

		var items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		const int maxQuality = 12;
		int index = Random.Range(0, items.Count);
		var db = items[index];
		var item = new InvGameItem(index, db);
		item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
		item.itemLevel = NGUITools.RandomRange(db.minItemLevel, db.maxItemLevel);
		equipment.Equip(item);
	}
}
