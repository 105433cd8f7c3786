using UnityEngine;

/// <summary>
/// Add this script to a button to equip a random item when that button is clicked.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Draws only from the first database's list.
		System.Collections.Generic.List<InvBaseItem> list = InvDatabase.list[0].items;
		// Stops here on an empty list, where no index could be picked.
		if (list.Count == 0) return;

		int maxQuality = 12;

		// The random index into that list is also passed as the item ID.
		int id = Random.Range(0, list.Count);
		InvBaseItem bi = list[id];
		InvGameItem gi = new InvGameItem(id, bi);
		gi.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
		gi.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
		equipment.Equip(gi);
	}
}
