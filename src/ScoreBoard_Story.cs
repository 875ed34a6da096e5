/*
 * Drives the story leaderboard panel: it switches between worldwide and friends views, clears the
 * score texts and avatars before each load, and hands requests to TestName on
 * SteamAchievementsObject. It opens either from the level preview (ShowLeaderBoards) or after a
 * finished level (AlreadyShownLeaderBoards), and CloseLeaderBoards picks the next screen from
 * which path opened it and from whether an unlock message is pending.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScoreBoard_Story : MonoBehaviour {

	/// <summary>
	/// Static, so the stage index survives scene loads; it picks the stage name shown and is set
	/// from Level_selection.current_stage or ScoreCounter.score_for_level.
	/// </summary>
	public static int leaderboard_id=0;  
	public bool world_scores=true;
    public bool called_manually;
    public Transform[] AvatarArray;
    public Transform LoadingObject;
    public Color my_color_red;
    /// <summary>
    /// Set only by AlreadyShownLeaderBoards; the next view request then uploads the score instead
    /// of fetching a list, and clears the flag.
    /// </summary>
    private bool leaderboard_was_open;


	// Use this for initialization
	void Start () 
	{
		
    }
    
	void Update () 
	{

	}

    public void ShowWorldWide()
    {

       

        FlushTexts();
        world_scores = true;

        GameObject.Find("ScoreBoard-BestTimes_Shadow").GetComponent<Text>().text = "Best Times - Worldwide";
        GameObject.Find("ScoreBoard-BestTimes").GetComponent<Text>().text = "Best Times - Worldwide";
        // The mode button always names the view it would switch to.
        GameObject.Find("ScoreBoard_Button_Mode_Text").GetComponent<Text>().text = "Friends";
        
        // Indexes stage_names on Main Camera's Level_selection by leaderboard_id and wraps the
        // name in quotes; ShowFriends leaves this text unchanged.
        GameObject.Find("ScoreBoard-Name_Shadow").GetComponent<Text>().text = "\"" + GameObject.Find("Main Camera").GetComponent<Level_selection>().stage_names[leaderboard_id] + "\"";
        GameObject.Find("ScoreBoard-Name").GetComponent<Text>().text = "\"" + GameObject.Find("Main Camera").GetComponent<Level_selection>().stage_names[leaderboard_id] + "\"";

        // Right after a finished level the first view calls UploadUserScore; every later switch
        // calls GetGlobalLeaderboardWithMe.
        if (leaderboard_was_open)
        {
            leaderboard_was_open = false;
            GameObject.Find("SteamAchievementsObject").GetComponent<TestName>().UploadUserScore();
        }
        else
        {
            GameObject.Find("SteamAchievementsObject").GetComponent<TestName>().GetGlobalLeaderboardWithMe();
        }

       

       
        

    }

    public void ShowFriends()
    {



        FlushTexts();
        world_scores = false;
        GameObject.Find("ScoreBoard-BestTimes_Shadow").GetComponent<Text>().text = "Best Times - Friends";
        GameObject.Find("ScoreBoard-BestTimes").GetComponent<Text>().text = "Best Times - Friends";
        GameObject.Find("ScoreBoard_Button_Mode_Text").GetComponent<Text>().text = "World";

       

        if (leaderboard_was_open)
        {
            leaderboard_was_open = false;
            GameObject.Find("SteamAchievementsObject").GetComponent<TestName>().UploadUserScore();
        }
        else
        {
            GameObject.Find("SteamAchievementsObject").GetComponent<TestName>().GetGlobalLeaderboardFriends();
        }

    }

    /// <summary>
    /// Toggles by world_scores, which each Show method sets right after flushing.
    /// </summary>
    public void SwitchButton()
    {
        if (world_scores)
        {
            ShowFriends();
        }
        else
        {
            ShowWorldWide();
        }
    }


    /// <summary>
    /// Opened after a finished level: it takes the leaderboard from ScoreCounter.score_for_level,
    /// which PlayAnimOnTouch sets to the level just played.
    /// </summary>
    public void AlreadyShownLeaderBoards()
    {


        FlushTexts();
        gameObject.GetComponent<Animator>().Play("CareerUIProceedBackwards");
        leaderboard_id = ScoreCounter.score_for_level;
        // Next signals that CloseLeaderBoards will go on to an unlock message instead of just
        // closing.
        if (Unlockables.want_show)
        {
            GameObject.Find("ScoreBoard_Button_Close_Text").GetComponent<Text>().text = "Next";
        }
        else
        {
            GameObject.Find("ScoreBoard_Button_Close_Text").GetComponent<Text>().text = "Close";
        }

        leaderboard_was_open = true;

        ShowWorldWide();
    }

	public void ShowLeaderBoards()
    {

        // Runs only while LevelPreview has settled in CareerUIShownPreview, so presses during its
        // animations are ignored.
        if (GameObject.Find("LevelPreview").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIShownPreview"))
            {

            FlushTexts();
            // called_manually tells CloseLeaderBoards to return to the level preview.
            called_manually=true;
            gameObject.GetComponent<Animator>().Play("CareerUIShowPreview");
            GameObject.Find("LevelPreview").GetComponent<Animator>().Play("CareerUIProceed");
            leaderboard_id=Level_selection.current_stage;

            GameObject.Find("ScoreBoard_Button_Close_Text").GetComponent<Text>().text = "Close";

            ShowWorldWide();

            if (ControllerControlClass.controller_mode)
            {
                EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("ScoreBoard_Button_Close"));
            }


        }
    }

    public void CloseLeaderBoards()
    {
        // Close is ignored unless this panel has settled in CareerUIShownPreview.
        if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIShownPreview"))
        {
            gameObject.GetComponent<Animator>().Play("CareerUIHidePreview");
            if (Unlockables.want_show)
            {
                Unlockables.want_show = false;
                // On the last stage the pending message is the finish board, otherwise the
                // unlocked board; want_show is cleared first so the message is shown once.
                if (Level_selection.current_stage == Level_selection.max_stages)
                {
                    GameObject.Find("CareerFinishBoard").GetComponent<FinishBoard>().ShowUnlockMessage();
                    if (ControllerControlClass.controller_mode)
                    {
                        EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("CarreerFinishBoard_Button_Close"));
                    }
                }
                else
                {
                    GameObject.Find("UnlockedBoard").GetComponent<Unlockables>().ShowUnlockMessage();
                    if (ControllerControlClass.controller_mode)
                    {
                        EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("UnlockedBoard_Button_Close"));
                    }
                }
            }
            else
            {
                if (called_manually)
                {
                    //called by career->leaderboards button
                    GameObject.Find("LevelPreview").GetComponent<Animator>().Play("CareerUIProceedBackwards");
                    if (ControllerControlClass.controller_mode)
                    {
                        EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("Career_Button_Leaderboards"));
                    }

                }
                else
                {
                    //called after level completion
                    GameObject.Find("EverythingElse").GetComponent<Animator>().Play("CareerUIShow");
                    GameObject.Find("EnterParent").GetComponent<Animator>().Play("CareerUIShowEnter");
                    // Builds the text object's name from current_stage, so stage 3 plays
                    // Menu_career_text on Stage3_text.
                    GameObject.Find("Stage" + Level_selection.current_stage.ToString() + "_text").GetComponent<Animation>().Play("Menu_career_text");
                    if (ControllerControlClass.controller_mode)
                    {
                        EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("StoryEnter"));
                    }


                }

                called_manually = false;
            }
        }

    }

    /// <summary>
    /// Clears every text under both score containers, turns each ToBeFlushed child back to
    /// my_color_red and untags it, hides all avatar images and shows LoadingObject; nothing here
    /// hides LoadingObject again.
    /// </summary>
    public void FlushTexts()
    {
        foreach (Transform child in GameObject.Find("ScoreBoard_TextObjects").transform)
        {
            child.GetComponent<Text>().text = string.Empty;

            if (child.tag=="ToBeFlushed")
            {
                child.gameObject.tag= "Untagged";
                child.GetComponent<Text>().color = my_color_red;
            }

        }

        foreach (Transform child in GameObject.Find("ScoreBoard_TextObjectsFriends").transform)
        {
            child.GetComponent<Text>().text = string.Empty;

        }
        foreach(Transform child in AvatarArray)
        {
            if (child.gameObject.GetComponent<RawImage>())
            {
                child.gameObject.GetComponent<RawImage>().enabled = false;
            }
            if (child.gameObject.GetComponent<Image>())
            {
                child.gameObject.GetComponent<Image>().enabled = false;
            }
        }
        LoadingObject.gameObject.SetActive(true);

    }


}
