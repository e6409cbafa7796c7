using System;
using LitJson;
using UnityEngine;

// The popup that shows a change of rank with its rewards. There is no renderer here, so it logs what it
// shows; its close button runs the callback that it was shown with.
public class PopUpCongratulationArenaEnd : MonoBehaviour
{
	public static PopUpCongratulationArenaEnd instance;

	Action onClose;

	void Awake ()
	{
		instance = this;
	}

	public void Show (JsonData rewards, string oldTitle, string oldIcon, string newTitle, string newIcon, int score, int layout, Action onClose, bool showScore)
	{
		this.onClose = onClose;

		Debug.Log (oldTitle + " -> " + newTitle + " (" + newIcon + ") " + rewards.ToJson ());
	}

	public void Close ()
	{
		Action callback = onClose;
		onClose = null;

		if (callback != null)
		{
			callback ();
		}
	}
}
