using UnityEngine;

// The bar that shows the player's gold and diamonds. There is no renderer here, so it logs them.
public class TopBar : MonoBehaviour
{
	public static TopBar instance;

	void Awake ()
	{
		instance = this;
	}

	public void RefreshResource ()
	{
		Debug.Log ("GOLD " + ConfigManager.DATA_GAMESAVE ["gold"].ToJson () + " DIAMOND " + ConfigManager.DATA_GAMESAVE ["diamond"].ToJson ());
	}
}
