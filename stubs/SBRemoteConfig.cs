// Stand-in for Firebase Remote Config, which can't be had here: it holds the values set in it, and an empty
// string for a key that holds none, as the remote config answers before anything is fetched.
using System.Collections.Generic;

public static class SBRemoteConfig
{
	public static Dictionary<RemoteConfigKey, string> values = new Dictionary<RemoteConfigKey, string> ();

	public static string GetValue (RemoteConfigKey key)
	{
		string value;

		return values.TryGetValue (key, out value) ? value : string.Empty;
	}
}
