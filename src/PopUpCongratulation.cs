using LitJson;
using UnityEngine;

// The rewards popup. There is no renderer here, so it logs what it shows.
public class PopUpCongratulation : MonoBehaviour
{
	public static PopUpCongratulation instance;

	void Awake ()
	{
		instance = this;
	}

	public void Show (JsonData rewards, bool animate, object onClose, string title)
	{
		Debug.Log (title + " " + rewards.ToJson ());
	}
}
