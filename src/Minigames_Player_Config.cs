/*
 * Runs party mode for up to four players. Players cycle through four characters on menu buttons,
 * each choice spawns a physics figure, and with two or more players an Enter control appears.
 * Entering builds a shuffled playlist of minigame scene names and resets scores, then a fade leads
 * into the PartyVoid scene. Each PartyVoid visit advances the level, shows whose turn it is,
 * waits, and loads the next minigame; when the playlist runs out it ranks players on a podium and
 * fades back to Menu. Static fields carry selections, colors, scores and progress across scene
 * loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Minigames_Player_Config : MonoBehaviour
{
	/// <summary>
	/// Live figure per player slot, indexed 1 to 4 like the static arrays; null means nothing is
	/// spawned for that slot, which SpawnPlayers uses to decide what to create.
	/// </summary>
	public GameObject[] spawned_selected_character;
	/// <summary>
	/// Indexed by character id from player_selected_character, so entries 1 to 4 are the four
	/// selectable characters.
	/// </summary>
	public GameObject[] character_prefabs;

	/// <summary>
	/// Number of FixedUpdate steps the PartyVoid scene holds before fading to the next minigame; at
	/// Unity's default 0.02 s fixed step that is about 5 seconds.
	/// </summary>
	private int in_void_wait = 250;
	/// <summary>
	/// Set by EnterPressed; Update loads PartyVoid once the Shadow fade reaches IDLE_A.
	/// </summary>
	private bool loading_menu_to_void;
	/// <summary>
	/// Set by Start in PartyVoid when a minigame is next; while it is false there, reaching IDLE_A
	/// returns to Menu instead.
	/// </summary>
	private bool loading_void_to_game;

	/// <summary>
	/// Enabled by Start and FinishScenePrep: entries 1 to 3 match the minigame family by first
	/// letter, and entries 4 to 6 are podium backgrounds.
	/// </summary>
	public GameObject[] showcase_array;
	/// <summary>
	/// Podium bodies by rank 1 to 3, tinted with the ranked player's color.
	/// </summary>
	public GameObject[] winning_dummies_bodies;

	/// <summary>
	/// Stage scene names; reshuffle reorders these static arrays in place, so their order carries
	/// over between runs.
	/// </summary>
	public static string[] sbs_names = new string[]
	{
		"sbs_stage1",
		"sbs_stage2",
		"sbs_stage3",
		"sbs_stage4",
		"sbs_stage5",
		"sbs_stage6",
		"sbs_stage7",
		"sbs_stage8",
		"sbs_stage9",
		"sbs_stage10",
	};

	public static string[] cc_names = new string[]
	{
		"cc_stage1",
		"cc_stage2",
		"cc_stage3",
		"cc_stage4",
		"cc_stage5",
		"cc_stage6",
		"cc_stage7",
		"cc_stage8",
		"cc_stage9",
		"cc_stage10",
	};

	public static string[] lof_names = new string[]
	{
		"lof_stage1",
		"lof_stage2",
		"lof_stage3",
		"lof_stage4",
		"lof_stage5",
		"lof_stage6",
		"lof_stage7",
		"lof_stage8",
		"lof_stage9",
		"lof_stage10",
	};

	/// <summary>
	/// Scene order for one run; slot 0 is never played because Start increments current_level
	/// before reading it, and the first slot left at "empty" ends the run.
	/// </summary>
	public static string[] generated_playlist = new string[]
	{
		"empty", // 0
		"empty", // 1
		"empty", // 2
		"empty", // 3
		"empty", // 4
		"empty", // 5
		"empty", // 6
		"empty", // 7
		"empty", // 8
		"empty", // 9
		"empty", // 10
		"empty", // 11
		"empty", // 12
		"empty", // 13
		"empty", // 14
		"empty", // 15
		"empty", // 16
		"empty", // 17
		"empty", // 18
		"empty", // 19
		"empty", // 20
		"empty", // 21
		"empty", // 22
		"empty", // 23
		"empty", // 24
		"empty", // 25
		"empty", // 26
		"empty", // 27
		"empty", // 28
		"empty", // 29
		"empty", // 30
	};

	/// <summary>
	/// Button labels indexed by character id; id 0 means the slot has no player.
	/// </summary>
	public static string[] character_names = new string[]
	{
		"empty slot", // 0
		"yellow", // 1
		"blue", // 2
		"green", // 3
		"purple", // 4
	};

	/// <summary>
	/// Character id per player slot 1 to 4, where 0 means not playing.
	/// </summary>
	public static int[] player_selected_character = new int[]
	{
		5, // 0
		0, // 1
		0, // 2
		0, // 3
		0, // 4
	};

	public static bool playing_partymode = false;

	/// <summary>
	/// Filled from each spawned figure's leg material, so later scenes can tint dummies without the
	/// figure.
	/// </summary>
	public static Color[] player_colors = new Color[] 
	{
		Color.white, // 0
		Color.white, // 1
		Color.white, // 2
		Color.white, // 3
		Color.white, // 4
	};

	/// <summary>
	/// current_level indexes generated_playlist; current_player_id is the slot whose turn is shown,
	/// cycled by GetNextPlayer.
	/// </summary>
	public static int current_level = 0;
	public static int current_player_id = 0;
	/// <summary>
	/// Per-slot scores; EnterPressed sets 1 for players and 0 for empty slots, and FinishScenePrep
	/// zeroes them while ranking.
	/// </summary>
	public static int[] player_scores = new int[]
	{
		500, // 0
		0, // 1
		0, // 2
		0, // 3
		0, // 4
	};

	/// <summary>
	/// Camera animator state that starts the closing fade on the results screen; FinishScenePrep
	/// sets it.
	/// </summary>
	string trigger_anim_state = "empty";

	// Buttons for players to chose their characters
	public void Character_Button_Pressed(int button_id)
	{
		// With all four slots filled every character is taken, so the search below would never
		// find a free one.
		if(spawned_selected_character[1] != null && spawned_selected_character[2] != null && spawned_selected_character[3] != null && spawned_selected_character[4] != null)
		{
			return;
		}

		// Cycles 1 to 4; from 0 (no player) the first press gives 1.
		player_selected_character[button_id]++;
		if(player_selected_character[button_id] == 5)
		{
			player_selected_character[button_id] = 1;
		}

		// If another slot already holds this character, press again to try the next one. Example:
		// slot 2 on 1 while slot 1 holds 2 steps to 2, clashes, and recurses to 3.
		for(int i = 1; i <= 4; i++)
		{
			if(button_id == i)
			{
				continue;
			}

			if(player_selected_character[button_id] == player_selected_character[i])
			{
				Character_Button_Pressed(button_id);
				return;
			}
		}

		// When a figure already exists for the old choice, release its constraints and joint so it
		// falls away under gravity with extra leg drag. Then drop the reference so SpawnPlayers
		// creates the new character.
		if(spawned_selected_character[button_id] == null)
		{
			// do not do any visual effect
		} else
		{
			GameObject character = spawned_selected_character[button_id];
			character.transform.Find("middle_part").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			if (character.transform.Find("spring_part"))
			{
				Destroy(character.transform.Find("spring_part").GetComponent<SpringJoint>());
			}
			foreach (Transform child in character.transform)
			{
				if (child.gameObject.GetComponent<Rigidbody>())
				{
					child.GetComponent<Rigidbody>().useGravity = true;
					child.GetComponent<Rigidbody>().drag = 0;
					child.GetComponent<Rigidbody>().angularDrag = 0;
				}
			}
			if (character.transform.Find("leg_part"))
			{
				character.transform.Find("leg_part").GetComponent<Rigidbody>().drag = 5;
			}
			if (character.transform.Find("leg_part2"))
			{
				character.transform.Find("leg_part2").GetComponent<Rigidbody>().drag = 5;
			}

			spawned_selected_character[button_id] = null;
		}

		// Refresh labels and Enter visibility, then spawn figures for any selected slot without
		// one.
		UpdateButtons();
		SpawnPlayers();
	}

	/// <summary>
	/// Clears a slot, so id 0 shows "empty slot" and stops counting as a player; any figure falls
	/// away as in Character_Button_Pressed, and nothing is respawned.
	/// </summary>
	public void Character_Button_Remove(int button_id)
	{
		player_selected_character[button_id] = 0;

		if (spawned_selected_character[button_id] == null)
		{
			// do not do any visual effect
		} else
		{
			GameObject character = spawned_selected_character[button_id];
			character.transform.Find("middle_part").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			if (character.transform.Find("spring_part"))
			{
				Destroy(character.transform.Find("spring_part").GetComponent<SpringJoint>());
			}
			foreach (Transform child in character.transform)
			{
				if (child.gameObject.GetComponent<Rigidbody>())
				{
					child.GetComponent<Rigidbody>().useGravity = true;
					child.GetComponent<Rigidbody>().drag = 0;
					child.GetComponent<Rigidbody>().angularDrag = 0;
				}
			}
			if (character.transform.Find("leg_part"))
			{
				character.transform.Find("leg_part").GetComponent<Rigidbody>().drag = 5;
			}
			if (character.transform.Find("leg_part2"))
			{
				character.transform.Find("leg_part2").GetComponent<Rigidbody>().drag = 5;
			}
			spawned_selected_character[button_id] = null;
		}

		UpdateButtons();
	}

	/// <summary>
	/// Reads each button's label from character_names by the slot's character id, then re-checks
	/// the Enter control.
	/// </summary>
	public void UpdateButtons()
	{
		GameObject.Find("Player1_Button").transform.Find("Text").GetComponent<Text>().text = character_names[player_selected_character[1]];
		GameObject.Find("Player2_Button").transform.Find("Text").GetComponent<Text>().text = character_names[player_selected_character[2]];
		GameObject.Find("Player3_Button").transform.Find("Text").GetComponent<Text>().text = character_names[player_selected_character[3]];
		GameObject.Find("Player4_Button").transform.Find("Text").GetComponent<Text>().text = character_names[player_selected_character[4]];

		EvaulateEnter();
	}

	public void SpawnPlayers()
	{
		for(int i = 1; i <= 4; i++)
		{
			if(player_selected_character[i] != 0 && spawned_selected_character[i] == null)
			{
				// The prefab is chosen by character id, and the leg color is stored so PartyVoid
				// scenes can reproduce it.
				GameObject char_obj_spawn = Instantiate(character_prefabs[player_selected_character[i]], null);
				spawned_selected_character[i] = char_obj_spawn;
				player_colors[i] = char_obj_spawn.transform.Find("leg_part").GetComponent<Renderer>().material.color;
			}
		}
	}

	/// <summary>
	/// Shows the Enter control with two or more players and hides it below two; the state checks
	/// keep the show or hide animation from restarting once it has settled.
	/// </summary>
	public void EvaulateEnter()
	{
		int players = 0;
		if (player_selected_character[1] != 0)
		{
			players++;
		}
		if (player_selected_character[2] != 0)
		{
			players++;
		}
		if (player_selected_character[3] != 0)
		{
			players++;
		}
		if (player_selected_character[4] != 0)
		{
			players++;
		}

		if (players >= 2)
		{
			if (GameObject.Find("PartyMode_Enter").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIHiddenEnter"))
			{
				GameObject.Find("PartyMode_Enter").GetComponent<Animator>().Play("CareerUIShowEnter");
			}
		}
		if(players < 2)
		{
			if (GameObject.Find("PartyMode_Enter").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIShownEnter"))
			{
				GameObject.Find("PartyMode_Enter").GetComponent<Animator>().Play("CareerUIHideEnter");
			}
		}
	}

	/// <summary>
	/// Example with 3 players: slots 1-3 sbs, 4-6 lof, 7-9 cc, 10-12 sbs, 13-15 lof, 16-18 cc, and
	/// slot 19 stays "empty" to trigger the results screen.
	/// </summary>
	public void CreatePlaylist()
	{
		// Clearing first makes a run with fewer players than the last one still end at the right
		// slot.
		for(int i = 1; i <= 30; i++)
		{
			generated_playlist[i] = "empty";
		}

		reshuffle(sbs_names); reshuffle(lof_names); reshuffle(cc_names);

		int players = CountPlayers();
		for(int i = 1; i <= players; i++)
		{
			generated_playlist[i] = sbs_names[i];
		}
		for(int i = 1; i <= players; i++)
		{
			generated_playlist[players + i] = lof_names[i];
		}
		for(int i = 1; i <= players; i++)
		{
			generated_playlist[(players * 2) + i] = cc_names[i];
		}
		for (int i = 1; i <= players; i++)
		{
			generated_playlist[(players * 3) + i] = sbs_names[i+players];
		}
		for (int i = 1; i <= players; i++)
		{
			generated_playlist[(players * 4) + i] = lof_names[i+players];
		}
		for (int i = 1; i <= players; i++)
		{
			generated_playlist[(players * 5) + i] = cc_names[i+players];
		}
	}

	/// <summary>
	/// Partial Fisher–Yates shuffle: each position from 0 through the player count swaps with a
	/// random position at or after it, so entries there are drawn without repetition.
	/// </summary>
	void reshuffle(string[] texts)
    {
		for (int i = 0, count = CountPlayers(); i < count + 1; i++)
		{
			string temp = texts[i];
			int randomIndex = UnityEngine.Random.Range(i, texts.Length);
			texts[i] = texts[randomIndex];
			texts[randomIndex] = temp;
		}
	}

	/// <summary>
	/// Acts only when the Enter control is fully shown, which EvaulateEnter allows with two or more
	/// players.
	/// </summary>
	public void EnterPressed()
	{
		if (GameObject.Find("PartyMode_Enter").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIShownEnter"))
		{
			CreatePlaylist();

			// current_player_id 0 lets the first GetNextPlayer call land on the lowest selected
			// slot.
			current_level = 0;
			current_player_id = 0;

			// Each joining player starts on 1 point, and empty slots on 0.
			if(player_selected_character[1] == 0)
			{
				player_scores[1] = 0;
			} else
			{
				player_scores[1] = 1;
			}

			if (player_selected_character[2] == 0)
			{
				player_scores[2] = 0;
			}
			else
			{
				player_scores[2] = 1;
			}

			if (player_selected_character[3] == 0)
			{
				player_scores[3] = 0;
			}
			else
			{
				player_scores[3] = 1;
			}

			if (player_selected_character[4] == 0)
			{
				player_scores[4] = 0;
			}
			else
			{
				player_scores[4] = 1;
			}

			playing_partymode = true;
			// Hides the menu UI and starts the Shadow fade; Update loads PartyVoid when the fade
			// reaches IDLE_A.
			GameObject.Find("MinigamesEverythingElse").GetComponent<Animator>().Play("CareerUIHide");
			GameObject.Find("PartyMode_Enter").GetComponent<Animator>().Play("CareerUIHideEnter");
			GameObject.Find("MinigamesPlayers").GetComponent<Animator>().Play("MinigamesPlayerUIHide");
			GameObject.Find("Shadow").GetComponent<Animator>().Play("FadeIn");

			loading_menu_to_void = true;
		}
	}

	/// <summary>
	/// Number of slots 1 to 4 with a character, from 0 to 4.
	/// </summary>
	public int CountPlayers()
	{
		int players = 0;
		if (player_selected_character[1] != 0)
		{
			players++;
		}
		if (player_selected_character[2] != 0)
		{
			players++;
		}
		if (player_selected_character[3] != 0)
		{
			players++;
		}
		if (player_selected_character[4] != 0)
		{
			players++;
		}
		return players;
	}

	/// <summary>
	/// Advances to the next selected slot, wrapping from 4 to 1 and recursing over empty slots, so
	/// it needs at least one selected slot to stop. Example: with slots 2 and 4 playing, current 4
	/// steps to 1, which is empty, then to 2.
	/// </summary>
	void GetNextPlayer()
	{
		current_player_id++;
		if (current_player_id == 5)
		{
			current_player_id = 1;
		}

		if (player_selected_character[current_player_id] != 0)
		{
			//do nothing
		} else
		{
			GetNextPlayer();
			return;
		}
	}

	void Update()
	{
		// In Menu, wait for the fade to finish before switching scenes.
		if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Menu")) {
			if (loading_menu_to_void)
			{
				if (GameObject.Find("Shadow").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("IDLE_A"))
				{
					loading_menu_to_void = false;

					SceneManager.LoadScene("PartyVoid");
				}
			}
		}

		if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("PartyVoid"))
		{
			if (loading_void_to_game)
			{
				if (GameObject.Find("Shadow").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("IDLE_A"))
				{
					// Loads the minigame named at current_level once the fade out reaches IDLE_A.
					SceneManager.LoadScene(generated_playlist[current_level]);
				}
			}

			// Results screen: when the camera reaches the state set by FinishScenePrep, fade out.
			if (GameObject.Find("Main Camera").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(trigger_anim_state))
			{
				if (GameObject.Find("Shadow").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("IDLE"))
				{
					GameObject.Find("Shadow").GetComponent<Animator>().Play("FadeIn");
				}
			}

			// With no minigame queued, the finished fade ends the run and flags MenuOrganizer that
			// the menu is entered from party mode.
			if (!loading_void_to_game)
			{
				if (GameObject.Find("Shadow").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("IDLE_A"))
				{
					playing_partymode = false;

					MenuOrganizer.party_to_menu_exit = true;
					SceneManager.LoadScene("Menu");
				}
			}
		}
	}

	/// <summary>
	/// Counts in_void_wait down only while Shadow is IDLE, then starts the fade that Update turns
	/// into the scene load.
	/// </summary>
	void FixedUpdate()
	{
		if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("PartyVoid"))
		{
			if (loading_void_to_game)
			{
				if (GameObject.Find("Shadow").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("IDLE"))
				{
					if (in_void_wait <= 0)
					{
						GameObject.Find("Shadow").GetComponent<Animator>().Play("FadeIn");
					} else
					{
						in_void_wait--;
					}
				}
			}
		}
	}

	/// <summary>
	/// Each PartyVoid load moves to the next playlist slot and turn, then picks the showcase from
	/// the scene name's first letter: s, l or c for minigame families, e for the "empty" end
	/// marker.
	/// </summary>
	void Start()
	{
		if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("PartyVoid"))
		{
			current_level++;
			GetNextPlayer();

			// show players with character

			if(generated_playlist[current_level][0] == 's')
			{
				showcase_array[1].SetActive(true);
			}
			if (generated_playlist[current_level][0] == 'l')
			{
				showcase_array[2].SetActive(true);
			}
			if (generated_playlist[current_level][0] == 'c')
			{
				showcase_array[3].SetActive(true);
			}

			if (generated_playlist[current_level][0] == 'e')
			{
				FinishScenePrep();
				return;
			}

			// Tints the dummy with the current player's color and enables the helmet for their
			// character id 1 to 4.
			foreach (Transform child in GameObject.Find("character_dummy").transform)
			{
				child.GetComponent<Renderer>().material.color = player_colors[current_player_id];
			}

			if (player_selected_character[current_player_id] == 1)
			{
				GameObject.Find("viking_helmet").GetComponent<Renderer>().enabled = true;
			}
			if (player_selected_character[current_player_id] == 2)
			{
				GameObject.Find("spaceman_helmet").GetComponent<Renderer>().enabled = true;
			}
			if (player_selected_character[current_player_id] == 3)
			{
				GameObject.Find("climber_helmet").GetComponent<Renderer>().enabled = true;
			}
			if (player_selected_character[current_player_id] == 4)
			{
				GameObject.Find("spy_helmet").GetComponent<Renderer>().enabled = true;
			}

			// Lets FixedUpdate run the wait and Update load the minigame.
			loading_void_to_game = true;
		}
	}

	/// <summary>
	/// Builds the podium: two backgrounds for two players, three otherwise, plus the matching
	/// camera state for the closing fade.
	/// </summary>
	public void FinishScenePrep()
	{
		// show showcase background

		if(CountPlayers() == 2)
        {
			showcase_array[4].SetActive(true);
			showcase_array[5].SetActive(true);

			trigger_anim_state = "camera_partymode_win2";
        } else
        {
			showcase_array[4].SetActive(true);
			showcase_array[5].SetActive(true);
			showcase_array[6].SetActive(true);

			trigger_anim_state = "camera_partymode_win3";
		}

		// show only players with max points and the characters they selected

		for(int i = 1; i <= CountPlayers(); i++)
		{
			int id = GetBestScoreID();

			GameObject.Find("Points_"+ i +"_text").GetComponent<TextMesh>().text = player_scores[id] + " points!";

			GameObject.Find("Points_" + i + "_text_shadow").GetComponent<TextMesh>().text = player_scores[id] + " points!";

			foreach (Transform child in winning_dummies_bodies[i].transform)
			{
				child.GetComponent<Renderer>().material.color = player_colors[id];
			}

			if (player_selected_character[id] == 1)
			{
				GameObject.Find("viking_helmet"+i).GetComponent<Renderer>().enabled = true;
			}
			if (player_selected_character[id] == 2)
			{
				GameObject.Find("spaceman_helmet"+i).GetComponent<Renderer>().enabled = true;
			}
			if (player_selected_character[id] == 3)
			{
				GameObject.Find("climber_helmet"+i).GetComponent<Renderer>().enabled = true;
			}
			if (player_selected_character[id] == 4)
			{
				GameObject.Find("spy_helmet"+i).GetComponent<Renderer>().enabled = true;
			}

			player_scores[id] = 0;
		}

		// re-enable camera animator to start animation

		GameObject.Find("Main Camera").GetComponent<Animator>().enabled = true;
	}

	/// <summary>
	/// Returns the slot 1 to 4 with the highest score; ties go to the lowest slot because slots are
	/// checked in order.
	/// </summary>
	public int GetBestScoreID()
    {
		if (player_scores[1] >= player_scores[2] && player_scores[1] >= player_scores[3] && player_scores[1] >= player_scores[4])
		{
			return 1;
		}
		if (player_scores[2] >= player_scores[1] && player_scores[2] >= player_scores[3] && player_scores[2] >= player_scores[4])
		{
			return 2;
		}
		if (player_scores[3] >= player_scores[2] && player_scores[3] >= player_scores[1] && player_scores[3] >= player_scores[4])
		{
			return 3;
		}
		if (player_scores[4] >= player_scores[2] && player_scores[4] >= player_scores[3] && player_scores[4] >= player_scores[1])
		{
			return 4;
		}

		return 50;
	}
}
