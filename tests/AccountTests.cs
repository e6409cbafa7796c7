/*
 * Account exp, account level and VIP level tests.
 */
using EvneLin;
using Xunit;

public class AccountTests : GameTest
{
	[Fact]
	public void AddAccountExpRaisesTheLevelAndItsScore ()
	{
		Save ["userStats"] ["userExp"] = 90;

		ConfigManager.AddAccountExp (AccountExpType.battleWon, 1, true);

		Assert.Equal (115, UserStats.GetFromMyStats (UserStatType.userExp));
		Assert.Equal (2, MPLeaderboard.scores [LeaderboardType.acclevel]);
		Restart ();
		// Restart reads the save from disk, so this needs the true above to have saved; 115 is 15
		// into level 2, which spans 198 exp.
		Assert.Equal (2f + 15f / 198f, ConfigManager.GetMyAccountLevel (), 4);
	}

	[Fact]
	public void AccountLevelAtZeroWithinLevelTwoAndAtTheTop ()
	{
		// 199 is 99 past level 2's start at 100, half of its 198, so 2.5; int.MaxValue stops at
		// 50.
		Assert.Equal (1f, ConfigManager.GetAccountLevel (0));
		Assert.Equal (2.5f, ConfigManager.GetAccountLevel (199));
		Assert.Equal (50f, ConfigManager.GetAccountLevel (int.MaxValue));
	}

	[Fact]
	public void RefreshVIPRaisesOneLevelAndTheNextWhenThePopupCloses ()
	{
		Save ["boughtDiamonds"] = 600;

		ConfigManager.RefreshVIP ();

		Assert.Equal (1, ConfigManager.myVIPLevel);
		Assert.Equal (70, Save ["diamond"].ToInt ());
		Assert.Equal (1000, Save ["gold"].ToInt ());

		// Close runs the popup's callback, which raises the next level; a second Close has no
		// callback left.
		PopUpCongratulationArenaEnd.instance.Close ();

		Assert.Equal (2, ConfigManager.myVIPLevel);
		Assert.Equal (3000, Save ["gold"].ToInt ());
		Assert.Equal (1, Save ["inventory"] ["fragExp_2"].ToInt ());

		PopUpCongratulationArenaEnd.instance.Close ();
		Assert.Equal (2, ConfigManager.myVIPLevel);
	}
}
