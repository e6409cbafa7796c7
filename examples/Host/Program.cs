// Plays Unity's part and no more: it creates the scene's components, then sends each one Awake, then Start.
using UnityEngine;

public static class Program
{
	public static MonoBehaviour[] LoadScene ()
	{
		MonoBehaviour[] scene = { new ConfigManager (), new PopUpCongratulation (), new PopUpCongratulationArenaEnd (), new AccExpNotification (), new TopBar (), new GUIManager2 () };

		foreach (MonoBehaviour component in scene)
		{
			component.SendMessage ("Awake");
		}

		foreach (MonoBehaviour component in scene)
		{
			component.SendMessage ("Start");
		}

		return scene;
	}

	static void Main ()
	{
		LoadScene ();
	}
}
