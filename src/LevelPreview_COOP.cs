/*
 * Holds the global co-op flag that other scripts read, and keeps the level preview UI in step with
 * it. Start always resets to single player, and the co-op button toggles between modes. Update
 * enables Play in co-op mode only when at least two joysticks are reported. EnableCoop and
 * DisableCoop set the flag themselves and swap the button label and which info texts show.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelPreview_COOP : MonoBehaviour
{
    /// <summary>
    /// Static, so the choice made here stays set for the gameplay scripts that read it after the
    /// level loads.
    /// </summary>
    public static bool co_op_enabled = false;

    // Use this for initialization
    void Start ()
    {
        // Every time this preview starts, co-op is forced off and the single-player texts are
        // shown.
        DisableCoop();
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(co_op_enabled)
        {
            //if two gamepad inputs are detected
            if(Input.GetJoystickNames().Length >= 2)
            {         
                // The count is the number of names Input reports, so with one pad Play stays
                // disabled until a second appears.
                GameObject.Find("Career_Button_Play").GetComponent<Button>().interactable = true;
            }
            else
            {
                GameObject.Find("Career_Button_Play").GetComponent<Button>().interactable = false;
            }
        }
        else//if coop is disabled, dont worry about inputs
        {
            // In single-player mode Play is always enabled, even with no pad attached.
            GameObject.Find("Career_Button_Play").GetComponent<Button>().interactable = true;
        }


    }

    public void CoopButtonPress()
    {
        // EnableCoop and DisableCoop set the flag again, so they also work when called directly.
        co_op_enabled = !co_op_enabled;

        if(co_op_enabled)
        {
            EnableCoop();
        }
        else
        {
            DisableCoop();
        }
    }

    public void EnableCoop()
    {
        co_op_enabled = true;
        // The label shows the mode the button would switch to, not the current one.
        GameObject.Find("Career_Button_Coop_Text").GetComponent<Text>().text = "Single";

        // Co-op hides the single-player info text and its shadow, and shows three co-op text
        // pairs. Each name must exist in the scene, or the lookup fails.
        GameObject.Find("Career_Level_Info").GetComponent<Text>().enabled = false;
        GameObject.Find("Career_Level_Info_Shadow").GetComponent<Text>().enabled = false;

        GameObject.Find("Career_LevelInfo_Coop").GetComponent<Text>().enabled = true;
        GameObject.Find("Career_LevelInfo_Coop_Shadow").GetComponent<Text>().enabled = true;

        GameObject.Find("Career_LevelInfo_Coop1").GetComponent<Text>().enabled = true;
        GameObject.Find("Career_LevelInfo_Coop1_Shadow").GetComponent<Text>().enabled = true;

        GameObject.Find("Career_LevelInfo_Coop2").GetComponent<Text>().enabled = true;
        GameObject.Find("Career_LevelInfo_Coop2_Shadow").GetComponent<Text>().enabled = true;
    }

    public void DisableCoop()
    {
        co_op_enabled = false;
        // Both methods touch the same nine objects, so adding a text means updating both.
        GameObject.Find("Career_Button_Coop_Text").GetComponent<Text>().text = "Co-op";

        GameObject.Find("Career_Level_Info").GetComponent<Text>().enabled = true;
        GameObject.Find("Career_Level_Info_Shadow").GetComponent<Text>().enabled = true;

        GameObject.Find("Career_LevelInfo_Coop").GetComponent<Text>().enabled = false;
        GameObject.Find("Career_LevelInfo_Coop_Shadow").GetComponent<Text>().enabled = false;

        GameObject.Find("Career_LevelInfo_Coop1").GetComponent<Text>().enabled = false;
        GameObject.Find("Career_LevelInfo_Coop1_Shadow").GetComponent<Text>().enabled = false;

        GameObject.Find("Career_LevelInfo_Coop2").GetComponent<Text>().enabled = false;
        GameObject.Find("Career_LevelInfo_Coop2_Shadow").GetComponent<Text>().enabled = false;
    }
}
