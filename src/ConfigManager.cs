/*
 * Keeps the player's save data and the static game config in step for time-based and progression
 * features. The features are promo pack rotation, daily resets, timed game events, the account
 * level curve, comeback rewards tied to local push notifications, VIP level-ups, and exp fragment
 * drop rolls and use. Every method reads or writes the shared static DATA_GAMESAVE JSON tree and
 * takes its tuning from CONFIG_Game, CONFIG_Equips and CONFIG_VIP. Timestamps are stored as
 * DateTime ticks and compared against FirebaseMP server time. Some calls depend on each other:
 * CalcAccountLevelReqs must fill the level arrays before GetAccountLevel is used, and
 * CheckPushNotifications sets "comebackReward", which RewardComeback consumes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;
using EvneLin;
using Facebook.Unity;
using Firebase.Database;
using Firebase.Analytics;

public partial class ConfigManager : MonoBehaviour
{
	/// <summary>
	/// Rebuilds the promo rotation if forced, if the promo save is empty, if its nextRefresh time
	/// has passed, or if an item is being forced out; otherwise it keeps the saved packIds. In
	/// either case it rebuilds categorizedInventoryConfig["promo"] from the result. While the
	/// player is within the starter window, starter packs are offered instead of a weighted roll
	/// over promoGroupConfig.
	/// </summary>
	public static void RefreshPromo (bool markNew = true, string forceExcludeItem = null, bool forceRefreshAll = false)
	{
		int gems = DATA_GAMESAVE ["diamond"].ToInt ();
		long lastRefresh = 0;
		
		DateTime curTime = FirebaseMP.GetServerTime ();
		
		int firstDay = GetDaysFromFirstLaunch ();

		JsonData starterPacks = CONFIG_Game ["starterPacks"];
		// Inclusive bound: with three starter packs, days 0 to 3 from first launch count as the
		// starter phase.
		bool starterPackAvailable = (firstDay <= starterPacks.Count);

		DateTime nextRefresh = new DateTime (DATA_GAMESAVE ["promo"] ["nextRefresh"].ToLong ());

		string curGroup = (starterPackAvailable) ? "starter" : "daily";

		bool doRefresh = forceRefreshAll || (DATA_GAMESAVE ["promo"].Count == 0 || nextRefresh <= curTime || !string.IsNullOrEmpty (forceExcludeItem));

		List<string> newPromos = new List<string> ();

		if (doRefresh)
		{
			JsonData exclude = null;
			
			if (DATA_GAMESAVE ["promo"].ContainsKey ("exclude"))
			{
				exclude = DATA_GAMESAVE["promo"]["exclude"];
			}

			if (!string.IsNullOrEmpty (forceExcludeItem))
			{
				if (exclude == null)
				{
					exclude = JsonMapper.ToObject ("[]");
				}

				if (!exclude.ContainsString (forceExcludeItem))
				{
					exclude.Add (forceExcludeItem);
				}
			}

			DATA_GAMESAVE["promo"] = JsonMapper.ToObject("{}");
			// The next automatic refresh is one day after the current server time, not at a
			// calendar boundary.
			DATA_GAMESAVE["promo"]["nextRefresh"] = curTime.AddDays(1.0).Ticks;
			
			if (starterPackAvailable)
			{
				if (exclude != null)
				{
					DATA_GAMESAVE ["promo"] ["exclude"] = exclude;
				}

				// Before the last starter day, the pack for that day is the only offer. For
				// example, with three packs, day 1 offers starterPacks[1], and day 3 offers every
				// pack not excluded.
				if (firstDay < starterPacks.Count)
				{
					string starterPackId = starterPacks [firstDay].ToString ();
					
					if (exclude == null || !exclude.ContainsString (starterPackId))
					{
						newPromos.Add (starterPackId);
					}
				}
				else
				{
					for (int pp = 0; pp < starterPacks.Count; pp++)
					{
						string starterPackId = starterPacks [pp].ToString ();
						
						if (exclude == null || !exclude.ContainsString (starterPackId))
						{
							newPromos.Add (starterPackId);
						}
					}
				}
				
			}else
			{
				List<float> weights = new List<float> ();
				List<string> weightNames = new List<string>();

				for (int i = 0; i < promoGroupConfig[curGroup].Count; i++)
				{
					// The forced-out pack stays a candidate here; it is dropped below unless it is the only one.
					if (exclude != null && exclude.ContainsString (promoGroupConfig[curGroup].GetKeyByIndex(i)) && promoGroupConfig[curGroup].GetKeyByIndex(i) != forceExcludeItem)
					{
						continue;
					}
					
					JsonData promoGroup = promoGroupConfig[curGroup][i];
					
					int weight = promoGroup["weight"].ToInt ();

					// gemWeight keys are gem thresholds scanned from the last key back. The first
					// threshold at or below the player's gems adds its bonus. For example,
					// {"0":1,"500":5,"2000":10} with 800 gems adds 5, which is the highest met
					// threshold only because the keys are listed in ascending order.
					if (promoGroup.ContainsKey("gemWeight"))
					{
						for (int j = promoGroup["gemWeight"].Count - 1; j >= 0; j--)
						{
							int reqGem = int.Parse(promoGroup["gemWeight"].GetKeyByIndex (j));

							if (gems >= reqGem)
							{
								weight += promoGroup["gemWeight"][j].ToInt ();

								break;
							}
						}
					}

					// Groups whose total weight is zero or negative are never offered.
					if (weight > 0)
					{
						weights.Add (weight);
						weightNames.Add (promoGroupConfig[curGroup].GetKeyByIndex(i));
					}
				}
				
				// The forced-out name is removed at the same index from both lists, so weights and
				// weightNames stay aligned for the roll.
				if (weights.Count > 1 && forceExcludeItem != null && weightNames.Contains (forceExcludeItem))
				{
					weights.RemoveAt(weightNames.IndexOf (forceExcludeItem));
					weightNames.Remove (forceExcludeItem);
				}

				if (weights.Count > 0)
				{
					// The index returned by RollChance selects the name at the same position.
					newPromos.Add (weightNames [Utils.RollChance(weights.ToArray())]);
				}
			}

			// packIds is cleared even when nothing was chosen, which leaves the promo list empty
			// until the next refresh.
			DATA_GAMESAVE["promo"]["packIds"] = JsonMapper.ToObject("[]");
			
			if (newPromos.Count > 0)
			{
				foreach (string newPromo in newPromos)
				{
					DATA_GAMESAVE ["promo"] ["packIds"].Add (newPromo);
				}
			}
			
			lastRefresh = curTime.Ticks;
		}

		// If no refresh happened, newPromos is empty and is refilled from the saved packIds, so
		// the UI keeps showing the current rotation.
		if (newPromos.Count == 0 && DATA_GAMESAVE ["promo"] ["packIds"].Count > 0)
		{
			for (int i = 0; i < DATA_GAMESAVE ["promo"] ["packIds"].Count; i++)
			{
				newPromos.Add (DATA_GAMESAVE ["promo"] ["packIds"] [i].ToString ());
			}
		}

		refreshedPromo = true;
		
		// The promo category is rebuilt on every call. Active promos use their config entries as
		// they are, with any discount. Other eligible packs are listed from a CloneDataFull result
		// with "discount" removed.
		categorizedInventoryConfig["promo"] = JsonMapper.ToObject ("{}");
		
		foreach (string curPromo in newPromos)
		{
			categorizedInventoryConfig["promo"][curPromo] = CONFIG_Equips["promo_pack"][curPromo];
		}

		if (starterPackAvailable)
		{
			for (int h = 0; h < starterPacks.Count; h++)
			{
				string starterPack = starterPacks [h].ToString ();

				if (!newPromos.Contains(starterPack))
				{
					categorizedInventoryConfig["promo"][starterPack] = CONFIG_Equips["promo_pack"][starterPack].CloneDataFull();
					categorizedInventoryConfig["promo"][starterPack].Remove ("discount");
				}
			}
			
		}else
		{
			for (int i = 0; i < CONFIG_Equips["promo_pack"].Count; i++)
			{
				string curPromo = CONFIG_Equips["promo_pack"].GetKeyByIndex (i);

				// Outside the starter phase, any pack whose id contains "starter" stays hidden.
				if (!newPromos.Contains (curPromo) && !curPromo.Contains("starter"))
				{
					categorizedInventoryConfig["promo"][curPromo] = CONFIG_Equips["promo_pack"][curPromo].CloneDataFull();
					categorizedInventoryConfig["promo"][curPromo].Remove ("discount");
				}
			}
		}

		// promoSeen is reset only when a refresh actually ran, so calling this just to rebuild the
		// category does not flag the promos as new.
		if (markNew && lastRefresh > 0)
		{
			DATA_GAMESAVE["promoSeen"] = false;
		}
	}

	/// <summary>
	/// Resets both the template and the working pop-up sale queue to the remote config ads_seq
	/// value, and mirrors it into the save.
	/// </summary>
	public static void RenewPopUpSaleQueue()
	{
		popUpSaleQueue = SBRemoteConfig.GetValue(RemoteConfigKey.ads_seq);
		curPopUpSaleQueue = popUpSaleQueue;
		DATA_GAMESAVE["popUpSaleQueue"] = curPopUpSaleQueue;
	}

	/// <summary>
	/// Runs at most once per FirebaseMP.Today value unless forced. It zeroes every entry of
	/// "refreshed", clears the daily TX counters, renews the sale queue and saves.
	/// </summary>
	public static void DailyRefresh (bool forced = false)
	{
		Debug.Log ("DAILY REFRESH " + forced);

		DateTime nowDate = FirebaseMP.Today;
		DateTime lastDate = new DateTime (DATA_GAMESAVE["dailyRefresh"].ToLong ());

		if (forced || (lastDate < nowDate))
		{
			DATA_GAMESAVE["dailyRefresh"] = nowDate.Ticks;
			
			for (int i = 0; i < DATA_GAMESAVE["refreshed"].Count; i++)
			{
				DATA_GAMESAVE["refreshed"][i] = 0;
			}

			DATA_GAMESAVE["TX_scansToday"] = 0;
			DATA_GAMESAVE["TX_epicsToday"] = 0;

			RenewPopUpSaleQueue();

			SaveGame ();
		}
	}

	/// <summary>
	/// Restarts ftx2 when the save shows it has started (end &gt; 0) but has no "next" time.
	/// StartGameEvent writes "next" only if the event's config has repeatAfter.
	/// </summary>
	public void FixEvent_ftx2 ()
	{
		string eventName = GameEvent.ftx2.ToString ();

		if (DATA_GAMESAVE ["events"].ContainsKey (eventName) && DATA_GAMESAVE ["events"] [eventName] ["end"].ToLong () > 0 &&
			!DATA_GAMESAVE ["events"] [eventName].ContainsKey ("next"))
		{
			StartGameEvent (GameEvent.ftx2);
		}
	}

	/// <summary>
	/// Starts each saved event whose "next" time has passed. StartGameEvent saves after each start,
	/// and this method saves once more at the end if anything changed.
	/// </summary>
	public static bool CheckEventSchedules ()
	{
		bool anyChange = false;
		
		DateTime curTime = FirebaseMP.GetServerTime ();
		
		for (int i = 0; i < DATA_GAMESAVE ["events"].Count; i++)
		{
			JsonData eventSaveData = DATA_GAMESAVE ["events"] [i];

			if (eventSaveData.ContainsKey ("next"))
			{
				long nextStart = eventSaveData ["next"].ToLong ();

				if (nextStart > 0)
				{
					DateTime next = new DateTime (nextStart);
					
					if (next <= curTime)
					{
						// Enum.Parse throws if a saved event key does not match a GameEvent name.
						GameEvent eventId = (GameEvent) Enum.Parse(typeof(GameEvent), DATA_GAMESAVE ["events"].GetKeyByIndex (i));

						StartGameEvent (eventId);

						anyChange = true;
					}
				}
			}
		}
		
		if (anyChange)
		{
			SaveGame ();
		}
		
		return anyChange;
	}

	public static DateTime GetEventEndDate (GameEvent eId)
	{
		string eventName = eId.ToString ();

		if (DATA_GAMESAVE ["events"].ContainsKey (eventName))
		{
			return new DateTime (DATA_GAMESAVE ["events"] [eventName] ["end"].ToLong ());
		}

		// Returns default(DateTime), the minimum value, for an event that has no save entry.
		return new DateTime ();
	}

	/// <summary>
	/// The end time is the current server time plus the duration, where eventDur overrides the
	/// config duration only when positive. With repeatAfter, the next start is end plus that many
	/// days; for example, duration 7 and repeatAfter 14 give an end at day 7 and a restart at day
	/// 21. Any saved "start" is left untouched.
	/// </summary>
	public static void StartGameEvent (GameEvent eId, bool saveGame = true, float eventDur = 0f)
	{
		DateTime curTime = FirebaseMP.GetServerTime ();

		string eventName = eId.ToString ();

		TimeSpan eventDuration = TimeSpan.FromDays(eventDur > 0f ? eventDur : CONFIG_Game ["events"] [eventName] ["duration"].ToFloat ());

		if (!DATA_GAMESAVE ["events"].ContainsKey (eventName))
		{
			DATA_GAMESAVE ["events"] [eventName] = JsonMapper.ToObject ("{}");
		}

		DATA_GAMESAVE ["events"] [eventName] ["end"] = (curTime + eventDuration).Ticks;
		
		if (CONFIG_Game ["events"] [eventName].ContainsKey ("repeatAfter"))
		{
			DATA_GAMESAVE ["events"] [eventName] ["next"] = (curTime + eventDuration + TimeSpan.FromDays (CONFIG_Game ["events"] [eventName] ["repeatAfter"].ToFloat ())).Ticks;
		}

		if (saveGame)
		{
			SaveGame ();
		}
	}

	public static bool IsGameEventGoing (GameEvent eventId)
	{
		string eventName = eventId.ToString ();
		bool inEvent = false;

		if (DATA_GAMESAVE ["events"].ContainsKey (eventName))
		{
			// An event is running when its end is in the future and it either has no "start" key
			// or that start has passed.
			if (new DateTime(DATA_GAMESAVE ["events"] [eventName] ["end"].ToLong ()) > FirebaseMP.GetServerTime ())
			{
				//check start date
				if (!DATA_GAMESAVE ["events"] [eventName].ContainsKey ("start") || new DateTime (DATA_GAMESAVE ["events"] [eventName] ["start"].ToLong ()) <= FirebaseMP.GetServerTime ())
				{
					inEvent = true;
				}
			}
		}

		return inEvent;
	}

	public static bool IsGameEventEverStarted (GameEvent eventId)
	{
		string eventName = eventId.ToString ();
		
		// The end ticks are used as the marker of whether the event has ever started, since
		// StartGameEvent always writes them.
		return DATA_GAMESAVE ["events"].ContainsKey (eventName) && DATA_GAMESAVE ["events"] [eventName] ["end"].ToLong () > 0;
	}

	/// <summary>
	/// Starts ftx2 once the GUI tutorial is done, without saving. CheckEventSchedules saves only if
	/// it starts some other due event.
	/// </summary>
	public static void CheckGameEvents ()
	{
		if (!IsGameEventEverStarted (GameEvent.ftx2) && DATA_GAMESAVE ["doneTutorialGUI"].ToBool ())
		{
			StartGameEvent (GameEvent.ftx2, false);
		}

		CheckEventSchedules ();
	}

	public static string GetRandomEmblemId ()
	{
		return CONFIG_Equips ["emblem"].GetKeyByIndex (CONFIG_Equips ["emblem"].GetRandomIndex ());
	}

	public static int GetAccountPower ()
	{
		int pr = 0;
		// Only unlocked heroes in baseHeroIds count, each using its Training power rating.
		foreach (string bId in baseHeroIds)
		{
			if (DATA_GAMESAVE ["bosses"] [bId] ["unlocked"].ToBool ())
			{
                HeroStats hStats = HeroStats.GetPlayerHeroStats(bId, GameType.Training);
                pr += hStats.powerRating;
			}
		}

		return pr;
	}

	public static void AddAccountExp (AccountExpType acType, int index = 0, bool save = false)
	{
		int amount = GetAccExpAdd (acType, index);
		// The exp value before the addition is passed to the notification along with the amount.
		int prevUserExp = UserStats.GetFromMyStats (UserStatType.userExp);

		UserStats.AddToMyStats (UserStatType.userExp, amount);
		
		// The cast drops the fractional progress, so the leaderboard gets the whole level.
		MPLeaderboard.SetScore (LeaderboardType.acclevel, (int)GetMyAccountLevel ());
		
		if (AccExpNotification.instance != null)
		{
			AccExpNotification.instance.Show (null, true, acType, index, amount, prevUserExp);
		}

		if (save)
		{
			SaveGame ();
		}

		AnalyticManager.SetUserProperty ("AccountLevel", GetMyAccountLevel().ToString());
	}

	public static int GetAccExpAdd (AccountExpType acType, int index = 0)
	{
		// index selects among several exp amounts configured for the same source type.
		return CONFIG_Game ["accountExp"] [acType.ToString ()] [index].ToInt ();
	}
	
	/// <summary>
	/// Finds the highest level whose cumulative requirement is met, then adds progress toward the
	/// next level as a fraction. Entries 0 and 1 of the total are both zero, so any non-negative
	/// exp counts as level 1 or above. For example, exp 50 gives level 1 plus 50/100 = 1.5, and exp
	/// 100 gives 2.0. At the top index (50), no fraction is added.
	/// </summary>
	public static float GetAccountLevel (int accExp)
	{
		float levelFloat = 0;
		
		for (int i = accountLevelExpReqTotal.Length - 1; i >= 0; i--)
		{
			if (accExp >= accountLevelExpReqTotal[i])
			{
				levelFloat = i;
				break;
			}
		}
		
		if (levelFloat < accountLevelExpReqTotal.Length - 1)
		{
			int curLevelTotalRequired = accountLevelExpReqTotal[(int)levelFloat];
			int expCurrent = accExp - curLevelTotalRequired;
			
			levelFloat += ((float) expCurrent / (float) accountLevelExpReqMono[(int)levelFloat + 1]);
		}
		
		return levelFloat;
	}

	public static float GetMyAccountLevel ()
	{
		return GetAccountLevel (UserStats.GetFromMyStats(UserStatType.userExp));
	}

	/// <summary>
	/// Must run before GetAccountLevel. Index i of the mono array is the exp needed to go from
	/// level i-1 to level i, and the total array holds the running sum. Indices 0 and 1 stay zero.
	/// </summary>
	static void CalcAccountLevelReqs ()
	{
		accountLevelExpReqMono = new int[51];
		accountLevelExpReqTotal = new int[51];
		
		int totalAccumulate = 0;
		
		for (int i = 2; i < accountLevelExpReqTotal.Length; i++)
		{
			accountLevelExpReqMono[i] = CalcAccountLevelExpReqAt(i);
			totalAccumulate += accountLevelExpReqMono[i];
			
			accountLevelExpReqTotal[i] = totalAccumulate;
		}
	}

	static int CalcAccountLevelExpReqAt (int level)
	{
		// Cubic curve in level; for example, level 2 gives 30 - 30 + 127.5 - 27.5 = 100.
		return Mathf.RoundToInt (3.75f * Mathf.Pow (level, 3) - 7.5f * Mathf.Pow (level, 2) + 63.75f * level - 27.5f);
	}

	public static int GetTotalGalaxyWonNodes ()
	{
		int total = 0;
		
		// Counts every entry in each planet's defeatedEnemies list; planets without that key add
		// nothing.
		for (int i = 0; i < DATA_GAMESAVE["galaxy"].Count; i++)
		{
			for  (int j = 0; j < DATA_GAMESAVE["galaxy"][i]["planets"].Count; j++)
			{
				if (DATA_GAMESAVE["galaxy"][i]["planets"][j].ContainsKey("defeatedEnemies"))
				{
					total += DATA_GAMESAVE["galaxy"][i]["planets"][j]["defeatedEnemies"].Count;
				}
			}
		}
		
		return total;
	}

	/// <summary> Outputs a value in between -1.0f and 1.0f, that dictates how to compare 2 PRs </summary>
	/// <param name="difRate">The steepness of how strong PR matters; higher values mean more sensitivity.</param>
	/// <param name="enemyPR">The PR that is being compared against.</param>
	/// <param name="myPR">The PR of your party.</param>
	/// <param name="forExp">Applies even higher bias when comparing folliowing: for gaining/losing exp sakes -> the stronger your party is, the harder to gain exp.</param>
	public static float CalcPRD (float difRate, float enemyPR, float myPR, bool forExp)
	{
		// Both branches map the gap through x/(1+|x|). For example, difRate 0.01 with enemy 300
		// against my 200 gives x = 1, so the result is 0.5; swapping them gives -0.5. For exp, a
		// weaker enemy also multiplies difRate by DEFAULT_MAP_HEIGHT, which pushes the result
		// toward -1 faster.
		if (forExp && enemyPR < myPR)
		{
			return (difRate * DEFAULT_MAP_HEIGHT) * (enemyPR - myPR) / (1.0f + difRate * DEFAULT_MAP_HEIGHT * Mathf.Abs (enemyPR - myPR));
		}
		else
		{
			return difRate * (enemyPR - myPR) / (1.0f + difRate * Mathf.Abs (enemyPR - myPR));
		}
	}

	/// <summary>
	/// Returns the base value adjusted by the bonus/buff rate from CalcPRD:
	/// baseVal * (1.0f + prd)
	/// </summary>
	public static float CalcPRDVal (float baseVal, float prd)
	{
		// For example, base 10 with prd 0.5 gives 15, and prd -0.5 gives 5.
		return baseVal + baseVal * prd;
	}
	
	/// <summary>
	/// Runs once per session because of the static flag. It clears pending local notifications
	/// before checking the setting, so disabling push notifications also removes the ones already
	/// scheduled. It must read lastLogin before RecordLastLogin overwrites it, or the gap would be
	/// near zero.
	/// </summary>
	public static bool CheckPushNotifications ()
	{
		if (checkedPushNotification)
		{
			return false;
		}

		checkedPushNotification = true;

		LocalNotification.ClearNotifications ();

		if (!DATA_GAMESAVE ["pushNotification"].ToBool ())
		{
			return false;
		}

		Debug.Log ("CHECK PUSH NOTIFICATION");

		if (pushNotificationDays == null || pushNotificationDays.Length == 0)
		{
			// The pushNotification config keys are parsed as day thresholds and cached on first
			// use.
			pushNotificationDays = new float[CONFIG_Game ["pushNotification"].Count];
			
			for (int i  = 0; i < CONFIG_Game ["pushNotification"].Count; i++)
			{
				pushNotificationDays [i] = float.Parse(CONFIG_Game ["pushNotification"].GetKeyByIndex (i));
			}
		}

		DateTime lastLogin = new DateTime (DATA_GAMESAVE ["lastLogin"].ToLong ());
		
		DateTime now = FirebaseMP.GetServerTime ();
		
		float gapDays = (float)(now - lastLogin).TotalDays;
		
		Debug.Log ("CHECK PUSH NOTIFICATION:: lastLogin: " + lastLogin.ToShortDateString () + "; now: " + now.ToShortDateString () + "; gap: " + gapDays);

		int compensateLevel = -1;

		for (int i = 0; i < pushNotificationDays.Length; i++)
		{
			float dayPass = pushNotificationDays [i];
			// One notification is scheduled per tier, with id i+1, fired that many days from now.
			LocalNotification.SendNotification(i + 1, TimeSpan.FromDays(dayPass), "Special gift (tier " + (i + 1) + ")", "Lufu has a special gift for you, login to claim it!", new Color32(0xff, 0x00, 0x00, 255), true, true, true, string.Empty, null, "default");

			// Keeps the last tier whose threshold the absence reached, which is the highest tier
			// if thresholds are ascending. For example, thresholds 3, 7 and 14 with an 8-day gap
			// give tier index 1.
			if (gapDays >= dayPass)
			{
				compensateLevel = i;
			}
		}

		if (compensateLevel >= 0)
		{
			Debug.Log ("SET COMEBACK REWARD LEVEL: " + compensateLevel);
			DATA_GAMESAVE ["comebackReward"] = compensateLevel;
			return true;
		}
		else
		{
			return false;
		}
	}

	public static bool RewardComeback ()
	{
		// -1 means no reward is pending. The value is cleared before granting, so a second call
		// returns false.
		int compensateLevel = DATA_GAMESAVE ["comebackReward"].ToInt ();
		
		if (compensateLevel < 0)
		{
			return false;
		}
		
		DATA_GAMESAVE ["comebackReward"] = -1;

		// The reward is the config value stored under the tier key at that index.
		JsonData rewards = CONFIG_Game ["pushNotification"] [compensateLevel];
		
		AddItemsToInventory (rewards, ItemSource.Comeback);
		
		PopUpCongratulation.instance.Show (rewards, true, null, "WELCOME BACK!");
		return true;
	}
	
	public static void RecordLastLogin ()
	{
		DATA_GAMESAVE ["lastLogin"] = FirebaseMP.GetServerTime ().Ticks;
	}

	/// <summary>
	/// Caches VIP costs on first use and finds the highest tier whose cost is covered by the
	/// diamonds bought. It raises the level by only one step. The popup callback in SetVIP calls
	/// this again, so larger jumps chain one level per popup. For example, costs [100, 500, 1000]
	/// with 600 bought at VIP 0 go to VIP 1 and then VIP 2. Without the popup instance there is no
	/// callback, so each call advances one level.
	/// </summary>
	public static void RefreshVIP ()
	{
		int vipLv = 0;

		if (vipCost == null)
		{
			vipCost = new int[CONFIG_VIP.Count];
			
			for (int i = 0; i < CONFIG_VIP.Count; i++)
			{
				vipCost[i] = CONFIG_VIP[i]["cost"].ToInt();
			}
		}

		int boughtAmount = DATA_GAMESAVE ["boughtDiamonds"].ToInt ();

		for (int i = vipCost.Length - 1; i >= 0; i--)
		{
			if (boughtAmount >= vipCost[i])
			{
				vipLv = i + 1;
				break;
			}
		}

		if (myVIPLevel < vipLv)
		{
			SetVIP (myVIPLevel + 1, -1);
		}
	}
	
	public static int myVIPLevel
	{
		get
		{
			return DATA_GAMESAVE["userStats"]["vipLevel"].ToInt();
		}
	}

	/// <summary>
	/// A negative oldLevel means the level is read from the save before the new one is stored.
	/// </summary>
	public static void SetVIP (int level, int oldLevel = -1)
	{
		if (oldLevel < 0)
		{
			oldLevel = myVIPLevel;
		}

		AnalyticManager.ReportEventParam ("VIP_Get", "VIPLevel", level.ToString ());

		UserStats.SaveToMyStats (UserStatType.vipLevel, level);
		
		myVIPBenefit = new VIPBenefit (level);
		
		// VIP level N uses config index N-1, so level must be at least 1.
		JsonData rewards = CONFIG_VIP [level - 1] ["reward"];
		AddItemsToInventory (rewards, ItemSource.VIPLevelUp);
		
		if (PopUpCongratulationArenaEnd.instance != null)
		{
			JsonData rewardsArr = JsonMapper.ToObject ("[]");
			
			for (int i = 0; i < rewards.Count; i++)
			{
				JsonData rew = new JsonData ();
				// Each reward becomes a display entry whose icon is the item key and whose text is
				// "x" plus the amount.
				rew ["icon"] = rewards.GetKeyByIndex (i);
				rew ["value"] = "x" + rewards [i].ToInt ();
				rewardsArr.Add (rew);
			}
			
			// From VIP 0 there is no previous badge to show, so empty strings replace the old
			// level's name and key.
			if (oldLevel == 0)
			{
				PopUpCongratulationArenaEnd.instance.Show (rewardsArr, string.Empty, string.Empty, "Vip " + level, CONFIG_VIP.GetKeyByIndex (level - 1), 0, 2, () => {
					RefreshVIP ();
				},false);
			}
			else
			{
				PopUpCongratulationArenaEnd.instance.Show (rewardsArr, "Vip " + oldLevel, CONFIG_VIP.GetKeyByIndex (oldLevel - 1), "Vip " + level, CONFIG_VIP.GetKeyByIndex (level - 1), 0, 1, () => {
					RefreshVIP ();
				},false);
			}
		}
		
	}
	
	public static string GetHeroesString()
	{
		// Produces ids each followed by ";", for example "a;b;". It returns an empty string when
		// no hero is unlocked.
		string hs = string.Empty;
		
		for (int i = 0; i < DATA_GAMESAVE["bosses"].Count; i++)
		{
			string bossId = DATA_GAMESAVE["bosses"].GetKeyByIndex(i);
			
			if (DATA_GAMESAVE["bosses"][i]["unlocked"].ToBool())
			{
				hs += bossId + ";";
			}
		}
		
		return hs;
	}
	
	/// <summary>
	/// Builds drop weights for the neutral tiers fragExp_1..N and the class tiers
	/// fragExp_&lt;Class&gt;1..C. Lower neutral tiers are heavier by weightStep each, and that step
	/// shrinks as enemyPR grows. For example, with five neutral and three class tiers, neutral
	/// weights run from b+4s down to b, and class tier k copies the weight of neutral tier k+1.
	/// This requires more neutral than class tiers. The class name is the enum name with only its
	/// first letter upper case.
	/// </summary>
	public static string GetExpFragDropId (HeroClass enemyClass, float enemyPR, float myPR, int systemIndex)
	{
		string nameClass = enemyClass.ToString ().ToLower ().ToUpperFirstLetter ();
		
		//dynamically changes the drop rates in between graph lines
		float weightStep = expFragBaseStep / enemyPR;
		
		float[] weights = new float[expFragNeutralCount + expFragClassCount];
		string[] weightNames = new string[weights.Length];
		
		weights[expFragNeutralCount - 1] = expFragBaseWeight;
		weightNames [expFragNeutralCount - 1] = "fragExp_" + expFragNeutralCount;
		
		for (int i = expFragNeutralCount - 2; i >= 0; i--)
		{
			weights[i] = weights[i + 1] + weightStep;
			weightNames [i] = "fragExp_" + (i + 1);
		}
		
		int classCount = expFragClassCount;
		
		for (int i = weights.Length - 1; i >= weights.Length - expFragClassCount; i--)
		{
			weights[i] = weights[i - expFragClassCount - 1];
			weightNames [i] = "fragExp_" + nameClass + classCount;
			
			classCount--;
		}
		
		//2. final PR factor
		float dif = Mathf.Round (expFragBaseWeightDif + expFragBaseWeightDif * ConfigManager.CalcPRD (ConfigManager.expFragDifRate, enemyPR, myPR, false));
		
		for (int i = 0; i < weights.Length; i++)
		{
			weights[i] += dif;
		}
		
		//3. drop start system check
		for (int i = 0; i < weightNames.Length; i++)
		{
			// Fragments that first drop in a later system than systemIndex get weight zero. Every
			// generated name must exist in the fragExp config.
			if (ConfigManager.CONFIG_Equips["fragExp"][weightNames[i]].ContainsKey("dropStartSystem"))
			{
				if (ConfigManager.CONFIG_Equips["fragExp"][weightNames[i]]["dropStartSystem"].ToInt() > systemIndex)
				{
					weights[i] = 0;
				}
			}
		}
		
		return weightNames [Utils.RollChance (weights)];
	}

	public static bool UseHeroExpFrag (string heroId, string fragId , int amount = 1, bool save = true)
	{
		bool success = false;
		
		JsonData fragCfg = mergedInventoryConfig [fragId];
		
		// The gold cost scales with amount. If gold is short, nothing changes and the method
		// returns false.
		int cost = fragCfg ["useCost"].ToInt () * amount;
		
		if (ConfigManager.DATA_GAMESAVE ["gold"].ToFloat () >= cost)
		{
			AddCurrency (CurrencyType.gold, -cost, false, ItemSource.UseExpFrag);
			
			AddItemToInventory (fragId, -amount, null, false, ItemSource.UseExpFrag);
			
			float add = 0f;
			
			if (fragCfg.ContainsKey ("class"))
			{
				// The configured class is upper-cased and compared with the hero class's enum
				// name. A match grants addExpClass, and any other frag falls back to addExp.
				if (fragCfg ["class"].ToString ().ToUpper () == ConfigManager.GetHeroClass (heroId).ToString ())
				{
					add = fragCfg ["addExpClass"].ToFloat ();
				}
				else
				{
					add = fragCfg["addExp"].ToFloat();
				}
				
			}else
			{
				add = fragCfg["addExp"].ToFloat();
			}
			
			ConfigManager.AddExp (heroId, add * amount);
			
			if (GUIManager2.instance != null)
			{
				TopBar.instance.RefreshResource ();
			}

			AnalyticManager.ReportEventParam ("UseHeroExpFrag", "FragID", fragId, "HeroID", heroId, "Amount", amount.ToString ());
			
			success = true;

			if (save)
			{
				SaveGame ();
			}
		}
		
		return success;
	}

	public static bool IsHeroUnlocked (string heroId)
	{
		return ConfigManager.DATA_GAMESAVE ["bosses"] [heroId] ["unlocked"].ToBool ();
	}
	
	public static int GetHeroFightsAgainst(string heroId)
	{
		return ConfigManager.DATA_GAMESAVE ["bosses"] [heroId] ["fightsAgainst"].ToInt ();
	}

	/// <summary>
	/// Returns the index of the last unlocked system before the first locked one. For example,
	/// [true, true, false, true] gives 1. It also returns 0 when none is unlocked.
	/// </summary>
	public static int GetFurthestSystem ()
	{
		int furthestSys = 0;

		for (int i = 0; i < DATA_GAMESAVE["galaxy"].Count; i++)
		{
			if (!DATA_GAMESAVE["galaxy"][i]["isUnlocked"].ToBool())
			{
				break;
			}

			furthestSys = i;
		}

		return furthestSys;
	}

	/// <summary>
	/// Uses the same rule as GetFurthestSystem, applied to one system's planets.
	/// </summary>
	public static int GetFurthestPlanet (int systemIndex)
	{
		int furthestPlanet = 0;

		for (int i = 0; i < DATA_GAMESAVE["galaxy"][systemIndex]["planets"].Count; i++)
		{
			if (!DATA_GAMESAVE["galaxy"][systemIndex]["planets"][i]["isUnlocked"].ToBool())
			{
				break;
			}

			furthestPlanet = i;
		}

		return furthestPlanet;
	}

	public static TimeSpan GetTXScanCooldown ()
	{
		DateTime now = FirebaseMP.GetServerTime();

		DateTime nextRefresh = new DateTime (DATA_GAMESAVE ["TX_nextScan"].ToLong ());

		// Returns the time left until the next TX scan, or zero once it has passed, so the result
		// is never negative.
		return nextRefresh > now ? nextRefresh - now : new TimeSpan(0);
	}

	/// <summary>
	/// Returns null if no unlocked hero has a power above 0. On ties, the earlier hero in save
	/// order wins.
	/// </summary>
	public static HeroStats GetStrongestHero ()
	{
		HeroStats strongestH = null;
		int maxPower = 0;
		
		for (int i = 0; i < DATA_GAMESAVE["bosses"].Count; i++)
		{
			if (DATA_GAMESAVE["bosses"][i]["unlocked"].ToBool())
			{
				string bossId = DATA_GAMESAVE["bosses"].GetKeyByIndex(i);

                HeroStats hV = HeroStats.GetPlayerHeroStats(bossId, GameType.Training);
				
				if (hV.powerRating > maxPower)
				{
					maxPower = hV.powerRating;
					strongestH = hV;
				}
			}
		}
		
		return strongestH;
	}

	public static bool isOnEditor
	{
		get
		{
			return Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor;
		}
	}

	public void StartServerSale ()
	{
	}
}
