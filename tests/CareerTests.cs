/*
 * Drives the game's career screen through the harness's text commands and checks what the game
 * shows and saves. Tests set PlayerPrefs keys such as unlocked_levels, story_won and
 * story_achievement before Unlocked relaunches the game, so the game starts from that saved
 * progress. They then read back button interactability, Text widgets, board states, saved time_s
 * and hat_ values, and Steam achievement flags. Climb plays one level, and a chain of Cancel taps
 * walks the result boards back to the career screen.
 */
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CareerTests : Harness
{
	/// <summary>
	/// xUnit builds a new instance for every test, so each test begins after 20 frames, a Cancel
	/// tap and 20 more frames.
	/// </summary>
	public CareerTests() => Run("frames 20", "tap Cancel", "frames 20");

	/// <summary>
	/// The count is written before Relaunch; the first test shows that Unlocked(3) opens the career
	/// screen on stage 3, the highest one unlocked.
	/// </summary>
	static void Unlocked(int levels)
	{
		PlayerPrefs.SetInt("unlocked_levels", levels);
		Relaunch();
		Run("click \"Main Camera\" MenuControl MM_to_CM", "frames 30");
	}

	/// <summary>
	/// Plays the current stage's level: the first press starts the clock, then the hand grabs the
	/// final object after the given frames, and the level ends back in the Menu.
	/// </summary>
	static void Climb(int frames, string end = "frames 120")
	{
		// The frames value sets how long Fire1 is held before the grab, and tests pass a larger
		// count for a slower run; end replaces the final 120-frame wait, as in the "frames 50
		// 0.06" of the slow-machine test.
		Run("click \"Main Camera\" Level_selection ShowPreview", "frames 20", "click \"Main Camera\" Level_selection ProceedPreview", "frames 40",
			"press Fire1", "frames " + frames, "contact trigger-enter H1 play_on_grab", "release Fire1", end);
	}

	static string Text(string name) => Get<Text>(name).text;

	/// <summary>
	/// Only the out flag is read; the bool that GetAchievement returns is not checked.
	/// </summary>
	static bool Achieved(int id)
	{
		SteamUserStats.GetAchievement("ACHIEVEMENT_" + id, out bool done);
		return done;
	}

	[Fact]
	public void The_career_screen_steps_through_the_unlocked_stages_and_plays_the_chosen_one()
	{
		Unlocked(3);
		Assert.True(Get<Canvas>("CareerCanvas").enabled);
		Assert.Equal(3, Level_selection.current_stage);
		// With three stages unlocked, stage 3 is the last, so the right arrow is off.
		Assert.False(Get<Button>("Career_Button_Right").interactable);
		// Two PreviousStage clicks, 2 frames apart, step from 3 to 1, where the counter reads 1/14
		// and the left arrow is off.
		Run("click \"Main Camera\" Level_selection PreviousStage", "frames 2", "click \"Main Camera\" Level_selection PreviousStage", "frames 20");
		Assert.Equal(1, Level_selection.current_stage);
		Assert.Equal("stage 1", Text("Career_LevelName"));
		Assert.Equal("1/14", Text("Career_LevelCounter"));
		Assert.False(Get<Button>("Career_Button_Left").interactable);
		// Three NextStage clicks go from 1 back up to 3.
		Run("click \"Main Camera\" Level_selection NextStage", "frames 2", "click \"Main Camera\" Level_selection NextStage",
			"frames 2", "click \"Main Camera\" Level_selection NextStage", "frames 20");
		Assert.Equal(3, Level_selection.current_stage);

		// The preview shows the stage name in quotes, and hiding it returns EverythingElse to
		// CareerUIShown.
		Run("click \"Main Camera\" Level_selection ShowPreview", "frames 20");
		Assert.Equal("CareerUIShownPreview", State("LevelPreview"));
		Assert.Equal("\"stage 3\"", Text("Career_LevelInfo_Name"));
		Run("click \"Main Camera\" Level_selection HidePreview", "frames 20");
		Assert.Equal("CareerUIShown", State("EverythingElse"));

		// Proceeding from the preview loads the chosen stage's scene, Level_3 here.
		Run("click \"Main Camera\" Level_selection ShowPreview", "frames 20", "click \"Main Camera\" Level_selection ProceedPreview", "frames 40");
		Assert.Equal("Level_3", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Co_op_needs_two_joysticks_to_play()
	{
		// No Unlocked call here, so this starts from the constructor's state; one CoopButtonPress
		// turns co-op on, and the button then offers Single.
		Run("click \"Main Camera\" Level_selection ShowPreview", "frames 20", "click LevelPreview LevelPreview_COOP CoopButtonPress", "frames 1");
		Assert.True(LevelPreview_COOP.co_op_enabled);
		Assert.Equal("Single", Text("Career_Button_Coop_Text"));
		Assert.False(Get<Button>("Career_Button_Play").interactable);
		// Play stays off with one joystick and turns on with two.
		Run("joysticks pad1", "frames 1");
		Assert.False(Get<Button>("Career_Button_Play").interactable);
		Run("joysticks pad1 pad2", "frames 1");
		Assert.True(Get<Button>("Career_Button_Play").interactable);
		// A second press goes back to single play, and joysticks with no names clears the list;
		// Play stays on because single play needs no pads.
		Run("click LevelPreview LevelPreview_COOP CoopButtonPress", "joysticks", "frames 1");
		Assert.True(Get<Button>("Career_Button_Play").interactable);
		Assert.True(Get<Text>("Career_Level_Info").enabled);
	}

	[Fact]
	public void Finishing_a_level_saves_progress_shows_the_time_the_leaderboard_and_the_next_stage()
	{
		// Stage 5 is the highest unlocked, so finishing it raises unlocked_levels to 6, sets hat_5
		// and unlocks achievement 5.
		Unlocked(5);
		Climb(50);
		Assert.Equal("Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.Equal(6, PlayerPrefs.GetInt("unlocked_levels"));
		Assert.Equal(1, PlayerPrefs.GetInt("hat_5"));
		Assert.True(Achieved(5));
		Assert.Equal("CareerUIShownPreview", State("TimeBoard"));
		Assert.Equal("New record!", Text("TimeBoard-Name"));
		// The saved score goes through TimeBoard.ScoreToTime so that it compares with the board's
		// text in the same format.
		int time = PlayerPrefs.GetInt("time_s5");
		Assert.Equal(TimeBoard.ScoreToTime(time), Text("TimeBoard-Time"));

		// Each Cancel moves to the next board: the time board, then the leaderboard with this
		// player first and a Next button, then the apparel board, and finally the career screen on
		// the newly unlocked stage 6.
		Run("tap Cancel", "frames 20");
		Assert.Equal("CareerUIShownPreview", State("ScoreBoard"));
		Assert.Equal("#0001", Text("Story_ScoreBoard_Num_1"));
		Assert.Equal("Player", Text("Story_ScoreBoard_Name_1"));
		Assert.Equal(TimeBoard.ScoreToTime(time), Text("Story_ScoreBoard_Time_1"));
		Assert.Equal("Next", Text("ScoreBoard_Button_Close_Text"));

		Run("tap Cancel", "frames 20");
		Assert.Equal("CareerUIShownPreview", State("UnlockedBoard"));
		Assert.Equal("New apparel", Text("UnlockedBoard-Name"));
		Run("tap Cancel", "frames 40");
		Assert.Equal(6, Level_selection.current_stage);
		Assert.Equal("stage 6", Text("Career_LevelName"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void On_a_slow_machine_the_finish_is_written_once()
	{
		Unlocked(5);
		// The final wait is 50 frames given the extra value 0.06; the checks expect
		// unlocked_levels to rise by exactly one and the run still to count as a new record.
		Climb(50, "frames 50 0.06");
		Assert.Equal(6, PlayerPrefs.GetInt("unlocked_levels"));
		Assert.Equal("New record!", Text("TimeBoard-Name"));
	}

	[Fact]
	public void A_slower_replay_keeps_the_record_and_a_faster_one_beats_it()
	{
		// Stage 4 is won in 30 frames, which unlocks 5; three Cancels and one PreviousStage return
		// to stage 4, where a 60-frame run is slower.
		Unlocked(4);
		Climb(30);
		int record = PlayerPrefs.GetInt("time_s4");
		Run("tap Cancel", "frames 20", "tap Cancel", "frames 20", "tap Cancel", "frames 40",
			"click \"Main Camera\" Level_selection PreviousStage", "frames 20");
		Climb(60);
		// The slower run shows "Your time:", keeps the first time_s4, and leaves unlocked_levels
		// at 5, so a replay unlocks nothing more.
		Assert.Equal("Your time:", Text("TimeBoard-Name"));
		Assert.Equal(record, PlayerPrefs.GetInt("time_s4"));
		Assert.Equal(5, PlayerPrefs.GetInt("unlocked_levels"));
	}

	[Fact]
	public void A_new_best_on_a_replay_of_the_last_stage_is_a_new_record()
	{
		// With story_won set and a saved time of 5000, a 20-frame run stores a lower time_s14 and
		// shows New record!, so lower scores are better.
		PlayerPrefs.SetInt("story_won", 1);
		PlayerPrefs.SetInt("time_s14", 5000);
		Unlocked(14);
		Climb(20);
		Assert.Equal("New record!", Text("TimeBoard-Name"));
		Assert.True(PlayerPrefs.GetInt("time_s14") < 5000);
	}

	[Fact]
	public void Winning_the_last_stage_first_time_shows_the_finish_board_and_the_hidden_achievement()
	{
		// Without story_won, finishing stage 14 sets it and unlocks achievements 14 and 21.
		PlayerPrefs.SetInt("story_achievement", 13);
		Unlocked(14);
		Climb(20);
		Assert.Equal(1, PlayerPrefs.GetInt("story_won"));
		Assert.True(Achieved(14));
		Assert.True(Achieved(21));
		// Two Cancels pass the time board and the leaderboard; the finish board comes next, and
		// one more Cancel returns to the career screen, still on stage 14.
		Run("tap Cancel", "frames 20", "tap Cancel", "frames 20");
		Assert.Equal("CareerUIShownPreview", State("CareerFinishBoard"));
		Run("tap Cancel", "frames 20");
		Assert.Equal("CareerUIShown", State("EverythingElse"));
		Assert.Equal(14, Level_selection.current_stage);
	}

	[Fact]
	public void The_leaderboards_button_shows_world_and_friends_and_closes_back_to_the_preview()
	{
		// Stage 4 is finished, its boards are closed, and the test steps back to stage 4's preview
		// before opening the leaderboards from there.
		Unlocked(4);
		Climb(40);
		Run("tap Cancel", "frames 20", "tap Cancel", "frames 20", "tap Cancel", "frames 40",
			"click \"Main Camera\" Level_selection PreviousStage", "frames 20", "click \"Main Camera\" Level_selection ShowPreview", "frames 20");
		// The board names the stage in quotes and lists this player, and no Loading object is
		// left.
		Run("click ScoreBoard ScoreBoard_Story ShowLeaderBoards", "frames 20");
		Assert.Equal("CareerUIShownPreview", State("ScoreBoard"));
		Assert.Equal("\"stage 4\"", Text("ScoreBoard-Name"));
		Assert.Equal("Player", Text("Story_ScoreBoard_Name_1"));
		Assert.Null(Find("Loading"));

		// SwitchButton flips to friends: the heading names Friends, the mode button offers World,
		// and the rows sit under ScoreBoard_TextObjectsFriends, which Transform.Find searches by
		// direct child name.
		Run("click ScoreBoard ScoreBoard_Story SwitchButton", "frames 5");
		Assert.Equal("Best Times - Friends", Text("ScoreBoard-BestTimes"));
		Assert.Equal("World", Text("ScoreBoard_Button_Mode_Text"));
		Assert.Equal("#0001", Find("ScoreBoard_TextObjectsFriends").transform.Find("Story_ScoreBoard_Num_1").GetComponent<Text>().text);

		// Closing the leaderboards goes back to the preview, not to the career screen.
		Run("click ScoreBoard ScoreBoard_Story CloseLeaderBoards", "frames 20");
		Assert.Equal("CareerUIShownPreview", State("LevelPreview"));
	}

	[Fact]
	public void Achievements_are_stored_with_steam_and_reset_on_request()
	{
		// The second call for the same id is allowed, and unlocking 7 also sets 18.
		GameAchievements.Achievements_unlock(7);
		GameAchievements.Achievements_unlock(7);
		Assert.True(Achieved(7));
		Assert.True(Achieved(18));
		// Setting the DANGER_delete_achievements field to true and running one frame clears both
		// flags.
		Run("set SteamAchievementsObject MyAchievementsScript DANGER_delete_achievements true", "frames 1");
		Assert.False(Achieved(7));
		Assert.False(Achieved(18));

		// After launching Level_4 directly, Achievements_unlock(7) leaves 7 unset.
		Launch("Level_4");
		GameAchievements.Achievements_unlock(7);
		Assert.False(Achieved(7));
	}
}
