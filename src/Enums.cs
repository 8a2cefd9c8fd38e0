/// <summary>
/// Boosters sold in the shop and used in the fight.
/// </summary>
public enum BoosterType { Health, Shield, Rage }

/// <summary>
/// Currency of a price.
/// </summary>
public enum ValueType { Gold, Crystal, InApp }

/// <summary>
/// Kind of gear; the lower-cased name is the group element in xml/Items.
/// </summary>
public enum ItemType { Weapon, Shield, Helmet, Chestguard, Boots }

/// <summary>
/// Quality class of gear; the lower-cased name is the "class" attribute in xml/Items.
/// </summary>
public enum ItemClass { Bronze, Silver, Gold }

/// <summary>
/// Slot a piece of gear is worn on.
/// </summary>
public enum BodyPart { Head, Chest, LeftHand, RightHand, Legs }

/// <summary>
/// Resource offers of the shop.
/// </summary>
public enum ShopResourcesType { Gold, Crystal, Energy }
