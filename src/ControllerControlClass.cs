/*
 * Keeps menu buttons in step with whether a gamepad is connected. FixedUpdate polls the joystick
 * list and flips the shared static controller_mode, then DisableNavigation_SetColor or
 * EnableNavigation_SetColor restyles every "SceneButton" object's highlight colour and navigation
 * mode. Enabling also raises button_to_select when nothing is focused, and Update then gives focus
 * to a button for whichever menu, board or in-game panel is open, once the "Shadow" animator
 * reaches an idle state. The left/right and up/down link swaps are applied at most once per call
 * flag and undone by a second swap, so local_reversed_x and local_reversed_y record whether this
 * scene's links are currently swapped.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class ControllerControlClass : MonoBehaviour {

	/// <summary>
	/// Static, so one value is shared by every instance and read by other classes such as
	/// CreditsBoard; it outlives scene loads, and Start applies it to each new scene's buttons.
	/// </summary>
	public static bool controller_mode=false;

	/// <summary>
	/// button_white is the highlight without a controller, button_red the highlight with one.
	/// </summary>
	public Color button_white;
	public Color button_red;
	
	/// <summary>
	/// Raised by EnableNavigation_SetColor when nothing is focused; Update clears it once it has
	/// chosen a button.
	/// </summary>
	public bool button_to_select;
	/// <summary>
	/// Lets EnableNavigation_SetColor evaluate the axis swap once; it is cleared on first use, so
	/// later enables leave that axis alone until it is set true again.
	/// </summary>
	public bool called_by_x=true;
	public bool called_by_y=true;
	/// <summary>
	/// True while this instance has swapped the links; swapping again restores them, so this tells
	/// which state the buttons are in.
	/// </summary>
	public bool local_reversed_x;
	public bool local_reversed_y;

	void Start () {
		if(!controller_mode){
			DisableNavigation_SetColor();
		}
		else{
			EnableNavigation_SetColor();
		}
	}
	
	/// <summary>
	/// Does nothing until button_to_select is true and "Shadow" is idle. Every match calls
	/// SetSelectedGameObject again, so when several boards are open in one frame the last match
	/// wins: with MainCanvas enabled and the options board open, focus ends on
	/// Options_Close_Button, not Menu_Story_Button.
	/// </summary>
	void Update () {
		if(button_to_select && GameObject.Find("Shadow")){
			if(GameObject.Find("Shadow").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("IDLE") ||
			GameObject.Find("Shadow").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("IDLE_clear")){ // BACKGROUND LOADED
				// MENU
				if(SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Menu")){
					// WELCOME MESSAGE
					if(PlayerPrefs.GetInt("welcome_message_played")==0){
						EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("WelcomeBoard_Button_Close"));
						button_to_select=false;
					}
					else{
					// MAIN MENU
						if(GameObject.Find("MainCanvas").gameObject.GetComponent<Canvas>().enabled){
							EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("Menu_Story_Button"));
							button_to_select=false;
						}
						// MAIN MENU - CREDITS
						if(GameObject.Find("CreditsBoard").GetComponent<UI_preview_manualcontrol>() && GameObject.Find("CreditsBoard").GetComponent<UI_preview_manualcontrol>().preview_state != 0){
							EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("CreditsBoard_Button_Close"));
							button_to_select=false;
						}
						// MAIN MENU - OPTIONS
						if(GameObject.Find("OptionsBoard").GetComponent<UI_preview_manualcontrol>() && GameObject.Find("OptionsBoard").GetComponent<UI_preview_manualcontrol>().preview_state != 0){
							EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("Options_Close_Button"));
							button_to_select=false;
						}
					
					}
					// BODY CANVAS
					if(GameObject.Find("CharacterCanvas").gameObject.GetComponent<Canvas>().enabled){
						// A stored 0, which is also what GetInt returns for a missing key, means
						// the message has not been shown, so its close button takes focus instead
						// of the canvas's menu button.
						if(PlayerPrefs.GetInt("character_message_played")==0){
							EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("CharacterBoard_Button_Close"));
						}
						else{
							EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("Character_Customization_Button_Menu"));
						}
						button_to_select=false;
					}
					// MULTIPLAYER CANVAS
					if(GameObject.Find("MultiplayerCanvas").gameObject.GetComponent<Canvas>().enabled){
						if(PlayerPrefs.GetInt("party_message_played")==0){
							EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("PartyMessage_Button_Close"));
						}
						else{
							EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("Minigames_Button_Menu"));
						}
						button_to_select=false;
					}
					// CHALLENGES
					if(GameObject.Find("ChallengesCanvas").gameObject.GetComponent<Canvas>().enabled && controller_mode){
						// challenges message needs to be played
						if(PlayerPrefs.GetInt("challenges_message_played")==0){
							EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("ChallengesBoard_Button_Close"));
							button_to_select=false;
						}
						else{ // challenges are played or boards are shown
							if(GameObject.Find("ChallengesUnlockedBoard").GetComponent<UI_preview_manualcontrol>() && GameObject.Find("ChallengesUnlockedBoard").GetComponent<UI_preview_manualcontrol>().preview_state != 0){
								EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("CHUnlockedBoard_Button_Close"));
								button_to_select=false;
								Debug.Log("lul1");
							}
							if(GameObject.Find("ChallengesFinishedBoard").GetComponent<UI_preview_manualcontrol>() && GameObject.Find("ChallengesFinishedBoard").GetComponent<UI_preview_manualcontrol>().preview_state != 0){
								EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("CHFinishedBoard_Button_Close"));
								button_to_select=false;
								Debug.Log("lul2");
							}
							// Fallback when neither challenge board claimed focus: the stage
							// button is found by name from ChallengesScript.selected_stage on this
							// same object, e.g. selected_stage 3 gives "Challenges_Stage3_Button".
							if(button_to_select){
								EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("Challenges_Stage" + GetComponent<ChallengesScript>().selected_stage.ToString() + "_Button"));
								button_to_select=false;
							}
						}
					}
					// CAREER
					if(GameObject.Find("CareerCanvas").gameObject.GetComponent<Canvas>().enabled){
						if(GameObject.Find("LevelPreview").GetComponent<UI_preview_manualcontrol>() && GameObject.Find("LevelPreview").GetComponent<UI_preview_manualcontrol>().preview_state != 0){ // show preview
							EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("Career_Button_Play"));
							button_to_select=false;
						}
						if (GameObject.Find("ScoreBoard").GetComponent<UI_preview_manualcontrol>() && GameObject.Find("ScoreBoard").GetComponent<UI_preview_manualcontrol>().preview_state != 0){
							EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("ScoreBoard_Button_Close"));
							button_to_select=false;
						}
						if(GameObject.Find("TimeBoard").GetComponent<UI_preview_manualcontrol>() && GameObject.Find("TimeBoard").GetComponent<UI_preview_manualcontrol>().preview_state != 0){
							EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("TimeBoard_Button_Close"));
							button_to_select=false;
						}
						if(GameObject.Find("UnlockedBoard").GetComponent<UI_preview_manualcontrol>() && GameObject.Find("UnlockedBoard").GetComponent<UI_preview_manualcontrol>().preview_state != 0){
							EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("UnlockedBoard_Button_Close"));
							button_to_select=false;
						}
						if(GameObject.Find("CareerFinishBoard").GetComponent<UI_preview_manualcontrol>() && GameObject.Find("CareerFinishBoard").GetComponent<UI_preview_manualcontrol>().preview_state != 0){
							EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("CarreerFinishBoard_Button_Close"));
							button_to_select=false;
						}
						// Same fallback pattern: with no career board open, StoryEnter gets focus.
						if(button_to_select){
							EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("StoryEnter"));
							button_to_select=false;
						}
					}
				}
				// GAMEPLAY
				if(GameObject.Find("InGameMenu") && GameObject.Find("Main Camera")){
					// This block sits outside the Menu scene check, so it runs in any scene with
					// both InGameMenu and Main Camera; an open tutorial board is checked second
					// and so wins over the pause menu.
					if(GameObject.Find("Main Camera").GetComponent<InGameMenuControl>().menu_open){
						EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("GameMenu_Button_Back"));
						button_to_select=false;
					}
					if(GameObject.Find("TutorialBoard")){
						EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("TutorialBoard_Button_Close"));
						button_to_select=false;
					}
				}
			}
		}
	}

	/// <summary>
	/// The mode changes only on a transition between no joysticks listed and some listed, so the
	/// restyling runs once per connect or disconnect rather than every step.
	/// </summary>
	void FixedUpdate () {
		
		if(!controller_mode){
			if(Input.GetJoystickNames().Length!=0){
				controller_mode=true;
				EnableNavigation_SetColor();
			}
		}
		else{
			if(Input.GetJoystickNames().Length==0){
				controller_mode=false;
				DisableNavigation_SetColor();
			}
		}
	}
	
	/// <summary>
	/// Mouse mode: white highlight and navigation None on each tagged Button and Slider, so arrow
	/// keys and sticks no longer move focus; the selection is then cleared. A null entry ends the
	/// pass early, skipping the deselect.
	/// </summary>
	void DisableNavigation_SetColor(){
		GameObject[] sceneButtons = GameObject.FindGameObjectsWithTag("SceneButton");
		foreach(GameObject but in sceneButtons){
			if(but==null){ return;}
			if(but.GetComponent<Button>()){
				ColorBlock cb = but.GetComponent<Button>().colors;
				cb.highlightedColor=button_white;
				but.GetComponent<Button>().colors=cb;
				Navigation nav = but.GetComponent<Button>().navigation;
				nav.mode = Navigation.Mode.None;
				but.GetComponent<Button>().navigation = nav;;
			}
			if(but.GetComponent<Slider>()){
					ColorBlock cb = but.GetComponent<Slider>().colors;
					cb.highlightedColor=button_white;
					but.GetComponent<Slider>().colors=cb;
				Navigation nav = but.GetComponent<Slider>().navigation;
				nav.mode = Navigation.Mode.None;
				but.GetComponent<Slider>().navigation = nav;;
			}
		}
		EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(null);
		return;
	}
	
	/// <summary>
	/// Controller mode: red highlight and Explicit navigation, so focus moves only along each
	/// selectable's own selectOnUp/Down/Left/Right links.
	/// </summary>
	public void EnableNavigation_SetColor(){
		GameObject[] sceneButtons = GameObject.FindGameObjectsWithTag("SceneButton");
		foreach(GameObject but in sceneButtons){
			if(but==null){ return;}
			if(but.GetComponent<Button>()){
				ColorBlock cb = but.GetComponent<Button>().colors;
				cb.highlightedColor=button_red;
				but.GetComponent<Button>().colors=cb;
				Navigation nav = but.GetComponent<Button>().navigation;
				nav.mode = Navigation.Mode.Explicit;
				but.GetComponent<Button>().navigation = nav;
			}
			if(but.GetComponent<Slider>()){
				ColorBlock cb = but.GetComponent<Slider>().colors;
				cb.highlightedColor=button_red;
				but.GetComponent<Slider>().colors=cb;
				Navigation nav = but.GetComponent<Slider>().navigation;
				nav.mode = Navigation.Mode.Explicit;
				but.GetComponent<Slider>().navigation = nav;
			}
		}
		
		// Keeps an existing selection; Update is only asked to choose when nothing is focused.
		if(EventSystem.current.GetComponent<EventSystem>().currentSelectedGameObject == null){
			button_to_select=true;
		}
		// reversing x navigation
		
		if(called_by_x){
			called_by_x=false;
			// options_xam of 0 means swapped: swap and remember it. Otherwise swap back only if
			// this instance swapped earlier, since swapping unswapped links would invert them.
			// Example: options_xam 0 swaps and sets local_reversed_x; after it becomes 1 and
			// called_by_x is raised, the next enable swaps again and restores the links.
			if(PlayerPrefs.GetInt("options_xam") == 0){
				Reverse_x_navigation();
				local_reversed_x=true;
			}
			else{
				if(local_reversed_x){
					Reverse_x_navigation();
					local_reversed_x=false;
				}
			}
		}
		// reversing y navigation
		if(called_by_y){
			called_by_y=false;
			if(PlayerPrefs.GetInt("options_yam") == 0){
				Reverse_y_navigation();
				local_reversed_y=true;
			}
			else{
				if(local_reversed_y){
					Reverse_y_navigation();
					local_reversed_y=false;
				}
			}
		}
		return;
	}
	
	/// <summary>
	/// Navigation is a struct, so nav is a copy: the swap reads the untouched original and must be
	/// assigned back to take effect. Two calls restore the original links.
	/// </summary>
	void Reverse_x_navigation(){
		GameObject[] sceneButtons = GameObject.FindGameObjectsWithTag("SceneButton");
		foreach(GameObject but in sceneButtons){
			if(but==null){ return;}
			if(but.GetComponent<Button>()){
				Navigation nav = but.GetComponent<Button>().navigation;
				nav.selectOnLeft = but.GetComponent<Button>().navigation.selectOnRight;
				nav.selectOnRight = but.GetComponent<Button>().navigation.selectOnLeft;
				but.GetComponent<Button>().navigation = nav;
			}
			if(but.GetComponent<Slider>()){ // inverse can be done from script
				Navigation nav = but.GetComponent<Slider>().navigation;
				nav.selectOnLeft = but.GetComponent<Slider>().navigation.selectOnRight;
				nav.selectOnRight = but.GetComponent<Slider>().navigation.selectOnLeft;
				but.GetComponent<Slider>().navigation = nav;
				// Slider direction and horizontal scale are set from options_xam rather than
				// toggled, so repeated calls with one setting leave them unchanged. SetDirection
				// with false leaves the RectTransform layout alone; the x scale of -1 mirrors the
				// slider instead.
				if(PlayerPrefs.GetInt("options_xam") == 0){
					but.GetComponent<Slider>().SetDirection(Slider.Direction.RightToLeft, false); // false because we want to reverse slider navigation only
					but.GetComponent<RectTransform>().localScale = new Vector3(-1, 1, 1);
				}
				else{
					but.GetComponent<Slider>().SetDirection(Slider.Direction.LeftToRight, false); // false because we want to reverse slider navigation only
					but.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
				}
			}
		}
		return;
	}
	/// <summary>
	/// Same swap on the vertical links; sliders only have their links exchanged, with no direction
	/// or scale change.
	/// </summary>
	void Reverse_y_navigation(){
		GameObject[] sceneButtons = GameObject.FindGameObjectsWithTag("SceneButton");
		foreach(GameObject but in sceneButtons){
			if(but==null){ return;}
			if(but.GetComponent<Button>()){
				Navigation nav = but.GetComponent<Button>().navigation;
				nav.selectOnUp = but.GetComponent<Button>().navigation.selectOnDown;
				nav.selectOnDown = but.GetComponent<Button>().navigation.selectOnUp;
				but.GetComponent<Button>().navigation = nav;
			}
			if(but.GetComponent<Slider>()){	// can be done from script
				Navigation nav = but.GetComponent<Slider>().navigation;
				nav.selectOnUp = but.GetComponent<Slider>().navigation.selectOnDown;
				nav.selectOnDown = but.GetComponent<Slider>().navigation.selectOnUp;
				but.GetComponent<Slider>().navigation = nav;
			}
		}
		return;
	}
}
