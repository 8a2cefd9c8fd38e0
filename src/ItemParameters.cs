using System;
using UnityEngine;

/// <summary>
/// Structure of items paramaters 
/// </summary>
public struct ItemParameters {
	public ItemParameters(
		string id,
		string name,
		int price,
		ValueType valueType,
		ItemType itemType,
		ItemClass itemClass,
		RagdollParameters bonus
	) : this(){
		this.id = id;
		this.name = name;
		this.price = price;
		this.valueType = valueType;
		this.itemType = itemType;
		this.itemClass = itemClass;
		this.bonus = bonus;
	}

	/// <summary>
	/// Item id
	/// </summary>
	/// <value>The identifier.</value>
	public string id{ get; private set;}

	/// <summary>
	/// Gets the name.
	/// </summary>
	/// <value>The name.</value>
	public string name{ get; private set;}

	/// <summary>
	/// The price of item
	/// </summary>
	/// <value>The price.</value>
	public int price{ get; private set;}

	/// <summary>
	/// Type of currency where you bought item
	/// </summary>
	/// <value>The type of the value.</value>
	public ValueType valueType{ get; private set;}

	/// <summary>
	/// Gets the type of the item.
	/// </summary>
	/// <value>The type of the item.</value>
	public ItemType itemType{ get; private set;}

	/// <summary>
	/// Gets the item class.
	/// </summary>
	/// <value>The class of the item.</value>
	public ItemClass itemClass{ get; private set;}

	/// <summary>
	/// Gets the bonus.
	/// </summary>
	/// <value>The bonus.</value>
	public RagdollParameters bonus{ get; private set;}

	/// <summary>
	/// Gets a value indicating whether this instance is bought.
	/// Set only from	item.BuyItem()	after true buy confirmation
	/// </summary>
	/// <value><c>true</c> if this instance is bought; otherwise, <c>false</c>.</value>
	public bool isBought{
		get{
			// Purchase state lives in PlayerPrefs keyed by item id, not in the struct, so copies
			// of the struct always agree.
			return PlayerPrefs.GetInt("isItemBought_" + id, 0) == 1;
		}
		private set{
			// The value is written as 1 or 0 and saved straight away so a purchase is kept if the
			// game is closed.
			PlayerPrefs.SetInt("isItemBought_" + id, value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

	static public ItemParameters GetDefaultItemParameters(){
		// The default item has an empty id, so its bought flag shares one PlayerPrefs key with any
		// other item whose id is empty.
		return new ItemParameters(
			string.Empty,
			string.Empty,
			0,
			ValueType.Gold,
			ItemType.Boots,
			ItemClass.Bronze,
			new RagdollParameters(0, 0, 0, 0, 0, 0)
			);
	}

	/// <summary>
	/// Buys the item (must be call only if buy was confirmed)
	/// </summary>
	public void BuyItem(){
		isBought = true;
	}
}
