/*
 * Tests for pad input: plugging and unplugging joysticks switches between mouse mode and pad mode,
 * which sets the button navigation links, highlight colours, focus and cursor. Focus is read from
 * the EventSystem's selected object and links from each Selectable's navigation. The tests also
 * cover the options menu's axis inversion and how buttons that become disabled hand focus on.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ControllerTests : Harness
{
	/// <summary>
	/// The object the EventSystem currently has focused, or null when nothing is focused.
	/// </summary>
	static GameObject Selected => EventSystem.current.currentSelectedGameObject;

	static Navigation Links(string button) => Get<Selectable>(button).navigation;

	[Fact]
	public void A_joystick_switches_to_pad_navigation_and_focus_and_unplugging_it_back_to_the_mouse()
	{
		// Plugging a pad turns on controller mode: explicit links, a red highlight, focus on the
		// welcome board's close button, and the cursor hidden and locked.
		Run("frames 20", "joysticks pad1", "frames 5");
		Assert.True(ControllerControlClass.controller_mode);
		Assert.Equal(Navigation.Mode.Explicit, Links("Menu_Story_Button").mode);
		Assert.Equal(Color.red, Get<Button>("Menu_Story_Button").colors.highlightedColor);
		Assert.Equal("WelcomeBoard_Button_Close", Selected.name);
		Assert.False(Cursor.visible);
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

		// Each newly shown screen or board moves the focus to its own default button.
		Run("tap Cancel", "frames 20");
		Assert.Equal("Menu_Story_Button", Selected.name);
		Run("click OptionsBoard OptionsBoard ShowBoard", "frames 20");
		Assert.Equal("Options_Close_Button", Selected.name);
		Run("click OptionsBoard OptionsBoard CloseBoard", "frames 20", "click \"Main Camera\" MenuControl MM_to_CM", "frames 30");
		Assert.Equal("Career_Button_Menu", Selected.name);

		// With no joysticks left, mouse mode returns: no links, a white highlight, no focus and a
		// visible cursor.
		Run("joysticks", "frames 2");
		Assert.False(ControllerControlClass.controller_mode);
		Assert.Equal(Navigation.Mode.None, Links("Menu_Story_Button").mode);
		Assert.Equal(Color.white, Get<Button>("Menu_Story_Button").colors.highlightedColor);
		Assert.Null(Selected);
		Assert.True(Cursor.visible);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void The_menu_axis_inversion_swaps_the_links_and_back()
	{
		Run("frames 20", "joysticks pad1", "frames 5", "tap Cancel", "frames 20", "click OptionsBoard OptionsBoard ShowBoard", "frames 20");
		Selectable story = Get<Selectable>("Menu_Story_Button"), editor = Get<Selectable>("Menu_Editor_Button");
		Assert.Equal(editor, Links("Menu_Characater_Button").selectOnRight);

		// The x inversion swaps the left and right links and mirrors each slider, with the
		// direction set to right-to-left and the x scale to -1; the y inversion swaps the up and
		// down links.
		Run("click OptionsBoard OptionsBoard Button_xam_pressed");
		Assert.Equal(story, Links("Menu_Characater_Button").selectOnRight);
		Assert.Equal(editor, Links("Menu_Characater_Button").selectOnLeft);
		Assert.Equal(Slider.Direction.RightToLeft, Get<Slider>("SFX_slider").direction);
		Assert.Equal(-1f, Find("SFX_slider").transform.localScale.x);
		Run("click OptionsBoard OptionsBoard Button_yam_pressed");
		Assert.Equal(Get<Selectable>("MUSIC_slider"), Links("SFX_slider").selectOnUp);

		// Pressing the x inversion again undoes it.
		Run("click OptionsBoard OptionsBoard Button_xam_pressed");
		Assert.Equal(editor, Links("Menu_Characater_Button").selectOnRight);
		Assert.Equal(Slider.Direction.LeftToRight, Get<Slider>("SFX_slider").direction);
	}

	[Fact]
	public void A_disabled_button_passes_focus_on_or_turns_red()
	{
		Run("frames 20", "tap Cancel", "frames 20", "joysticks pad1", "frames 2", "click \"Main Camera\" MenuControl MM_to_CHM", "frames 30", "tap Cancel", "frames 20");
		// overall_hat_count - 1 steps from hat 1 reach the last hat, where the right arrow is
		// disabled, so navigating right from below lands on the left arrow.
		for (int i = 1; i < Stored_Data.overall_hat_count; i++) Run("click \"Main Camera\" Character_Customization Head_arr_next");
		Run("navigate down", "navigate right", "frames 1");
		Assert.Equal("Character_Button_Left", Selected.name);

		// my_switch is private, so it is read by reflection; it is true while the right button
		// waits to be enabled again.
		var waiting = typeof(FixUnlockedButtons).GetField("my_switch", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		Assert.True((bool)waiting.GetValue(Get<FixUnlockedButtons>("Character_Button_Right")));
		// Stepping back one hat clears the flag and re-enables the right button.
		Run("click \"Main Camera\" Character_Customization Head_arr_previous", "frames 1");
		Assert.False((bool)waiting.GetValue(Get<FixUnlockedButtons>("Character_Button_Right")));
		Assert.True(Get<Button>("Character_Button_Right").enabled);

		// With one pad plugged, pressing co-op in the level preview leaves focus on Play and tints
		// its image red.
		Run("tap Cancel", "frames 30", "click \"Main Camera\" MenuControl MM_to_CM", "frames 30", "click \"Main Camera\" Level_selection ShowPreview", "frames 20",
			"click LevelPreview LevelPreview_COOP CoopButtonPress", "frames 2");
		Assert.Equal("Career_Button_Play", Selected.name);
		Assert.Equal(Color.red, Get<Image>("Career_Button_Play").color);
	}

	[Fact]
	public void The_pad_moves_along_the_links_and_submits_the_selected_button()
	{
		// Submit closes the welcome board; right then left returns to the story button, and
		// submitting it opens the career screen.
		Run("frames 20", "joysticks pad1", "frames 5", "submit", "frames 20", "navigate right", "navigate left", "submit", "frames 30");
		Assert.True(Get<Canvas>("CareerCanvas").enabled);
		Assert.Equal("Career_Button_Menu", Selected.name);
		// Down from the menu button and submit open the level preview, with focus on Play.
		Run("navigate down", "submit", "frames 20");
		Assert.Equal("CareerUIShownPreview", State("LevelPreview"));
		Assert.Equal("Career_Button_Play", Selected.name);
	}

	[Fact]
	public void The_party_buttons_lead_to_enter_while_it_is_shown()
	{
		Run("frames 20", "tap Cancel", "frames 20", "joysticks pad1", "click \"Main Camera\" MenuControl MM_to_MPM", "frames 30", "tap Cancel", "frames 20");
		Assert.Equal(Get<Button>("Minigames_Button_Menu"), Links("Player4_Button").selectOnRight);
		// After two players choose characters, the Enter button is shown and Player4's right link
		// points to it instead of the menu button.
		Run("click \"Main Camera\" Minigames_Player_Config Character_Button_Pressed 1",
			"click \"Main Camera\" Minigames_Player_Config Character_Button_Pressed 2", "frames 20");
		Assert.Equal(Get<Button>("PartyMode_Enter"), Links("Player4_Button").selectOnRight);
	}

	[Fact]
	public void In_a_level_the_cursor_shows_only_over_the_menu_or_after_a_click()
	{
		Run("frames 20", "tap Cancel", "frames 20");
		Load("Level_4");
		// In a level the cursor is hidden; opening the menu shows it, and a pad plugged in after
		// the menu is closed hides it again.
		Assert.False(Cursor.visible);
		Run("tap Cancel", "frames 20");
		Assert.True(Cursor.visible);
		Run("tap Cancel", "frames 20", "joysticks pad1", "frames 2");
		Assert.False(Cursor.visible);
		// A mouse click brings mouse use back, so opening the menu shows the cursor once more.
		Run("key Mouse0", "tap Cancel", "frames 20");
		Assert.True(Cursor.visible);
	}
}
