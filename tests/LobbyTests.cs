/*
 * Drives the multiplayer lobby component on MP_Lobby through button clicks and scrollbar slides,
 * then checks its per-slot states, message texts, climber colours and the start button. The Click
 * helper waits 20 frames after each click so that the colour change can finish before the next
 * one.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LobbyTests : Harness
{
	static MP_PlayerSelection Lobby => Get<MP_PlayerSelection>("MP_Lobby");

	/// <summary>
	/// The 20-frame wait matters: a second click made only 5 frames after the first is ignored, as
	/// the next test shows.
	/// </summary>
	static void Click(int slot) => Run("click MP_Lobby MP_PlayerSelection ClickedButton_Player" + slot, "frames 20");

	[Fact]
	public void Slots_cycle_free_climber_types_and_start_needs_two_players()
	{
		// Worked cycle for slot 3: the first click gives state 3, green text and the matching
		// colour from ColorList; three more clicks bring it back to 0 and play the piston-up clip.
		Click(3);
		Assert.Equal(3, Lobby.C3_State);
		Assert.Equal("green", Get<Text>("MP_Message3").text);
		Assert.Equal(Lobby.ColorList[3], Get<Renderer>("MP_Climber3").material.color);
		Click(3);
		Click(3);
		Click(3);
		Assert.Equal(0, Lobby.C3_State);
		Assert.Equal("Menu_Piston_1_Up", Get<Animation>("PistonPlayer3").clip_playing);
		Assert.True(Get<Button>("MP_Button6").interactable);

		// Slot 1 reaches state 4 after two clicks and 0 after four; the start button is then
		// expected to no longer be interactable.
		Click(1);
		Click(1);
		Assert.Equal(4, Lobby.C1_State);
		Click(1);
		Click(1);
		Assert.Equal(0, Lobby.C1_State);
		Assert.False(Get<Button>("MP_Button6").interactable);
	}

	[Fact]
	public void A_click_during_the_colour_change_is_ignored()
	{
		Run("click MP_Lobby MP_PlayerSelection ClickedButton_Player3", "frames 5", "click MP_Lobby MP_PlayerSelection ClickedButton_Player3");
		Assert.Equal(3, Lobby.C3_State);
	}

	[Theory]
	[InlineData(1, 3, 4, 5)]
	[InlineData(2, 4, 3, 5)]
	[InlineData(3, 4, 5, 3)]
	public void The_second_skip_past_taken_types_wraps_to_no_player(int slot, int state1, int state2, int state3)
	{
		// The states are written directly before the click, and each row sets the other slots so
		// that the clicked slot must skip taken types; the slot is then expected to read no
		// player, with no error logged.
		Lobby.C1_State = state1;
		Lobby.C2_State = state2;
		Lobby.C3_State = state3;
		Click(slot);
		Assert.Equal("no player", Get<Text>("MP_Message" + slot).text);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void The_scrollbars_set_rounds_and_difficulty()
	{
		// Slider positions map to values: rounds 0 gives 1, 0.4 gives 3 and 1 gives 5; difficulty
		// 0.1 gives easy, 0.5 gives state 2 and 0.7 gives hard.
		Run("slide MP_RoundsScrollBar 0", "slide MP_DiffScrollBar 0.1");
		Assert.Equal(1, Lobby.Rounds_State);
		Assert.Equal("- easy -", Get<Text>("MP_Message5").text);
		Run("slide MP_RoundsScrollBar 0.4", "slide MP_DiffScrollBar 0.5");
		Assert.Equal("- 3 -", Get<Text>("MP_Message4").text);
		Assert.Equal(2, Lobby.Difficulty_State);
		Run("slide MP_RoundsScrollBar 1", "slide MP_DiffScrollBar 0.7");
		Assert.Equal(5, Lobby.Rounds_State);
		Assert.Equal("- hard -", Get<Text>("MP_Message5").text);
	}
}
