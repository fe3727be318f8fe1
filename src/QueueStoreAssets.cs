/*
 * Supplies the Soomla store with its catalogue: one coin currency, no currency packs, one category
 * and 37 lifetime goods, each sold once through the platform market at a default price of 0.99.
 * Everything is built in static field initializers, which run top to bottom when the class is
 * first touched, so the name and ID strings sit above the category and goods that read them. The
 * getters hand out arrays of these shared static objects when the handler initializes the store
 * with an instance of this class. Each good uses its display name as its Soomla item ID and a
 * separate char_ string as its market product ID.
 */
using UnityEngine;
using Soomla;
using Soomla.Store;
using System.Collections.Generic;

/// <summary>
/// Defines the coin currency, the general category and the lifetime character goods
/// that can be purchased inside the game with real-world money.
/// </summary>
public class QueueStoreAssets : IStoreAssets {
	/// <summary>
	/// Must equal the item ID given to COIN_CURRENCY at the end of the class, because the handler
	/// looks the coin up in StoreInfo by this constant; the two strings have to change together.
	/// </summary>
	public const string COIN_CURRENCY_ITEM_ID = "currency_coin";
	
	/// <summary>
	/// Version number of this asset set, handed to the store with the items; the store uses it to
	/// tell one asset set from the next, so raise it whenever the currencies, categories or goods
	/// below change.
	/// </summary>
	public int GetVersion() {
		return 1;
	}

