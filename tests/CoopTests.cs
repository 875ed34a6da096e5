/*
 * Plays a story level in co-op with two pads and checks that the MovementCoop controller takes
 * over from Movement, that each pad moves its own hand, and that a fall and a restart work. Pads
 * Joy1 and Joy2 drive CH1 and CH2 through the per-joystick Fire and Mouse axis inputs.
 */
using UnityEngine;
using Xunit;

public class CoopTests : Harness
{
	[Fact]
	public void With_co_op_each_player_moves_one_hand_and_a_fall_restarts_the_level()
	{
		// Two pads are plugged before co-op is pressed in the level preview, and the preview then
		// starts the level.
		Run("frames 20", "tap Cancel", "frames 20", "joysticks pad1 pad2", "click \"Main Camera\" MenuControl MM_to_CM", "frames 30",
			"click \"Main Camera\" Level_selection ShowPreview", "frames 20", "click LevelPreview LevelPreview_COOP CoopButtonPress",
			"frames 1", "click \"Main Camera\" Level_selection ProceedPreview", "frames 40");
		Assert.Null(Get<Movement>("Main Camera"));
		Assert.True(Get<MovementCoop>("Main Camera").playing_story);
		Run("tap Cancel", "frames 20");

		float x1 = Find("CH1").transform.position.x, y2 = Find("CH2").transform.position.y;
		// Pad 1 moves CH1 left; released away from any hold, the hand stays dynamic.
		Run("press Fire1_Joy1", "axis \"Mouse X Joy1\" -1", "frames 1", "release Fire1_Joy1", "axis \"Mouse X Joy1\" 0", "frames 1");
		Assert.True(Find("CH1").transform.position.x < x1);
		Assert.False(Get<Rigidbody>("CH1").isKinematic);

		// Pad 2 lifts CH2; after it is released too, nothing is held and the climber falls.
		Run("press Fire2_Joy2", "axis \"Mouse Y Joy2\" 1", "frames 1", "release Fire2_Joy2", "frames 2");
		Assert.True(Find("CH2").transform.position.y > y2);
		Assert.True(Get<MovementCoop>("Main Camera").climber_fell);

		// Either player's fire button restarts the level after the fall.
		Run("frames 20", "tap Fire1_Joy1", "frames 30");
		Assert.False(Get<MovementCoop>("Main Camera").climber_fell);
		Assert.Empty(Engine.errors);
	}
}
