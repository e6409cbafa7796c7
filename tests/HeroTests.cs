/*
 * Hero power, exp fragment drop and exp fragment use tests.
 */
using EvneLin;
using Xunit;

public class HeroTests : GameTest
{
	[Fact]
	public void UnlockedHeroesMakeTheAccountPower ()
	{
		Save ["bosses"] ["hero_knight"] ["fightsAgainst"] = 4;
		ConfigManager.AddExp ("hero_knight", 40f);

		// Account power sums the unlocked heroes, here knight and witch; the knight's 40 exp is
		// part of its 160.
		Assert.Equal (310, ConfigManager.GetAccountPower ());
		Assert.Equal (160, ConfigManager.GetStrongestHero ().powerRating);
		Assert.Equal ("hero_knight;hero_witch;", ConfigManager.GetHeroesString ());
		Assert.False (ConfigManager.IsHeroUnlocked ("hero_berserker"));
		Assert.Equal (4, ConfigManager.GetHeroFightsAgainst ("hero_knight"));
	}

	[Fact]
	public void ExpFragDropsAreTheEnemyClassTiersOrNeutralOnesAlreadyStarted ()
	{
		string[] tiers = { "fragExp_1", "fragExp_2", "fragExp_Mage1", "fragExp_Mage2" };

		for (int i = 0; i < 200; i++)
		{
			// Against a MAGE enemy, 200 rolls only ever give neutral tiers 1 and 2 or the mage
			// tiers.
			Assert.Contains (ConfigManager.GetExpFragDropId (HeroClass.MAGE, 100f, 100f, 1), tiers);
		}
	}

	[Fact]
	public void ExpFragGivesItsClassBonusToAHeroOfItsClass ()
	{
		Assert.True (ConfigManager.UseHeroExpFrag ("hero_knight", "fragExp_Warrior2", 2));
		Assert.True (ConfigManager.UseHeroExpFrag ("hero_witch", "fragExp_Warrior1"));

		// Two Warrior2 fragments on the warrior knight give 900 exp, while one Warrior1 on the
		// witch gives only 100, without the class bonus.
		Assert.Equal (900f, Save ["bosses"] ["hero_knight"] ["exp"].ToFloat ());
		Assert.Equal (100f, Save ["bosses"] ["hero_witch"] ["exp"].ToFloat ());
		Assert.Equal (300, Save ["gold"].ToInt ());
		Assert.Equal (-2, Save ["inventory"] ["fragExp_Warrior2"].ToInt ());
	}

	[Fact]
	public void ExpFragIsRefusedWhenGoldIsShort ()
	{
		Save ["gold"] = 599;

		// 599 gold is short of the cost, so nothing changes: no exp is added and no gold is taken.
		Assert.False (ConfigManager.UseHeroExpFrag ("hero_knight", "fragExp_Warrior2", 2));

		Assert.Equal (0f, Save ["bosses"] ["hero_knight"] ["exp"].ToFloat ());
		Assert.Equal (599, Save ["gold"].ToInt ());
	}
}
