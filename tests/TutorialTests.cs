/*
 * Checks the one-time tutorial boards of the first three levels and the step counter of Level_1's
 * Tutorial_Control, driven by contacts, input presses and board buttons. Each board saves a
 * PlayerPrefs flag when it is closed, and a reload of that level then shows no board.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests : Harness
{
	public TutorialTests() => Run("frames 20", "tap Cancel", "frames 20");

	/// <summary>
	/// Reads the current step from Tutorial_Control on the Canvas object.
	/// </summary>
	static int Step => Get<Tutorial_Control>("Canvas").current_state;

	[Fact]
	public void The_first_level_teaches_once_and_its_steps_follow_zones_grabs_and_animations()
	{
		// The mouse board shows on the first visit with the mouse text only and no gamepad part;
		// Cancel closes it and saves the mouse flag.
		Load("Level_1");
		Run("frames 20");
		Assert.Equal("CareerUIShownPreview", State("TutorialBoard"));
		Assert.True(Get<Text>("TutorialBoard-Text1").enabled);
		Assert.False(Get<Text>("TutorialBoard-Text2").enabled);
		Assert.Null(Find("TutorialBoard_Gamepad1"));
		Run("tap Cancel", "frames 20");
		Assert.Null(Find("TutorialBoard"));
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial_mouse_message_played"));

		// Holding Fire1 frees the mouse icon; the zone then moves the tutorial to step 4, showing
		// its tooltip and its blinking object.
		Run("press Fire1", "frames 1");
		Assert.False(Get<Rigidbody>("TutIcon_LeftMouse").isKinematic);
		Run("contact trigger-enter TutorialZone H1", "frames 1");
		Assert.Equal(4, Step);
		Assert.Equal("TutorialTooltipShow", State("Tutorial4"));
		Assert.True(Get<Animator>("TutorialObject4").enabled);
		Assert.False(Get<Rigidbody>("TutIcon_Grab").isKinematic);

		// Grabbing the hold and releasing Fire1 moves the tutorial to step 8; 30 frames later the
		// step-4 blink has stopped and its component has been removed.
		Run("contact trigger-enter H1 tutorial_hold", "release Fire1", "frames 2");
		Assert.Equal(8, Step);
		Assert.Equal("TutorialTooltipHide", State("Tutorial4"));
		Assert.Equal("TutorialTooltipShow", State("Tutorial8"));
		Run("frames 30");
		Assert.False(Get<Animator>("TutorialObject4").enabled);
		Assert.Null(Get<TutorialObjectStopBlink>("TutorialObject4"));
		Assert.False(Get<Animator>("TutorialObject8_part").enabled);

		// The door trigger moves the tutorial to step 12 and frees the finish icon.
		Run("contact trigger-enter TutorialDoorTrigger B1", "frames 2");
		Assert.Equal(12, Step);
		Assert.False(Get<Rigidbody>("TutIcon_Finish").isKinematic);

		Load("Level_1");
		Assert.Null(Find("TutorialBoard"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void A_joystick_gets_the_pad_board_and_its_ok_closes_it()
	{
		// With a joystick attached, the pad text and pad close button are shown and the mouse
		// parts are removed; OK saves only the joystick flag.
		Run("joysticks pad1");
		Load("Level_1");
		Run("frames 20");
		Assert.True(Get<Text>("TutorialBoard-Text2").enabled);
		Assert.Null(Find("TutorialBoard_Mouse1"));
		Assert.Null(Find("TutorialBoard_Close_Mouse"));
		Assert.NotNull(Find("TutorialBoard_Close_Pad"));
		Run("click TutorialBoard TutorialMessage PressedOK", "frames 20");
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial_joystick_message_played"));
		Assert.Equal(0, PlayerPrefs.GetInt("tutorial_mouse_message_played"));
	}

	[Fact]
	public void The_second_and_third_levels_have_their_own_one_time_boards()
	{
		// Each level keeps its own flag: closing Level_2's board does not stop Level_3's from
		// showing.
		Load("Level_2");
		Run("frames 20", "tap Cancel", "frames 20");
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial_stage2_message_played"));
		Load("Level_3");
		Run("frames 20");
		Assert.Equal("CareerUIShownPreview", State("TutorialBoard"));
		Load("Level_2");
		Assert.Null(Find("TutorialBoard"));
	}

	[Fact]
	public void Tutorial_screens_step_through_their_canvases()
	{
		Load("Level_1");
		// Two clicks step from the first canvas to the third, which alone is shown.
		Run("click TutorialScreens TutorialScreens OneToTwo", "click TutorialScreens TutorialScreens TwoToThree", "frames 20");
		Assert.Equal("Tut_hidden", State("Canvas_tut"));
		Assert.Equal("Tut_hidden", State("Canvas_tut2"));
		Assert.Equal("Tut_shown", State("Canvas_tut3"));
		Assert.True(Get<Canvas>("Canvas_tut3").enabled);
		Assert.False(Get<Canvas>("Canvas_tut4").enabled);
	}
}
