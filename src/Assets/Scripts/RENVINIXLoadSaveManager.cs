/*
 * Static wrapper over PlayerPrefs that stores every value as a string under dotted keys and
 * converts it back with Convert.ChangeType. On top of it sit per-world unlock flags, a coin bank,
 * bomb and potion counts, an ads setting and durable items keyed by id. Each getter checks
 * Contains first and falls back to 0 or false, or to true for ads, when the key is absent. Every
 * write calls PlayerPrefs.Save at once.
 */
using System;
using UnityEngine;

public class RENVINIXLoadSaveManager
{
	public static bool Contains(string key)
	{
		return PlayerPrefs.HasKey(key);
	}

	public static T GetElement<T>(string key)
	{
		// The stored text must convert to T; for example, an int saved as 12 reads back as 12, and
		// a bool written by SetElement reads back as the same bool.
		return (T)Convert.ChangeType(PlayerPrefs.GetString(key), typeof(T));
	}

	public static void SetElement<T>(string key, T element)
	{
		PlayerPrefs.SetString(key, (string)Convert.ChangeType(element, typeof(string)));
		// Saves after every single write, so N writes mean N saves.
		PlayerPrefs.Save();
	}

	public static WorldSaveInfo GetWorldInfo(int world)
	{
		var worldSaveInfo = new WorldSaveInfo();

		if (Contains(string.Format("worlds.world_{0}.{1}", world, "unlockBought")))
		{
			worldSaveInfo.UnlockBought = GetElement<bool>(string.Format("worlds.world_{0}.{1}", world, "unlockBought"));
		}

		return worldSaveInfo;
	}

	public static void SetWorldInfo(int world, WorldSaveInfo worldInfo)
	{
		SetElement(string.Format("worlds.world_{0}.{1}", world, "unlockBought"), worldInfo.UnlockBought);
	}

	public static int GetCoinAmount()
	{
		var amount = 0;

		if (Contains("player.bank.coins"))
		{
			amount = GetElement<int>("player.bank.coins");
		}

		return amount;
	}

	protected static void SetCoinAmount(int amount)
	{
		SetElement("player.bank.coins", amount);
	}

	public static bool SpendCoinAmount(int amount)
	{
		var spent = false;

		// Negative amounts and amounts above the balance are refused and return false without
		// writing; for example, a balance of 10 with a spend of 15 stays 10.
		if (amount >= 0)
		{
			var coins = GetCoinAmount();

			if (coins >= amount)
			{
				SetCoinAmount(coins - amount);

				spent = true;
			}
		}

		return spent;
	}

	public static void AddCoins(int amount)
	{
		// Negative amounts are ignored without notice.
		if (amount >= 0)
		{
			SetCoinAmount(GetCoinAmount() + amount);
		}
	}

	protected static void SetConsumableBombAmount(int amount)
	{
		SetElement("player.consumable.bombs", amount);
	}

	public static int GetConsumableBombAmount()
	{
		var amount = 0;

		if (Contains("player.consumable.bombs"))
		{
			amount = GetElement<int>("player.consumable.bombs");
		}

		return amount;
	}

	public static void AddConsumableBombAmount(int amount)
	{
		// There is no sign check here, so a negative amount lowers the count as it is.
		SetConsumableBombAmount(GetConsumableBombAmount() + amount);
	}

	protected static void SetConsumablePotionAmount(int amount)
	{
		SetElement("player.consumable.potions", amount);
	}

	public static int GetConsumablePotionAmount()
	{
		var amount = 0;

		if (Contains("player.consumable.potions"))
		{
			amount = GetElement<int>("player.consumable.potions");
		}

		return amount;
	}

	public static void AddConsumablePotionAmount(int amount)
	{
		SetConsumablePotionAmount(GetConsumablePotionAmount() + amount);
	}

	public static bool HasAds()
	{
		// Ads count as on until the setting has been stored.
		if (!RENVINIXLoadSaveManager.Contains("settings.ads")) return true;
		return GetElement<bool>("settings.ads");
	}
	
	public static bool HasDurableItem(string itemId)
	{
		var has = false;
		
		if (Contains(string.Format("powerup.durable.{0}", itemId)))
		{
			has = GetElement<bool>(string.Format("powerup.durable.{0}", itemId));
		}
		
		return has;
	}
	
	public static void BuyDurableItem(string itemId)
	{
		SetElement(string.Format("powerup.durable.{0}", itemId), true);
	}
	
	public static bool HasTimeMachine()
	{
		return HasDurableItem("TIME_MACHINE");
	}
	
	public static bool HasEinsteinSpeed()
	{
		return HasDurableItem("speed");
	}
	
	public static bool HasBombBag1()
	{
		return HasDurableItem("START_BOMB_1");
	}
	
	public static bool HasBombBag2()
	{
		return HasDurableItem("START_BOMB_2");
	}
	
	public static void SpendConsumableBomb()
	{
		// Floored at zero, so spending at a count of zero stores 0 again.
		SetConsumableBombAmount(Mathf.Max(GetConsumableBombAmount() - 1, 0));
	}
	
	public static void SpendConsumablePotion()
	{
		SetConsumablePotionAmount(Mathf.Max(GetConsumablePotionAmount() - 1, 0));
	}
}
