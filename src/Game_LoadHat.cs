/*
 * Spawns a hat as a child of this object. The hat id picks the prefab and its local position,
 * rotation and scale from parallel arrays, and id 0 means no hat. Start reads the id from the
 * party-mode config or from stored data. UpdateHat and UpdateHatLocked respawn from stored data
 * with the normal or the locked prefab. Update respawns from the current field when force_hat_test
 * is ticked.
 */
using UnityEngine;
using UnityEngine.UI;

public class Game_LoadHat : MonoBehaviour
{
    /// <summary>
    /// All five arrays are indexed by the same hat id, so they must line up and be long enough for
    /// every id used.
    /// </summary>
    public GameObject[] hat_array;
    public GameObject[] hat_locked_array;
    public Vector3[] hat_position;
    public Vector3[] hat_rotation;
    public Vector3[] hat_scale;
    public int selected_hat;

    public bool force_hat_test;
    public GameObject spawned_hat;
    // Use this for initialization
    void Start ()
    {
        if (Minigames_Player_Config.playing_partymode)
        {
            int id = Minigames_Player_Config.player_selected_character[Minigames_Player_Config.current_player_id];

            // Character ids 1 to 4 map to hats 3, 9, 2 and 5. Any other id, including 0, is used
            // as the hat id unchanged, so character 0 gives no hat.
            switch(id)
            {
                case 1:
                    id = 3;
                    break;

                case 2:
                    id = 9;
                    break;

                case 3:
                    id = 2;
                    break;

                case 4:
                    id = 5;
                    break;
            }

            selected_hat = id;

            // Party mode also replaces the win text with the points reward.
            GameObject.Find("Win_Level_Info").GetComponent<Text>().text = "+3 points !";
            GameObject.Find("Win_Level_Info_Shadow").GetComponent<Text>().text = "+3 points !";
        }
        else
        {
            selected_hat = Stored_Data.selected_hat;
        }

        // Start returns before the destroy below, so with id 0 any hat already assigned in
        // spawned_hat is kept.
        if(selected_hat == 0)
        {
            return;
        }

        // A delay of 0 removes the previous hat before the new one is created and positioned.
        Destroy(spawned_hat, 0);

        spawned_hat = Instantiate(hat_array[selected_hat], transform.position, transform.rotation, transform);
        spawned_hat.transform.localPosition = hat_position[selected_hat];
        spawned_hat.transform.localEulerAngles = hat_rotation[selected_hat];
        spawned_hat.transform.localScale = hat_scale[selected_hat];
	}
	
	// Update is called once per frame
	void Update ()
    {
		// A one-shot inspector toggle that is reset here, so each tick respawns the hat once.
		if(force_hat_test)
        {
            force_hat_test = false;
            // Unlike Start, the old hat is destroyed before the zero check, so setting the id to 0
            // clears the hat.
            Destroy(spawned_hat, 0);

            if (selected_hat == 0)
            {
                return;
            }

            spawned_hat = Instantiate(hat_array[selected_hat], transform.position, transform.rotation, transform);
            spawned_hat.transform.localPosition = hat_position[selected_hat];
            spawned_hat.transform.localEulerAngles = hat_rotation[selected_hat];
            spawned_hat.transform.localScale = hat_scale[selected_hat];
        }
	}

    /// <summary>
    /// Reloads the id from stored data. A stored 0 just removes the current hat.
    /// </summary>
    public void UpdateHat()
    {
        Destroy(spawned_hat, 0);
        selected_hat = Stored_Data.selected_hat;

        if (selected_hat == 0)
        {
            return;
        }

        spawned_hat = Instantiate(hat_array[selected_hat], transform.position, transform.rotation, transform);
        spawned_hat.transform.localPosition = hat_position[selected_hat];
        spawned_hat.transform.localEulerAngles = hat_rotation[selected_hat];
        spawned_hat.transform.localScale = hat_scale[selected_hat];
    }

    /// <summary>
    /// Same as UpdateHat but uses the locked prefab, while sharing the same position, rotation and
    /// scale arrays.
    /// </summary>
    public void UpdateHatLocked()
    {
        Destroy(spawned_hat, 0);
        selected_hat = Stored_Data.selected_hat;

        if (selected_hat == 0)
        {
            return;
        }

        spawned_hat = Instantiate(hat_locked_array[selected_hat], transform.position, transform.rotation, transform);
        spawned_hat.transform.localPosition = hat_position[selected_hat];
        spawned_hat.transform.localEulerAngles = hat_rotation[selected_hat];
        spawned_hat.transform.localScale = hat_scale[selected_hat];
    }
    }
