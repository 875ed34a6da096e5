/*
 * Tests for the in-level menu: Cancel opens and closes it, it is blocked while a hand is held or
 * after a fall, and its two exits lead back to the career preview or the challenges screen in the
 * Menu scene. Results are read from animator states, the active scene name and canvas flags.
 */
using UnityEngine;
using Xunit;

public class InGameMenuTests : Harness
{
	public InGameMenuTests() => Run("frames 20", "tap Cancel", "frames 20");

	static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

	[Fact]
	public void Cancel_opens_and_closes_the_menu_and_its_exit_returns_to_the_career_preview()
	{
		Load("Level_4");
		// Cancel opens the menu, sets menu_open, and a second Cancel hides the menu again.
		Run("tap Cancel", "frames 20");
		Assert.Equal("CareerUIShownPreview", State("InGameMenu"));
		Assert.True(Get<InGameMenuControl>("Main Camera").menu_open);
		Run("tap Cancel", "frames 20");
		Assert.Equal("CareerUIHiddenPreview", State("InGameMenu"));

		// The story exit loads the Menu scene with the career canvas open and the level preview
		// shown.
		Run("tap Cancel", "frames 20", "click \"Main Camera\" InGameMenuControl ExitToMenu_Story", "frames 40");
		Assert.Equal("Menu", Scene);
		Assert.True(Get<Canvas>("CareerCanvas").enabled);
		Assert.Equal("CareerUIShownPreview", State("LevelPreview"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Cancel_does_nothing_while_a_hand_is_held_or_after_a_fall()
	{
		Load("Level_4");
		// Cancel is ignored while Fire1 is held, and again once the climber has fallen.
		Run("press Fire1", "tap Cancel", "frames 20");
		Assert.Equal("CareerUIHiddenPreview", State("InGameMenu"));
		Run("release Fire1", "tap Fire2", "frames 2", "tap Cancel", "frames 20");
		Assert.True(Get<Movement>("Main Camera").climber_fell);
		Assert.Equal("CareerUIHiddenPreview", State("InGameMenu"));
	}

	[Fact]
	public void The_challenge_exit_returns_to_the_challenges_screen()
	{
		// Marking the intro as seen keeps the challenges board from covering the screen after the
		// exit.
		PlayerPrefs.SetInt("challenges_message_played", 1);
		Load("sbs_stage2");
		// The challenge exit opens the challenges canvas in its entered state.
		Run("tap Cancel", "frames 20", "click \"Main Camera\" InGameMenuControl ExitToMenu_Challenges", "frames 40");
		Assert.Equal("Menu", Scene);
		Assert.True(Get<Canvas>("ChallengesCanvas").enabled);
		Assert.Equal("CareerUIShownEnter", State("ChallengesEnterParent"));
	}
}
