/*
 * Tests for the character menu: its intro board, stepping through hats with the arrow methods,
 * which hats get saved, and the chosen hat and colour showing on the menu climber and in a level.
 * The constructor opens the character menu, so each test begins there with the intro board up.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CharacterTests : Harness
{
	/// <summary>
	/// After dismissing the first board, MM_to_CHM opens the character menu and gives it 30 frames.
	/// </summary>
	public CharacterTests() => Run("frames 20", "tap Cancel", "frames 20", "click \"Main Camera\" MenuControl MM_to_CHM", "frames 30");

	/// <summary>
	/// Name of the hat object that the Game_LoadHat on the given climber has spawned.
	/// </summary>
	static string Hat(string climber) => Get<Game_LoadHat>(climber).spawned_hat.name;

	static void Step(string method, int times)
	{
		// Calls the Character_Customization method once per step, without running any frames
		// between the calls.
		for (int i = 0; i < times; i++) Run("click \"Main Camera\" Character_Customization " + method);
	}

	[Fact]
	public void An_unlocked_hat_is_saved_worn_in_the_menu_and_in_the_next_level()
	{
		Assert.Equal("CareerUIShownPreview", State("CharacterBoard"));
		Run("click CharacterBoard CharacterMessage PressedOK", "frames 20");
		Assert.Null(Find("CharacterBoard"));
		// Pressing OK removes the intro board and stores character_message_played as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("character_message_played"));

		// Hat 5 is unlocked first, so four steps from hat 1 land on a wearable hat that is saved
		// as selected_hat.
		Unlockables.UnlockShit(5);
		Step("Head_arr_next", 4);
		Assert.Equal("hat_5", Hat("H_customization"));
		Assert.Equal(5, PlayerPrefs.GetInt("selected_hat"));

		Run("tap Cancel", "frames 30");
		Assert.True(Get<Canvas>("MainCanvas").enabled);
		Assert.Equal("hat_5", Hat("Menu_Climber_H"));

		// The level climber wears the saved hat, and B1 takes the palette colour at
		// selected_color.
		Load("Level_4");
		Assert.Equal("hat_5", Hat("H"));
		Color chosen = Get<GameLoad_Color>("Climber").color_pallete[Stored_Data.selected_color];
		Assert.Equal(chosen, Get<Renderer>("B1").material.color);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void A_locked_hat_shows_locked_is_not_saved_and_leaving_restores_the_saved_one()
	{
		// Two steps from hat 1 reach hat 3, which is still locked: its locked model is shown and
		// selected_hat stays 1.
		Step("Head_arr_next", 2);
		Assert.Equal("hat_3_locked", Hat("H_customization"));
		Assert.Equal(1, PlayerPrefs.GetInt("selected_hat"));

		// Leaving the menu puts the saved hat 1 back, both in Stored_Data and on the menu climber.
		Run("click CharacterBoard CharacterMessage PressedOK", "frames 20", "tap Cancel", "frames 30");
		Assert.Equal(1, Stored_Data.selected_hat);
		Assert.Equal("hat_1", Hat("Menu_Climber_H"));
	}

	[Fact]
	public void The_arrows_stop_at_the_first_and_last_hat()
	{
		Assert.False(Get<Button>("Character_Button_Left").interactable);
		// Twelve steps run past the last hat; the selection stops at overall_hat_count, and the
		// right arrow is disabled there.
		Step("Head_arr_next", 12);
		Assert.Equal(Stored_Data.overall_hat_count, Stored_Data.selected_hat);
		Assert.False(Get<Button>("Character_Button_Right").interactable);
		Assert.True(Get<Button>("Character_Button_Left").interactable);
		Step("Head_arr_previous", 12);
		Assert.Equal(1, Stored_Data.selected_hat);
		Assert.False(Get<Button>("Character_Button_Left").interactable);
	}

	[Fact]
	public void The_intro_board_shows_only_until_it_is_closed()
	{
		// The first Cancel closes the intro board, which also counts as seen, so it does not show
		// on the next visit.
		Run("tap Cancel", "frames 20", "tap Cancel", "frames 30");
		Load("Menu");
		Run("click \"Main Camera\" MenuControl MM_to_CHM", "frames 30");
		Assert.Null(Find("CharacterBoard"));
		Assert.Equal("CareerUIShown", State("Character_EverythingElse"));
	}
}
