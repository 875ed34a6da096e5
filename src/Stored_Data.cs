/*
 * Holds player settings and progress in static fields that are read from and written to
 * PlayerPrefs, so the values persist across scenes and runs. Awake calls LoadEverything once per
 * process; it copies saved settings into the statics and writes a default for each absent key.
 * Start then pushes the statics into any sliders found in the scene and applies the volumes
 * through UpdateMusicSFX. The Save methods read a slider back, store its value and reapply audio.
 * Setting delete_all_data makes Update rewrite every key to a reset value.
 */
using UnityEngine;

public class Stored_Data : MonoBehaviour {

	/// <summary>
	/// Static, so every instance and scene shares them; LoadEverything replaces these starting
	/// values on the first Awake.
	/// </summary>
	public static float sfx_volume = 1f;
	public static float music_volume = 1f;
	public static float sensitivity = 0.5f;
	public static int unlocked_levels = 1;

	public static int selected_hat = 1;
	public static int selected_color = 17;

	public static int overall_hat_count = 11;

	/// <summary>
	/// Inspector flag; while it is true, Update resets every saved key each frame.
	/// </summary>
	public bool delete_all_data;

	/// <summary>
	/// Static, so it survives scene loads: only the first Stored_Data to wake in a run loads from
	/// PlayerPrefs, and later ones reuse the statics.
	/// </summary>
	public static bool load_awake_only_once_check = true;

	/// <summary>
	/// Awake runs before any Start, so the slider values set in Start already reflect saved data.
	/// </summary>
	void Awake(){
		if (load_awake_only_once_check){
			load_awake_only_once_check = false;
			LoadEverything ();
		}
	}


	// Use this for initialization
	void Start () {

		// Each slider is optional; a scene without one skips it.
		if (GameObject.Find("SFX_slider")){
			GameObject.Find ("SFX_slider").GetComponent<UnityEngine.UI.Slider>().value = sfx_volume;
		}

		if (GameObject.Find("MUSIC_slider")){
			GameObject.Find ("MUSIC_slider").GetComponent<UnityEngine.UI.Slider>().value = music_volume;
		}

		if (GameObject.Find("SENSITIVITY_slider")){
			GameObject.Find ("SENSITIVITY_slider").GetComponent<UnityEngine.UI.Slider>().value = sensitivity;
		}

		// Unlike the load in Awake, this runs in every scene where the component starts, so each
		// scene's audio sources get the stored volumes.
		UpdateMusicSFX ();

	}
	
