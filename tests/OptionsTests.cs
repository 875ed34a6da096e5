/*
 * Checks the options board: image-effect toggles, GUI size, volumes, sensitivity, quality and axis
 * inversion. Each setting is checked both for its effect on the cameras, canvases or sources and
 * for the PlayerPrefs value that survives a reload. The constructor steps past the welcome board
 * and opens the options board, so every test starts with the board open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class OptionsTests : Harness
{
	/// <summary>
	/// The settings are applied to these five cameras and five canvases; the loops check each one.
	/// </summary>
	static readonly string[] cameras = { "Main Camera", "Character_Camera", "Challenges_Camera", "Multiplayer_Camera", "Level_Camera" };
	static readonly string[] canvases = { "MainCanvas", "CareerCanvas", "CharacterCanvas", "ChallengesCanvas", "MultiplayerCanvas" };

	public OptionsTests() => Run("frames 20", "tap Cancel", "frames 20", "click OptionsBoard OptionsBoard ShowBoard", "frames 20");

	static bool On<T>(string camera) where T : Behaviour => Get<T>(camera).enabled;

	[Fact]
	public void The_image_effects_switch_on_all_five_cameras_and_are_saved()
	{
		// Antialiasing starts on; one press each on aa, ed and ao turns all three off on every
		// camera, while depth of field stays on, and aa is saved as 0.
		Assert.Equal("on", Get<Text>("options_aa_text").text);
		Run("click OptionsBoard OptionsBoard Button_aa_pressed", "click OptionsBoard OptionsBoard Button_ed_pressed",
			"click OptionsBoard OptionsBoard Button_ao_pressed");
		foreach (string camera in cameras)
		{
			Assert.False(On<Antialiasing>(camera));
			Assert.False(On<EdgeDetection>(camera));
			Assert.False(On<ScreenSpaceAmbientOcclusion>(camera));
			Assert.True(On<DepthOfField>(camera));
		}
		Assert.Equal("off", Get<Text>("options_aa_text").text);
		Assert.Equal(0, PlayerPrefs.GetInt("options_aa"));

		// With depth of field off and edge detection on, sampleDist is 1.5; turning depth of field
		// back on changes it to 2.
		Run("click OptionsBoard OptionsBoard Button_dof_pressed", "click OptionsBoard OptionsBoard Button_ed_pressed");
		Assert.False(On<DepthOfField>("Level_Camera"));
		Assert.True(On<EdgeDetection>("Level_Camera"));
		Assert.Equal(1.5f, Get<EdgeDetection>("Level_Camera").sampleDist);
		Run("click OptionsBoard OptionsBoard Button_dof_pressed");
		Assert.Equal(2f, Get<EdgeDetection>("Level_Camera").sampleDist);

		// Closing the board and reloading the menu shows the saved toggles being read back into
		// the cameras.
		Run("click OptionsBoard OptionsBoard CloseBoard", "frames 20");
		Assert.Equal("CareerUIProceeded", State("OptionsBoard"));
		Load("Menu");
		Assert.False(On<Antialiasing>("Main Camera"));
		Assert.True(On<DepthOfField>("Main Camera"));
	}

	[Fact]
	public void The_gui_size_scales_the_five_canvases_within_the_screen_width_and_is_kept()
	{
		// Worked sizes: at the starting width size 3 gives a scale of 1.13; at width 1400 size 3
		// is pulled back to 2, which is saved and moved onto the slider; at width 1000 size 2
		// gives 0.87; at width 1920 size 2 gives 1. The scale therefore depends on both the size
		// and the screen width.
		Run("slide GUI_slider 3");
		foreach (string canvas in canvases) Assert.Equal(1.13f, Get<CanvasScaler>(canvas).scaleFactor);
		Assert.Equal(3, PlayerPrefs.GetInt("options_gui"));

		Run("screen 1400 900", "slide GUI_slider 3");
		Assert.Equal(2, PlayerPrefs.GetInt("options_gui"));
		Assert.Equal(2f, Get<Slider>("GUI_slider").value);
		Run("screen 1000 900", "slide GUI_slider 2");
		foreach (string canvas in canvases) Assert.Equal(0.87f, Get<CanvasScaler>(canvas).scaleFactor);

		Run("screen 1920 1080", "slide GUI_slider 2");
		Load("Menu");
		foreach (string canvas in canvases) Assert.Equal(1f, Get<CanvasScaler>(canvas).scaleFactor);
		Load("Level_4");
		Assert.Equal(1f, Get<CanvasScaler>("Canvas").scaleFactor);
	}

	[Fact]
	public void A_first_launch_sizes_the_level_canvas_from_the_seeded_gui_size()
	{
		// Launch opens Level_4 directly, and its canvas is expected at 0.87.
		Launch("Level_4");
		Assert.Equal(0.87f, Get<CanvasScaler>("Canvas").scaleFactor);
	}

	[Fact]
	public void Boards_slide_in_by_the_gui_size()
	{
		// The shown board sits at x 960; five frames after closing it is between 961 and 2320, on
		// its way out.
		Assert.Equal(960f, Get<UI_preview_manualcontrol>("OptionsBoard").current_x_position);
		Run("click OptionsBoard OptionsBoard CloseBoard", "frames 5");
		float leaving = Get<UI_preview_manualcontrol>("OptionsBoard").current_x_position;
		Assert.InRange(leaving, 961f, 2320f);
		// After size 3 is chosen and the board is shown again, it is expected to come to rest at x
		// −600.
		Run("slide GUI_slider 3", "click OptionsBoard OptionsBoard ShowBoard", "frames 40");
		Assert.Equal(-600f, Get<RectTransform>("OptionsBoard").position.x);
	}

	[Fact]
	public void The_sliders_save_and_apply_volumes_and_sensitivity()
	{
		// The SFX value reaches every effect source checked here, music goes only to the music
		// source, and sensitivity is saved to PlayerPrefs and copied into Stored_Data.
		Run("slide SFX_slider 0.4", "slide MUSIC_slider 0.3", "slide SENSITIVITY_slider 0.7");
		Assert.Equal(0.4f, Get<AudioSource>("SFX-grab").volume);
		Assert.Equal(0.4f, Get<AudioSource>("SFX-buttonclick").volume);
		Assert.Equal(0.3f, Get<AudioSource>("SFX-music").volume);
		Assert.Equal(0.7f, PlayerPrefs.GetFloat("sensitivity"));
		Assert.Equal(0.7f, Stored_Data.sensitivity);

		Load("Menu");
		Assert.Equal(0.4f, Get<Slider>("SFX_slider").value);
		Assert.Equal(0.3f, Get<AudioSource>("SFX-music").volume);
	}

	[Fact]
	public void The_quality_scrollbar_sets_levels_0_3_and_5_and_is_placed_back_on_return()
	{
		// Scrollbar 0.5 gives quality level 3, 0.9 gives 5 and 0.1 gives 0; after a reload at
		// level 5 the scrollbar is placed back at 1.
		Run("slide QualityScrollbar 0.5", "frames 1");
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		Run("slide QualityScrollbar 0.9", "frames 1");
		Assert.Equal(5, QualitySettings.GetQualityLevel());
		Load("Menu");
		Assert.Equal(1f, Get<Scrollbar>("QualityScrollbar").value);
		Assert.Equal(5, QualitySettings.GetQualityLevel());
		Run("slide QualityScrollbar 0.1", "frames 1");
		Assert.Equal(0, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void The_climbing_axes_saved_here_turn_the_hand_in_a_level()
	{
		// The press shows inverted and saves 0; in a level, holding Fire1 with a positive Mouse X
		// then moves CH1 to a lower x.
		Run("click OptionsBoard OptionsBoard Button_xag_pressed");
		Assert.Equal("inverted", Get<Text>("options_xag_text").text);
		Assert.Equal(0, PlayerPrefs.GetInt("options_xag"));
		Load("Level_4");
		float start = Find("CH1").transform.position.x;
		Run("press Fire1", "axis \"Mouse X\" 0.5", "frames 1");
		Assert.True(Find("CH1").transform.position.x < start);
	}
}
