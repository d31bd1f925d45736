// Stand-in for the UI toolkit's example inventory (InvBaseItem, InvGameItem, InvDatabase, InvEquipment, UIItemSlot): items, databases, equipment slots and a clickable slot.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The kind of an item, as listed in a database.
/// </summary>
public class InvBaseItem {

	/// <summary>
	/// Where an item is worn.
	/// </summary>
	public enum Slot {
		None,
		Weapon,
		Shield,
		Body,
		Shoulders,
		Bracers,
		Boots,
		Trinket,
	}

	/// <summary>
	/// ID in its database.
	/// </summary>
	public int id;

	/// <summary>
	/// Name shown.
	/// </summary>
	public string name;

	/// <summary>
	/// Where it is worn.
	/// </summary>
	public Slot slot = Slot.None;

	/// <summary>
	/// Lowest level an item of this kind has.
	/// </summary>
	public int minItemLevel = 1;

	/// <summary>
	/// Highest level an item of this kind has.
	/// </summary>
	public int maxItemLevel = 50;
}

/// <summary>
/// One item the player holds: a kind with a quality and a level.
/// </summary>
public class InvGameItem {

	/// <summary>
	/// How well an item is made, worst first.
	/// </summary>
	public enum Quality {
		Ruined,
		Shabby,
		Rough,
		Plain,
		Common,
		Solid,
		Fine,
		Superior,
		Rare,
		Masterwork,
		Heroic,
		Mythic,
	}

	/// <summary>
	/// ID of its kind.
	/// </summary>
	public int id;

	/// <summary>
	/// Its kind.
	/// </summary>
	public InvBaseItem baseItem;

	/// <summary>
	/// Quality.
	/// </summary>
	public Quality quality = Quality.Common;

	/// <summary>
	/// Level.
	/// </summary>
	public int itemLevel = 1;

	/// <summary>
	/// An item of the given kind.
	/// </summary>
	public InvGameItem( int id, InvBaseItem bi ) {
		this.id = id;
		this.baseItem = bi;
	}

	/// <summary>
	/// Readable name: quality, kind and level.
	/// </summary>
	public string name {
		get {
			if( baseItem == null ) {
				return string.Empty;
			}
			return quality + " " + baseItem.name + " (level " + itemLevel + ")";
		}
	}
}

/// <summary>
/// A component holding a list of item kinds; every live one is in list.
/// </summary>
public class InvDatabase : MonoBehaviour {

	/// <summary>
	/// Live databases.
	/// </summary>
	public static List<InvDatabase> list = new List<InvDatabase>();

	/// <summary>
	/// Item kinds held.
	/// </summary>
	public List<InvBaseItem> items = new List<InvBaseItem>();

	/// <summary>
	/// The item kind with the given ID in any live database, or null.
	/// </summary>
	public static InvBaseItem FindByID( int id ) {
		for( int i = 0; i < list.Count; i++ ) {
			if( list[ i ] == null || list[ i ].items == null ) { continue; }
			for( int j = 0; j < list[ i ].items.Count; j++ ) {
				InvBaseItem item = list[ i ].items[ j ];
				if( item != null && item.id == id ) {
					return item;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Registers.
	/// </summary>
	protected void Awake() {
		Register();
	}

	/// <summary>
	/// Registers.
	/// </summary>
	protected void OnEnable() {
		Register();
	}

	/// <summary>
	/// Unregisters.
	/// </summary>
	protected void OnDisable() {
		list.Remove( this );
	}

	/// <summary>
	/// Unregisters.
	/// </summary>
	protected void OnDestroy() {
		list.Remove( this );
	}

	/// <summary>
	/// Adds this to list once, dropping databases destroyed meanwhile.
	/// </summary>
	void Register() {
		list.RemoveAll( database => database == null );
		if( !list.Contains( this ) ) {
			list.Add( this );
		}
	}
}

/// <summary>
/// Items worn, one per slot.
/// </summary>
public class InvEquipment : MonoBehaviour {

	/// <summary>
	/// Items worn, by slot.
	/// </summary>
	InvGameItem[] items = new InvGameItem[ System.Enum.GetValues( typeof( InvBaseItem.Slot ) ).Length ];

	/// <summary>
	/// Puts the item in its kind's slot; returns the item it replaced.
	/// </summary>
	public InvGameItem Equip( InvGameItem item ) {
		if( item == null || item.baseItem == null ) {
			return item;
		}
		return Replace( item.baseItem.slot, item );
	}

	/// <summary>
	/// The item in the slot, or null.
	/// </summary>
	public InvGameItem GetItem( InvBaseItem.Slot slot ) {
		if( slot == InvBaseItem.Slot.None ) {
			return null;
		}
		return items[ ( int )slot ];
	}

	/// <summary>
	/// Puts the item (or nothing) in the slot and returns the one it replaced. An item of another
	/// slot is refused and returned as it is.
	/// </summary>
	public InvGameItem Replace( InvBaseItem.Slot slot, InvGameItem item ) {
		if( slot == InvBaseItem.Slot.None ) {
			return item;
		}
		if( item != null && ( item.baseItem == null || item.baseItem.slot != slot ) ) {
			return item;
		}
		InvGameItem previous = items[ ( int )slot ];
		items[ ( int )slot ] = item;
		return previous;
	}
}

/// <summary>
/// A clickable slot showing one item; a click swaps the item in hand with the slot's.
/// </summary>
public abstract class UIItemSlot : MonoBehaviour {

	/// <summary>
	/// The item the player holds, shared by all slots.
	/// </summary>
	public static InvGameItem itemInHand;

	/// <summary>
	/// Label showing the slot's item.
	/// </summary>
	public UILabel label;

	/// <summary>
	/// The item the slot shows.
	/// </summary>
	protected abstract InvGameItem observedItem { get; }

	/// <summary>
	/// Puts the item in the slot and returns the one it replaced.
	/// </summary>
	protected abstract InvGameItem Replace( InvGameItem item );

	/// <summary>
	/// Swaps the item in hand with the slot's.
	/// </summary>
	protected void OnClick() {
		itemInHand = Replace( itemInHand );
	}

	/// <summary>
	/// Shows the slot's item on the label.
	/// </summary>
	protected void Update() {
		if( label == null ) {
			return;
		}
		InvGameItem item = observedItem;
		label.text = ( item != null ) ? item.name : string.Empty;
	}
}
