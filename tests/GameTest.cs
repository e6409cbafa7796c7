using System;
using System.IO;
using LitJson;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts a new session of a new player, as examples/Host does, with its save in a folder of its own.
public abstract class GameTest : IDisposable
{
	readonly string folder = Path.Combine (Path.GetTempPath (), Path.GetRandomFileName ());

	protected GameTest ()
	{
		Application.persistentDataPath = folder;
		Restart ();
	}

	protected static void Restart ()
	{
		ConfigManager.checkedPushNotification = false;
		Program.LoadScene ();
	}

	protected static JsonData Save
	{
		get
		{
			return ConfigManager.DATA_GAMESAVE;
		}
	}

	protected static long DaysAgo (double days)
	{
		return FirebaseMP.GetServerTime ().AddDays (-days).Ticks;
	}

	public void Dispose ()
	{
		Directory.Delete (folder, true);
	}
}
