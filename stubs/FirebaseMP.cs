// Stand-in for the game's Firebase connection, which can't be had here: with no Firebase server, server time
// is this machine's clock.
using System;

public static class FirebaseMP
{
	public static DateTime GetServerTime ()
	{
		return DateTime.UtcNow;
	}

	public static DateTime Today
	{
		get
		{
			return GetServerTime ().Date;
		}
	}
}
