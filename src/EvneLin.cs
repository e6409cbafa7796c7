/*
 * Extension helpers that read LitJson values as numbers whatever their stored type, look up keys
 * by position, copy and pick from JsonData, and capitalise strings.
 */
using System.Collections;
using LitJson;

namespace EvneLin
{
	public static class JsonDataExtensions
	{
		public static long ToLong (this JsonData d)
		{
			if (d.IsLong)
			{
				return (long) d;
			}

			if (d.IsInt)
			{
				return (int) d;
			}

			// A value that is neither long nor int is read as a double and truncated toward zero,
			// so 2.9 gives 2.
			return (long) (double) d;
		}

		public static int ToInt (this JsonData d)
		{
			return (int) d.ToLong ();
		}

		public static float ToFloat (this JsonData d)
		{
			return d.IsDouble ? (float) (double) d : d.ToLong ();
		}

		public static bool ToBool (this JsonData d)
		{
			return (bool) d;
		}

		// The key of d[index]. The IDictionary view keeps the order that d[index] uses, also after a Remove.
		public static string GetKeyByIndex (this JsonData d, int index)
		{
			IDictionaryEnumerator entry = ((IDictionary) d).GetEnumerator ();

			// Walks index + 1 steps from the start, so each call costs time in proportion to
			// index.
			for (int i = 0; i <= index; i++)
			{
				entry.MoveNext ();
			}

			return (string) entry.Key;
		}

		public static bool ContainsString (this JsonData d, string s)
		{
			for (int i = 0; i < d.Count; i++)
			{
				if (d [i].IsString && (string) d [i] == s)
				{
					return true;
				}
			}

			return false;
		}

		public static JsonData CloneDataFull (this JsonData d)
		{
			JsonWriter writer = new JsonWriter ();
			d.ToJson (writer);

			return JsonMapper.ToObject (writer.ToString ());
		}

		public static int GetRandomIndex (this JsonData d)
		{
			// Random.Next (0) returns 0, so an empty d still yields index 0.
			return Utils.random.Next (d.Count);
		}
	}

	public static class StringExtensions
	{
		public static string ToUpperFirstLetter (this string s)
		{
			return string.IsNullOrEmpty (s) ? s : char.ToUpper (s [0]) + s.Substring (1);
		}
	}
}
