/*
 * Binds an item slot to one slot of an equipment. The base class reads the shown item through
 * observedItem and swaps items through Replace, and both are routed to the equipment.
 */
using UnityEngine;

/// <summary>
/// This is an example script showing how items can interact with equipment slots.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	/// <summary>
	/// Item in the equipment that matches the equipment slot.
	/// </summary>

	protected override InvGameItem observedItem
	{
		get
		{
			return (equipment != null) ? equipment.GetItem(slot) : null;
		}
	}

	/// <summary>
	/// Replace the item in the slot.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item)
	{
		// With no equipment, the given item is handed back unchanged.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
