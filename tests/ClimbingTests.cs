/*
 * Tests for climbing in Level_4: moving a hand with the mouse axes, grabbing each kind of hold,
 * falling and restarting, the reach between hands, the sensitivity and the follow camera. Hands
 * CH1 and CH2 are driven by Fire1/Fire2 and the axis commands, and the results are read from
 * Movement, the rigidbodies and the joints.
 */
using UnityEngine;
using Xunit;

public class ClimbingTests : Harness
{
	public ClimbingTests()
	{
		Run("frames 20", "tap Cancel", "frames 20");
		// Every test starts in Level_4 after the menu's first board is closed.
		Load("Level_4");
	}

	static Vector3 At(string name) => Find(name).transform.position;

	static bool Kinematic(string name) => Get<Rigidbody>(name).isKinematic;

	[Fact]
	public void A_hand_moves_with_the_mouse_grabs_a_hold_and_the_climber_falls_and_restarts()
	{
		Vector3 start = At("CH1");
		// One frame of Mouse Y at 1 while Fire1 is held lifts CH1 by 1 / (6 × 0.51) ≈ 0.327 and
		// starts the score counter.
		Run("press Fire1", "axis \"Mouse Y\" 1", "frames 1", "axis \"Mouse Y\" 0");
		Assert.Equal(start.y + 1f / (6 * 0.51f), At("CH1").y, 3);
		Assert.True(Get<ScoreCounter>("Main Camera").start_counting);

		// A hand grabs when it is released while touching a hold: CH1 becomes kinematic and the
		// grab sound plays.
		Run("contact trigger-enter H1 hold", "release Fire1", "frames 1");
		Assert.True(Kinematic("CH1"));
		Assert.True(Get<AudioSource>("SFX-grab").isPlaying);

		// Letting go with both hands drops the climber: B1 gets a drag of 0.3, the camera switches
		// to its fall speed, and the death message starts.
		Run("tap Fire1", "tap Fire2", "frames 1");
		Movement movement = Get<Movement>("Main Camera");
		Assert.True(movement.climber_fell);
		Assert.Equal(0.3f, Get<Rigidbody>("B1").drag);
		Assert.Equal(movement.camera_speed_on_fall, Get<SmoothFollowScript>("Main Camera").my_speed);
		Assert.True(Get<Animator>("DeathMessage").enabled);

		Run("frames 20");
		Assert.Equal("DeathMessageIdle", State("DeathMessage"));
		// Once the death message is idle, Fire2 restarts the level and CH1 is back at its starting
		// position.
		Run("tap Fire2", "frames 30");
		Assert.False(Get<Movement>("Main Camera").climber_fell);
		Assert.Equal(start, At("CH1"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void A_hand_stays_within_reach_of_the_other_and_its_step_follows_the_sensitivity()
	{
		// Pulling CH1 left for 40 frames stops it between 2.5 and 3.1 units from CH2, so a hand
		// cannot leave the other's reach.
		Run("press Fire1", "axis \"Mouse X\" -1", "frames 40");
		Assert.InRange(Vector3.Distance(At("CH1"), At("CH2")), 2.5f, 3.1f);

		// With sensitivity at 0.9, a 0.1 move gives 0.1 / (6 × 0.11) ≈ 0.152, about 1.52 per unit
		// of axis, against about 0.327 per unit in the first test.
		Stored_Data.sensitivity = 0.9f;
		float x = At("CH1").x;
		Run("axis \"Mouse X\" 0.1", "frames 1");
		Assert.Equal(x + 0.1f / (6 * 0.11f), At("CH1").x, 3);
	}

	[Fact]
	public void Each_kind_of_hold_is_grabbed_its_own_way()
	{
		// A movable hold is grabbed through a FixedJoint and by parenting CH1 to it, H1's spring
		// gets a damper of 200, and the other hand stays dynamic.
		Run("press Fire1", "frames 1", "contact trigger-enter H1 movable_hold", "release Fire1", "frames 1");
		Assert.Equal(Get<Rigidbody>("movable_hold"), Get<FixedJoint>("CH1").connectedBody);
		Assert.Equal(Find("movable_hold").transform, Find("CH1").transform.parent);
		Assert.Equal(200f, Get<SpringJoint>("H1").damper);
		Assert.False(Kinematic("CH2"));

		// A falling object is instead jointed to the hand H2 and stays dynamic.
		Run("press Fire2", "frames 1", "contact trigger-enter H2 falling_object", "release Fire2", "frames 1");
		Assert.Equal(Get<Rigidbody>("H2"), Get<FixedJoint>("falling_object").connectedBody);
		Assert.False(Kinematic("falling_object"));
		Assert.False(Kinematic("CH2"));

		// Grabbing the ladder releases the falling object, starts the ladder's animation and
		// removes CH1's joint.
		Run("press Fire2", "frames 1", "contact trigger-enter H2 Ladder", "release Fire2", "frames 1");
		Assert.Null(Get<FixedJoint>("falling_object"));
		Assert.True(Get<Animator>("LadderParent").enabled);
		Assert.Null(Get<FixedJoint>("CH1"));

		Run("press Fire1", "frames 1", "contact trigger-enter H1 frozen_object", "release Fire1", "frames 1");
		Assert.True(Kinematic("CH1"));
		Assert.Null(Get<FixedJoint>("CH2"));
		Run("press Fire2", "frames 1", "contact trigger-enter H2 critical_object", "release Fire2", "frames 1");
		Assert.Equal(Get<Rigidbody>("critical_object"), Get<FixedJoint>("CH2").connectedBody);

		// Letting go of the frozen hold leaves it untagged with a Rigidbody; the climber still
		// hangs from critical_object, so it does not fall.
		Run("press Fire1", "frames 1", "release Fire1", "frames 1");
		Assert.Equal("Untagged", Find("frozen_object").tag);
		Assert.NotNull(Get<Rigidbody>("frozen_object"));
		Assert.False(Get<Movement>("Main Camera").climber_fell);

		// Once critical_object loses its tag, the climber falls within two frames even though CH2
		// is jointed to it.
		Find("critical_object").tag = "Untagged";
		Run("frames 2");
		Assert.True(Get<Movement>("Main Camera").climber_fell);
	}

	[Fact]
	public void Pressing_both_hands_drops_the_climber()
	{
		// Pressing both hands at once counts as a fall and also sets climbing_block.
		Run("press Fire1", "press Fire2", "frames 2");
		Assert.True(Get<Movement>("Main Camera").climber_fell);
		Assert.True(Get<Movement>("Main Camera").climbing_block);
	}

	[Fact]
	public void A_fall_in_a_story_level_unlocks_achievement_19_and_breaks_the_run_of_levels()
	{
		// A story_achievement value of 3 when the climber falls unlocks ACHIEVEMENT_19 and resets
		// the value to 0.
		PlayerPrefs.SetInt("story_achievement", 3);
		Run("tap Fire1", "tap Fire2", "frames 1");
		Steamworks.SteamUserStats.GetAchievement("ACHIEVEMENT_19", out bool unlocked);
		Assert.True(unlocked);
		Assert.Equal(0, PlayerPrefs.GetInt("story_achievement"));
	}

	[Fact]
	public void The_camera_follows_the_climber()
	{
		float before = At("Main Camera").y;
		Run("frames 30");
		float after = At("Main Camera").y;
		// Within 30 frames the camera rises by at least 0.1 but stays no higher than B1, and it
		// keeps its depth of -40.
		Assert.InRange(after, before + 0.1f, At("B1").y);
		Assert.Equal(-40f, At("Main Camera").z);
	}
}
