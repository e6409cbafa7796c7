/*
 * Reads and writes int counters under the save's userStats object, keyed by the stat's enum name;
 * AddToMyStats reads and then writes, and none of these methods saves.
 */
using EvneLin;

public static class UserStats
{
	public static int GetFromMyStats (UserStatType stat)
	{
		return ConfigManager.DATA_GAMESAVE ["userStats"] [stat.ToString ()].ToInt ();
	}

	public static void AddToMyStats (UserStatType stat, int amount)
	{
		SaveToMyStats (stat, GetFromMyStats (stat) + amount);
	}

	public static void SaveToMyStats (UserStatType stat, int value)
	{
		ConfigManager.DATA_GAMESAVE ["userStats"] [stat.ToString ()] = value;
	}
}
