using LitJson;
using EvneLin;

public class HeroStats
{
	public int powerRating;

	// A hero's power: the power in its config plus the exp that it has gained.
	public static HeroStats GetPlayerHeroStats (string heroId, GameType gameType)
	{
		HeroStats stats = new HeroStats ();
		stats.powerRating = ConfigManager.CONFIG_Game ["heroes"] [heroId] ["power"].ToInt () + (int) ConfigManager.DATA_GAMESAVE ["bosses"] [heroId] ["exp"].ToFloat ();

		return stats;
	}
}
