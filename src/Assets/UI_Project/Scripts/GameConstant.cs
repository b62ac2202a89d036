/*
 * Static catalog of game data: world definitions, shop items with their ids, prices and
 * categories, and the star and result-title constants. All of it is built once, when GameConstant
 * is first used. The worlds array reads levelsPerWorld and requiredStarsPerWorld, and the shop
 * item ids repeat the string values of the id constants.
 */
using UnityEngine;
using MobUI.Manager;

/// <summary>
/// Describes one world: its display name, the star count it requires, and how many levels it holds.
/// </summary>
public class WorldInfo {

	public string name;
	public int requiredStars;
	public int levelAmount;

	/// <summary>
	/// Arguments come as name, levelAmount, requiredStars, an order different from the field
	/// declarations, so swapping the two ints compiles without complaint.
	/// </summary>
	public WorldInfo(string name, int levelAmount, int requiredStars) {
		this.name = name;
		this.requiredStars = requiredStars;
		this.levelAmount = levelAmount;
	}
}

static public class GameConstant{

	/// <summary>
	/// Each id equals the itemId literal in the matching shopItems entry, so a changed value must
	/// be changed in both places.
	/// </summary>
	public const string POTION1_ID = "CONSUMABLE_POTION_1";
	public const string POTION2_ID = "CONSUMABLE_POTION_2";
	public const string POTION3_ID = "CONSUMABLE_POTION_3";

	public const string BOMB_CONS1_ID = "CONSUMABLE_BOMB_1";
	public const string BOMB_CONS2_ID = "CONSUMABLE_BOMB_2";
	public const string BOMB_CONS3_ID = "CONSUMABLE_BOMB_3";

	public const string BOMB_START1_ID = "START_BOMB_1";
	public const string BOMB_START2_ID = "START_BOMB_2";

	public const string TIME_MACHINE_ID = "TIME_MACHINE";
	/// <summary>
	/// Unlike the other ids, the speed upgrade uses the lowercase string speed rather than a
	/// name-style id.
	/// </summary>
	public const string EINSTEIN_SPEED_ID = "speed";

	public const string COINS1_ID = "COINS_1";
	public const string COINS2_ID = "COINS_2";
	public const string COINS3_ID = "COINS_3";
	public const string COINS4_ID = "COINS_4";
	public const string COINS5_ID = "COINS_5";

	// Levels per world
	public static int levelsPerWorld = 20;
	/// <summary>
	/// Static field initializers run in text order, so both counts are set before worlds reads
	/// them; moving worlds above them would store 0. Changing these fields later does not update
	/// the WorldInfo objects already built.
	/// </summary>
	public static int requiredStarsPerWorld = 40;

	// World names
	public static WorldInfo[] worlds = {
		new WorldInfo("Pet Shop Escape", levelsPerWorld, 0),
		new WorldInfo("Candy Shop Heist", levelsPerWorld, requiredStarsPerWorld),
	};

