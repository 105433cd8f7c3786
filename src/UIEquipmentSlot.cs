using UnityEngine;

/// <summary>
/// Then unite a UISprite with the InvGameItem class. This class is meant to be used with the
/// InvEquipment class. The way it's set up, any changes to the equipped items will also be
/// reflected visually.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	/// <summary>
	/// Get the item directly bypassing any layers.
	/// </summary>

	protected override InvGameItem observedItem { get { return (equipment != null) ? equipment.GetItem(slot) : null; } }

	/// <summary>
	/// The default implementation simply returns the same item, but you can make it so that some slots only
	/// accept items of specific types.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item)
	{
		// With no equipment set, the item goes back to the caller and nothing changes.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