	// Update is called once per frame
	void Update () {
	
		// The reset runs on every Update while the flag stays true, and it writes only
		// PlayerPrefs; the static fields keep their values until a new run loads again.
		if (delete_all_data){
			
			// These reset values differ from some of LoadEverything's defaults: music is 0.85 and
			// sensitivity 0.4 here, against 1 and 0.5 there.
			PlayerPrefs.SetFloat("sfx_volume", 1);
			PlayerPrefs.SetFloat("music_volume", 0.85f);
			PlayerPrefs.SetFloat("sensitivity", 0.4f);
			
			PlayerPrefs.SetInt("unlocked_levels", 1);
			PlayerPrefs.SetInt("selected_hat", 1);
			PlayerPrefs.SetInt("selected_color", 17);

			PlayerPrefs.SetInt("challenges_page_1_unlocked", 1);
			PlayerPrefs.SetInt("challenges_page_2_unlocked", 1);
			PlayerPrefs.SetInt("challenges_page_3_unlocked", 1);
			
			PlayerPrefs.SetInt("challenge_1_won", 0);
			PlayerPrefs.SetInt("challenge_2_won", 0);
			PlayerPrefs.SetInt("challenge_3_won", 0);
			PlayerPrefs.SetInt("story_won", 0);
			PlayerPrefs.SetInt("story_achievement", 0);

			PlayerPrefs.SetInt("time_s1", 0);
			PlayerPrefs.SetInt("time_s2", 0);
			PlayerPrefs.SetInt("time_s3", 0);
			PlayerPrefs.SetInt("time_s4", 0);
			PlayerPrefs.SetInt("time_s5", 0);
			PlayerPrefs.SetInt("time_s6", 0);
			PlayerPrefs.SetInt("time_s7", 0);
			PlayerPrefs.SetInt("time_s8", 0);
			PlayerPrefs.SetInt("time_s9", 0);
			PlayerPrefs.SetInt("time_s10", 0);
			PlayerPrefs.SetInt("time_s11", 0);
			PlayerPrefs.SetInt("time_s12", 0);
			PlayerPrefs.SetInt("time_s13", 0);
			PlayerPrefs.SetInt("time_s14", 0);

			PlayerPrefs.SetInt("hat_1", 1);
			PlayerPrefs.SetInt("hat_2", 0);
			PlayerPrefs.SetInt("hat_3", 0);
			PlayerPrefs.SetInt("hat_4", 0);
			PlayerPrefs.SetInt("hat_5", 0);
			PlayerPrefs.SetInt("hat_6", 0);
			PlayerPrefs.SetInt("hat_7", 0);
			PlayerPrefs.SetInt("hat_8", 0);
			PlayerPrefs.SetInt("hat_9", 0);
			PlayerPrefs.SetInt("hat_10", 0);
			PlayerPrefs.SetInt("hat_11", 0);
			PlayerPrefs.SetInt("hat_12", 0);
			PlayerPrefs.SetInt("hat_13", 0);
			PlayerPrefs.SetInt("hat_14", 0);
			PlayerPrefs.SetInt("hat_15", 0);

			PlayerPrefs.SetInt("welcome_message_played",0);
			PlayerPrefs.SetInt("character_message_played",0);
			PlayerPrefs.SetInt("challenges_message_played",0);
			PlayerPrefs.SetInt("tutorial_mouse_message_played",0);
			PlayerPrefs.SetInt("tutorial_joystick_message_played",0);
			PlayerPrefs.SetInt("party_message_played",0);
			PlayerPrefs.SetInt("tutorial_stage2_message_played",0);
			PlayerPrefs.SetInt("tutorial_stage3_message_played",0);

			PlayerPrefs.SetInt("options_aa",1);
			PlayerPrefs.SetInt("options_ed",1);
			PlayerPrefs.SetInt("options_dof",1);
			PlayerPrefs.SetInt("options_ao",1);
			PlayerPrefs.SetInt("options_xam",1);
			PlayerPrefs.SetInt("options_yam",1);
			PlayerPrefs.SetInt("options_xag",1);
			PlayerPrefs.SetInt("options_yag",1);

			PlayerPrefs.SetInt("options_gui", 1);

		
		}

	}

