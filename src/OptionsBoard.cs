/*
 * Loads graphics, camera-axis and interface-size settings from PlayerPrefs, shows them on an
 * options board, and lets the board's buttons change them. Each setting is an int key: the
 * Button_*_pressed handlers flip a key between 0 and 1 and relabel its text. For the four image
 * effects, the handler then calls the matching Apply_* method, which reads the key back and turns
 * that effect on or off on up to five named cameras. Start reapplies the stored effects and
 * interface size when the scene loads. Gui_Size_Changed clamps the slider's size to the screen
 * width, saves it and scales the canvases. ShowBoard and CloseBoard swap this board with the top
 * and bottom menus, and each is guarded by an animator state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Keys used are options_aa, options_dof, options_ed, options_ao, options_xam, options_yam,
/// options_xag, options_yag and options_gui. For the toggles, any value other than 1 counts as off
/// or inverted. That includes the 0 that PlayerPrefs.GetInt returns for a key that was never saved.
/// </summary>
public class OptionsBoard : MonoBehaviour 
{


    /// <summary>
    /// Interface size step, shared by all instances because it is static. After Gui_Size_Changed it
    /// holds the step that method applied. Start copies the stored key without checking it, so this
    /// is 0 before options_gui has ever been saved.
    /// </summary>
    public static int gui_size = 1;

    /// <summary>
    /// Runs once per scene load. The image effects are reapplied only after welcome_message_played
    /// is 1; before that, each camera keeps the enabled state it was given in the scene.
    /// </summary>
    void Start () 
	{

        if (PlayerPrefs.GetInt("welcome_message_played") == 1)
        {
            // Each Apply_* method reads its own key from PlayerPrefs, and Apply_ED reads
            // options_dof directly rather than anything Apply_DOF sets. So the order of these four
            // calls does not change the result.
            Apply_DOF();
            Apply_AA();
            Apply_AO();
            Apply_ED();
        }

        // PlayerPrefs returns 0 here when options_gui was never saved.
        gui_size = PlayerPrefs.GetInt("options_gui");

        // When the slider exists, the size goes through Gui_Size_Changed, which clamps it to the
        // screen width and rescales all five named canvases. The slider value must be set first
        // because that method reads its input from the slider, not from gui_size.
        if(GameObject.Find("GUI_slider"))
        {
            GameObject.Find("GUI_slider").GetComponent<Slider>().value = gui_size;
            Gui_Size_Changed();
        }
        else
        {
            // Without the slider, only the object named Canvas is scaled. It uses the same 0.87, 1
            // and 1.13 steps but applies no screen-width clamp. A stored 0, or any value other
            // than 1 to 3, matches no branch and leaves the scale as it was.
            if (gui_size == 1)
            {
                GameObject.Find("Canvas").GetComponent<CanvasScaler>().scaleFactor = 0.87f;
            }
            
            if (gui_size == 2)
            {
                GameObject.Find("Canvas").GetComponent<CanvasScaler>().scaleFactor = 1f;
            }
            
            if (gui_size == 3)
            {
                GameObject.Find("Canvas").GetComponent<CanvasScaler>().scaleFactor = 1.13f;

            }
            
        }
		
	}
	

	void Update () 
	{
	
	}

    /// <summary>
    /// Acts only when layer 0 of the top menu's animator is in CareerUIShown, so a press while that
    /// menu is in any other state does nothing. The labels are refreshed from PlayerPrefs before
    /// the board opens, so they match values saved in earlier sessions.
    /// </summary>
    public void ShowBoard()
    {
        if (GameObject.Find("MainCanvas").transform.Find("Menu_Horizontal_Top").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIShown"))
        {

            // The four effect keys read "on" only for a stored 1, so an unsaved key shows "off".
            if (PlayerPrefs.GetInt("options_aa") == 1)
            {
                GameObject.Find("options_aa_text").GetComponent<Text>().text = "on";
            }
            else
            {
                GameObject.Find("options_aa_text").GetComponent<Text>().text = "off";
            }

            if (PlayerPrefs.GetInt("options_dof") == 1)
            {
                GameObject.Find("options_dof_text").GetComponent<Text>().text = "on";
            }
            else
            {
                GameObject.Find("options_dof_text").GetComponent<Text>().text = "off";
            }

            if (PlayerPrefs.GetInt("options_ed") == 1)
            {
                GameObject.Find("options_ed_text").GetComponent<Text>().text = "on";
            }
            else
            {
                GameObject.Find("options_ed_text").GetComponent<Text>().text = "off";
            }

            if (PlayerPrefs.GetInt("options_ao") == 1)
            {
                GameObject.Find("options_ao_text").GetComponent<Text>().text = "on";
            }
            else
            {
                GameObject.Find("options_ao_text").GetComponent<Text>().text = "off";
            }

            // The axis keys use the opposite wording: 1 reads "normal", and anything else,
            // including an unsaved key, reads "inverted".
            if (PlayerPrefs.GetInt("options_xam") == 1)
            {
                GameObject.Find("options_xam_text").GetComponent<Text>().text = "normal";
            }
            else
            {
                GameObject.Find("options_xam_text").GetComponent<Text>().text = "inverted";
            }

            if (PlayerPrefs.GetInt("options_yam") == 1)
            {
                GameObject.Find("options_yam_text").GetComponent<Text>().text = "normal";
            }
            else
            {
                GameObject.Find("options_yam_text").GetComponent<Text>().text = "inverted";
            }

            if (PlayerPrefs.GetInt("options_xag") == 1)
            {
                GameObject.Find("options_xag_text").GetComponent<Text>().text = "normal";
            }
            else
            {
                GameObject.Find("options_xag_text").GetComponent<Text>().text = "inverted";
            }

            if (PlayerPrefs.GetInt("options_yag") == 1)
            {
                GameObject.Find("options_yag_text").GetComponent<Text>().text = "normal";
            }
            else
            {
                GameObject.Find("options_yag_text").GetComponent<Text>().text = "inverted";
            }

            // Shows this board while hiding the top and bottom menus. CloseBoard plays the reverse
            // of these three animations.
            gameObject.GetComponent<Animator>().Play("CareerUIShowPreview");
            GameObject.Find("MainCanvas").transform.Find("Menu_Horizontal_Top").GetComponent<Animator>().Play("CareerUIHide");
            GameObject.Find("MainCanvas").transform.Find("Menu_Horizontal_Bot").GetComponent<Animator>().Play("Menu_Bot_Hide");

            // In controller mode, the EventSystem selection moves to Options_Close_Button so that
            // navigation starts on this board.
            if (ControllerControlClass.controller_mode)
            {
                EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("Options_Close_Button"));
            }

        }
    }

    /// <summary>
    /// Acts only when this board's animator is in CareerUIShownPreview; a press in any other state
    /// does nothing. Note that this is not the same state name as CareerUIShowPreview, which
    /// ShowBoard plays.
    /// </summary>
    public void CloseBoard()
    {
        if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIShownPreview"))
        {
            // Plays the closing animation on this board and brings back both menus that ShowBoard
            // hid.
            gameObject.GetComponent<Animator>().Play("CareerUIProceed");
            GameObject.Find("MainCanvas").transform.Find("Menu_Horizontal_Top").GetComponent<Animator>().Play("CareerUIShow");
            GameObject.Find("MainCanvas").transform.Find("Menu_Horizontal_Bot").GetComponent<Animator>().Play("Menu_Bot_Show");

            // In controller mode, the selection returns to Menu_Options_Button on the menu being
            // shown again.
            if (ControllerControlClass.controller_mode)
            {
                EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("Menu_Options_Button"));
            }
        }
    }

    /// <summary>
    /// Toggle pattern shared by every Button_*_pressed handler. A stored 1 becomes 0, and anything
    /// else becomes 1, so an unsaved key turns on at the first press. The label is set directly
    /// rather than through ShowBoard, and the effect is reapplied to the cameras at once.
    /// </summary>
    public void Button_aa_pressed()
    {
        if (PlayerPrefs.GetInt("options_aa") == 1)
        {
            PlayerPrefs.SetInt("options_aa", 0);
            GameObject.Find("options_aa_text").GetComponent<Text>().text = "off";
        }
        else
        {
            PlayerPrefs.SetInt("options_aa", 1);
            GameObject.Find("options_aa_text").GetComponent<Text>().text = "on";
        }

        Apply_AA();

    }

    public void Button_dof_pressed()
    {
        if (PlayerPrefs.GetInt("options_dof") == 1)
        {
            PlayerPrefs.SetInt("options_dof", 0);
            GameObject.Find("options_dof_text").GetComponent<Text>().text = "off";
        }
        else
        {
            PlayerPrefs.SetInt("options_dof", 1);
            GameObject.Find("options_dof_text").GetComponent<Text>().text = "on";
        }

        // Apply_ED also runs because edge detection's sampleDist depends on options_dof. With
        // edges on, toggling depth of field switches sampleDist between 2 and 1.5 on each camera.
        Apply_DOF();
        Apply_ED();
    }

    public void Button_ed_pressed()
    {
        if (PlayerPrefs.GetInt("options_ed") == 1)
        {
            PlayerPrefs.SetInt("options_ed", 0);
            GameObject.Find("options_ed_text").GetComponent<Text>().text = "off";
        }
        else
        {
            PlayerPrefs.SetInt("options_ed", 1);
            GameObject.Find("options_ed_text").GetComponent<Text>().text = "on";
        }

        // Only edge detection is reapplied; its sampleDist still follows the current options_dof.
        Apply_ED();
    }

    public void Button_ao_pressed()
    {
        if (PlayerPrefs.GetInt("options_ao") == 1)
        {
            PlayerPrefs.SetInt("options_ao", 0);
            GameObject.Find("options_ao_text").GetComponent<Text>().text = "off";
        }
        else
        {
            PlayerPrefs.SetInt("options_ao", 1);
            GameObject.Find("options_ao_text").GetComponent<Text>().text = "on";
        }

        // Reapplies ambient occlusion on every found camera to match the new value.
        Apply_AO();
    }

    public void Button_xam_pressed()
    {
        if (PlayerPrefs.GetInt("options_xam") == 1)
        {
            PlayerPrefs.SetInt("options_xam", 0);
            GameObject.Find("options_xam_text").GetComponent<Text>().text = "inverted";
        }
        else
        {
            PlayerPrefs.SetInt("options_xam", 1);
            GameObject.Find("options_xam_text").GetComponent<Text>().text = "normal";
        }

        // In controller mode, the ControllerControlClass on Main Camera gets called_by_x set to
        // true before EnableNavigation_SetColor is called on that same component. In mouse mode,
        // only the key and label change.
        if (ControllerControlClass.controller_mode)
        {
            GameObject.Find("Main Camera").GetComponent<ControllerControlClass>().called_by_x= true;
            GameObject.Find("Main Camera").GetComponent<ControllerControlClass>().EnableNavigation_SetColor();
        }

    }

    public void Button_yam_pressed()
    {
        if (PlayerPrefs.GetInt("options_yam") == 1)
        {
            PlayerPrefs.SetInt("options_yam", 0);
            GameObject.Find("options_yam_text").GetComponent<Text>().text = "inverted";
        }
        else
        {
            PlayerPrefs.SetInt("options_yam", 1);
            GameObject.Find("options_yam_text").GetComponent<Text>().text = "normal";
        }

        // Same as the x handler, except the flag set before EnableNavigation_SetColor is
        // called_by_y.
        if (ControllerControlClass.controller_mode)
        {
            GameObject.Find("Main Camera").GetComponent<ControllerControlClass>().called_by_y = true;
            GameObject.Find("Main Camera").GetComponent<ControllerControlClass>().EnableNavigation_SetColor();
        }
    }

    /// <summary>
    /// Unlike Button_xam_pressed, this notifies no other component; it only saves the key and
    /// updates its label.
    /// </summary>
    public void Button_xag_pressed()
    {
        if (PlayerPrefs.GetInt("options_xag") == 1)
        {
            PlayerPrefs.SetInt("options_xag", 0);
            GameObject.Find("options_xag_text").GetComponent<Text>().text = "inverted";
        }
        else
        {
            PlayerPrefs.SetInt("options_xag", 1);
            GameObject.Find("options_xag_text").GetComponent<Text>().text = "normal";
        }

    }

    /// <summary>
    /// Same as Button_xag_pressed, for options_yag and its label.
    /// </summary>
    public void Button_yag_pressed()
    {
        if (PlayerPrefs.GetInt("options_yag") == 1)
        {
            PlayerPrefs.SetInt("options_yag", 0);
            GameObject.Find("options_yag_text").GetComponent<Text>().text = "inverted";
        }
        else
        {
            PlayerPrefs.SetInt("options_yag", 1);
            GameObject.Find("options_yag_text").GetComponent<Text>().text = "normal";
        }

    }

    /// <summary>
    /// Syncs the Antialiasing component on each of five cameras with options_aa. GameObject.Find
    /// returns only active objects, so a camera that is absent or inactive in the loaded scene is
    /// skipped, as is one without the component. This lets the method be called from any scene
    /// without throwing.
    /// </summary>
    public void Apply_AA()
    {

        // Each camera block does its own lookup and has the same on/off rule, so adding a camera
        // means adding one more block of this shape.
        if (GameObject.Find("Main Camera"))
        {
            if (GameObject.Find("Main Camera").GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>())
            {
                if (PlayerPrefs.GetInt("options_aa") == 1)
                {
                    GameObject.Find("Main Camera").GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>().enabled = true;
                }
                else
                {
                    GameObject.Find("Main Camera").GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>().enabled = false;
                }

            }
        }

        if (GameObject.Find("Character_Camera"))
        {
            if (GameObject.Find("Character_Camera").GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>())
            {
                if (PlayerPrefs.GetInt("options_aa") == 1)
                {
                    GameObject.Find("Character_Camera").GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>().enabled = true;
                }
                else
                {
                    GameObject.Find("Character_Camera").GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>().enabled = false;
                }

            }
        }


        if (GameObject.Find("Challenges_Camera"))
        {
            if (GameObject.Find("Challenges_Camera").GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>())
            {
                if (PlayerPrefs.GetInt("options_aa") == 1)
                {
                    GameObject.Find("Challenges_Camera").GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>().enabled = true;
                }
                else
                {
                    GameObject.Find("Challenges_Camera").GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>().enabled = false;
                }

            }
        }



        if (GameObject.Find("Multiplayer_Camera"))
        {
            if (GameObject.Find("Multiplayer_Camera").GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>())
            {
                if (PlayerPrefs.GetInt("options_aa") == 1)
                {
                    GameObject.Find("Multiplayer_Camera").GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>().enabled = true;
                }
                else
                {
                    GameObject.Find("Multiplayer_Camera").GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>().enabled = false;
                }

            }
        }


        if (GameObject.Find("Level_Camera"))
        {
            if (GameObject.Find("Level_Camera").GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>())
            {
                if (PlayerPrefs.GetInt("options_aa") == 1)
                {
                    GameObject.Find("Level_Camera").GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>().enabled = true;
                }
                else
                {
                    GameObject.Find("Level_Camera").GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>().enabled = false;
                }
            }
        }

    }


    /// <summary>
    /// Same per-camera pattern as Apply_AA, for DepthOfField and options_dof. It does not touch
    /// edge detection, which is why Button_dof_pressed and Start also call Apply_ED.
    /// </summary>
    public void Apply_DOF()
    {
        if (GameObject.Find("Main Camera"))
        {
            if (GameObject.Find("Main Camera").GetComponent<UnityStandardAssets.ImageEffects.DepthOfField>())
            {
                if (PlayerPrefs.GetInt("options_dof") == 1)
                {
                    GameObject.Find("Main Camera").GetComponent<UnityStandardAssets.ImageEffects.DepthOfField>().enabled = true;
                }
                else
                {
                    GameObject.Find("Main Camera").GetComponent<UnityStandardAssets.ImageEffects.DepthOfField>().enabled = false;
                }

            }
        }

        if (GameObject.Find("Character_Camera"))
        {
            if (GameObject.Find("Character_Camera").GetComponent<UnityStandardAssets.ImageEffects.DepthOfField>())
            {
                if (PlayerPrefs.GetInt("options_dof") == 1)
                {
                    GameObject.Find("Character_Camera").GetComponent<UnityStandardAssets.ImageEffects.DepthOfField>().enabled = true;
                }
                else
                {
                    GameObject.Find("Character_Camera").GetComponent<UnityStandardAssets.ImageEffects.DepthOfField>().enabled = false;
                }

            }
        }


        if (GameObject.Find("Challenges_Camera"))
        {
            if (GameObject.Find("Challenges_Camera").GetComponent<UnityStandardAssets.ImageEffects.DepthOfField>())
            {
                if (PlayerPrefs.GetInt("options_dof") == 1)
                {
                    GameObject.Find("Challenges_Camera").GetComponent<UnityStandardAssets.ImageEffects.DepthOfField>().enabled = true;
                }
                else
                {
                    GameObject.Find("Challenges_Camera").GetComponent<UnityStandardAssets.ImageEffects.DepthOfField>().enabled = false;
                }

            }
        }


        if (GameObject.Find("Multiplayer_Camera"))
        {
            if (GameObject.Find("Multiplayer_Camera").GetComponent<UnityStandardAssets.ImageEffects.DepthOfField>())
            {
                if (PlayerPrefs.GetInt("options_dof") == 1)
                {
                    GameObject.Find("Multiplayer_Camera").GetComponent<UnityStandardAssets.ImageEffects.DepthOfField>().enabled = true;
                }
                else
                {
                    GameObject.Find("Multiplayer_Camera").GetComponent<UnityStandardAssets.ImageEffects.DepthOfField>().enabled = false;
                }

            }
        }


        if (GameObject.Find("Level_Camera"))
        {
            if (GameObject.Find("Level_Camera").GetComponent<UnityStandardAssets.ImageEffects.DepthOfField>())
            {
                if (PlayerPrefs.GetInt("options_dof") == 1)
                {
                    GameObject.Find("Level_Camera").GetComponent<UnityStandardAssets.ImageEffects.DepthOfField>().enabled = true;
                }
                else
                {
                    GameObject.Find("Level_Camera").GetComponent<UnityStandardAssets.ImageEffects.DepthOfField>().enabled = false;
                }

            }
        }



    }


    /// <summary>
    /// When options_ed is 1, turns on EdgeDetection on each found camera and sets its sampleDist
    /// from options_dof: 2 with depth of field on, 1.5 with it off. For example, ed 1 and dof 0
    /// give an enabled component with sampleDist 1.5. When options_ed is not 1, the component is
    /// only disabled, and sampleDist keeps its last value.
    /// </summary>
    public void Apply_ED()
    {
        if (GameObject.Find("Main Camera"))
        {
            if (GameObject.Find("Main Camera").GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>())
            {
                if (PlayerPrefs.GetInt("options_ed") == 1)
                {
                    GameObject.Find("Main Camera").GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>().enabled = true;
                    // sampleDist is assigned only on the enabling path, so each call with edges on
                    // recomputes it from the current options_dof.
                    if (PlayerPrefs.GetInt("options_dof") == 1)
                    {
                        GameObject.Find("Main Camera").GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>().sampleDist = 2f;
                    }
                    else
                    {
                        GameObject.Find("Main Camera").GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>().sampleDist = 1.5f;
                    }
                }
                else
                {
                    GameObject.Find("Main Camera").GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>().enabled = false;
                }

            }
        }

        // The remaining four cameras repeat the Main Camera logic exactly, including the
        // dof-dependent sampleDist.
        if (GameObject.Find("Character_Camera"))
        {
            if (GameObject.Find("Character_Camera").GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>())
            {
                if (PlayerPrefs.GetInt("options_ed") == 1)
                {
                    GameObject.Find("Character_Camera").GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>().enabled = true;
                    if (PlayerPrefs.GetInt("options_dof") == 1)
                    {
                        GameObject.Find("Character_Camera").GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>().sampleDist = 2f;
                    }
                    else
                    {
                        GameObject.Find("Character_Camera").GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>().sampleDist = 1.5f;
                    }
                }
                else
                {
                    GameObject.Find("Character_Camera").GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>().enabled = false;
                }

            }
        }


        if (GameObject.Find("Challenges_Camera"))
        {
            if (GameObject.Find("Challenges_Camera").GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>())
            {
                if (PlayerPrefs.GetInt("options_ed") == 1)
                {
                    GameObject.Find("Challenges_Camera").GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>().enabled = true;
                    if (PlayerPrefs.GetInt("options_dof") == 1)
                    {
                        GameObject.Find("Challenges_Camera").GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>().sampleDist = 2f;
                    }
                    else
                    {
                        GameObject.Find("Challenges_Camera").GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>().sampleDist = 1.5f;
                    }
                }
                else
                {
                    GameObject.Find("Challenges_Camera").GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>().enabled = false;
                }

            }
        }


        if (GameObject.Find("Multiplayer_Camera"))
        {
            if (GameObject.Find("Multiplayer_Camera").GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>())
            {
                if (PlayerPrefs.GetInt("options_ed") == 1)
                {
                    GameObject.Find("Multiplayer_Camera").GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>().enabled = true;
                    if (PlayerPrefs.GetInt("options_dof") == 1)
                    {
                        GameObject.Find("Multiplayer_Camera").GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>().sampleDist = 2f;
                    }
                    else
                    {
                        GameObject.Find("Multiplayer_Camera").GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>().sampleDist = 1.5f;
                    }
                }
                else
                {
                    GameObject.Find("Multiplayer_Camera").GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>().enabled = false;
                }

            }
        }


        if (GameObject.Find("Level_Camera"))
        {
            if (GameObject.Find("Level_Camera").GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>())
            {
                if (PlayerPrefs.GetInt("options_ed") == 1)
                {
                    GameObject.Find("Level_Camera").GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>().enabled = true;
                    if (PlayerPrefs.GetInt("options_dof") == 1)
                    {
                        GameObject.Find("Level_Camera").GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>().sampleDist = 2f;
                    }
                    else
                    {
                        GameObject.Find("Level_Camera").GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>().sampleDist = 1.5f;
                    }
                }
                else
                {
                    GameObject.Find("Level_Camera").GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>().enabled = false;
                }

            }
        }


    }


    /// <summary>
    /// Same per-camera pattern as Apply_AA, for ScreenSpaceAmbientOcclusion and options_ao. Missing
    /// or inactive cameras, and cameras without the component, are skipped.
    /// </summary>
    public void Apply_AO()
    {
        if (GameObject.Find("Main Camera"))
        {
            if (GameObject.Find("Main Camera").GetComponent<UnityStandardAssets.ImageEffects.ScreenSpaceAmbientOcclusion>())
            {
                if (PlayerPrefs.GetInt("options_ao") == 1)
                {
                    GameObject.Find("Main Camera").GetComponent<UnityStandardAssets.ImageEffects.ScreenSpaceAmbientOcclusion>().enabled = true;
                }
                else
                {
                    GameObject.Find("Main Camera").GetComponent<UnityStandardAssets.ImageEffects.ScreenSpaceAmbientOcclusion>().enabled = false;
                }

            }
        }

        if (GameObject.Find("Character_Camera"))
        {
            if (GameObject.Find("Character_Camera").GetComponent<UnityStandardAssets.ImageEffects.ScreenSpaceAmbientOcclusion>())
            {
                if (PlayerPrefs.GetInt("options_ao") == 1)
                {
                    GameObject.Find("Character_Camera").GetComponent<UnityStandardAssets.ImageEffects.ScreenSpaceAmbientOcclusion>().enabled = true;
                }
                else
                {
                    GameObject.Find("Character_Camera").GetComponent<UnityStandardAssets.ImageEffects.ScreenSpaceAmbientOcclusion>().enabled = false;
                }

            }
        }


        if (GameObject.Find("Challenges_Camera"))
        {
            if (GameObject.Find("Challenges_Camera").GetComponent<UnityStandardAssets.ImageEffects.ScreenSpaceAmbientOcclusion>())
            {
                if (PlayerPrefs.GetInt("options_ao") == 1)
                {
                    GameObject.Find("Challenges_Camera").GetComponent<UnityStandardAssets.ImageEffects.ScreenSpaceAmbientOcclusion>().enabled = true;
                }
                else
                {
                    GameObject.Find("Challenges_Camera").GetComponent<UnityStandardAssets.ImageEffects.ScreenSpaceAmbientOcclusion>().enabled = false;
                }

            }
        }


        if (GameObject.Find("Multiplayer_Camera"))
        {
            if (GameObject.Find("Multiplayer_Camera").GetComponent<UnityStandardAssets.ImageEffects.ScreenSpaceAmbientOcclusion>())
            {
                if (PlayerPrefs.GetInt("options_ao") == 1)
                {
                    GameObject.Find("Multiplayer_Camera").GetComponent<UnityStandardAssets.ImageEffects.ScreenSpaceAmbientOcclusion>().enabled = true;
                }
                else
                {
                    GameObject.Find("Multiplayer_Camera").GetComponent<UnityStandardAssets.ImageEffects.ScreenSpaceAmbientOcclusion>().enabled = false;
                }

            }
        }


        if (GameObject.Find("Level_Camera"))
        {
            if (GameObject.Find("Level_Camera").GetComponent<UnityStandardAssets.ImageEffects.ScreenSpaceAmbientOcclusion>())
            {
                if (PlayerPrefs.GetInt("options_ao") == 1)
                {
                    GameObject.Find("Level_Camera").GetComponent<UnityStandardAssets.ImageEffects.ScreenSpaceAmbientOcclusion>().enabled = true;
                }
                else
                {
                    GameObject.Find("Level_Camera").GetComponent<UnityStandardAssets.ImageEffects.ScreenSpaceAmbientOcclusion>().enabled = false;
                }
            }
        }


    }


    /// <summary>
    /// Reads the slider, limits the size step to what the screen width allows, saves it, writes it
    /// back to the slider and scales the five named canvases. GUI_slider and all five canvases must
    /// be active in the scene, since each Find result is used directly. Start calls this after
    /// loading the stored size into the slider.
    /// </summary>
    public void Gui_Size_Changed()
    {


        // The slider's float value is truncated toward zero; for example, 2.7 becomes step 2.
        int goal_size= (int)GameObject.Find("GUI_slider").GetComponent<Slider>().value ;

        // Below 1200 pixels of screen width, steps 2 and 3 both drop to 1.
        if ( goal_size==2 ||  goal_size==3 )
        {
                if (Screen.width<1200)
                {
                    GameObject.Find("GUI_slider").GetComponent<Slider>().value=1;
                    goal_size = 1;
                }

        }

        // Below 1600 pixels, step 3 drops to 2. This runs after the first check, so a screen 1000
        // wide with step 3 has already become 1 and skips this branch. A screen 1400 wide with
        // step 3 ends at 2.
        if ( goal_size==3  )
        {
                if (Screen.width<1600)
                {
                    GameObject.Find("GUI_slider").GetComponent<Slider>().value=1;
                    goal_size = 2;
                }

        }


        // The clamped step is saved even when it matches none of the three steps, such as 0. Start
        // reads it back on the next scene load.
        PlayerPrefs.SetInt("options_gui", goal_size);
        // Writes the final step back, so the slider always ends on goal_size whatever the checks
        // above assigned to it. For example, width 1400 and step 3 leave the slider at 2.
        GameObject.Find("GUI_slider").GetComponent<Slider>().value = goal_size;

        // Steps 1, 2 and 3 map to scale factors 0.87, 1 and 1.13, the same values as Start's
        // fallback. Any other value leaves every canvas's scale unchanged.
        if (goal_size == 1)
        {
            GameObject.Find("MainCanvas").GetComponent<CanvasScaler>().scaleFactor = 0.87f;
            GameObject.Find("CareerCanvas").GetComponent<CanvasScaler>().scaleFactor = 0.87f;
            GameObject.Find("CharacterCanvas").GetComponent<CanvasScaler>().scaleFactor = 0.87f;
            GameObject.Find("ChallengesCanvas").GetComponent<CanvasScaler>().scaleFactor = 0.87f;
            GameObject.Find("MultiplayerCanvas").GetComponent<CanvasScaler>().scaleFactor = 0.87f;
        }

        if (goal_size == 2)
        {
            GameObject.Find("MainCanvas").GetComponent<CanvasScaler>().scaleFactor = 1f;
            GameObject.Find("CareerCanvas").GetComponent<CanvasScaler>().scaleFactor = 1f;
            GameObject.Find("CharacterCanvas").GetComponent<CanvasScaler>().scaleFactor = 1f;
            GameObject.Find("ChallengesCanvas").GetComponent<CanvasScaler>().scaleFactor = 1f;
            GameObject.Find("MultiplayerCanvas").GetComponent<CanvasScaler>().scaleFactor = 1f;
        }

        if (goal_size == 3)
        {
            GameObject.Find("MainCanvas").GetComponent<CanvasScaler>().scaleFactor = 1.13f;
            GameObject.Find("CareerCanvas").GetComponent<CanvasScaler>().scaleFactor = 1.13f;
            GameObject.Find("CharacterCanvas").GetComponent<CanvasScaler>().scaleFactor = 1.13f;
            GameObject.Find("ChallengesCanvas").GetComponent<CanvasScaler>().scaleFactor = 1.13f;
            GameObject.Find("MultiplayerCanvas").GetComponent<CanvasScaler>().scaleFactor = 1.13f;
        }

        // Updated last, so the static field holds the step actually applied rather than the raw
        // slider value.
        gui_size = goal_size;
    }


}
