/*
 * Unlocks numbered Steam achievements, and can wipe the user's Steam stats and achievements when a
 * serialized flag is set. Update polls the flag once Steam is up and clears it before resetting,
 * so one tick of the flag causes one reset.
 */
using UnityEngine;
using Steamworks;

public class MyAchievementsScript : MonoBehaviour
{

    public bool DANGER_delete_achievements;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (SteamManager.Initialized && DANGER_delete_achievements)
        {
            DANGER_delete_achievements = false;
            SteamUserStats.ResetAllStats(true);
            SteamUserStats.RequestCurrentStats();
        }
        
    }
    public void TryToUnlockAchievement(int ach_id)
    {
        if (SteamManager.Initialized)
        {
            bool achieved = false;
            // The name is built from the number, so id 3 reads and sets "ACHIEVEMENT_3". An
            // already unlocked one returns early, and nothing is stored or requested.
            SteamUserStats.GetAchievement("ACHIEVEMENT_" + ach_id.ToString(), out achieved);
            if (achieved)
                return;
            SteamUserStats.SetAchievement("ACHIEVEMENT_" + ach_id.ToString());
            SteamUserStats.StoreStats();
            SteamUserStats.RequestCurrentStats();
        }
    }
}