	/// <summary>
	/// Each block follows one pattern: if the key exists, its value is read into a static or left
	/// alone; otherwise a default is written, so later GetInt and GetFloat calls find it.
	/// </summary>
	void LoadEverything(){

		if (PlayerPrefs.HasKey("sfx_volume")){
			sfx_volume = PlayerPrefs.GetFloat("sfx_volume");
		} else{
			sfx_volume = 1;
			PlayerPrefs.SetFloat("sfx_volume", sfx_volume);
		}

		if (PlayerPrefs.HasKey("music_volume")){
			music_volume = PlayerPrefs.GetFloat("music_volume");
		} else{
			music_volume = 1;
			PlayerPrefs.SetFloat("music_volume", music_volume);
		}

		if (PlayerPrefs.HasKey("sensitivity")){
			sensitivity = PlayerPrefs.GetFloat("sensitivity");
		} else{
			sensitivity = 0.5f;
			PlayerPrefs.SetFloat("sensitivity", sensitivity);
		}

		if (PlayerPrefs.HasKey("unlocked_levels")){
			unlocked_levels = PlayerPrefs.GetInt ("unlocked_levels");
		} else{
			unlocked_levels = 1;
			PlayerPrefs.SetInt("unlocked_levels",unlocked_levels);
		}

		// Level selection starts on the highest unlocked level, whether it was loaded or just
		// defaulted to 1.
		Level_selection.current_stage = unlocked_levels;


		// Empty branches keep an existing value; only missing keys are seeded.
		if (PlayerPrefs.HasKey("challenges_page_1_unlocked")){
			
		} else{
			PlayerPrefs.SetInt("challenges_page_1_unlocked",1);
		}

		if (PlayerPrefs.HasKey("challenges_page_2_unlocked")){

		} else{
			PlayerPrefs.SetInt("challenges_page_2_unlocked",1);
		}

		if (PlayerPrefs.HasKey("challenges_page_3_unlocked")){
			
		} else{
			PlayerPrefs.SetInt("challenges_page_3_unlocked",1);
		}

		if (PlayerPrefs.HasKey("challenge_1_won")){
			
		} else{
			PlayerPrefs.SetInt("challenge_1_won",0);
		}

		if (PlayerPrefs.HasKey("challenge_2_won")){
			
		} else{
			PlayerPrefs.SetInt("challenge_2_won",0);
		}

		if (PlayerPrefs.HasKey("challenge_3_won")){
			
		} else{
			PlayerPrefs.SetInt("challenge_3_won",0);
		}

		if (PlayerPrefs.HasKey("story_won")){
			
		} else{
			PlayerPrefs.SetInt("story_won",0);
		}

		if (PlayerPrefs.HasKey("story_achievement")){
			
		} else{
			PlayerPrefs.SetInt("story_achievement",0);
		}

		if (PlayerPrefs.HasKey("welcome_message_played")){
			
		} else{
			PlayerPrefs.SetInt("welcome_message_played",0);
		}

		if (PlayerPrefs.HasKey("character_message_played")){
			
		} else{
			PlayerPrefs.SetInt("character_message_played",0);
		}

		if (PlayerPrefs.HasKey("party_message_played")){
			
		} else{
			PlayerPrefs.SetInt("party_message_played",0);
		}

		if (PlayerPrefs.HasKey("challenges_message_played")){
			
		} else{
			PlayerPrefs.SetInt("challenges_message_played",0);
		}

		if (PlayerPrefs.HasKey("tutorial_mouse_message_played")){
			
		} else{
			PlayerPrefs.SetInt("tutorial_mouse_message_played",0);
		}

		if (PlayerPrefs.HasKey("tutorial_joystick_message_played")){
			
		} else{
			PlayerPrefs.SetInt("tutorial_joystick_message_played",0);
		}

		if (PlayerPrefs.HasKey("tutorial_stage3_message_played")){
			
		} else{
			PlayerPrefs.SetInt("tutorial_stage3_message_played",0);
		}

		if (PlayerPrefs.HasKey("tutorial_stage2_message_played")){
			
		} else{
			PlayerPrefs.SetInt("tutorial_stage2_message_played",0);
		}


		if (PlayerPrefs.HasKey("options_aa")){
			
		} else{
			PlayerPrefs.SetInt("options_aa",1);
		}

		if (PlayerPrefs.HasKey("options_ed")){
			
		} else{
			PlayerPrefs.SetInt("options_ed",1);
		}

		if (PlayerPrefs.HasKey("options_dof")){
			
		} else{
			PlayerPrefs.SetInt("options_dof",1);
		}

		if (PlayerPrefs.HasKey("options_ao")){
			
		} else{
			PlayerPrefs.SetInt("options_ao",1);
		}

		if (PlayerPrefs.HasKey("options_xam")){
			
		} else{
			PlayerPrefs.SetInt("options_xam",1);
		}

		if (PlayerPrefs.HasKey("options_yam")){
			
		} else{
			PlayerPrefs.SetInt("options_yam",1);
		}

		if (PlayerPrefs.HasKey("options_xag")){
			
		} else{
			PlayerPrefs.SetInt("options_xag",1);
		}

		if (PlayerPrefs.HasKey("options_yag")){
			
		} else{
			PlayerPrefs.SetInt("options_yag",1);
		}

		if (PlayerPrefs.HasKey("options_gui")){
			
		} else{
			PlayerPrefs.SetInt("options_gui",1);
		}


		
		// Whether time_s1 exists decides for all fourteen times; if time_s1 is present, any
		// missing later key stays unset and GetInt returns 0 for it.
		if (PlayerPrefs.HasKey("time_s1")){
			
		} else{
			
			PlayerPrefs.SetInt("time_s1", 0);
			PlayerPrefs.SetInt("time_s2", 0);
			PlayerPrefs.SetInt("time_s3", 0);
			PlayerPrefs.SetInt("time_s4", 0);
			PlayerPrefs.SetInt("time_s5", 0);
			PlayerPrefs.SetInt("time_s6", 0);
			PlayerPrefs.SetInt("time_s7", 0);
			PlayerPrefs.SetInt("time_s8", 0);
			PlayerPrefs.SetInt("time_s9", 0);
			PlayerPrefs.SetInt("time_s10", 0);
			PlayerPrefs.SetInt("time_s11", 0);
			PlayerPrefs.SetInt("time_s12", 0);
			PlayerPrefs.SetInt("time_s13", 0);
			PlayerPrefs.SetInt("time_s14", 0);
			
		}

		// The same kind of gate applies to hats: hat_1 decides for all fifteen, and a fresh save
		// starts with only hat_1 set to 1.
		if (PlayerPrefs.HasKey("hat_1")){
			
		} else{
			
			PlayerPrefs.SetInt("hat_1", 1);
			PlayerPrefs.SetInt("hat_2", 0);
			PlayerPrefs.SetInt("hat_3", 0);
			PlayerPrefs.SetInt("hat_4", 0);
			PlayerPrefs.SetInt("hat_5", 0);
			PlayerPrefs.SetInt("hat_6", 0);
			PlayerPrefs.SetInt("hat_7", 0);
			PlayerPrefs.SetInt("hat_8", 0);
			PlayerPrefs.SetInt("hat_9", 0);
			PlayerPrefs.SetInt("hat_10", 0);
			PlayerPrefs.SetInt("hat_11", 0);
			PlayerPrefs.SetInt("hat_12", 0);
			PlayerPrefs.SetInt("hat_13", 0);
			PlayerPrefs.SetInt("hat_14", 0);
			PlayerPrefs.SetInt("hat_15", 0);

			
		}

		if (PlayerPrefs.HasKey("selected_hat")){
			selected_hat = PlayerPrefs.GetInt ("selected_hat");
		} else{
			selected_hat = 1;
			PlayerPrefs.SetInt("selected_hat",selected_hat);
		}

		if (PlayerPrefs.HasKey("selected_color")){
			selected_color = PlayerPrefs.GetInt ("selected_color");
		} else{
			selected_color = 17;
			PlayerPrefs.SetInt("selected_color",selected_color);
		}

	}

