/*
 * Promo pack tests: in the first days starter packs are offered, and later daily packs are rolled,
 * with exclusions, a forced-out pack and a diamond condition.
 */
using EvneLin;
using Xunit;

public class PromoTests : GameTest
{
	static string PackIds
	{
		get
		{
			return Save ["promo"] ["packIds"].ToJson ();
		}
	}

	static void StartDay (int day)
	{
		// Moving firstLaunch back sets which day of play RefreshPromo sees.
		Save ["firstLaunch"] = DaysAgo (day);
	}

	static void RefreshWithout (params string[] excluded)
	{
		// Exclusions are replaced on each call, not added to.
		Save ["promo"] ["exclude"] = LitJson.JsonMapper.ToObject ("[]");

		foreach (string packId in excluded)
		{
			Save ["promo"] ["exclude"].Add (packId);
		}

		ConfigManager.RefreshPromo (true, null, true);
	}

	[Fact]
	public void StarterDayOffersItsPackAndListsTheOthersWithoutDiscount ()
	{
		StartDay (1);

		ConfigManager.RefreshPromo (true, null, true);

		// On day 1 only starter_2 is offered and carries a discount in categorizedInventoryConfig,
		// while starter_1 is listed there without one even though its CONFIG_Equips entry has a
		// discount, so the two objects differ.
		Assert.Equal ("[\"starter_2\"]", PackIds);
		Assert.True (ConfigManager.categorizedInventoryConfig ["promo"] ["starter_2"].ContainsKey ("discount"));
		Assert.False (ConfigManager.categorizedInventoryConfig ["promo"] ["starter_1"].ContainsKey ("discount"));
		Assert.True (ConfigManager.CONFIG_Equips ["promo_pack"] ["starter_1"].ContainsKey ("discount"));
		Assert.False (ConfigManager.categorizedInventoryConfig ["promo"].ContainsKey ("pack_gold"));
	}

	[Fact]
	public void OnTheLastStarterDayEveryPackNotExcludedIsOffered ()
	{
		StartDay (3);

		RefreshWithout ("starter_2");

		Assert.Equal ("[\"starter_1\",\"starter_3\"]", PackIds);
	}

	[Fact]
	public void DailyPhaseOffersAZeroWeightPackOnlyWithItsGemBonus ()
	{
		StartDay (10);
		Save ["diamond"] = 99;
		RefreshWithout ("pack_gold", "pack_frags");
		// With 99 diamonds nothing is offered and with 100 pack_gems is, so pack_gems needs at
		// least 100 diamonds.
		Assert.Equal ("[]", PackIds);

		Save ["diamond"] = 100;
		RefreshWithout ("pack_gold", "pack_frags");
		Assert.Equal ("[\"pack_gems\"]", PackIds);
		Assert.False (ConfigManager.categorizedInventoryConfig ["promo"] ["pack_gold"].ContainsKey ("discount"));
		Assert.True (ConfigManager.CONFIG_Equips ["promo_pack"] ["pack_gold"].ContainsKey ("discount"));
		Assert.False (ConfigManager.categorizedInventoryConfig ["promo"].ContainsKey ("starter_1"));
	}

	[Fact]
	public void ForcedOutPackRerollsAtOnceUnlessItIsTheOnlyOne ()
	{
		StartDay (10);
		ConfigManager.RefreshPromo (true, null, true);

		// Forcing pack_gold out rolls another pack at once, but with pack_frags excluded pack_gold
		// is the only pack left, so it stays.
		ConfigManager.RefreshPromo (true, "pack_gold");
		Assert.Equal ("[\"pack_frags\"]", PackIds);

		Save ["promo"] ["exclude"] = LitJson.JsonMapper.ToObject ("[\"pack_frags\"]");
		ConfigManager.RefreshPromo (true, "pack_gold");
		Assert.Equal ("[\"pack_gold\"]", PackIds);
	}

	[Fact]
	public void SamePacksAndPromoSeenKeptUntilNextRefresh ()
	{
		StartDay (10);
		ConfigManager.RefreshPromo (true, null, true);
		Assert.False (Save ["promoSeen"].ToBool ());
		string packIds = PackIds;
		long nextRefresh = Save ["promo"] ["nextRefresh"].ToLong ();
		Save ["promoSeen"] = true;

		// A refresh with no arguments before nextRefresh keeps the packs, the refresh time and
		// promoSeen.
		ConfigManager.RefreshPromo ();

		Assert.Equal (packIds, PackIds);
		Assert.Equal (nextRefresh, Save ["promo"] ["nextRefresh"].ToLong ());
		Assert.True (Save ["promoSeen"].ToBool ());
		Assert.True (ConfigManager.categorizedInventoryConfig ["promo"] [Save ["promo"] ["packIds"] [0].ToString ()].ContainsKey ("discount"));
	}
}
