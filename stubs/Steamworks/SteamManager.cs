// Stand-in for Steamworks.NET's sample SteamManager script, written here from how the game uses it:
// one instance starts the (stand-in) Steam API, keeps its object across scene loads and delivers
// Steam's pending call results every frame. A second instance removes its own object.
using UnityEngine;

public class SteamManager : MonoBehaviour
{
	static SteamManager instance;

	public static bool Initialized => instance;

	void Awake()
	{
		if (instance)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Update()
	{
		if (instance == this) Steamworks.SteamStore.RunCallbacks();
	}
}
