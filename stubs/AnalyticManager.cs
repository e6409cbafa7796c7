// Stand-in for the game's Firebase Analytics reporter, which can't be had here: it logs what it is given.
using UnityEngine;

public static class AnalyticManager
{
	public static void SetUserProperty (string name, string value)
	{
		Debug.Log ("ANALYTICS user property " + name + " = " + value);
	}

	public static void ReportEventParam (string eventName, params string[] namesAndValues)
	{
		Debug.Log ("ANALYTICS event " + eventName + " " + string.Join (" ", namesAndValues));
	}
}
