/*
 * Tests for the challenges menu: the intro board, paging, stage locks and selection, and what a
 * win does to the PlayerPrefs unlock values, the hats, the Steam achievement and the finished and
 * unlocked boards. Each test drives the menu through MenuControl and ChallengesScript clicks and
 * reads the result from PlayerPrefs, the active scene name and animator states.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChallengesTests : Harness
{
	public ChallengesTests() => Run("frames 20", "tap Cancel", "frames 20");

	static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

	static string Text(string name) => Get<Text>(name).text;

	/// <summary>
	/// Opens the challenges screen from the main menu and gives its transition 30 frames.
	/// </summary>
	static void Open() => Run("click \"Main Camera\" MenuControl MainMenu_to_Challenges", "frames 30");

	/// <summary>
	/// Makes H1 touch the finish zone, then runs 100 frames so the win handling and the following
	/// scene change complete.
	/// </summary>
	static void Finish() => Run("contact trigger-enter FinishZone H1", "frames 100");

	[Fact]
	public void Challenges_page_through_lock_unplayed_stages_and_a_win_unlocks_the_next()
	{
		Open();
		// On a first visit the intro board shows; Cancel removes it and records
		// challenges_message_played as 1, so it is not shown again.
		Assert.Equal("CareerUIShownPreview", State("ChallengesBoard"));
		Run("tap Cancel", "frames 20");
		Assert.Null(Find("ChallengesBoard"));
		Assert.Equal(1, PlayerPrefs.GetInt("challenges_message_played"));
		Assert.True(Get<Button>("Challenges_Stage1_Button").interactable);
		// Only stage 1 is open at the start; a locked button is not interactable and its label
		// reads "locked".
		Assert.False(Get<Button>("Challenges_Stage2_Button").interactable);
		Assert.Equal("locked", Find("Challenges_Stage2_Button").transform.Find("Text").GetComponent<Text>().text);
		// Selecting the locked stage 2 is ignored, so the selection stays on stage 1.
		Run("click \"Main Camera\" ChallengesScript SelectButtonPressed 2", "frames 5");
		Assert.Equal(1, Get<ChallengesScript>("Main Camera").selected_stage);

		// Two next-page clicks from page 1 reach page 3, the last one, where the right arrow is
		// disabled; two previous-page clicks return to page 1.
		Run("click \"Main Camera\" ChallengesScript NextPagePressed", "frames 20", "click \"Main Camera\" ChallengesScript NextPagePressed", "frames 20");
		Assert.Equal(3, ChallengesScript.current_page);
		Assert.Equal("Crazy carts", Text("Challenges_LevelName_ChallengeName"));
		Assert.False(Get<Button>("Challenges_Button_Right").interactable);
		Run("click \"Main Camera\" ChallengesScript PreviousPagePressed", "frames 20", "click \"Main Camera\" ChallengesScript PreviousPagePressed", "frames 20");
		Assert.Equal("Step by step 1", Text("Challenges_StageName"));
		Assert.Equal("Reach the finish of stage 1.", Text("Challenges_LevelInfo"));

		Run("click \"Main Camera\" ChallengesScript SelectButtonPressed 1", "frames 40");
		Assert.Equal("sbs_stage1", Scene);
		// Finishing stage 1 shows the win message and raises challenges_page_1_unlocked from 1 to
		// 2.
		Run("contact trigger-enter FinishZone H1", "frames 20");
		Assert.Equal("CareerUIShownPreview", State("WinMessage"));
		Assert.Equal(2, PlayerPrefs.GetInt("challenges_page_1_unlocked"));
		// 80 frames later the game is back in the Menu scene with the challenges canvas open and
		// stage 2 unlocked.
		Run("frames 80");
		Assert.Equal("Menu", Scene);
		Assert.True(Get<Canvas>("ChallengesCanvas").enabled);
		Assert.True(Get<Button>("Challenges_Stage2_Button").interactable);
		Assert.Equal("• stage 2", Text("Challenges_Stage2_Text"));

		// Return starts stage 2 straight away, the stage the win unlocked.
		Run("key Return", "frames 40");
		Assert.Equal("sbs_stage2", Scene);
		Assert.Empty(Engine.errors);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void Winning_stage_10_gives_the_hat_and_achievement_then_the_finished_and_unlocked_boards(bool cancel)
	{
		// These values are written before Relaunch, so the game reads them at start: the intro is
		// marked seen and page 2 is open up to stage 10.
		PlayerPrefs.SetInt("challenges_message_played", 1);
		PlayerPrefs.SetInt("challenges_page_2_unlocked", 10);
		Relaunch();
		Open();
		// On page 2, Return starts lof_stage10, the highest stage that is open.
		Run("click \"Main Camera\" ChallengesScript NextPagePressed", "frames 20", "key Return", "frames 40");
		Assert.Equal("lof_stage10", Scene);
		Finish();

		// Winning a page's tenth stage for the first time grants hat_3, marks challenge_2_won,
		// unlocks ACHIEVEMENT_16 and shows the finished board naming the challenge.
		Assert.Equal(1, PlayerPrefs.GetInt("hat_3"));
		Assert.Equal(1, PlayerPrefs.GetInt("challenge_2_won"));
		Steamworks.SteamUserStats.GetAchievement("ACHIEVEMENT_16", out bool unlocked);
		Assert.True(unlocked);
		Assert.Equal("CareerUIShownPreview", State("ChallengesFinishedBoard"));
		Assert.Equal("Leap of faith", Text("CHFinishedBoard-Name"));

		Run(cancel ? "tap Cancel" : "click ChallengesFinishedBoard ChallengeCompleteMessage ButtonPressed", "frames 20");
		// Closing the finished board brings up the unlocked board, and closing that one reveals
		// the rest of the challenges UI and the level preview.
		Assert.Equal("CareerUIShownPreview", State("ChallengesUnlockedBoard"));
		Run(cancel ? "tap Cancel" : "click ChallengesUnlockedBoard ChallengeUnlockMessage ButtonPressed", "frames 20");
		Assert.Equal("CareerUIHiddenPreview", State("ChallengesUnlockedBoard"));
		Assert.Equal("CareerUIShown", State("ChallengesEverythingElse"));
		Assert.Equal("CareerUIShownPreview", State("ChallengesLevelPreview"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void A_replayed_stage_10_or_lower_stage_returns_to_the_stage_menu_without_moving_the_unlock()
	{
		PlayerPrefs.SetInt("challenges_message_played", 1);
		// challenge_1_won is already set, so finishing stage 10 again keeps the finished board
		// hidden and goes straight to the level preview, while hat_4 is still granted.
		PlayerPrefs.SetInt("challenge_1_won", 1);
		PlayerPrefs.SetInt("challenges_page_1_unlocked", 10);
		Relaunch();
		Load("sbs_stage10");
		Finish();
		Assert.Equal("CareerUIHiddenPreview", State("ChallengesFinishedBoard"));
		Assert.Equal("CareerUIShownPreview", State("ChallengesLevelPreview"));
		Assert.Equal(1, PlayerPrefs.GetInt("hat_4"));
		// Finishing an earlier stage does not lower the stored unlock value of 10.
		Load("sbs_stage4");
		Finish();
		Assert.Equal(10, PlayerPrefs.GetInt("challenges_page_1_unlocked"));
	}
}
