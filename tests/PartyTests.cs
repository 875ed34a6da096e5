/*
 * Follows party mode from the multiplayer screen through joining, minigame turns and the podium
 * back to the menu, reading the static fields of Minigames_Player_Config along the way. Scene
 * changes are checked through the active scene's name, and several fields are written directly to
 * set up a turn or shorten the playlist.
 */
using UnityEngine;
using Xunit;

public class PartyTests : Harness
{
	/// <summary>
	/// Beyond the welcome board, the constructor opens the multiplayer screen and waits 30 frames
	/// for the swap.
	/// </summary>
	public PartyTests() => Run("frames 20", "tap Cancel", "frames 20", "click \"Main Camera\" MenuControl MM_to_MPM", "frames 30");

	static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

	/// <summary>
	/// The player index is appended as the argument of Character_Button_Pressed.
	/// </summary>
	static void Press(int player) => Run("click \"Main Camera\" Minigames_Player_Config Character_Button_Pressed " + player);

	[Fact]
	public void Players_join_play_their_turns_and_the_podium_ranks_them_by_points()
	{
		Assert.Equal("CareerUIShownPreview", State("PartyMessage"));
		Run("tap Cancel", "frames 20");
		Assert.Null(Find("PartyMessage"));

		// Two presses on 1 and one on 2 are expected to leave the selection array at {5, 3, 2, 0,
		// 0}; the Enter panel appears only after 20 frames.
		Press(1);
		Assert.Equal("yellow", Find("Player1_Button").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("CareerUIHiddenEnter", State("PartyMode_Enter"));
		Press(2);
		Press(1);
		Assert.Equal(new[] { 5, 3, 2, 0, 0 }, Minigames_Player_Config.player_selected_character);
		Run("frames 20");
		Assert.Equal("CareerUIShownEnter", State("PartyMode_Enter"));

		Run("click \"Main Camera\" Minigames_Player_Config EnterPressed", "frames 30");
		Assert.Equal("PartyVoid", Scene);
		Assert.Equal(1, Minigames_Player_Config.current_player_id);
		Assert.Equal(Minigames_Player_Config.player_colors[1], Get<Renderer>("dummy_body").material.color);
		Assert.True(Get<Renderer>("climber_helmet").enabled);
		// Records the scene expected for the first turn; the playlist is also edited before play
		// begins.
		Minigames_Player_Config.generated_playlist[3] = "empty";
		string first = Minigames_Player_Config.generated_playlist[1];

		Run("frames 300");
		Assert.Equal(first, Scene);
		Assert.Equal(2, Get<Game_LoadHat>("H").selected_hat);
		Assert.Equal(Minigames_Player_Config.player_colors[1], Get<Renderer>("B1").material.color);
		// Reaching the finish gives player 1 four points, and control returns to PartyVoid with
		// player 2's turn next.
		Run("contact trigger-enter FinishZone H1", "frames 100");
		Assert.Equal("PartyVoid", Scene);
		Assert.Equal(4, Minigames_Player_Config.player_scores[1]);
		Assert.Equal(2, Minigames_Player_Config.current_player_id);

		// The second turn is played out by inputs and waits; the podium then shows each player's
		// points and the helmet of each player's character.
		Run("frames 300", "tap Fire1", "tap Fire2", "frames 30", "tap Fire1", "frames 40");
		Assert.Equal("PartyVoid", Scene);
		Assert.Equal("4 points!", Get<TextMesh>("Points_1_text").text);
		Assert.Equal("1 points!", Get<TextMesh>("Points_2_text").text);
		Assert.True(Get<Renderer>("climber_helmet1").enabled);
		Assert.True(Get<Renderer>("spaceman_helmet2").enabled);

		// After 100 more frames the menu's multiplayer screen is back and party mode is switched
		// off.
		Run("frames 100");
		Assert.Equal("Menu", Scene);
		Assert.True(Get<Canvas>("MultiplayerCanvas").enabled);
		Assert.False(Minigames_Player_Config.playing_partymode);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void On_a_slow_machine_a_win_gives_its_points_once()
	{
		Run("tap Cancel", "frames 20");
		Press(1);
		Press(2);
		// The last frames run with the 0.06 argument the test name ties to a slow machine; the
		// score must still be 4, not counted twice.
		Run("frames 20", "click \"Main Camera\" Minigames_Player_Config EnterPressed", "frames 330",
			"contact trigger-enter FinishZone H1", "frames 40 0.06");
		Assert.Equal("PartyVoid", Scene);
		Assert.Equal(4, Minigames_Player_Config.player_scores[1]);
	}

	[Fact]
	public void A_player_who_leaves_drops_out_and_hides_enter_below_two()
	{
		Press(1);
		Press(2);
		Run("frames 20");
		// The body is taken before removal, so the test can check afterwards that its middle part
		// is unconstrained and its spring joint is gone.
		GameObject body = Get<Minigames_Player_Config>("Main Camera").spawned_selected_character[2];
		Run("click \"Main Camera\" Minigames_Player_Config Character_Button_Remove 2", "frames 20");
		Assert.Equal(0, Minigames_Player_Config.player_selected_character[2]);
		Assert.Equal(RigidbodyConstraints.None, body.transform.Find("middle_part").GetComponent<Rigidbody>().constraints);
		Assert.Null(body.transform.Find("spring_part").GetComponent<SpringJoint>());
		Assert.Equal("CareerUIHiddenEnter", State("PartyMode_Enter"));
		Assert.Equal("empty slot", Find("Player2_Button").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text);
	}

	[Fact]
	public void In_a_party_stage_the_wins_label_reads_points_and_the_hat_is_the_characters()
	{
		// Sets the party fields directly, without playing through the menu, so that a party stage
		// can be loaded as player 2's turn.
		Minigames_Player_Config.playing_partymode = true;
		Minigames_Player_Config.player_selected_character = new[] { 5, 2, 4, 0, 0 };
		Minigames_Player_Config.current_player_id = 2;
		Load("lof_stage1");
		Assert.Equal("+3 points !", Get<UnityEngine.UI.Text>("Win_Level_Info").text);
		Assert.Equal(5, Get<Game_LoadHat>("H").selected_hat);
	}
}
