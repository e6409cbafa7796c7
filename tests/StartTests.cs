/*
 * Tests of the first start, the reload of the save on the next start, and the once-a-day refresh.
 */
using System;
using EvneLin;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void FirstStartMakesANewPlayerAndTheNextOneReadsItBack ()
	{
		Assert.Equal (100, ConfigManager.accountLevelExpReqTotal [2]);
		Assert.Equal (FirebaseMP.Today.Ticks, Save ["dailyRefresh"].ToLong ());
		Assert.Equal ("[\"starter_1\"]", Save ["promo"] ["packIds"].ToJson ());
		long nextRefresh = Save ["promo"] ["nextRefresh"].ToLong ();
		Save ["TX_scansToday"] = 3;
		ConfigManager.SaveGame ();

		// Restart reads the saved file, so the saved scan count and the promo come back unchanged.
		Restart ();

		Assert.Equal (3, Save ["TX_scansToday"].ToInt ());
		Assert.Equal (nextRefresh, Save ["promo"] ["nextRefresh"].ToLong ());
		Assert.Equal ("[\"starter_1\"]", Save ["promo"] ["packIds"].ToJson ());
	}

	[Fact]
	public void DailyRefreshRunsOnceADayUnlessForced ()
	{
		SBRemoteConfig.values [RemoteConfigKey.ads_seq] = "1,0,2";
		// A last refresh a day back makes the next DailyRefresh reset the daily counters and take
		// the ad sequence from remote config.
		Save ["dailyRefresh"] = DaysAgo (1);
		Save ["refreshed"] [0] = 4;
		Save ["TX_epicsToday"] = 2;

		ConfigManager.DailyRefresh ();

		Assert.Equal ("[0,0,0]", Save ["refreshed"].ToJson ());
		Assert.Equal (0, Save ["TX_epicsToday"].ToInt ());
		Assert.Equal ("1,0,2", (string) Save ["popUpSaleQueue"]);

		Save ["TX_epicsToday"] = 2;
		// Same day, so nothing is reset until true forces it.
		ConfigManager.DailyRefresh ();
		Assert.Equal (2, Save ["TX_epicsToday"].ToInt ());
		ConfigManager.DailyRefresh (true);
		Assert.Equal (0, Save ["TX_epicsToday"].ToInt ());
	}
}
