using UnityEngine;

/// <summary>
/// Add a UISprite to the inventory class. This class is meant to be used with the
/// UIItemStorage class. The way it's set up, any changes to the storage items will also be
/// reflected visually.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot;

	/// <summary>
	/// Get the item directly bypassing any layers.
	/// </summary>

	protected override InvGameItem observedItem { get { return (storage != null) ? storage.GetItem(slot) : null; } }

	/// <summary>
	/// By default all items are allowed in storage items, but you could filter them here if you wanted to.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item)
	{
		// With no storage set, the item goes back to the caller and storage stays unchanged.
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
