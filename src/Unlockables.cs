/*
 * Records unlocked hats in PlayerPrefs, shows the matching unlock board, and can advance to the
 * next stage once the menu has animated back in. Other code calls the static UnlockShit with an
 * id: hat ids store a flag and set hat_unlock, and when want_show is set most paths raise
 * go_righ_to_next_level. Start labels the board from hat_unlock. Update polls the flag and two
 * Animators, and it calls NextStage on the Main Camera's Level_selection once both are in their
 * shown states.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Unlockables : MonoBehaviour {
    /// <summary>
    /// Static fields outlive this component and scene loads, so they carry state from whoever calls
    /// UnlockShit into a later Start or Update.
    /// </summary>
    public static bool hat_unlock = true;
    public static bool want_show = false;
    /// <summary>
    /// Cleared just before NextStage is called, so each raise of the flag produces one advance.
    /// </summary>
    public static bool go_righ_to_next_level = false;

	void Start () {  
        // The shadow Text and the front Text get the same string so the two layers always match.
        if (hat_unlock == true)
        {
            GameObject.Find("UnlockedBoard-Name_Shadow").GetComponent<Text>().text = "New apparel";
            GameObject.Find("UnlockedBoard-Name").GetComponent<Text>().text = "New apparel";
            GameObject.Find("UnlockedBoard-Time_Shadow").GetComponent<Text>().text = "unlocked !";
            GameObject.Find("UnlockedBoard-Time").GetComponent<Text>().text = "unlocked !";
        }
        else
        {
            GameObject.Find("UnlockedBoard-Name_Shadow").GetComponent<Text>().text = "New challenges";
            GameObject.Find("UnlockedBoard-Name").GetComponent<Text>().text = "New challenges";
            GameObject.Find("UnlockedBoard-Time_Shadow").GetComponent<Text>().text = "available !";
            GameObject.Find("UnlockedBoard-Time").GetComponent<Text>().text = "available !";
        }

	}
		
	void Update () {
	if (go_righ_to_next_level)
        {
            // Both the main menu block and its Enter button must be in their shown states before
            // advancing; until then the flag stays set and is checked again next frame.
            if (GameObject.Find("EverythingElse").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIShown"))
            {
                if (GameObject.Find("EnterParent").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIShownEnter"))
                {
                    go_righ_to_next_level = false;
                    GameObject.Find("Main Camera").GetComponent<Level_selection>().NextStage();
                }
            }
        }
	}




    //call this from other script to unlock things
    public static void UnlockShit(int unlock_id)
    {
        // The odd ids 1 to 13 store a hat and, if want_show is set, queue the stage advance
        // without clearing want_show. Ids 20, 30 and 40 only store a hat, and 14 cancels a queued
        // advance. Any other id, for example 2, stores nothing, but if want_show is set it clears
        // want_show and queues the advance.
        switch (unlock_id)
        {
            case 1:
                PlayerPrefs.SetInt("hat_2", 1);
                hat_unlock = true;
                if (want_show == true)
                {
                    go_righ_to_next_level = true;
                }
                break;
            case 3:
                PlayerPrefs.SetInt("hat_10", 1);
                hat_unlock = true;
                if (want_show == true)
                {
                    go_righ_to_next_level = true;
                }
                break;
            case 5:
                PlayerPrefs.SetInt("hat_5", 1);
                hat_unlock = true;
                if (want_show == true)
                {
                    go_righ_to_next_level = true;
                }
                break;
            case 7:
                PlayerPrefs.SetInt("hat_11", 1);
                hat_unlock = true;
                if (want_show == true)
                {
                    go_righ_to_next_level = true;
                }
                break;
            case 9:
                PlayerPrefs.SetInt("hat_7", 1);
                hat_unlock = true;
                if (want_show == true)
                {
                    go_righ_to_next_level = true;
                }
                break;
            case 11:
                PlayerPrefs.SetInt("hat_8", 1);
                hat_unlock = true;
                if (want_show == true)
                {
                    go_righ_to_next_level = true;
                }
                break;
            case 13:
                PlayerPrefs.SetInt("hat_6", 1);
                hat_unlock = true;
                if (want_show == true)
                {
                    go_righ_to_next_level = true;
                }
                break;
            // Drops a pending advance without changing hat_unlock or want_show.
            case 14:
                go_righ_to_next_level = false;
                break;

            // These ids never queue the advance, whatever want_show holds.
            case 20:
                PlayerPrefs.SetInt("hat_4", 1);
                hat_unlock = true;
                break;
            case 30:
                PlayerPrefs.SetInt("hat_3", 1);
                hat_unlock = true;
                break;
            case 40:
                PlayerPrefs.SetInt("hat_9", 1);
                hat_unlock = true;
                break;

            default:
                if (want_show == true)
                {
                    want_show = false;
                    go_righ_to_next_level = true;
                }
                break;
        }


    }

    public void ShowUnlockMessage () {
        GameObject.Find("UnlockedBoard").GetComponent<Animator>().Play("CareerUIProceedBackwards");
    }
    
    /// <summary>
    /// Hides the board and replays the show states on EverythingElse and EnterParent, the same two
    /// Animators Update waits on, so closing the message is what lets a queued advance go ahead.
    /// </summary>
    public void CloseUnlockMessage () {
        GameObject.Find("UnlockedBoard").GetComponent<Animator>().Play("CareerUIHidePreview");
        GameObject.Find("EverythingElse").GetComponent<Animator>().Play("CareerUIShow");
        GameObject.Find("EnterParent").GetComponent<Animator>().Play("CareerUIShowEnter");
            // The label object is found by stage number; for example, current_stage 3 looks up
            // Stage3_text.
            GameObject.Find("Stage" + Level_selection.current_stage + "_text").GetComponent<Animation>().Play("Menu_career_text");
        if (ControllerControlClass.controller_mode)
        {
            // In controller mode, focus moves to StoryEnter so the gamepad has a selected button
            // once the board closes.
            EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("StoryEnter"));
        }
        }   

}
