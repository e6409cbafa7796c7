/*
 * Comeback gift and push notification tests: a gift for a long absence is given once, and the
 * check runs once per session.
 */
using EvneLin;
using Xunit;

public class ComebackTests : GameTest
{
	[Fact]
	public void APlayerBackAfterFourDaysGetsTheThreeDayGiftOnce ()
	{
		Save ["lastLogin"] = DaysAgo (4);
		ConfigManager.SaveGame ();

		Restart ();

		Assert.Equal (1300, Save ["gold"].ToInt ());
		Assert.Equal (60, Save ["diamond"].ToInt ());
		Assert.Equal (3, LocalNotification.pending.Count);
		Assert.True (Save ["lastLogin"].ToLong () > DaysAgo (0.01));
		// The gift was already given at Restart, so a second call gives nothing.
		Assert.False (ConfigManager.RewardComeback ());
		Assert.Equal (1300, Save ["gold"].ToInt ());
	}

	[Fact]
	public void PushNotificationsAreCheckedOncePerSessionAndNotWhenOff ()
	{
		Save ["lastLogin"] = DaysAgo (4);
		// The constructor's Start already checked in this session, so the check is refused until
		// the flag is cleared.
		Assert.False (ConfigManager.CheckPushNotifications ());

		ConfigManager.checkedPushNotification = false;
		Save ["pushNotification"] = false;
		Assert.False (ConfigManager.CheckPushNotifications ());
		Assert.Empty (LocalNotification.pending);
		Assert.Equal (-1, Save ["comebackReward"].ToInt ());
	}
}
