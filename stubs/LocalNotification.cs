// Stand-in for the phone's notification plugin, which can't be had here: it keeps the pending notifications,
// by id, with the time each one is due.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
	public static Dictionary<int, DateTime> pending = new Dictionary<int, DateTime> ();

	public static void ClearNotifications ()
	{
		pending.Clear ();
	}

	public static void SendNotification (int id, TimeSpan delay, string title, string message, Color32 color, bool sound, bool vibrate, bool lights, string bigIcon, string soundName, string channel)
	{
		pending [id] = DateTime.UtcNow + delay;
	}
}