	/// <summary>
	/// COIN_CURRENCY is declared last in the class but is already built when this runs, since
	/// reading a static field triggers all of the type's static initializers first.
	/// </summary>
	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[]{ COIN_CURRENCY };
	}

	/// <summary>
	/// No packs are defined, so coins cannot be bought for money through this catalogue; the
	/// balance is moved by the handler's give, take and reset calls.
	/// </summary>
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[]{};
	}

	/// <summary>
	/// A single category for every good; its list holds the goods' item IDs, which here are the
	/// display names, not the char_ IDs.
	/// </summary>
	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[]{ GENERAL_CATEGORY };
	}

	/// <summary>
	/// Returns all 37 goods in number order. A good left out of this array is unknown to the store
	/// even though its field exists, and the category list should name the same set.
	/// </summary>
	public VirtualGood[] GetGoods() {
		return new VirtualGood[] {
			STORE_GOOD_CHAR_01, STORE_GOOD_CHAR_02, STORE_GOOD_CHAR_03, STORE_GOOD_CHAR_04, STORE_GOOD_CHAR_05,
			STORE_GOOD_CHAR_06, STORE_GOOD_CHAR_07, STORE_GOOD_CHAR_08, STORE_GOOD_CHAR_09, STORE_GOOD_CHAR_10,
			STORE_GOOD_CHAR_11, STORE_GOOD_CHAR_12, STORE_GOOD_CHAR_13, STORE_GOOD_CHAR_14, STORE_GOOD_CHAR_15,
			STORE_GOOD_CHAR_16, STORE_GOOD_CHAR_17, STORE_GOOD_CHAR_18, STORE_GOOD_CHAR_19, STORE_GOOD_CHAR_20,
			STORE_GOOD_CHAR_21, STORE_GOOD_CHAR_22, STORE_GOOD_CHAR_23, STORE_GOOD_CHAR_24, STORE_GOOD_CHAR_25,
			STORE_GOOD_CHAR_26, STORE_GOOD_CHAR_27, STORE_GOOD_CHAR_28, STORE_GOOD_CHAR_29, STORE_GOOD_CHAR_30,
			STORE_GOOD_CHAR_31, STORE_GOOD_CHAR_32, STORE_GOOD_CHAR_33, STORE_GOOD_CHAR_34, STORE_GOOD_CHAR_35,
			STORE_GOOD_CHAR_36, STORE_GOOD_CHAR_37 
		}; 
	}

	/// <summary>
	/// Each pair is a display name and a market product ID. The name also becomes the Soomla item
	/// ID of the matching good, so callers of BuyGood and the price lookups pass the name, for
	/// example "Master Kai", while "char_master_kai" is the product the platform market sells.
	/// </summary>
	public static string STORE_CHAR_NAME_01 = "Master Kai";
	public static string STORE_CHAR_ID_01   = "char_master_kai";
	public static string STORE_CHAR_NAME_02 = "Walkman";
	public static string STORE_CHAR_ID_02   = "char_walkman";
	public static string STORE_CHAR_NAME_03 = "LOL";
	public static string STORE_CHAR_ID_03   = "char_lol";
	public static string STORE_CHAR_NAME_04 = "Swimmer";
	public static string STORE_CHAR_ID_04   = "char_swimmer";
	public static string STORE_CHAR_NAME_05 = "Comedian";
	public static string STORE_CHAR_ID_05   = "char_comedian";
	public static string STORE_CHAR_NAME_06 = "Paperbag Man";
	public static string STORE_CHAR_ID_06   = "char_paperbag";
	public static string STORE_CHAR_NAME_07 = "Merilyin Manrae";
	public static string STORE_CHAR_ID_07   = "char_merilyin";
	
	public static string STORE_CHAR_NAME_08 = "Ogre";
	public static string STORE_CHAR_ID_08   = "char_ogre";
	public static string STORE_CHAR_NAME_09 = "Skelly";
	public static string STORE_CHAR_ID_09   = "char_skelly";
	public static string STORE_CHAR_NAME_10 = "Matador";
	public static string STORE_CHAR_ID_10   = "char_matador";
	public static string STORE_CHAR_NAME_11 = "Shaolin";
	public static string STORE_CHAR_ID_11   = "char_shaolin";
	public static string STORE_CHAR_NAME_12 = "Rocker";
	public static string STORE_CHAR_ID_12   = "char_rocker";
	public static string STORE_CHAR_NAME_13 = "Gladiator";
	public static string STORE_CHAR_ID_13   = "char_gladiator";
	public static string STORE_CHAR_NAME_14 = "Musician";
	public static string STORE_CHAR_ID_14   = "char_musician";
	public static string STORE_CHAR_NAME_15 = "Supa Man";
	public static string STORE_CHAR_ID_15   = "char_supaman";
	public static string STORE_CHAR_NAME_16 = "Human Mosquito";
	public static string STORE_CHAR_ID_16   = "char_mosquito";
	public static string STORE_CHAR_NAME_17 = "Zeus";
	public static string STORE_CHAR_ID_17   = "char_zeus";
	public static string STORE_CHAR_NAME_18 = "Unicorn";
	public static string STORE_CHAR_ID_18   = "char_unicorn";
	public static string STORE_CHAR_NAME_19 = "Space Walker";
	public static string STORE_CHAR_ID_19   = "char_space";
	public static string STORE_CHAR_NAME_20 = "Dragon";
	public static string STORE_CHAR_ID_20   = "char_dragon";
	
	public static string STORE_CHAR_NAME_21 = "Cupid";
	public static string STORE_CHAR_ID_21   = "char_cupid";
	public static string STORE_CHAR_NAME_22 = "Jack Pumpkin";
	public static string STORE_CHAR_ID_22   = "char_jack";
	public static string STORE_CHAR_NAME_23 = "Dracula";
	public static string STORE_CHAR_ID_23   = "char_dracula";
	public static string STORE_CHAR_NAME_24 = "Zombie";
	public static string STORE_CHAR_ID_24   = "char_zombie";
	public static string STORE_CHAR_NAME_25 = "Franken CookieStein";
	public static string STORE_CHAR_ID_25   = "char_franken";
	public static string STORE_CHAR_NAME_26 = "Barongsai";
	public static string STORE_CHAR_ID_26   = "char_barongsai";
	/// <summary>
	/// The apostrophe and space in this name carry into the good's item ID, so lookups by ID must
	/// use the exact string "Mc' Starky".
	/// </summary>
	public static string STORE_CHAR_NAME_27 = "Mc' Starky";
	public static string STORE_CHAR_ID_27   = "char_mcstarky";

	public static string STORE_CHAR_NAME_28 = "Babe";
	public static string STORE_CHAR_ID_28   = "char_babe";
	public static string STORE_CHAR_NAME_29 = "Dancer";
	public static string STORE_CHAR_ID_29   = "char_dancer";
	public static string STORE_CHAR_NAME_30 = "Ninja";
	public static string STORE_CHAR_ID_30   = "char_ninja";
	public static string STORE_CHAR_NAME_31 = "Lola Flux";
	public static string STORE_CHAR_ID_31   = "char_lola";
	public static string STORE_CHAR_NAME_32 = "Speedy Velasquez";
	public static string STORE_CHAR_ID_32   = "char_speedy";
	public static string STORE_CHAR_NAME_33 = "Papa Fabrizio";
	public static string STORE_CHAR_ID_33   = "char_papa";
	public static string STORE_CHAR_NAME_34 = "Da Liberator";
	public static string STORE_CHAR_ID_34   = "char_liberator";
	public static string STORE_CHAR_NAME_35 = "Sergeant Pandex";
	public static string STORE_CHAR_ID_35   = "char_pandex";
	public static string STORE_CHAR_NAME_36 = "Snowy McFurrish";
	public static string STORE_CHAR_ID_36   = "char_snowy";
	public static string STORE_CHAR_NAME_37 = "WongaBonga";
	public static string STORE_CHAR_ID_37   = "char_wonga";

	/// <summary>
	/// Built after all 37 name fields because C# runs static initializers in textual order; placed
	/// above them, the list would be filled with nulls. The first argument is the category name,
	/// the list the item IDs of its goods.
	/// </summary>
	public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory(
		"General", new List<string> { 
			STORE_CHAR_NAME_01, STORE_CHAR_NAME_02, STORE_CHAR_NAME_03, STORE_CHAR_NAME_04, STORE_CHAR_NAME_05,
			STORE_CHAR_NAME_06, STORE_CHAR_NAME_07, STORE_CHAR_NAME_08, STORE_CHAR_NAME_09, STORE_CHAR_NAME_10,
			STORE_CHAR_NAME_11, STORE_CHAR_NAME_12, STORE_CHAR_NAME_13, STORE_CHAR_NAME_14, STORE_CHAR_NAME_15,
			STORE_CHAR_NAME_16, STORE_CHAR_NAME_17, STORE_CHAR_NAME_18, STORE_CHAR_NAME_19, STORE_CHAR_NAME_20,
			STORE_CHAR_NAME_21, STORE_CHAR_NAME_22, STORE_CHAR_NAME_23, STORE_CHAR_NAME_24, STORE_CHAR_NAME_25,
			STORE_CHAR_NAME_26, STORE_CHAR_NAME_27, STORE_CHAR_NAME_28, STORE_CHAR_NAME_29, STORE_CHAR_NAME_30,
			STORE_CHAR_NAME_31, STORE_CHAR_NAME_32, STORE_CHAR_NAME_33, STORE_CHAR_NAME_34, STORE_CHAR_NAME_35,
			STORE_CHAR_NAME_36, STORE_CHAR_NAME_37 
		}
	);

	/// <summary>
	/// The LifetimeVG arguments are name, description, item ID and purchase type. With these values
	/// the good's name and item ID are both "Master Kai" and its description is "Unlock Master
	/// Kai". Buying it goes through market product "char_master_kai" as a non-consumable at 0.99,
	/// so once owned it stays owned rather than being used up.
	/// </summary>
	public static VirtualGood STORE_GOOD_CHAR_01 = new LifetimeVG(
		STORE_CHAR_NAME_01,
		"Unlock " + STORE_CHAR_NAME_01,
		STORE_CHAR_NAME_01,
		new PurchaseWithMarket( new MarketItem(
			STORE_CHAR_ID_01,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	/// <summary>
	/// Every good repeats the first one's shape with only the index changed. Adding a character
	/// therefore takes a new name and ID pair, a field like this one, an entry in GetGoods and an
	/// entry in the category list.
	/// </summary>
	public static VirtualGood STORE_GOOD_CHAR_02 = new LifetimeVG(
		STORE_CHAR_NAME_02,
		"Unlock " + STORE_CHAR_NAME_02,
		STORE_CHAR_NAME_02,
		new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_02,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	/// <summary>
	/// The 0.99 given to each MarketItem is the price GetOfflinePrice formats. GetRegionalPrice
	/// reads the market's own price string instead.
	/// </summary>
	public static VirtualGood STORE_GOOD_CHAR_03 = new LifetimeVG(
		STORE_CHAR_NAME_03,
		"Unlock " + STORE_CHAR_NAME_03,
		STORE_CHAR_NAME_03,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_03,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	public static VirtualGood STORE_GOOD_CHAR_04 = new LifetimeVG(
		STORE_CHAR_NAME_04,
		"Unlock " + STORE_CHAR_NAME_04,
		STORE_CHAR_NAME_04,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_04,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	public static VirtualGood STORE_GOOD_CHAR_05 = new LifetimeVG(
		STORE_CHAR_NAME_05,
		"Unlock " + STORE_CHAR_NAME_05,
		STORE_CHAR_NAME_05,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_05,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	public static VirtualGood STORE_GOOD_CHAR_06 = new LifetimeVG(
		STORE_CHAR_NAME_06,
		"Unlock " + STORE_CHAR_NAME_06,
		STORE_CHAR_NAME_06,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_06,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	public static VirtualGood STORE_GOOD_CHAR_07 = new LifetimeVG(
		STORE_CHAR_NAME_07,
		"Unlock " + STORE_CHAR_NAME_07,
		STORE_CHAR_NAME_07,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_07,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	public static VirtualGood STORE_GOOD_CHAR_08 = new LifetimeVG(
		STORE_CHAR_NAME_08,
		"Unlock " + STORE_CHAR_NAME_08,
		STORE_CHAR_NAME_08,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_08,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	public static VirtualGood STORE_GOOD_CHAR_09 = new LifetimeVG(
		STORE_CHAR_NAME_09,
		"Unlock " + STORE_CHAR_NAME_09,
		STORE_CHAR_NAME_09,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_09,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	public static VirtualGood STORE_GOOD_CHAR_10 = new LifetimeVG(
		STORE_CHAR_NAME_10,
		"Unlock " + STORE_CHAR_NAME_10,
		STORE_CHAR_NAME_10,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_10,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	public static VirtualGood STORE_GOOD_CHAR_11 = new LifetimeVG(
		STORE_CHAR_NAME_11,
		"Unlock " + STORE_CHAR_NAME_11,
		STORE_CHAR_NAME_11,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_11,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	public static VirtualGood STORE_GOOD_CHAR_12 = new LifetimeVG(
		STORE_CHAR_NAME_12,
		"Unlock " + STORE_CHAR_NAME_12,
		STORE_CHAR_NAME_12,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_12,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	public static VirtualGood STORE_GOOD_CHAR_13 = new LifetimeVG(
		STORE_CHAR_NAME_13,
		"Unlock " + STORE_CHAR_NAME_13,
		STORE_CHAR_NAME_13,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_13,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	public static VirtualGood STORE_GOOD_CHAR_14 = new LifetimeVG(
		STORE_CHAR_NAME_14,
		"Unlock " + STORE_CHAR_NAME_14,
		STORE_CHAR_NAME_14,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_14,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	public static VirtualGood STORE_GOOD_CHAR_15 = new LifetimeVG(
		STORE_CHAR_NAME_15,
		"Unlock " + STORE_CHAR_NAME_15,
		STORE_CHAR_NAME_15,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_15,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	public static VirtualGood STORE_GOOD_CHAR_16 = new LifetimeVG(
		STORE_CHAR_NAME_16,
		"Unlock " + STORE_CHAR_NAME_16,
		STORE_CHAR_NAME_16,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_16,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	public static VirtualGood STORE_GOOD_CHAR_17 = new LifetimeVG(
		STORE_CHAR_NAME_17,
		"Unlock " + STORE_CHAR_NAME_17,
		STORE_CHAR_NAME_17,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_17,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	public static VirtualGood STORE_GOOD_CHAR_18 = new LifetimeVG(
		STORE_CHAR_NAME_18,
		"Unlock " + STORE_CHAR_NAME_18,
		STORE_CHAR_NAME_18,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_18,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	public static VirtualGood STORE_GOOD_CHAR_19 = new LifetimeVG(
		STORE_CHAR_NAME_19,
		"Unlock " + STORE_CHAR_NAME_19,
		STORE_CHAR_NAME_19,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_19,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	public static VirtualGood STORE_GOOD_CHAR_20 = new LifetimeVG(
		STORE_CHAR_NAME_20,
		"Unlock " + STORE_CHAR_NAME_20,
		STORE_CHAR_NAME_20,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_20,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	public static VirtualGood STORE_GOOD_CHAR_21 = new LifetimeVG(
		STORE_CHAR_NAME_21,
		"Unlock " + STORE_CHAR_NAME_21,
		STORE_CHAR_NAME_21,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_21,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	public static VirtualGood STORE_GOOD_CHAR_22 = new LifetimeVG(
		STORE_CHAR_NAME_22,
		"Unlock " + STORE_CHAR_NAME_22,
		STORE_CHAR_NAME_22,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_22,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	public static VirtualGood STORE_GOOD_CHAR_23 = new LifetimeVG(
		STORE_CHAR_NAME_23,
		"Unlock " + STORE_CHAR_NAME_23,
		STORE_CHAR_NAME_23,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_23,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	public static VirtualGood STORE_GOOD_CHAR_24 = new LifetimeVG(
		STORE_CHAR_NAME_24,
		"Unlock " + STORE_CHAR_NAME_24,
		STORE_CHAR_NAME_24,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_24,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	/// <summary>
	/// Item IDs are matched exactly by string comparison in the handler, so the mixed case of this
	/// name must be kept by callers.
	/// </summary>
	public static VirtualGood STORE_GOOD_CHAR_25 = new LifetimeVG(
		STORE_CHAR_NAME_25,
		"Unlock " + STORE_CHAR_NAME_25,
		STORE_CHAR_NAME_25,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_25,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	public static VirtualGood STORE_GOOD_CHAR_26 = new LifetimeVG(
		STORE_CHAR_NAME_26,
		"Unlock " + STORE_CHAR_NAME_26,
		STORE_CHAR_NAME_26,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_26,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	public static VirtualGood STORE_GOOD_CHAR_27 = new LifetimeVG(
		STORE_CHAR_NAME_27,
		"Unlock " + STORE_CHAR_NAME_27,
		STORE_CHAR_NAME_27,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_27,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	public static VirtualGood STORE_GOOD_CHAR_28 = new LifetimeVG(
		STORE_CHAR_NAME_28,
		"Unlock " + STORE_CHAR_NAME_28,
		STORE_CHAR_NAME_28,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_28,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	public static VirtualGood STORE_GOOD_CHAR_29 = new LifetimeVG(
		STORE_CHAR_NAME_29,
		"Unlock " + STORE_CHAR_NAME_29,
		STORE_CHAR_NAME_29,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_29,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	public static VirtualGood STORE_GOOD_CHAR_30 = new LifetimeVG(
		STORE_CHAR_NAME_30,
		"Unlock " + STORE_CHAR_NAME_30,
		STORE_CHAR_NAME_30,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_30,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	public static VirtualGood STORE_GOOD_CHAR_31 = new LifetimeVG(
		STORE_CHAR_NAME_31,
		"Unlock " + STORE_CHAR_NAME_31,
		STORE_CHAR_NAME_31,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_31,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	public static VirtualGood STORE_GOOD_CHAR_32 = new LifetimeVG(
		STORE_CHAR_NAME_32,
		"Unlock " + STORE_CHAR_NAME_32,
		STORE_CHAR_NAME_32,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_32,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);

	public static VirtualGood STORE_GOOD_CHAR_33 = new LifetimeVG(
		STORE_CHAR_NAME_33,
		"Unlock " + STORE_CHAR_NAME_33,
		STORE_CHAR_NAME_33,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_33,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	public static VirtualGood STORE_GOOD_CHAR_34 = new LifetimeVG(
		STORE_CHAR_NAME_34,
		"Unlock " + STORE_CHAR_NAME_34,
		STORE_CHAR_NAME_34,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_34,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	public static VirtualGood STORE_GOOD_CHAR_35 = new LifetimeVG(
		STORE_CHAR_NAME_35,
		"Unlock " + STORE_CHAR_NAME_35,
		STORE_CHAR_NAME_35,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_35,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	public static VirtualGood STORE_GOOD_CHAR_36 = new LifetimeVG(
		STORE_CHAR_NAME_36,
		"Unlock " + STORE_CHAR_NAME_36,
		STORE_CHAR_NAME_36,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_36,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);
	
	/// <summary>
	/// Last good; index 37 matches the count in GetGoods and in the category list, and new goods go
	/// after it.
	/// </summary>
	public static VirtualGood STORE_GOOD_CHAR_37 = new LifetimeVG(
		STORE_CHAR_NAME_37,
		"Unlock " + STORE_CHAR_NAME_37,
		STORE_CHAR_NAME_37,
			new PurchaseWithMarket (new MarketItem(
			STORE_CHAR_ID_37,
			MarketItem.Consumable.NONCONSUMABLE, 
			0.99)
		)
	);

	/// <summary>
	/// The arguments are name, description and item ID. That ID repeats the COIN_CURRENCY_ITEM_ID
	/// literal, which is how SetCurrencyFromStore finds this object in StoreInfo.
	/// </summary>
	public static VirtualCurrency COIN_CURRENCY = new VirtualCurrency(
		"Coin",
		"Default currency in OMFQ game.",
		"currency_coin"
	);
}
