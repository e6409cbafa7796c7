using UnityEngine;

// The GUI manager: here only the instance that tells the GUI is up.
public class GUIManager2 : MonoBehaviour
{
	public static GUIManager2 instance;

	void Awake ()
	{
		instance = this;
	}
}
