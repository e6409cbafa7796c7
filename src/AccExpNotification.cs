using UnityEngine;

// The account exp notification. There is no renderer here, so it logs what it shows.
public class AccExpNotification : MonoBehaviour
{
	public static AccExpNotification instance;

	void Awake ()
	{
		instance = this;
	}

	public void Show (object anchor, bool animate, AccountExpType acType, int index, int amount, int prevUserExp)
	{
		Debug.Log ("ACCOUNT EXP +" + amount + " (" + acType + " " + index + "): " + prevUserExp + " -> " + (prevUserExp + amount));
	}
}
