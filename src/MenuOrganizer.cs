/*
 * Restores the menu scene to a particular sub-menu when it starts, based on static flags that are
 * read once and then cleared. Start checks each flag in turn. For each flag that is set, it hides
 * the main menu objects and activates the matching section (career, challenges or multiplayer). It
 * then swaps the main camera and canvas for that section's own, and plays animator states or
 * refreshes components to show the right panel. The flags are static, so they keep their values
 * across scene loads while the application runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuOrganizer : MonoBehaviour
{
    /// <summary>
    /// Each flag below selects one path handled in Start. All of them start false, and Start resets
    /// any flag it finds set, so a flag triggers its setup only once.
    /// </summary>
    public static bool story_level_finish = false;
    public static bool story_level_replay = false;
    public static bool story_level_exit = false;
    public static bool challenge_level_exit = false;
    public static bool party_to_menu_exit = false;

    /// <summary>
    /// The finish flag shows the challenge preview. Each won flag instead opens the finished board
    /// with its own challenge title: 1, 2 and 3 map to the three titles set in Start.
    /// </summary>
    public static bool challenge_level_finish = false;
    public static bool challenge_level_won_1 = false;
    public static bool challenge_level_won_2 = false;
    public static bool challenge_level_won_3 = false;

    // Start is called before the first frame update
    void Start()
    {
        // The blocks are independent ifs, not else-ifs. If more than one flag is set, they all run
        // in this order, and later blocks override the cameras, canvases and animator states set
        // by earlier ones.
        if (story_level_finish)
        {
            // The section group is switched on before the Find calls below, since GameObject.Find
            // only returns active objects.
            GameObject.Find("Main Camera").GetComponent<MenuControl>().MainMenu_objects.SetActive(false);
            GameObject.Find("Main Camera").GetComponent<MenuControl>().Career_objects.SetActive(true);
            // Cleared right after use so that the next load of this scene does not repeat this
            // setup.
            story_level_finish = false;
            // Only one camera and one canvas are left enabled: the main ones are switched off and
            // the career ones on.
            GameObject.Find("Main Camera").GetComponent<Camera>().enabled = false;
            GameObject.Find("MainCanvas").GetComponent<Canvas>().enabled = false;

            GameObject.Find("Level_Camera").GetComponent<Camera>().enabled = true;
            GameObject.Find("CareerCanvas").GetComponent<Canvas>().enabled = true;

            // Plays hidden states for the rest of the career UI and the entry control, so the time
            // board shown below is what remains in view.
            GameObject.Find("EverythingElse").GetComponent<Animator>().Play("CareerUIHidden");
            GameObject.Find("EnterParent").GetComponent<Animator>().Play("CareerUIHiddenEnter");
            // Looks up the current stage's label by name (for example, current_stage 3 gives
            // Stage3_text) and scales its Animated_pivot child to zero so it is not visible. This
            // throws if no active object has that name.
            GameObject.Find("Stage" + Level_selection.current_stage.ToString() + "_text").transform.Find("Animated_pivot").transform.localScale = new Vector3(0, 0, 0);
            GameObject.Find("TimeBoard").GetComponent<Animator>().Play("CareerUIShownPreview");
            // Hands the level score values from ScoreCounter to the time board's ProcessScore.
            GameObject.Find("TimeBoard").GetComponent<TimeBoard>().ProcessScore(ScoreCounter.score_for_level, ScoreCounter.score_count);

        }
        // Replay takes the same steps as finishing a story level, including showing the time board
        // with the stored score.
        if (story_level_replay)
        {
            GameObject.Find("Main Camera").GetComponent<MenuControl>().MainMenu_objects.SetActive(false);
            GameObject.Find("Main Camera").GetComponent<MenuControl>().Career_objects.SetActive(true);
            story_level_replay = false;
            GameObject.Find("Main Camera").GetComponent<Camera>().enabled = false;
            GameObject.Find("MainCanvas").GetComponent<Canvas>().enabled = false;

            GameObject.Find("Level_Camera").GetComponent<Camera>().enabled = true;
            GameObject.Find("CareerCanvas").GetComponent<Canvas>().enabled = true;

            GameObject.Find("EverythingElse").GetComponent<Animator>().Play("CareerUIHidden");
            GameObject.Find("EnterParent").GetComponent<Animator>().Play("CareerUIHiddenEnter");
            GameObject.Find("Stage" + Level_selection.current_stage.ToString() + "_text").transform.Find("Animated_pivot").transform.localScale = new Vector3(0, 0, 0);
            GameObject.Find("TimeBoard").GetComponent<Animator>().Play("CareerUIShownPreview");
            GameObject.Find("TimeBoard").GetComponent<TimeBoard>().ProcessScore(ScoreCounter.score_for_level, ScoreCounter.score_count);

        }

        // Exiting a story level shows the level preview instead of the time board, and refreshes
        // the level GUI through the Level_selection component on the main camera.
        if (story_level_exit)
        {
            GameObject.Find("Main Camera").GetComponent<MenuControl>().MainMenu_objects.SetActive(false);
            GameObject.Find("Main Camera").GetComponent<MenuControl>().Career_objects.SetActive(true);
            story_level_exit = false;
            GameObject.Find("Main Camera").GetComponent<Camera>().enabled = false;
            GameObject.Find("MainCanvas").GetComponent<Canvas>().enabled = false;

            GameObject.Find("Level_Camera").GetComponent<Camera>().enabled = true;
            GameObject.Find("CareerCanvas").GetComponent<Canvas>().enabled = true;
            GameObject.Find("LevelPreview").GetComponent<Animator>().Play("CareerUIShownPreview");
            GameObject.Find("Main Camera").GetComponent<Level_selection>().UpdateLevelGui();

            GameObject.Find("EverythingElse").GetComponent<Animator>().Play("CareerUIHidden");
            GameObject.Find("EnterParent").GetComponent<Animator>().Play("CareerUIHiddenEnter");
            GameObject.Find("Stage" + Level_selection.current_stage.ToString() + "_text").transform.Find("Animated_pivot").transform.localScale = new Vector3(0, 0, 0);
        }
        // A finished challenge returns to the challenges section with the level preview and entry
        // animations in their shown states, not hidden.
        if (challenge_level_finish)
        {
            GameObject.Find("Main Camera").GetComponent<MenuControl>().MainMenu_objects.SetActive(false);
            GameObject.Find("Main Camera").GetComponent<MenuControl>().Challenges_objects.SetActive(true);
            challenge_level_finish = false;
            GameObject.Find("Main Camera").GetComponent<Camera>().enabled = false;
            GameObject.Find("MainCanvas").GetComponent<Canvas>().enabled = false;

            GameObject.Find("Challenges_Camera").GetComponent<Camera>().enabled = true;
            GameObject.Find("ChallengesCanvas").GetComponent<Canvas>().enabled = true;
            GameObject.Find("ChallengesLevelPreview").GetComponent<Animator>().Play("CareerUIShownPreview");
            GameObject.Find("ChallengesEnterParent").GetComponent<Animator>().Play("CareerUIShownEnter");
        }
        // Returning from a party game opens the multiplayer section instead of career or
        // challenges.
        if (party_to_menu_exit)
        {
            GameObject.Find("Main Camera").GetComponent<MenuControl>().MainMenu_objects.SetActive(false);
            GameObject.Find("Main Camera").GetComponent<MenuControl>().Multiplayer_objects.SetActive(true);
            party_to_menu_exit = false;
            GameObject.Find("Main Camera").GetComponent<Camera>().enabled = false;
            GameObject.Find("MainCanvas").GetComponent<Canvas>().enabled = false;

            GameObject.Find("Multiplayer_Camera").GetComponent<Camera>().enabled = true;
            GameObject.Find("MultiplayerCanvas").GetComponent<Canvas>().enabled = true;
            // These use GetComponent on this object, so Minigames_Player_Config must sit on the
            // same GameObject as this script. Buttons are refreshed before players are spawned.
            GetComponent<Minigames_Player_Config>().UpdateButtons();
            GetComponent<Minigames_Player_Config>().SpawnPlayers();
        }
        // Exiting a challenge takes the same steps as finishing one.
        if (challenge_level_exit)
        {
            GameObject.Find("Main Camera").GetComponent<MenuControl>().MainMenu_objects.SetActive(false);
            GameObject.Find("Main Camera").GetComponent<MenuControl>().Challenges_objects.SetActive(true);
            challenge_level_exit = false;
            GameObject.Find("Main Camera").GetComponent<Camera>().enabled = false;
            GameObject.Find("MainCanvas").GetComponent<Canvas>().enabled = false;
            GameObject.Find("Challenges_Camera").GetComponent<Camera>().enabled = true;
            GameObject.Find("ChallengesCanvas").GetComponent<Canvas>().enabled = true;
            GameObject.Find("ChallengesLevelPreview").GetComponent<Animator>().Play("CareerUIShownPreview");
            
            GameObject.Find("ChallengesEnterParent").GetComponent<Animator>().Play("CareerUIShownEnter");
        }
        // Winning a challenge hides the preview, the entry control and the other challenge UI,
        // then shows the finished board titled with the won challenge.
        if (challenge_level_won_1)
        {
            GameObject.Find("Main Camera").GetComponent<MenuControl>().MainMenu_objects.SetActive(false);
            GameObject.Find("Main Camera").GetComponent<MenuControl>().Challenges_objects.SetActive(true);

            challenge_level_won_1 = false;
            GameObject.Find("Main Camera").GetComponent<Camera>().enabled = false;
            GameObject.Find("MainCanvas").GetComponent<Canvas>().enabled = false;
            GameObject.Find("Challenges_Camera").GetComponent<Camera>().enabled = true;
            GameObject.Find("ChallengesCanvas").GetComponent<Canvas>().enabled = true;

            GameObject.Find("ChallengesEverythingElse").GetComponent<Animator>().Play("CareerUIHidden");
            GameObject.Find("ChallengesLevelPreview").GetComponent<Animator>().Play("CareerUIHiddenPreview");
            GameObject.Find("ChallengesEnterParent").GetComponent<Animator>().Play("CareerUIHiddenEnter");
            // The title is written to both the label and its shadow copy so the two texts match.
            GameObject.Find("CHFinishedBoard-Name").GetComponent<Text>().text = "Step by step";
            GameObject.Find("CHFinishedBoard-Name_Shadow").GetComponent<Text>().text = "Step by step";
            
            GameObject.Find("ChallengesFinishedBoard").GetComponent<Animator>().Play("CareerUIShownPreview");
        }


        // Same as the first won block, differing only in the title text.
        if (challenge_level_won_2)
        {
            GameObject.Find("Main Camera").GetComponent<MenuControl>().MainMenu_objects.SetActive(false);
            GameObject.Find("Main Camera").GetComponent<MenuControl>().Challenges_objects.SetActive(true);

            challenge_level_won_2 = false;
            GameObject.Find("Main Camera").GetComponent<Camera>().enabled = false;
            GameObject.Find("MainCanvas").GetComponent<Canvas>().enabled = false;
            GameObject.Find("Challenges_Camera").GetComponent<Camera>().enabled = true;
            GameObject.Find("ChallengesCanvas").GetComponent<Canvas>().enabled = true;

            GameObject.Find("ChallengesEverythingElse").GetComponent<Animator>().Play("CareerUIHidden");
            GameObject.Find("ChallengesLevelPreview").GetComponent<Animator>().Play("CareerUIHiddenPreview");
            GameObject.Find("ChallengesEnterParent").GetComponent<Animator>().Play("CareerUIHiddenEnter");
            GameObject.Find("CHFinishedBoard-Name").GetComponent<Text>().text = "Leap of faith";
            GameObject.Find("CHFinishedBoard-Name_Shadow").GetComponent<Text>().text = "Leap of faith";
            
            GameObject.Find("ChallengesFinishedBoard").GetComponent<Animator>().Play("CareerUIShownPreview");
        }

        // Same as the other won blocks, with the third challenge title.
        if (challenge_level_won_3)
        {
            GameObject.Find("Main Camera").GetComponent<MenuControl>().MainMenu_objects.SetActive(false);
            GameObject.Find("Main Camera").GetComponent<MenuControl>().Challenges_objects.SetActive(true);

            challenge_level_won_3 = false;
            GameObject.Find("Main Camera").GetComponent<Camera>().enabled = false;
            GameObject.Find("MainCanvas").GetComponent<Canvas>().enabled = false;
            GameObject.Find("Challenges_Camera").GetComponent<Camera>().enabled = true;
            GameObject.Find("ChallengesCanvas").GetComponent<Canvas>().enabled = true;

            GameObject.Find("ChallengesEverythingElse").GetComponent<Animator>().Play("CareerUIHidden");
            GameObject.Find("ChallengesLevelPreview").GetComponent<Animator>().Play("CareerUIHiddenPreview");
            GameObject.Find("ChallengesEnterParent").GetComponent<Animator>().Play("CareerUIHiddenEnter");
            GameObject.Find("CHFinishedBoard-Name").GetComponent<Text>().text = "Crazy carts";
            GameObject.Find("CHFinishedBoard-Name_Shadow").GetComponent<Text>().text = "Crazy carts";
            
            GameObject.Find("ChallengesFinishedBoard").GetComponent<Animator>().Play("CareerUIShownPreview");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
