/*
 * Opens and closes the in-game pause menu through its Animator, and runs the exit to the main
 * menu. An exit call starts the fade and sound-out, sets exit_to_menu and leaves a flag for the
 * menu scene. Update then loads the Menu scene once the Shadow animator reaches its idle black
 * state. Update also handles Cancel as a show/hide toggle, but ignores it while a fire button is
 * held, after a fall in story play, or while a tutorial board exists. Other components read
 * menu_open.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class InGameMenuControl : MonoBehaviour
{
    public bool menu_open;
    public bool exit_to_menu;//to exit to the main menu after my ingame menu "Back" button press

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        // This check sits before the early returns below, so held buttons or a fall cannot delay
        // the scene load.
        if(exit_to_menu)//exiting menu case
        {
            if (GameObject.Find("Shadow").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("IDLE_black"))
            {
                SceneManager.LoadScene("Menu");
            }
        }

        if(Input.GetButton("Fire1") || Input.GetButton("Fire2"))
        {
            return;
        }

        // The same object must carry MovementCoop in co-op mode and Movement otherwise.
        if(LevelPreview_COOP.co_op_enabled)
        {
            if(this.gameObject.GetComponent<MovementCoop>().climber_fell && this.gameObject.GetComponent<MovementCoop>().playing_story)
            {
                return;
            }
        }
        else
        {
            if(this.gameObject.GetComponent<Movement>().climber_fell && this.gameObject.GetComponent<Movement>().playing_story)
            {
                return;
            }
        }

        // Cancel only acts on a settled menu. When fully shown and open it hides the menu, when
        // fully hidden it shows it, and during either animation nothing happens.
        if (Input.GetButtonDown("Cancel") && !GameObject.Find("TutorialBoard"))//bring up and hide ig menu with input
        {
            if (menu_open && GameObject.Find("InGameMenu").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIShownPreview"))
            {
                HideMenu();
            }
            else if (GameObject.Find("InGameMenu").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIHiddenPreview"))
            {
                ShowMenu();
            }
        }
	}

    /// <summary>
    /// Plays the show animation whatever state the menu is in. HideMenu only acts from the fully
    /// shown state.
    /// </summary>
    public void ShowMenu()
    {
        if (GameObject.Find("InGameMenu"))
        {
            GameObject.Find("InGameMenu").GetComponent<Animator>().Play("CareerUIShowPreview");
            menu_open = true;

            if (ControllerControlClass.controller_mode)
            {
                // In controller mode the Back button is selected so gamepad navigation starts on
                // it.
                EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("GameMenu_Button_Back"));
            }
        }
    }

    public void HideMenu()
    {
        if (GameObject.Find("InGameMenu"))
        {
            // Called during the show animation, this does nothing and menu_open stays true.
            if (GameObject.Find("InGameMenu").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIShownPreview"))
            {
                GameObject.Find("InGameMenu").GetComponent<Animator>().Play("CareerUIHidePreview");
                menu_open = false;
                // Clears the UI selection so no hidden button stays focused.
                EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(null);
            }
        }
    }

    /// <summary>
    /// The story exit sets a story-specific sound fade and tells the menu scene to return to the
    /// story screen.
    /// </summary>
    public void ExitToMenu_Story()
    {
        if (GameObject.Find("InGameMenu"))
        {
            GameObject.Find("InGameMenu").GetComponent<Animator>().Play("CareerUIProceed");
            GameObject.Find("Shadow").GetComponent<Animator>().Play("BlackIn");
            GetComponent<SFX_Controlls>().sound_fadeout = true;

            // Update polls this flag each frame and loads the menu once the fade reaches black.
            exit_to_menu = true;

            //message for menu, so it will start manipulating UI after scene is loaded and buttons are pressed again
            MenuOrganizer.story_level_exit = true;
            EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(null);
        }
    }

    /// <summary>
    /// Same as the story exit, but it uses the challenge sound fade and sets either the party flag
    /// or the challenge flag for the menu.
    /// </summary>
    public void ExitToMenu_Challenges()
    {
        if (GameObject.Find("InGameMenu"))
        {
            GameObject.Find("InGameMenu").GetComponent<Animator>().Play("CareerUIProceed");
            GameObject.Find("Shadow").GetComponent<Animator>().Play("BlackIn");
            GetComponent<SFX_Controlls>().sound_fadeout_challenges = true;

            exit_to_menu = true;

            //message for menu, so it will start manipulating UI after scene is loaded and buttons are pressed again
            

            if(Minigames_Player_Config.playing_partymode)//if we playing partymode
            {
                // Party mode is cleared here, so a later level started from the menu is not played
                // as party mode.
                Minigames_Player_Config.playing_partymode = false;
                MenuOrganizer.party_to_menu_exit = true;
            }
            else
            {
                MenuOrganizer.challenge_level_exit = true;
            }

            EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(null);
        }
    }
}