	/// <summary>
	/// Sets each child AudioSource under SFX_ENVIRONMENT and SFX_GUI to sfx_volume, and the
	/// SFX-music source to music_volume; any group missing from the scene is skipped.
	/// </summary>
	public void UpdateMusicSFX(){


		if (GameObject.Find("SFX_ENVIRONMENT")){
			foreach (Transform child in GameObject.Find("SFX_ENVIRONMENT").transform) {
				child.GetComponent<AudioSource>().volume = sfx_volume;
			}
		}

		   
		if (GameObject.Find("SFX_GUI")){
			foreach (Transform child in GameObject.Find("SFX_GUI").transform) {
				child.GetComponent<AudioSource>().volume = sfx_volume;
			}
		}


		if (GameObject.Find("SFX-music")){
			GameObject.Find("SFX-music").GetComponent<AudioSource>().volume = music_volume;
		
		}


	}

	/// <summary>
	/// Reads the slider, stores the value in the static and PlayerPrefs, then reapplies audio; it
	/// does nothing if SFX_slider is absent.
	/// </summary>
	public void SaveSFX(){
		if (GameObject.Find("SFX_slider")){
			sfx_volume = GameObject.Find ("SFX_slider").GetComponent<UnityEngine.UI.Slider>().value;
			PlayerPrefs.SetFloat("sfx_volume", sfx_volume);
			UpdateMusicSFX();
		}
	}

	public void SaveMUSIC(){
		if (GameObject.Find("MUSIC_slider")){
			music_volume = GameObject.Find ("MUSIC_slider").GetComponent<UnityEngine.UI.Slider>().value;
			PlayerPrefs.SetFloat("music_volume", music_volume);
			UpdateMusicSFX();
		}
	}

	/// <summary>
	/// Unlike the volume savers, this one stores its value without calling UpdateMusicSFX.
	/// </summary>
	public void SaveSENSITIVITY(){
		if (GameObject.Find("SENSITIVITY_slider")){
			sensitivity = GameObject.Find ("SENSITIVITY_slider").GetComponent<UnityEngine.UI.Slider>().value;
			PlayerPrefs.SetFloat("sensitivity", sensitivity);
		}
	}

	/// <summary>
	/// Persists whatever selected_hat currently holds, so callers must set the static first.
	/// </summary>
	public static void SaveSELECTEDHAT(){
		PlayerPrefs.SetInt("selected_hat",selected_hat);
	}

	/// <summary>
	/// Raises the count by one and saves it; Level_selection.current_stage is set from this value
	/// only in LoadEverything.
	/// </summary>
	public static void IncrementUnlockedLevels(){
		unlocked_levels += 1;
		PlayerPrefs.SetInt("unlocked_levels",unlocked_levels);
	}




}
