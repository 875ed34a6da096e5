/*
 * Tests for the credits board and for the menu and credits cameras that follow the mouse. Link
 * buttons are checked through the host's printed OpenURL lines, and camera angles are sampled
 * after a single frame at each mouse position.
 */
using UnityEngine;
using Xunit;

public class CreditsTests : Harness
{
	public CreditsTests() => Run("frames 20", "tap Cancel", "frames 20");

	[Fact]
	public void The_credits_board_opens_its_links_and_closes()
	{
		Run("click CreditsBoard CreditsBoard ButtonShow", "frames 20");
		Assert.Equal("CareerUIShownPreview", State("CreditsBoard"));
		Assert.Equal("CareerUIHidden", State("Menu_Horizontal_Top"));

		// Printed collects the host's output while these clicks run, and each link click adds an
		// Application.OpenURL line with its address.
		string opened = Printed("click CreditsBoard CreditsBoard ButtonHome", "click CreditsBoard CreditsBoard ButtonTwitter",
			"click Credits_Link Credits_Redirect OpenPage https://example.com/credits");
		Assert.Contains("Application.OpenURL https://example.com/home", opened);
		Assert.Contains("Application.OpenURL https://example.com/news", opened);
		Assert.Contains("Application.OpenURL https://example.com/credits", opened);

		// Closing the board gives it its proceeded state and brings back the top menu bar.
		Run("click CreditsBoard CreditsBoard ButtonClose", "frames 20");
		Assert.Equal("CareerUIProceeded", State("CreditsBoard"));
		Assert.Equal("CareerUIShown", State("Menu_Horizontal_Top"));
	}

	[Fact]
	public void The_board_opens_only_from_the_shown_menu_and_closes_only_when_shown()
	{
		// A close only 3 frames after opening is ignored, so the board stays shown.
		Run("click CreditsBoard CreditsBoard ButtonShow", "frames 3", "click CreditsBoard CreditsBoard ButtonClose", "frames 20");
		Assert.Equal("CareerUIShownPreview", State("CreditsBoard"));
		// While the credits board is up, the options board does not open.
		Run("click OptionsBoard OptionsBoard ShowBoard", "frames 20");
		Assert.Equal("CareerUIHiddenPreview", State("OptionsBoard"));
	}

	/// <summary>
	/// Moves the mouse to the given position, runs one frame and returns the camera's Euler angles,
	/// so each sample reflects that position alone.
	/// </summary>
	static Vector3 Angles(string camera, float mouse_x, float mouse_y)
	{
		Run("mouse " + mouse_x + " " + mouse_y, "frames 1");
		return Find(camera).transform.eulerAngles;
	}

	[Fact]
	public void The_credits_camera_tilts_with_the_mouse_within_its_band()
	{
		// Tilt follows the mouse height within a band: y 0 and 1080 give 330.2 and 324.8, while y
		// -2000 and 3000 are held at the band's ends, 332.5 and 322.5.
		Assert.Equal(330.2f, Angles("Credits_Camera", 960, 0).x, 2);
		Assert.Equal(324.8f, Angles("Credits_Camera", 960, 1080).x, 2);
		Assert.Equal(332.5f, Angles("Credits_Camera", 960, -2000).x, 2);
		Assert.Equal(322.5f, Angles("Credits_Camera", 960, 3000).x, 2);
		Assert.Equal(9.8f, Angles("Credits_Camera", 0, 540).y, 2);
		Assert.Equal(19.5f, Angles("Credits_Camera", 4000, 540).y, 2);
	}

	[Fact]
	public void The_menu_camera_turns_with_the_mouse_within_its_limits()
	{
		// At the screen centre the yaw is 43; x 1920 gives 47.8, and positions far off screen are
		// clamped to 48 and 38.
		Assert.Equal(43f, Angles("Main Camera", 960, 540).y, 2);
		Assert.Equal(47.8f, Angles("Main Camera", 1920, 540).y, 2);
		Assert.Equal(48f, Angles("Main Camera", 4000, 540).y, 2);
		Assert.Equal(38f, Angles("Main Camera", -2000, 540).y, 2);
		// Pitch is clamped the same way between 5 and 355, the latter being -5 as Euler angles
		// wrap to 0–360.
		Assert.Equal(2.7f, Angles("Main Camera", 960, 0).x, 2);
		Assert.Equal(5f, Angles("Main Camera", 960, -2000).x, 2);
		Assert.Equal(355f, Angles("Main Camera", 960, 3000).x, 2);
	}
}
