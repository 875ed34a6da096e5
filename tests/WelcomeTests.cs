/*
 * Checks what a first launch seeds into PlayerPrefs and how the welcome board closes. There is no
 * constructor here, so each test starts before the board has been dismissed.
 */
using UnityEngine;
using Xunit;

public class WelcomeTests : Harness
{
	[Fact]
	public void First_launch_seeds_the_defaults_and_the_welcome_board_closes_for_good()
	{
		Run("frames 20");
		Assert.Equal(1, PlayerPrefs.GetInt("unlocked_levels"));
		Assert.Equal(1, PlayerPrefs.GetInt("hat_1"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("sensitivity"));
		Assert.Equal("CareerUIShownPreview", State("WelcomeBoard"));
		Assert.Equal("CareerUIHidden", State("Menu_Horizontal_Top"));

		// Pressing OK saves the welcome flag, removes the board and reveals the top menu; a reload
		// then keeps the board away.
		Run("click WelcomeBoard WelcomeMessage PressedOK", "frames 20");

		Assert.Equal(1, PlayerPrefs.GetInt("welcome_message_played"));
		Assert.Null(Find("WelcomeBoard"));
		Assert.Equal("CareerUIShown", State("Menu_Horizontal_Top"));
		Assert.Empty(Engine.errors);

		Load("Menu");
		Run("frames 2");
		Assert.Null(Find("WelcomeBoard"));
		Assert.Equal("CareerUIShown", State("Menu_Horizontal_Top"));
	}

	[Fact]
	public void Cancel_closes_the_welcome_board_and_unlocks_achievement_18()
	{
		// The same steps the other test classes use as setup are expected to close the board and
		// unlock ACHIEVEMENT_18.
		Run("frames 20", "tap Cancel", "frames 20");

		Assert.Null(Find("WelcomeBoard"));
		Steamworks.SteamUserStats.GetAchievement("ACHIEVEMENT_18", out bool unlocked);
		Assert.True(unlocked);
	}
}
