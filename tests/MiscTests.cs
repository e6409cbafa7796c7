/*
 * Galaxy progress, power difference, emblem, scan cooldown, platform and JsonData key order tests.
 */
using System;
using EvneLin;
using LitJson;
using UnityEngine;
using Xunit;

public class MiscTests : GameTest
{
	[Fact]
	public void GalaxyProgressCountsWonNodesUpToTheFirstLockedOne ()
	{
		Save ["galaxy"] [0] ["planets"] [0] ["defeatedEnemies"] = JsonMapper.ToObject ("[\"e1\",\"e2\"]");
		Save ["galaxy"] [0] ["planets"] [1] ["isUnlocked"] = true;
		Save ["galaxy"] [0] ["planets"] [1] ["defeatedEnemies"] = JsonMapper.ToObject ("[\"e3\"]");
		Save ["galaxy"] [1] ["isUnlocked"] = true;

		// Two defeated enemies on planet 0 plus one on the unlocked planet 1 give 3.
		Assert.Equal (3, ConfigManager.GetTotalGalaxyWonNodes ());
		Assert.Equal (1, ConfigManager.GetFurthestSystem ());
		Assert.Equal (1, ConfigManager.GetFurthestPlanet (0));
	}

	[Fact]
	public void PRDifferenceAndItsValue ()
	{
		Assert.Equal (0.5f, ConfigManager.CalcPRD (0.01f, 200f, 100f, false), 5);
		Assert.Equal (-10f / 11f, ConfigManager.CalcPRD (0.01f, 100f, 200f, true), 5);
		// 10 raised by a difference of 0.5 gives 15.
		Assert.Equal (15f, ConfigManager.CalcPRDVal (10f, 0.5f), 5);
	}

	[Fact]
	public void EmblemScanCooldownAndEditor ()
	{
		Assert.True (ConfigManager.CONFIG_Equips ["emblem"].ContainsKey (ConfigManager.GetRandomEmblemId ()));

		// A new save has no pending scan, so the cooldown is zero; a next scan a day ahead gives
		// about 24 hours.
		Assert.Equal (TimeSpan.Zero, ConfigManager.GetTXScanCooldown ());
		Save ["TX_nextScan"] = DaysAgo (-1);
		Assert.InRange (ConfigManager.GetTXScanCooldown ().TotalHours, 23.99, 24);

		Assert.False (ConfigManager.isOnEditor);
		// isOnEditor follows Application.platform, which the test sets back so that later tests
		// see a player.
		Application.platform = RuntimePlatform.OSXEditor;
		Assert.True (ConfigManager.isOnEditor);
		Application.platform = RuntimePlatform.LinuxPlayer;
	}

	[Fact]
	public void KeyByIndexNamesTheKeyOfTheIndexAfterARemove ()
	{
		JsonData d = JsonMapper.ToObject ("{\"a\":1,\"b\":2,\"c\":3}");
		d.Remove ("b");
		d ["z"] = 9;

		// After removing b and adding z, index 1 is c for both the key lookup and d [1].
		Assert.Equal ("c", d.GetKeyByIndex (1));
		Assert.Equal (3, d [1].ToInt ());
	}
}
