// Stand-in for the Unity engine (UnityEngine), which can't be had here: only the members that the game's
// code calls. examples/Host plays the engine's part: it creates the components and sends them Awake and Start.
using System;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour
	{
		// Runs the component's method of that name, public or not, as the engine runs Awake and Start.
		public void SendMessage (string methodName)
		{
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

			if (method != null)
			{
				method.Invoke (this, null);
			}
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public static class Mathf
	{
		public static int RoundToInt (float f)
		{
			return (int) Math.Round (f);
		}

		public static float Round (float f)
		{
			return (float) Math.Round (f);
		}

		public static float Pow (float f, float p)
		{
			return (float) Math.Pow (f, p);
		}

		public static float Abs (float f)
		{
			return Math.Abs (f);
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor,
		OSXPlayer,
		WindowsPlayer,
		WindowsEditor,
		LinuxPlayer
	}

	public static class Application
	{
		public static RuntimePlatform platform = OperatingSystem.IsWindows () ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS () ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

		// Where the save is kept: beside the program, unless a test points it elsewhere.
		public static string persistentDataPath = Path.Combine (AppContext.BaseDirectory, "persistent");
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32 (byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class TextAsset
	{
		public string text;
	}

	public static class Resources
	{
		// Reads Resources/<path>.json, which the build copies beside the program.
		public static T Load<T> (string path) where T : TextAsset, new ()
		{
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".json");

			return File.Exists (file) ? new T { text = File.ReadAllText (file) } : null;
		}
	}
}
