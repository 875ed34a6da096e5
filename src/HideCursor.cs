using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Locks and hides the cursor for gamepad play and gameplay. It frees the cursor in the menu, on
/// the open pause menu and while a tutorial board is shown.
/// </summary>
public class HideCursor : MonoBehaviour
{
    /// <summary>
    /// Statics outlive scene loads. first_start limits the reset to the first Start, so mouse state
    /// carries across scenes.
    /// </summary>
    static public bool first_start = true;
    static public bool mouse_input_recieved;

    // Use this for initialization
    void Start ()
    {
        if(first_start)
        {
            first_start = false;
            mouse_input_recieved = false;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        //if mouse input is not recieved by controller, hide the cursor.
        //if mouse input recieved, display cursor

        //check if mouse input is recieved
        if(ControllerControlClass.controller_mode)
        {
            //recieved
            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
                // A left click switches to mouse handling and gamepad button 0 or 1 switches back.
                // If both happen in the same frame, the gamepad wins because it is checked last.
                mouse_input_recieved = true;
            }

            //not recieved
            if (Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(KeyCode.JoystickButton1))
            {
                mouse_input_recieved = false;
            }
        }

        //if mouse input hasn't been recieved by controller, hide cursor and don't use it anywhere
        if (ControllerControlClass.controller_mode && !mouse_input_recieved)
        {
            if(Cursor.lockState != CursorLockMode.Locked)
            {
                Cursor.lockState = CursorLockMode.Locked;
            }

            if(Cursor.visible == true)
            {
                Cursor.visible = false;
            }
        }
        else//if mouse input was recieved
        {
            //here I'll sort out different instances where mouse should be visible or invisible
            //starting with "party_void"
            if(SceneManager.GetActiveScene() == SceneManager.GetSceneByName("PartyVoid"))
            {
                if (Cursor.lockState != CursorLockMode.Locked)
                {
                    Cursor.lockState = CursorLockMode.Locked;
                }

                if (Cursor.visible == true)
                {
                    Cursor.visible = false;
                }
            }
            else//menu mouse control
            if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Menu"))
            {
                if (Cursor.lockState == CursorLockMode.Locked)
                {
                    Cursor.lockState = CursorLockMode.None;
                }

                if (Cursor.visible == false)
                {
                    Cursor.visible = true;
                }
            }
            else//in game mouse control
            if (this.gameObject.GetComponent<InGameMenuControl>().menu_open && GameObject.Find("InGameMenu") && GameObject.Find("InGameMenu").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIShownPreview") || GameObject.Find("TutorialBoard"))
            {
                if (Cursor.lockState == CursorLockMode.Locked)
                {
                    Cursor.lockState = CursorLockMode.None;
                }

                if (Cursor.visible == false)
                {
                    Cursor.visible = true;
                }
            }
            else//default control for any scene
            {
                // Every other case, gameplay included, locks and hides the cursor.
                if(Cursor.lockState != CursorLockMode.Locked)
                {
                    Cursor.lockState = CursorLockMode.Locked;
                }

                if(Cursor.visible == true)
                {
                    Cursor.visible = false;
                }
            }
        }
    }
}
