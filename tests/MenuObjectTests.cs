/*
 * Checks the menu's helper scripts once the opening board has been dismissed: a passing vehicle,
 * button sounds, a highlighted text, the career screen's scaler and camera, and the loading dots.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuObjectTests : Harness
{
	public MenuObjectTests() => Run("frames 20", "tap Cancel", "frames 20");

	[Fact]
	public void Vehicles_pass_by_and_leave_the_menu()
	{
		GameObject vehicle = null;
		// Polls up to 1000 single frames for a Menu_Vehicle to appear; if none does, vehicle is
		// still null and the next line throws.
		for (int i = 0; i < 1000 && vehicle == null; i++)
		{
			Run("frames 1");
			vehicle = Engine.Objects.FirstOrDefault(go => go.name == "Menu_Vehicle");
		}
		Assert.InRange(vehicle.transform.position.z, 35f, 45f);
		Assert.Contains(vehicle.transform.eulerAngles.y, new[] { 90f, 270f });
		Run("frames 150");
		// Assert.True on a GameObject uses Unity's object truth test, which turns false once the
		// object is destroyed: the vehicle is still alive after 150 frames and gone after 210.
		Assert.True(vehicle);
		Run("frames 60");
		Assert.False(vehicle);
	}

	[Fact]
	public void Menu_helpers_sound_highlight_count_dots_and_follow_the_career_camera()
	{
		Run("click Menu_Story_Button ButtonSounds MouseOverButton", "click Menu_Story_Button ButtonSounds MouseClickButton");
		Assert.True(Get<AudioSource>("SFX-buttonover").isPlaying);
		Assert.True(Get<AudioSource>("SFX-buttonclick").isPlaying);
		Run("click MoreGames_Text MoreGamesEffect SelectText");
		Assert.Equal(Color.red, Get<Text>("MoreGames_Text").color);
		Run("click MoreGames_Text MoreGamesEffect DeselectText");
		Assert.Equal(Color.white, Get<Text>("MoreGames_Text").color);

		Assert.False(Get<CanvasScaler>("CareerCanvas").enabled);
		Run("click \"Main Camera\" MenuControl MM_to_CM", "frames 30");
		Assert.True(Get<CanvasScaler>("CareerCanvas").enabled);
		Assert.False(Get<Animator>("Level_Camera").enabled);
		Run("key Return");
		Assert.True(Get<Animator>("Level_Camera").enabled);

		// After the reload, the dots read one after 100 frames and two after 201.
		Load("Menu");
		Run("frames 100");
		Assert.Equal(".", Get<Text>("Loading_dots").text);
		Run("frames 101");
		Assert.Equal("..", Get<Text>("Loading_dots").text);
	}
}
