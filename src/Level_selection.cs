/*
 * Drives a stage-select screen for browsing career stages, previewing one, and loading its scene.
 * current_stage is static, so the chosen stage outlives this object. Left/right browsing runs
 * through NextStage and PreviousStage, which start camera, text and counter animations; Update
 * then swaps the name and counter text partway through the name animation. ShowPreview fills the
 * preview panel via UpdateLevelGui, and ProceedPreview sets load_level, after which Update loads
 * "Level_" plus the stage number once the fade animation settles. Browsing stops at 1, at
 * Stored_Data.unlocked_levels and at max_stages.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class Level_selection : MonoBehaviour {

    // Global variables
    public static int current_stage = 1;
    /// <summary>
    /// Upper bound for browsing, and the total the counter text shows.
    /// </summary>
    public static int max_stages = 14;
 
    public string[] stage_names;
    private GameObject MyCamera;
	private GameObject LevelCamera;
    public GameObject StageNameObj;
    public GameObject StageNameObjShadow;
    
    public GameObject StageCounterObj;
    public GameObject StageCounterObjShadow;
    /// <summary>
    /// Set only by ProceedPreview; while true, Update polls the fade animation each frame until it
    /// can load the scene.
    /// </summary>
    private bool load_level;
    public Sprite[] stage_images;
    public string[] stage_descriptions;


	// Use this for initialization
	void Start ()
    {
        MyCamera = GameObject.Find ("Level_Camera_Moving_Parent");
		LevelCamera = GameObject.Find ("Level_Camera");
        
        // Update animation and text
        LevelCamera.GetComponent<Animator>().Play("LEVEL_SELECTION_AT_" + current_stage);
        GameObject.Find("Stage" + current_stage + "_text").transform.Find("Animated_pivot").transform.localScale = new Vector3(1, 1, 1);
        StageCounterObj.GetComponent<Text>().text = current_stage + "/" + max_stages;
        StageCounterObjShadow.GetComponent<Text>().text = current_stage + "/" + max_stages;
        StageNameObjShadow.GetComponent<Text>().text = stage_names[current_stage];
        StageNameObj.GetComponent<Text>().text = stage_names[current_stage];


        // Stage 1 is the lower bound, so there is nothing to go back to.
        if(current_stage == 1)
        {
            GameObject.Find("Career_Button_Left").GetComponent<Button>().interactable = false;
        }

        // The right button stays off at the highest unlocked stage or the last stage, whichever
        // comes first.
        if(current_stage == Stored_Data.unlocked_levels || current_stage == max_stages)
        {
            GameObject.Find("Career_Button_Right").GetComponent<Button>().interactable = false;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        // NextStage and PreviousStage start CareerNameChange at normalized time 1.0, so the 1.5 to
        // 1.7 window begins half a clip length after the press; the text swap happens then, while
        // the animation hides the old name.
        if ( GameObject.Find("LevelNameParent").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerNameChange") )
        {
            if ( GameObject.Find("LevelNameParent").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.5f )
            {
                if (GameObject.Find("LevelNameParent").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime <= 1.7f
                    && StageNameObjShadow.GetComponent<Text>().text != stage_names[current_stage] )
                {
                    StageNameObjShadow.GetComponent<Text>().text = stage_names[current_stage];
                    StageNameObj.GetComponent<Text>().text = stage_names[current_stage];

                    StageCounterObj.GetComponent<Text>().text = current_stage + "/" + max_stages;
                    StageCounterObjShadow.GetComponent<Text>().text = current_stage + "/" + max_stages;
                }
            }
        }



        if(load_level)
        {
			// The scene is loaded only after the Shadow animator reaches IDLE_A, i.e. after the
			// FadeIn started in ProceedPreview has finished.
			if(GameObject.Find("Shadow").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("IDLE_A"))
			{
				SceneManager.LoadScene("Level_" + current_stage);
			}
        }
	}




    public void NextStage()
    {
        // Refuses to move past the highest unlocked stage or past max_stages.
        if( current_stage != Stored_Data.unlocked_levels
           && current_stage != max_stages)
        {
            // Input is ignored unless the counter animator is idle, so a press during a transition
            // is dropped instead of skipping a stage.
            if (GameObject.Find("LevelCounterParent").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("IdleStart"))
            {
                // The old stage's text is hidden before the increment so the right object is found
                // by name.
                GameObject.Find("Stage" + current_stage + "_text").GetComponent<Animation>().Play("Menu_career_text_hide");     
                current_stage = current_stage + 1;
				// Built after the increment, e.g. moving from 4 to 5 plays
				// "LEVEL_SELECTION_4_TO_5"; the start offset of 1.0 is what Update's timing window
				// is measured from.
				LevelCamera.GetComponent<Animator>().Play("LEVEL_SELECTION_" + (current_stage-1) + "_TO_" + current_stage, -1, 1.0f);
                GameObject.Find("Stage" + current_stage + "_text").GetComponent<Animation>().Play("Menu_career_text_show_long");
                GameObject.Find("EnterParent").GetComponent<Animator>().Play("CareerEnterFlash", -1, 1.0f);
                GameObject.Find("LevelNameParent").GetComponent<Animator>().Play("CareerNameChange", -1, 1.0f);
                GameObject.Find("LevelCounterParent").GetComponent<Animator>().Play("CareerCounterChange", -1, 1.0f);


                // Arriving at stage 2 means we just left stage 1, the only stage where the left
                // button is off.
                if (current_stage == 2)
                {
                    GameObject.Find("Career_Button_Left").GetComponent<Button>().interactable = true;
                }

                if( current_stage == Stored_Data.unlocked_levels
                    || current_stage == max_stages)
                {
                    GameObject.Find("Career_Button_Right").GetComponent<Button>().interactable = false;

                    // With a controller, focus moves from the right button, now disabled, to the
                    // left one, unless the Enter button already has focus.
                    if(ControllerControlClass.controller_mode
                        && EventSystem.current.GetComponent<EventSystem>().currentSelectedGameObject != GameObject.Find("StoryEnter"))
                    {
                        EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("Career_Button_Left"));
                    }
                }
            }
        }
    }




    public void PreviousStage()
    {
        if (current_stage != 1 )
        {
            if (GameObject.Find("LevelCounterParent").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("IdleStart"))
            {
                GameObject.Find("Stage" + current_stage + "_text").GetComponent<Animation>().Play("Menu_career_text_hide");
                // Played before the decrement, e.g. moving from 5 to 4 plays
                // "LEVEL_SELECTION_5_TO_4".
                LevelCamera.GetComponent<Animator>().Play("LEVEL_SELECTION_" + current_stage + "_TO_" + (current_stage-1), -1, 1.0f);
                current_stage = current_stage - 1;
                GameObject.Find("Stage" + current_stage + "_text").GetComponent<Animation>().Play("Menu_career_text_show_long");
                GameObject.Find("EnterParent").GetComponent<Animator>().Play("CareerEnterFlash", -1, 1.0f);
                GameObject.Find("LevelNameParent").GetComponent<Animator>().Play("CareerNameChange", -1, 1.0f);
                GameObject.Find("LevelCounterParent").GetComponent<Animator>().Play("CareerCounterChange", -1, 1.0f);


                if (current_stage == 1)
                {
                    GameObject.Find("Career_Button_Left").GetComponent<Button>().interactable = false;

                    if (ControllerControlClass.controller_mode 
                        && EventSystem.current.GetComponent<EventSystem>().currentSelectedGameObject != GameObject.Find("StoryEnter"))
                    {
                        EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("Career_Button_Right"));
                    }
                }

                // Re-enables the right button when stepping back from a limit: with max_stages 14,
                // going from 14 to 13 matches max_stages - 1.
                if (current_stage == ( Stored_Data.unlocked_levels - 1 )
                    || current_stage == (max_stages - 1))
                {
                    GameObject.Find("Career_Button_Right").GetComponent<Button>().interactable = true;
                }
            }
        }
    }




    public void ShowPreview()
    {
        GameObject.Find("LevelPreview").GetComponent<LevelPreview_COOP>().DisableCoop();
        // Fills the preview panel before it animates in, so it never shows the previous stage's
        // details.
        UpdateLevelGui();
        GameObject.Find("EverythingElse").GetComponent<Animator>().Play("CareerUIHide");
        GameObject.Find("EnterParent").GetComponent<Animator>().Play("CareerUIHideEnter");
        GameObject.Find("LevelPreview").GetComponent<Animator>().Play("CareerUIShowPreview");

        GameObject.Find("Stage" + current_stage + "_text").GetComponent<Animation>().Play("Menu_career_text_hide");

        if(ControllerControlClass.controller_mode)
        {
            EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("Career_Button_Play"));
        }
    }


    public void HidePreview()
    {
        GameObject.Find("EverythingElse").GetComponent<Animator>().Play("CareerUIShow");
        GameObject.Find("EnterParent").GetComponent<Animator>().Play("CareerUIShowEnter");
        GameObject.Find("LevelPreview").GetComponent<Animator>().Play("CareerUIHidePreview");

        GameObject.Find("Stage" + current_stage + "_text").GetComponent<Animation>().Play("Menu_career_text");

        if (ControllerControlClass.controller_mode)
        {
            EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("StoryEnter"));
        }
    }


    public void ProceedPreview()
    {
        GameObject.Find("LevelPreview").GetComponent<Animator>().Play("CareerUIProceed");
        GameObject.Find("Shadow").GetComponent<Animator>().Play("FadeIn");
        // Starts the sound fade alongside the visual fade that Update waits on.
        GetComponent<SFX_Controlls>().sound_fadeout = true;
        // Arms the scene load that Update completes once the fade finishes.
        load_level = true;    

        if(ControllerControlClass.controller_mode)
        {
            // Clearing the selection keeps controller input from firing more buttons during the
            // fade.
            EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(null);
        }
    }


    public void UpdateLevelGui()
    {
        GameObject.Find("LevelIcon").GetComponent<Image>().sprite = stage_images[current_stage];
        GameObject.Find("Career_Level_Info_Shadow").GetComponent<Text>().text = stage_descriptions[current_stage];
        GameObject.Find("Career_Level_Info").GetComponent<Text>().text = stage_descriptions[current_stage];
        // The stage name is wrapped in literal double quotes for display.
        GameObject.Find("Career_LevelInfo_Name_Shadow").GetComponent<Text>().text = "\"" + stage_names[current_stage] + "\"";
        GameObject.Find("Career_LevelInfo_Name").GetComponent<Text>().text = "\"" + stage_names[current_stage] + "\"";
    }
}
