/*
 * Checks the main menu's screen switching through the MenuControl on the main camera, driven by
 * scripted clicks and Cancel taps. A screen counts as shown only when both its Canvas and its
 * Camera are enabled, and each swap waits for the Shadow animator to cover the screen.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Harness
{
	public MenuTests() => Run("frames 20", "tap Cancel", "frames 20");

	/// <summary>
	/// Both components must be on; a canvas enabled under a disabled camera does not count.
	/// </summary>
	static bool Shows(string canvas, string camera) => Get<Canvas>(canvas).enabled && Get<Camera>(camera).enabled;

	[Theory]
	[InlineData("MM_to_CM", "CM_to_MM", "CareerCanvas", "Level_Camera")]
	[InlineData("MM_to_CHM", "CHM_to_MM", "CharacterCanvas", "Character_Camera")]
	[InlineData("MM_to_AM", "AM_to_MM", "AchievementsCanvas", "Achievements_Camera")]
	[InlineData("MM_to_MPM", "MPM_to_MM", "MultiplayerCanvas", "Multiplayer_Camera")]
	[InlineData("MM_to_CRM", "CRM_to_MM", "CreditsCanvas", "Credits_Camera")]
	[InlineData("MainMenu_to_Challenges", "Challenges_to_MainMenu", "ChallengesCanvas", "Challenges_Camera")]
	public void A_menu_button_swaps_the_screen_once_the_shadow_covers_it_and_back(string there, string back, string canvas, string camera)
	{
		// Five frames in, the Shadow is still fading in and the main screen is still showing, so
		// the swap has not happened yet.
		Run("click \"Main Camera\" MenuControl " + there, "frames 5");
		Assert.Equal("FadeIn", State("Shadow"));
		Assert.True(Shows("MainCanvas", "Main Camera"));

		// Thirty frames on, the target canvas and camera are expected on, the main ones off, and
		// the Shadow back to idle.
		Run("click \"Main Camera\" MenuControl " + back, "frames 30");
		Assert.True(Shows(canvas, camera));
		Assert.False(Shows("MainCanvas", "Main Camera"));
		Assert.Equal("IDLE", State("Shadow"));

		Run("click \"Main Camera\" MenuControl " + back, "frames 30");
		Assert.True(Shows("MainCanvas", "Main Camera"));
		Assert.False(Get<Canvas>(canvas).enabled);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Cancel_closes_the_open_board_of_the_screen_before_it_leaves_the_screen()
	{
		// With a board open, Cancel closes that board and leaves the screen as it is; each board
		// ends in the CareerUIProceeded state.
		Run("click CreditsBoard CreditsBoard ButtonShow", "frames 20", "tap Cancel", "frames 20");
		Assert.Equal("CareerUIProceeded", State("CreditsBoard"));
		Run("click OptionsBoard OptionsBoard ShowBoard", "frames 20", "tap Cancel", "frames 20");
		Assert.Equal("CareerUIProceeded", State("OptionsBoard"));

		// On the multiplayer screen, the first Cancel only removes PartyMessage; the second
		// returns to the main canvas.
		Run("click \"Main Camera\" MenuControl MM_to_MPM", "frames 30", "tap Cancel", "frames 20");
		Assert.Null(Find("PartyMessage"));
		Assert.True(Get<Canvas>("MultiplayerCanvas").enabled);
		Run("tap Cancel", "frames 30");
		Assert.True(Get<Canvas>("MainCanvas").enabled);

		Run("click \"Main Camera\" MenuControl MM_to_CHM", "frames 30", "tap Cancel", "frames 20");
		Assert.Null(Find("CharacterBoard"));
		Run("tap Cancel", "frames 30");
		Assert.True(Get<Canvas>("MainCanvas").enabled);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Return_opens_the_career_preview_and_exit_quits()
	{
		Run("click \"Main Camera\" MenuControl MM_to_CM", "frames 30", "key Return", "frames 20");
		Assert.Equal("CareerUIShownPreview", State("LevelPreview"));
		Assert.Equal("CareerUIHidden", State("EverythingElse"));

		// Printed gives what the command prints; the exit button is expected to print
		// Application.Quit and set the quit flag.
		Assert.Contains("Application.Quit", Printed("click \"Main Camera\" MenuControl myExit"));
		Assert.True(Application.quit_requested);
	}
}
