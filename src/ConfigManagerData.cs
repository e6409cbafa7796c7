/*
 * Loads the game's JSON configs and the player's save into static fields at Awake, then at Start
 * runs the session's checks in a fixed order and writes the save back. DATA_GAMESAVE holds the
 * whole save. The inventory, currency and exp helpers change it in memory and write the file only
 * when asked, so callers that batch changes save once at the end. Awake must finish before any
 * other component's Start reads these fields.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using LitJson;
using EvneLin;

// ConfigManager's data, its start and the inventory calls that its rules use.
public partial class ConfigManager : MonoBehaviour
{
	public const float DEFAULT_MAP_HEIGHT = 10f;

	public const float expFragBaseStep = 1000f;
	// There must be more neutral tiers than class tiers, as GetExpFragDropId says.
	public const int expFragNeutralCount = 3;
	public const int expFragClassCount = 2;
	public const float expFragBaseWeight = 10f;
	public const float expFragBaseWeightDif = 5f;
	public const float expFragDifRate = 0.01f;

	public static JsonData DATA_GAMESAVE;
	public static JsonData CONFIG_Game;
	public static JsonData CONFIG_Equips;
	public static JsonData CONFIG_VIP;
	public static JsonData promoGroupConfig;
	public static JsonData categorizedInventoryConfig;
	public static JsonData mergedInventoryConfig;
	public static bool refreshedPromo;
	public static string popUpSaleQueue;
	public static string curPopUpSaleQueue;
	public static List<string> baseHeroIds;
	public static int[] accountLevelExpReqMono;
	public static int[] accountLevelExpReqTotal;
	public static bool checkedPushNotification;
	public static float[] pushNotificationDays;
	public static int[] vipCost;
	/// <summary>
	/// VIPBenefit reads CONFIG_VIP [level - 1], so level 1 uses the first entry.
	/// </summary>
	public static VIPBenefit myVIPBenefit;

	static string SavePath
	{
		get
		{
			return Path.Combine (Application.persistentDataPath, "save.json");
		}
	}

	static JsonData LoadResource (string name)
	{
		return JsonMapper.ToObject (Resources.Load<TextAsset> (name).text);
	}

	void Awake ()
	{
		CONFIG_Game = LoadResource ("GameConfig");
		CONFIG_Equips = LoadResource ("Equips");
		CONFIG_VIP = LoadResource ("VIP");
		promoGroupConfig = LoadResource ("PromoGroups");

		// categorizedInventoryConfig maps each Equips category to its items, and
		// mergedInventoryConfig maps every item id to its config; an id found in two categories
		// keeps the later one in the merged map.
		categorizedInventoryConfig = JsonMapper.ToObject ("{}");
		mergedInventoryConfig = JsonMapper.ToObject ("{}");

		for (int i = 0; i < CONFIG_Equips.Count; i++)
		{
			categorizedInventoryConfig [CONFIG_Equips.GetKeyByIndex (i)] = CONFIG_Equips [i];

			for (int j = 0; j < CONFIG_Equips [i].Count; j++)
			{
				mergedInventoryConfig [CONFIG_Equips [i].GetKeyByIndex (j)] = CONFIG_Equips [i] [j];
			}
		}

		baseHeroIds = new List<string> (CONFIG_Game ["heroes"].Keys);

		// A save on disk is read back as it is; only a first launch starts from NewSave, stamped
		// with the server time.
		if (File.Exists (SavePath))
		{
			DATA_GAMESAVE = JsonMapper.ToObject (File.ReadAllText (SavePath));
		}
		else
		{
			long now = FirebaseMP.GetServerTime ().Ticks;

			DATA_GAMESAVE = LoadResource ("NewSave");
			DATA_GAMESAVE ["firstLaunch"] = now;
			DATA_GAMESAVE ["lastLogin"] = now;
		}

		CalcAccountLevelReqs ();
	}

	// The session start.
	void Start ()
	{
		// Runs before RecordLastLogin, so the comeback check still sees the previous login.
		if (CheckPushNotifications ())
		{
			RewardComeback ();
		}

		RecordLastLogin ();
		DailyRefresh ();
		FixEvent_ftx2 ();
		CheckGameEvents ();
		RefreshPromo ();
		RefreshVIP ();
		SaveGame ();
	}

	public static void SaveGame ()
	{
		Directory.CreateDirectory (Application.persistentDataPath);
		// A JsonWriter, as ToJson () would give the text that it cached before the last change to a child.
		JsonWriter writer = new JsonWriter ();
		DATA_GAMESAVE.ToJson (writer);
		File.WriteAllText (SavePath, writer.ToString ());
	}

	public static int GetDaysFromFirstLaunch ()
	{
		// Counts calendar days between dates: a first launch yesterday at 23:00 gives 1 at 00:30
		// today.
		return (FirebaseMP.Today - new DateTime (DATA_GAMESAVE ["firstLaunch"].ToLong ()).Date).Days;
	}

	// rewards holds {id: amount}; a currency's name goes to AddCurrency, any other id to the inventory.
	public static void AddItemsToInventory (JsonData rewards, ItemSource source)
	{
		for (int i = 0; i < rewards.Count; i++)
		{
			string id = rewards.GetKeyByIndex (i);

			// IsDefined matches case-sensitively, so only gold and diamond reach AddCurrency; each
			// item passes save false, and the one SaveGame below writes them all.
			if (Enum.IsDefined (typeof (CurrencyType), id))
			{
				AddCurrency ((CurrencyType) Enum.Parse (typeof (CurrencyType), id), rewards [i].ToInt (), false, source);
			}
			else
			{
				AddItemToInventory (id, rewards [i].ToInt (), null, false, source);
			}
		}

		SaveGame ();
	}

	public static void AddItemToInventory (string itemId, int amount, JsonData itemData, bool save, ItemSource source)
	{
		JsonData inventory = DATA_GAMESAVE ["inventory"];
		// A missing id starts from 0.
		inventory [itemId] = (inventory.ContainsKey (itemId) ? inventory [itemId].ToInt () : 0) + amount;

		if (save)
		{
			SaveGame ();
		}
	}

	public static void AddCurrency (CurrencyType currency, int amount, bool save, ItemSource source)
	{
		DATA_GAMESAVE [currency.ToString ()] = DATA_GAMESAVE [currency.ToString ()].ToInt () + amount;

		if (save)
		{
			SaveGame ();
		}
	}

	public static void AddExp (string heroId, float amount)
	{
		// Changes memory only; the caller saves.
		DATA_GAMESAVE ["bosses"] [heroId] ["exp"] = DATA_GAMESAVE ["bosses"] [heroId] ["exp"].ToFloat () + amount;
	}

	public static HeroClass GetHeroClass (string heroId)
	{
		// The config's class string must match a HeroClass name exactly, as Enum.Parse is
		// case-sensitive here.
		return (HeroClass) Enum.Parse (typeof (HeroClass), (string) CONFIG_Game ["heroes"] [heroId] ["class"]);
	}
}
