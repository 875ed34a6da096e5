/*
 * Switches the menu scene between its screens (main, career, character, achievements, multiplayer,
 * credits, challenges) behind a full-screen fade, and maps the Return and Cancel keys onto
 * whatever fits the screen or board that is showing. A public transition method starts a change
 * only while the Shadow animator is in IDLE: it plays FadeIn and stores a code in
 * performed_action. FixedUpdate polls that code and, once Shadow reaches IDLE_A, plays FadeOut,
 * swaps cameras, canvases and object sets, resets the code to 0 and, in controller mode, gives
 * focus to a button on the new screen. Update reads which canvas is enabled and which animator
 * state each panel is in to decide what a key press does, then calls other components or the same
 * transition methods.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Menu Control.cs
/// 
/// This script controls the transitions between the menu sections
/// </summary>

public class MenuControl: MonoBehaviour {
	/// <summary>
	/// Pending transition code, where 0 means none. A transition method writes it after starting
	/// FadeIn, and the matching FixedUpdate case sets it back to 0 once the swap is done. If a
	/// value has no matching case, FixedUpdate leaves it unchanged and does nothing.
	/// </summary>
	public int performed_action; //Which action to perform next
	/// <summary>
	/// These roots are assigned in the Inspector and toggled with SetActive during swaps. Because
	/// they are held as fields rather than looked up by name, they stay reachable while inactive,
	/// unlike the objects fetched with GameObject.Find, which returns only active objects.
	/// </summary>
	public GameObject Career_objects, Challenges_objects, Character_objects, MainMenu_objects, Multiplayer_objects; //The sets of game objects to be shown once transition complete

	void Start() {
		// Each transition method below waits for Shadow to be in IDLE, so no transition can start
		// until the animator has moved on from this FadeOut into that state.
		GameObject.Find ("Shadow").GetComponent<Animator> ().Play ("FadeOut"); //Reveal Everything
	}
		
	/// <summary>
	/// Polls keys every frame. Return is handled before Cancel, and each matched branch returns, so
	/// one frame triggers at most one action. IsName checks the current state on animator layer 0;
	/// while that layer is crossfading, the current state is still the one being left.
	/// </summary>
	void Update()
	{
		//Enter Button
		if (Input.GetKeyDown(KeyCode.Return)) {

			//If On Career Screen
			if (GameObject.Find ("CareerCanvas").GetComponent<Canvas> ().enabled) {
				// On the Career screen, Return opens the level preview when EnterParent is in
				// either CareerUIShownEnter or IDLE. Both branches make the same two calls: show
				// the preview, then turn co-op off on LevelPreview. The return also stops the
				// Cancel block from running in this frame.
				if (GameObject.Find ("EnterParent").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("CareerUIShownEnter")) {
					GetComponent<Level_selection> ().ShowPreview (); //Show Level Preview, if not at co-op
					GameObject.Find ("LevelPreview").GetComponent<LevelPreview_COOP> ().DisableCoop ();
					return;
				} else if (GameObject.Find ("EnterParent").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("IDLE")) {
					GetComponent<Level_selection> ().ShowPreview ();
					GameObject.Find ("LevelPreview").GetComponent<LevelPreview_COOP> ().DisableCoop ();
					return;
				}
			}

			//Challenges Screen
			if (GameObject.Find ("ChallengesCanvas").GetComponent<Canvas> ().enabled) {
				// Return loads the challenge only while ChallengesEnterParent is in
				// CareerUIShownEnter. FixedUpdate case 13 plays that state only when no
				// ChallengesBoard is active; with the board up it plays CareerUIHiddenEnter
				// instead, so Return does nothing here.
				if (GameObject.Find ("ChallengesEnterParent").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("CareerUIShownEnter")) {
					GetComponent<ChallengesScript> ().LoadLevel(); //Load Level
					return;
				}
			}

		}

		//Cancel Button
		if (Input.GetButtonDown("Cancel"))
		{

			//If on the Main Menu
			if (GameObject.Find ("MainCanvas").GetComponent<Canvas> ().enabled) {
				// Main-menu boards are tried in this order: credits, then welcome, then options.
				// The first one found in CareerUIShownPreview is closed, and the press ends there.
				if (GameObject.Find ("CreditsBoard").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("CareerUIShownPreview")) {
					GameObject.Find ("CreditsBoard").GetComponent<CreditsBoard> ().ButtonClose (); //Close the Credits Board
					return;
				} else if (GameObject.Find ("WelcomeBoard")) {
					if (GameObject.Find ("WelcomeBoard").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("CareerUIShownPreview")) {
						GameObject.Find ("WelcomeBoard").GetComponent<WelcomeMessage> ().PressedOK (); //Close the "Welcome to Climbers" message
						return;
					}
				}
				// This if is separate from the else-if chain above. The options board is therefore
				// still checked when WelcomeBoard exists but is not in its shown state.
				if (GameObject.Find ("OptionsBoard")) {
					if (GameObject.Find ("OptionsBoard").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("CareerUIShownPreview")) {
						GameObject.Find ("OptionsBoard").GetComponent<OptionsBoard> ().CloseBoard (); //Close the Options board
						return;
					}
				}
			}

			//If on the Character Customization Screen
			if (GameObject.Find ("CharacterCanvas").GetComponent<Canvas> ().enabled) {
				// Cancel leaves the character screen only when its main panel is in CareerUIShown.
				// CHM_to_MM still does nothing while Shadow is not in IDLE, yet the press is
				// consumed either way. Otherwise Cancel closes CharacterBoard when that message is
				// showing.
				if (GameObject.Find ("Character_EverythingElse").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("CareerUIShown")) {
					CHM_to_MM (); //Main menu
					return;
				} else if (GameObject.Find ("CharacterBoard").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("CareerUIShownPreview")) {
					GameObject.Find ("CharacterBoard").GetComponent<CharacterMessage> ().PressedOK ();
					return;
				}

			}

			//If on the Multiplayer Screen
			if (GameObject.Find ("MultiplayerCanvas").GetComponent<Canvas> ().enabled) {
				// This is the same pattern as the character screen. The multiplayer base panel
				// must be in CareerUIShown before Cancel returns to the main menu; otherwise an
				// open PartyMessage is closed.
				if (GameObject.Find ("MinigamesEverythingElse").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("CareerUIShown")) {
					MPM_to_MM (); //Main menu
					return;
				} else if (GameObject.Find ("PartyMessage").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("CareerUIShownPreview")) {
					GameObject.Find ("PartyMessage").GetComponent<PartyMessage> ().PressedOK ();
					return;
				}

			}

			//If on the Career Screen
			if (GameObject.Find ("CareerCanvas").GetComponent<Canvas> ().enabled) {
				// Career Cancel steps back one layer at a time. It leaves for the main menu only
				// when the base panel is in CareerUIShown. Otherwise it acts on the first overlay
				// in CareerUIShownPreview, checked in this order: level preview, score board, time
				// board, unlocked board, finish board. For TimeBoard, Cancel calls NextWindow
				// rather than a close method.
				if (GameObject.Find ("EverythingElse").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("CareerUIShown")) { 
					CM_to_MM(); //Main menu
					return;
				} else if (GameObject.Find ("LevelPreview").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("CareerUIShownPreview")) { 
					GetComponent<Level_selection> ().HidePreview();
					return;
				} else if (GameObject.Find ("ScoreBoard").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("CareerUIShownPreview")) { 
					GameObject.Find ("ScoreBoard").GetComponent<ScoreBoard_Story>().CloseLeaderBoards();
					return;
				} else if (GameObject.Find ("TimeBoard").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("CareerUIShownPreview")) { 
					GameObject.Find ("TimeBoard").GetComponent<TimeBoard>().NextWindow();
					return;
				} else if (GameObject.Find ("UnlockedBoard").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("CareerUIShownPreview")) { 
					GameObject.Find ("UnlockedBoard").GetComponent<Unlockables>().CloseUnlockMessage();
					return;
				} else if (GameObject.Find ("CareerFinishBoard").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("CareerUIShownPreview")) { 
					GameObject.Find ("CareerFinishBoard").GetComponent<FinishBoard>().CloseUnlockMessage();
					return;
				}
			}

			//If on the Challenges Screen
			if (GameObject.Find ("ChallengesCanvas").GetComponent<Canvas> ().enabled) {
				if (GameObject.Find ("ChallengesEverythingElse").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("CareerUIShown")) { 
					Challenges_to_MainMenu(); //Main menu
					return;
				} else if (GameObject.Find ("ChallengesBoard") && GameObject.Find ("ChallengesBoard").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("CareerUIShownPreview")) { 
					GameObject.Find ("ChallengesBoard").GetComponent<ChallengesMessage>().PressedOK();
					return;
				} else if (GameObject.Find ("ChallengesUnlockedBoard").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("CareerUIShownPreview")) { 
					GameObject.Find ("ChallengesUnlockedBoard").GetComponent<ChallengeUnlockMessage>().ButtonPressed();
					return;
				} else if (GameObject.Find ("ChallengesFinishedBoard").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("CareerUIShownPreview")) { 
					GameObject.Find ("ChallengesFinishedBoard").GetComponent<ChallengeCompleteMessage>().ButtonPressed();
					return;
				}
			}


		}
	} 

	/// <summary>
	/// Carries out the second half of each transition on the fixed timestep, so a check can run
	/// zero or several times per rendered frame. A case does nothing until Shadow's layer-0 state
	/// is IDLE_A, then performs its swap once. Setting performed_action back to 0 inside the if
	/// keeps the swap from repeating on the next step.
	/// </summary>
	void FixedUpdate() {
		//Based on the next action, do... 
		switch (performed_action) {

		//Transfer from Main Menu to Career Screen
		case 1: 
			// The old camera and canvas are turned off and the new ones turned on. Update treats
			// the enabled canvas as the current screen, so after this block Return and Cancel act
			// on Career rather than the main menu.
			if (GameObject.Find ("Shadow").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("IDLE_A")) {
				GameObject.Find ("Shadow").GetComponent<Animator> ().Play ("FadeOut");
				GameObject.Find ("Main Camera").GetComponent<Camera>().enabled = false;
				GameObject.Find ("MainCanvas").GetComponent<Canvas> ().enabled = false; 
				MainMenu_objects.SetActive(false);
				GameObject.Find ("CareerCanvas").GetComponent<Canvas> ().enabled = true;
				Career_objects.SetActive(true);
				GameObject.Find ("Level_Camera").GetComponent<Camera>().enabled = true;
				performed_action = 0;

				// The transition method cleared the UI selection in controller mode. This gives
				// focus to a control on the newly shown screen.
				if ( ControllerControlClass.controller_mode ) {
					EventSystem.current.GetComponent<EventSystem> ().SetSelectedGameObject (GameObject.Find("Career_Button_Menu"));
				}

			}
			break;

		//Transfer from Career Screen to Main Menu
		case 2:
			// This reverses case 1 and re-enables MainMenu_objects, then focuses Menu_Story_Button
			// for controller users.
			if (GameObject.Find ("Shadow").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("IDLE_A")) {
				GameObject.Find ("Shadow").GetComponent<Animator> ().Play ("FadeOut");

				GameObject.Find ("CareerCanvas").GetComponent<Canvas> ().enabled = false;
				Career_objects.SetActive(false);
				GameObject.Find ("Level_Camera").GetComponent<Camera>().enabled = false;
				GameObject.Find ("Main Camera").GetComponent<Camera>().enabled = true;
				GameObject.Find ("MainCanvas").GetComponent<Canvas> ().enabled = true;
				MainMenu_objects.SetActive(true);
				performed_action = 0;

				if ( ControllerControlClass.controller_mode ) {
					EventSystem.current.GetComponent<EventSystem> ().SetSelectedGameObject (GameObject.Find("Menu_Story_Button"));
				}
			}
			break;

		//Transfer from Main Menu to Character Customization
		case 3:
			if (GameObject.Find ("Shadow").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("IDLE_A")) {
				GameObject.Find ("Shadow").GetComponent<Animator> ().Play ("FadeOut");
				GameObject.Find ("Main Camera").GetComponent<Camera>().enabled = false;
				GameObject.Find ("MainCanvas").GetComponent<Canvas> ().enabled = false; 
				MainMenu_objects.SetActive(false);
				GameObject.Find ("CharacterCanvas").GetComponent<Canvas> ().enabled = true;
				GameObject.Find ("Character_Camera").GetComponent<Camera>().enabled = true;
				Character_objects.SetActive(true);
				// Once the character screen is visible, the hat and head on the customization
				// preview are re-applied and the arrows refreshed. GameObject.Find returns only
				// active objects, so these lookups come after Character_objects is activated.
				GameObject.Find ("H_customization").GetComponent<Game_LoadHat> ().UpdateHat ();
				GameObject.Find ("Main Camera").GetComponent<Character_Customization> ().Head_arr_apply ();
				GameObject.Find ("Main Camera").GetComponent<Character_Customization> ().ArrowsUpdate ();
				performed_action = 0;

				if ( ControllerControlClass.controller_mode ) {
					// PlayerPrefs.GetInt returns 0 for a missing key. On a first visit, with no
					// character_message_played stored, focus goes to the message's close button;
					// once the key holds any non-zero value, focus goes to the screen's menu
					// button.
					if (PlayerPrefs.GetInt ("character_message_played") == 0) {
						EventSystem.current.GetComponent<EventSystem> ().SetSelectedGameObject (GameObject.Find("CharacterBoard_Button_Close"));
					} else {
						EventSystem.current.GetComponent<EventSystem> ().SetSelectedGameObject (GameObject.Find("Character_Customization_Button_Menu"));
					}
				}
			}
			break;

		//Transfer from Character Customization to Main Menu
		case 4:
			if (GameObject.Find ("Shadow").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("IDLE_A")) {
				GameObject.Find ("Shadow").GetComponent<Animator> ().Play ("FadeOut");

				GameObject.Find ("CharacterCanvas").GetComponent<Canvas> ().enabled = false;
				GameObject.Find ("Character_Camera").GetComponent<Camera>().enabled = false;
				Character_objects.SetActive(false);
				GameObject.Find ("Main Camera").GetComponent<Camera>().enabled = true;
				GameObject.Find ("MainCanvas").GetComponent<Canvas> ().enabled = true;
				performed_action = 0;
				MainMenu_objects.SetActive(true);
				// Leaving customization reloads Stored_Data.selected_hat from the selected_hat
				// key, which reads as 0 when unset. It then refreshes the secondary climbers
				// through the Character_Customization on this object, not the one on Main Camera
				// used in case 3.
				Stored_Data.selected_hat = PlayerPrefs.GetInt ("selected_hat");
				gameObject.GetComponent<Character_Customization> ().UpdateSecondaryClimbers ();

				if ( ControllerControlClass.controller_mode ) {
					EventSystem.current.GetComponent<EventSystem> ().SetSelectedGameObject (GameObject.Find("Menu_Characater_Button"));
				}
			}
			break;

		//Transfer from Main Menu to Achievements
		case 5:
			// Achievements use two canvases and their own camera. This case toggles no object set,
			// leaves MainMenu_objects active and sets no controller focus.
			if (GameObject.Find ("Shadow").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("IDLE_A")) {
				GameObject.Find ("Shadow").GetComponent<Animator> ().Play ("FadeOut");
				GameObject.Find ("Main Camera").GetComponent<Camera>().enabled = false;
				GameObject.Find ("MainCanvas").GetComponent<Canvas> ().enabled = false; 
				GameObject.Find ("AchievementsCanvas").GetComponent<Canvas> ().enabled = true;
				GameObject.Find ("AchievementsCanvas2").GetComponent<Canvas> ().enabled = true;
				GameObject.Find ("Achievements_Camera").GetComponent<Camera>().enabled = true;
				performed_action = 0;
			}
			break;

		//Transfer from Achievements to Main Menu
		case 6:
			// This undoes case 5 by switching both achievement canvases and the achievements
			// camera off and the main camera and canvas back on.
			if (GameObject.Find ("Shadow").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("IDLE_A")) {
				GameObject.Find ("Shadow").GetComponent<Animator> ().Play ("FadeOut");
				GameObject.Find ("AchievementsCanvas").GetComponent<Canvas> ().enabled = false;
				GameObject.Find ("AchievementsCanvas2").GetComponent<Canvas> ().enabled = false;
				GameObject.Find ("Achievements_Camera").GetComponent<Camera>().enabled = false;
				GameObject.Find ("Main Camera").GetComponent<Camera>().enabled = true;
				GameObject.Find ("MainCanvas").GetComponent<Canvas> ().enabled = true;
				performed_action = 0;
			}
			break;

		//Transfer from Main Menu to Multiplayer Screen
		case 7:
			if (GameObject.Find ("Shadow").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("IDLE_A")) {
				GameObject.Find ("Shadow").GetComponent<Animator> ().Play ("FadeOut");
				GameObject.Find ("Main Camera").GetComponent<Camera>().enabled = false;
				GameObject.Find ("MainCanvas").GetComponent<Canvas> ().enabled = false;
				MainMenu_objects.SetActive(false);
				GameObject.Find ("MultiplayerCanvas").GetComponent<Canvas> ().enabled = true;
				GameObject.Find ("Multiplayer_Camera").GetComponent<Camera>().enabled = true;
				Multiplayer_objects.SetActive(true);
				performed_action = 0;

				if ( ControllerControlClass.controller_mode ) {
					// This follows the same first-visit rule as the character screen, using the
					// party_message_played key. A missing key reads as 0, which puts focus on the
					// party message's close button.
					if (PlayerPrefs.GetInt ("party_message_played") == 0) {
						EventSystem.current.GetComponent<EventSystem> ().SetSelectedGameObject (GameObject.Find("PartyMessage_Button_Close"));
					} else {
						EventSystem.current.GetComponent<EventSystem> ().SetSelectedGameObject (GameObject.Find("Minigames_Button_Menu"));
					}
				}
			}
			break;

		//Transfer from Multiplayer Screen to Main Menu
		case 8:
			if (GameObject.Find ("Shadow").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("IDLE_A")) {
				GameObject.Find ("Shadow").GetComponent<Animator> ().Play ("FadeOut");
				GameObject.Find ("MultiplayerCanvas").GetComponent<Canvas> ().enabled = false;
				GameObject.Find ("Multiplayer_Camera").GetComponent<Camera>().enabled = false;
				Multiplayer_objects.SetActive(false);
				GameObject.Find ("Main Camera").GetComponent<Camera>().enabled = true;
				GameObject.Find ("MainCanvas").GetComponent<Canvas> ().enabled = true;
				MainMenu_objects.SetActive(true);
				performed_action = 0;

				if ( ControllerControlClass.controller_mode ) {
					// Returning from multiplayer focuses Menu_Editor_Button for controller users.
					EventSystem.current.GetComponent<EventSystem> ().SetSelectedGameObject (GameObject.Find("Menu_Editor_Button"));
				}
			}
			break;

		//Transfer from Main Menu to Credits
		case 11:
			// Credits swap only a canvas and a camera; no object set changes and no controller
			// focus is assigned.
			if (GameObject.Find ("Shadow").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("IDLE_A")) {
				GameObject.Find ("Shadow").GetComponent<Animator> ().Play ("FadeOut");
				GameObject.Find ("Main Camera").GetComponent<Camera>().enabled = false;
				GameObject.Find ("MainCanvas").GetComponent<Canvas> ().enabled = false; 
				GameObject.Find ("CreditsCanvas").GetComponent<Canvas> ().enabled = true;
				GameObject.Find ("Credits_Camera").GetComponent<Camera>().enabled = true;
				performed_action = 0;
			}
			break;

		//Transfer from Credits to Main Menu
		case 12:
			// This undoes case 11 and restores the main camera and canvas.
			if (GameObject.Find ("Shadow").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("IDLE_A")) {
				GameObject.Find ("Shadow").GetComponent<Animator> ().Play ("FadeOut");
				GameObject.Find ("CreditsCanvas").GetComponent<Canvas> ().enabled = false;
				GameObject.Find ("Credits_Camera").GetComponent<Camera>().enabled = false;
				GameObject.Find ("Main Camera").GetComponent<Camera>().enabled = true;
				GameObject.Find ("MainCanvas").GetComponent<Canvas> ().enabled = true;
				performed_action = 0;
			}
			break;

		//Transfer from Main Menu to Challenges Screen
		case 13:
			if (GameObject.Find ("Shadow").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("IDLE_A")) {
				GameObject.Find ("Shadow").GetComponent<Animator> ().Play ("FadeOut");
				GameObject.Find ("Main Camera").GetComponent<Camera>().enabled = false;
				GameObject.Find ("MainCanvas").GetComponent<Canvas> ().enabled = false;
				MainMenu_objects.SetActive(false);
				GameObject.Find ("ChallengesCanvas").GetComponent<Canvas> ().enabled = true;
				GameObject.Find ("Challenges_Camera").GetComponent<Camera>().enabled = true;
				Challenges_objects.SetActive(true);

				//If welcome board visible, hide preview - else, show preview
				if (!GameObject.Find ("ChallengesBoard")) {
					GameObject.Find ("ChallengesLevelPreview").GetComponent<Animator> ().Play ("CareerUIShownPreview");
					GameObject.Find ("ChallengesEnterParent").GetComponent<Animator> ().Play ("CareerUIShownEnter");
				} else {
					GameObject.Find ("ChallengesEnterParent").GetComponent<Animator> ().Play ("CareerUIHiddenEnter");
				}

				performed_action = 0;

				if ( ControllerControlClass.controller_mode ) {
					// The challenges_message_played key picks the focus target. A missing key
					// reads as 0, which focuses the board's close button; any other value focuses
					// the screen's menu button.
					if (PlayerPrefs.GetInt ("challenges_message_played") == 0) {
						EventSystem.current.GetComponent<EventSystem> ().SetSelectedGameObject (GameObject.Find("ChallengesBoard_Button_Close"));
					} else {
						EventSystem.current.GetComponent<EventSystem> ().SetSelectedGameObject (GameObject.Find("Challenges_Button_Menu"));
					}
				}
			}
			break;

		//Transfer from Challenges Screen to Main Menu
		case 14:
			// This undoes case 13 and focuses Menu_Challenges_Button for controller users.
			if (GameObject.Find ("Shadow").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("IDLE_A")) {
				GameObject.Find ("Shadow").GetComponent<Animator> ().Play ("FadeOut");
				GameObject.Find ("ChallengesCanvas").GetComponent<Canvas> ().enabled = false;
				GameObject.Find ("Challenges_Camera").GetComponent<Camera>().enabled = false;
				Challenges_objects.SetActive(false);
				GameObject.Find ("Main Camera").GetComponent<Camera>().enabled = true;
				GameObject.Find ("MainCanvas").GetComponent<Canvas> ().enabled = true;
				MainMenu_objects.SetActive(true);
				performed_action = 0;

				if ( ControllerControlClass.controller_mode ) {
					EventSystem.current.GetComponent<EventSystem> ().SetSelectedGameObject (GameObject.Find("Menu_Challenges_Button"));
				}

			}
			break;

		}
	}

	//Buttons

	public void MM_to_CM() { //From the Menu Screen to Career Screen
		// Transition starters share one shape. They act only while Shadow's layer-0 state is IDLE,
		// so a press during a fade or while IDLE_A is showing is ignored and cannot overwrite
		// performed_action. Each one plays FadeIn and stores the code FixedUpdate will act on, and
		// in controller mode it clears the selection until the new screen sets one.
		if (GameObject.Find ("Shadow").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("IDLE")) {
			GameObject.Find ("Shadow").GetComponent<Animator> ().Play ("FadeIn");
			performed_action = 1;
			if ( ControllerControlClass.controller_mode ) {
				EventSystem.current.GetComponent<EventSystem> ().SetSelectedGameObject (null);
			}
		}
	}
	/// <summary>
	/// Update also calls this from Career Cancel handling when the base panel is shown.
	/// </summary>
	public void CM_to_MM() { //From Career Screen to Menu Screen
		if (GameObject.Find ("Shadow").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("IDLE")) {
			GameObject.Find ("Shadow").GetComponent<Animator> ().Play ("FadeIn");
			performed_action = 2;
			if ( ControllerControlClass.controller_mode ) {
				EventSystem.current.GetComponent<EventSystem> ().SetSelectedGameObject (null);
			}
		}
	}
	public void MM_to_CHM() { //From Menu Screen to Character Screen
		if (GameObject.Find ("Shadow").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("IDLE")) {
			GameObject.Find ("Shadow").GetComponent<Animator> ().Play ("FadeIn");
			performed_action = 3;
			if ( ControllerControlClass.controller_mode ) {
				EventSystem.current.GetComponent<EventSystem> ().SetSelectedGameObject (null);
			}
		}
	}
	/// <summary>
	/// Update also calls this from Cancel handling on the character screen.
	/// </summary>
	public void CHM_to_MM() { //From Character Screen to Menu Screen
		if (GameObject.Find ("Shadow").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("IDLE")) {
			GameObject.Find ("Shadow").GetComponent<Animator> ().Play ("FadeIn");
			performed_action = 4;
			if ( ControllerControlClass.controller_mode ) {
				EventSystem.current.GetComponent<EventSystem> ().SetSelectedGameObject (null);
			}
		}
	}
	/// <summary>
	/// The achievement transitions, here and below, leave the UI selection unchanged.
	/// </summary>
	public void MM_to_AM() { //From Menu Screen to Achievements Screen
		if (GameObject.Find ("Shadow").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("IDLE")) {
			GameObject.Find ("Shadow").GetComponent<Animator> ().Play ("FadeIn");
			performed_action = 5;
		}
	}
	public void AM_to_MM() { //From Achievements Screen to Menu Screen
		if (GameObject.Find ("Shadow").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("IDLE")) {
			GameObject.Find ("Shadow").GetComponent<Animator> ().Play ("FadeIn");
			performed_action = 6;
		}
	}
	public void MM_to_MPM() { //From Menu Screen to Multiplayer Screen
		if (GameObject.Find ("Shadow").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("IDLE")) {
			GameObject.Find ("Shadow").GetComponent<Animator> ().Play ("FadeIn");
			performed_action = 7;
			if ( ControllerControlClass.controller_mode ) {
				EventSystem.current.GetComponent<EventSystem> ().SetSelectedGameObject (null);
			}
		}
	}
	/// <summary>
	/// Update also calls this from Cancel handling on the multiplayer screen.
	/// </summary>
	public void MPM_to_MM() { //From Multiplayer Screen to Menu Screen
		if(GameObject.Find("Shadow").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("IDLE")) {
			GameObject.Find ("Shadow").GetComponent<Animator> ().Play ("FadeIn");
			performed_action = 8;
			if ( ControllerControlClass.controller_mode ) {
				EventSystem.current.GetComponent<EventSystem> ().SetSelectedGameObject (null);
			}
		}
	}
	public void MM_to_OM() { //From Menu Screen to Options Menu
		if(GameObject.Find("Shadow").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("IDLE")) {
			GameObject.Find ("Shadow").GetComponent<Animator> ().Play ("FadeIn");
			performed_action = 9;
			if ( ControllerControlClass.controller_mode ) {
				EventSystem.current.GetComponent<EventSystem> ().SetSelectedGameObject (null);
			}
		}
	}
	public void OM_to_MM() { //From Options Menu to Menu Screen
		if(GameObject.Find("Shadow").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("IDLE")) {
			GameObject.Find ("Shadow").GetComponent<Animator> ().Play ("FadeIn");
			performed_action = 10;
			if ( ControllerControlClass.controller_mode ) {
				EventSystem.current.GetComponent<EventSystem> ().SetSelectedGameObject (null);
			}
		}
	}
	public void MM_to_CRM() { //From Menu Screen to Credits Screen
		if(GameObject.Find("Shadow").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("IDLE")) {
			GameObject.Find ("Shadow").GetComponent<Animator> ().Play ("FadeIn");
			performed_action = 11;
			if ( ControllerControlClass.controller_mode ) {
				EventSystem.current.GetComponent<EventSystem> ().SetSelectedGameObject (null);
			}
		}
	}
	public void CRM_to_MM() { //From Credits Screen to Menu Screen
		if(GameObject.Find("Shadow").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("IDLE")) {
			GameObject.Find ("Shadow").GetComponent<Animator> ().Play ("FadeIn");
			performed_action = 12;
			if ( ControllerControlClass.controller_mode ) {
				EventSystem.current.GetComponent<EventSystem> ().SetSelectedGameObject (null);
			}
		}
	}
	public void MainMenu_to_Challenges() { //From Menu Screen to Challenges Screen
		if(GameObject.Find("Shadow").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("IDLE")) {
			GameObject.Find ("Shadow").GetComponent<Animator> ().Play ("FadeIn");
			performed_action = 13;
			if ( ControllerControlClass.controller_mode ) {
				EventSystem.current.GetComponent<EventSystem> ().SetSelectedGameObject (null);
			}
		}
	}
	/// <summary>
	/// Update also calls this from Cancel handling on the challenges screen.
	/// </summary>
	public void Challenges_to_MainMenu() { //From Challenges Screen to Menu Screen
		if(GameObject.Find("Shadow").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("IDLE")) {
			GameObject.Find ("Shadow").GetComponent<Animator> ().Play ("FadeIn");
			performed_action = 14;
			if ( ControllerControlClass.controller_mode ) {
				EventSystem.current.GetComponent<EventSystem> ().SetSelectedGameObject (null);
			}
		}
	}

	/// <summary>
	/// Application.Quit closes a built player; it has no effect when the scene runs inside the
	/// Unity Editor.
	/// </summary>
	public void myExit() {
		Application.Quit ();
}
}