	/// <summary>
	/// Category numbers run from 0 to 4: potions, bombs and bomb bags, the time machine, the speed
	/// upgrade, and coin packs. Consumables pass a quantity, for example 5 bombs in the first bomb
	/// pack. Durable and iap items omit it and get 0, and the iap entries carry price 0.
	/// </summary>
	public static ShopItem[] shopItems =
		new ShopItem[] {
		new ShopItem(0, "CONSUMABLE_POTION_1", "Super Potion x1", 
					"Want super powers to conquer every possible obstacle in your way? Buy this Super Potion and use your super powers anytime you want, granting you pure awesomeness for a whole level.", 
					9990, "Potion1", "consumable",1),

		new ShopItem(0, "CONSUMABLE_POTION_2", "Super Potion x4 Pack", 
					"What's better than having super powers? Having super powers while saving your precious coins. Buy this 4x Potion Pack and get a discounted bulk price. More super powers for a super genious.", 
					29990, "Potion2", "consumable", 4),

		new ShopItem(0, "CONSUMABLE_POTION_3", "Super Potion x8 Pack", 
					"Save more while having super powers: Buy this 8x Potion Pack and get a super discounted bulk price. Even more super powers for a even smarter super genious.", 
					49990, "Potion3", "consumable", 8),

		new ShopItem(1, "CONSUMABLE_BOMB_1", "Bomb Pack x5", 
					"There's nothing better to clear obstacles than a good old fashioned explosion. Buy this bomb pack to destroy all those pesky obstacles in your way. Just drop a bomb in an empty spot and laugh while your obstacles go Booom. Bombs are harmless to Einstein, his delicious candy and also to world peace!", 
					9990, "BombCons1", "consumable", 5),

		new ShopItem(1, "CONSUMABLE_BOMB_2", "Bomb Pack x19", 
					"There's nothing better to clear obstacles than a good old fashioned explosion. Buy this bomb pack to destroy all those pesky obstacles in your way. Just drop a bomb in an empty spot and laugh while your obstacles go Booom. Bombs are harmless to Einstein, his delicious candy and also to world peace!", 
					29990, "BombCons2", "consumable", 19),

		new ShopItem(1, "CONSUMABLE_BOMB_3", "Bomb Pack x38", 
					"There's nothing better to clear obstacles than a good old fashioned explosion. Buy this bomb pack to destroy all those pesky obstacles in your way. Just drop a bomb in an empty spot and laugh while your obstacles go Booom. Bombs are harmless to Einstein, his delicious candy and also to world peace!", 
					49990, "BombCons3", "consumable", 38),

		new ShopItem(1, "START_BOMB_1", "Carrying Bomb Bag x1", 
					"For a cheap lasting price, this bomb bag will make available 1 bomb on every level you play. This is an eternal extra tool to help Einstein clear the obstacles and conquer every candy in the world.", 
					19990, "BombStart1", "durable"),

		new ShopItem(1, "START_BOMB_2", "Big Carrying Bomb Bag x3", 
					"For an even cheaper lasting price, this big bomb bag will make available 3 bomb on every level you play. This is an eternal extra tool to help Einstein clear the obstacles and conquer every candy in the world.", 
					49990, "BombStart2", "durable"),

		new ShopItem(2, "TIME_MACHINE", "Time Machine", 
					"Upgrade the Time Machine to use clean unlimited energy, allowing you to go back in time as many times as you desire, all the while keeping the world green.", 
					9990, "TimeMachine1", "durable"),

		new ShopItem(3, "speed", "Swift Movement", 
					"Think your brain is too fast for Einstein's feet? Upgrade his movement speed, allowing him to move twice as fast. Finish the maze even faster as the genius you are.", 
					9990, "WalkSpeed1", "durable"),

		new ShopItem(4, "COINS_1", "10000 Coins", 
					"Get 10000 Hut Coins to spend at the Candy Maze Store.", 
					0, "Coins1", "iap"),

		new ShopItem(4, "COINS_2", "20000 Coins", 
					"Get 20000 Hut Coins to spend at the Candy Maze Store.", 
					0, "Coins2", "iap"),

		new ShopItem(4, "COINS_3", "30000 Coins", 
					"Get 30000 Hut Coins to spend at the Candy Maze Store.", 
					0, "Coins3", "iap"),

		new ShopItem(4, "COINS_4", "40000 Coins", 
					"Get 40000 Hut Coins to spend at the Candy Maze Store.", 
					0, "Coins4","iap"),

		new ShopItem(4, "COINS_5", "50000 Coins", 
					"Get 50000 Hut Coins to spend at the Candy Maze Store.", 
				  	0, "Coins5", "iap"),
	};

	// Amount of stars per level
	public static int starsPerLevel = 3;

	// Title of the result
	public static string[] levelVictoryResultTitle = {
		"Sneaky!", "Smart!", "Intelligent!", "Genious!"
	};

}
