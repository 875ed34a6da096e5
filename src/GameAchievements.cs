using UnityEngine;
using UnityEngine.UI;


public class GameAchievements : MonoBehaviour
{



    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    /// <summary>
    /// Does nothing when no "SteamAchievementsObject" is in the scene, so callers need not check.
    /// </summary>
    public static void Achievements_unlock(int unlock_id)
    {
        if(GameObject.Find("SteamAchievementsObject"))
        {
            GameObject.Find("SteamAchievementsObject").GetComponent<MyAchievementsScript>().TryToUnlockAchievement(unlock_id);
        }
    }
}
