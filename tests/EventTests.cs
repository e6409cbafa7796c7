/*
 * Tests of the ftx2 event: when it starts, how long it lasts, when it repeats and when a scheduled
 * start fires.
 */
using System;
using EvneLin;
using Xunit;

public class EventTests : GameTest
{
	[Fact]
	public void CheckGameEventsStartsFtx2AfterTheTutorialAndSchedulesItsRepeat ()
	{
		Assert.False (ConfigManager.IsGameEventEverStarted (GameEvent.ftx2));
		Assert.Equal (new DateTime (), ConfigManager.GetEventEndDate (GameEvent.ftx2));
		Save ["doneTutorialGUI"] = true;

		ConfigManager.CheckGameEvents ();

		Assert.True (ConfigManager.IsGameEventEverStarted (GameEvent.ftx2));
		Assert.True (ConfigManager.IsGameEventGoing (GameEvent.ftx2));
		DateTime end = ConfigManager.GetEventEndDate (GameEvent.ftx2);
		Assert.InRange ((end - FirebaseMP.GetServerTime ()).TotalDays, 2.99, 3);
		// The repeat is scheduled four days after the end.
		Assert.Equal (end.AddDays (4).Ticks, Save ["events"] ["ftx2"] ["next"].ToLong ());
	}

	[Fact]
	public void FixEventGivesAnEndedFtx2ItsRepeatAtTheNextStart ()
	{
		Save ["events"] ["ftx2"] = LitJson.JsonMapper.ToObject ("{}");
		// An end thirty days ago with no next is the case that the fix at Start repairs.
		Save ["events"] ["ftx2"] ["end"] = DaysAgo (30);
		ConfigManager.SaveGame ();

		Restart ();

		Assert.True (ConfigManager.IsGameEventGoing (GameEvent.ftx2));
		Assert.True (Save ["events"] ["ftx2"].ContainsKey ("next"));
	}

	[Fact]
	public void ADueStartFiresOncePerCheck ()
	{
		ConfigManager.StartGameEvent (GameEvent.ftx2);
		Save ["events"] ["ftx2"] ["next"] = DaysAgo (0.5);
		Save ["events"] ["ftx2"] ["end"] = DaysAgo (1);

		// next was due half a day ago, so the first check starts the event and the second finds
		// nothing due.
		Assert.True (ConfigManager.CheckEventSchedules ());
		Assert.True (ConfigManager.IsGameEventGoing (GameEvent.ftx2));
		Assert.False (ConfigManager.CheckEventSchedules ());
	}

	[Fact]
	public void AnEventWhoseStartLiesAheadIsNotGoing ()
	{
		ConfigManager.StartGameEvent (GameEvent.ftx2);
		// A start a day ahead keeps a started event from counting as going.
		Save ["events"] ["ftx2"] ["start"] = DaysAgo (-1);

		Assert.False (ConfigManager.IsGameEventGoing (GameEvent.ftx2));
	}
}
