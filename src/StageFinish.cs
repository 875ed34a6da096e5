/*
 * Ends a stage when the Player enters this trigger. OnTriggerEnter sets passed_finish, plays a
 * sound, may show the WinMessage and saves the next unlocked stage. FixedUpdate then follows a
 * chain of animator states: once delay_time runs out the WinMessage shows, one second after it
 * reaches CareerUIShownPreview the Shadow fades to black, and once Shadow is IDLE_black the scene
 * changes. In party mode the current player gains 3 points and PartyVoid loads; otherwise
 * MenuOrganizer flags and rewards are set and Menu loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StageFinish : MonoBehaviour {

	public bool passed_finish;
	public float delay_time;
	public string challenge_category = "challenges_page_1_unlocked";

	public int stage_number = 1;

	private float time_to_load = 1;

	public bool restart_lock;

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {

		if (passed_finish){


			// delay_time falls by 0.05 per fixed step whatever the step length, so 1.0 gives about
			// 20 steps before the message plays; a start value of 0 skips this and leaves the
			// showing to OnTriggerEnter.
			if (delay_time > 0){
				delay_time-=0.05f;

				if (delay_time <= 0){
					GameObject.Find ("WinMessage").GetComponent<Animator>().Play("CareerUIShowPreview");
				}


			}

			if (GameObject.Find ("WinMessage").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIShownPreview")){

				// time_to_load starts at 1 and counts real seconds, so the fade begins about one
				// second after the message reaches its shown state.
				time_to_load -= Time.fixedDeltaTime;

				if (time_to_load <= 0){
					// The IDLE_clear check keeps BlackIn from being restarted on every later step
					// while the fade runs.
					if (GameObject.Find ("Shadow").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("IDLE_clear")){ //Load level
					GameObject.Find("Shadow").GetComponent<Animator>().Play("BlackIn");
					GameObject.Find("Main Camera").GetComponent<SFX_Controlls>().sound_fadeout_challenges = true;
					}


				}
								
			}


			if (GameObject.Find ("Shadow").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("IDLE_black")){ // Shadow fully loaded


				if (Minigames_Player_Config.playing_partymode){
					Minigames_Player_Config.player_scores[Minigames_Player_Config.current_player_id]+= 3;
					SceneManager.LoadScene ("PartyVoid");
				} else{

					// Only stage 10 grants rewards, chosen by challenge_category; the first win
					// also saves a won flag and sets a MenuOrganizer won flag, while a repeat sets
					// challenge_level_finish instead.
					if (stage_number == 10){ //unlockable trigger
												
						if (challenge_category == "challenges_page_1_unlocked"){
							if (PlayerPrefs.GetInt ("challenge_1_won") == 0){
								MenuOrganizer.challenge_level_won_1 = true;
								PlayerPrefs.SetInt ("challenge_1_won",1);
								Unlockables.UnlockShit(20); //unlockable jojo

								GameAchievements.Achievements_unlock(15); //achievement
							}else{
								MenuOrganizer.challenge_level_finish = true;
								Unlockables.UnlockShit(20); //unlockable jojo

								GameAchievements.Achievements_unlock(15); //achievement
							}

						}

						if (challenge_category == "challenges_page_2_unlocked"){
							if (PlayerPrefs.GetInt ("challenge_2_won") == 0){
								MenuOrganizer.challenge_level_won_2 = true;
								PlayerPrefs.SetInt ("challenge_2_won",1);
								Unlockables.UnlockShit(30); //unlockable golem
								GameAchievements.Achievements_unlock(16); //achievement
							}else{
								MenuOrganizer.challenge_level_finish = true;
								Unlockables.UnlockShit(30); //unlockable golem
								GameAchievements.Achievements_unlock(16); //achievement
							}
						}

						if (challenge_category == "challenges_page_3_unlocked"){
							if (PlayerPrefs.GetInt ("challenge_3_won") == 0){
								MenuOrganizer.challenge_level_won_3 = true;
								PlayerPrefs.SetInt ("challenge_3_won",1);
								Unlockables.UnlockShit(40);  //unlockable sham
								GameAchievements.Achievements_unlock(17); //achievement
							}else{
								MenuOrganizer.challenge_level_finish = true;
								Unlockables.UnlockShit(40);  //unlockable sham
								GameAchievements.Achievements_unlock(17); //achievement
							}
						}

					} else{
						MenuOrganizer.challenge_level_finish = true;
					}

					SceneManager.LoadScene ("Menu");

				}
				// The scene switches only at the end of the frame, so no later fixed step of a
				// slow frame may give the points or rewards again.
				enabled = false;
				
				
			}


		}



	}


	
	void OnTriggerEnter (Collider other) { //if player touches finish
		if (!restart_lock && other.tag == "Player" && !passed_finish){
			passed_finish = true;
			GameObject.Find("SFX-badum").GetComponent<AudioSource>().Play();

			if (delay_time == 0){ //if no delay, play immediatelly
				GameObject.Find ("WinMessage").GetComponent<Animator>().Play("CareerUIShowPreview");
			}
			
			// Progress advances only from the latest unlocked stage: saved 3 with stage_number 3
			// becomes 4, replaying stage 2 leaves 4, and a saved 10 stays 10.
			if (PlayerPrefs.GetInt(challenge_category) != 10 && PlayerPrefs.GetInt(challenge_category) == stage_number){ //unlocks next level
				PlayerPrefs.SetInt (challenge_category,stage_number+1); 
			}
			
		}
	}

	void OnDrawGizmosSelected() {
		Gizmos.color = new Color(1,0,0,0.5f);
		Gizmos.DrawCube(transform.position, transform.lossyScale);
	}
	
}
