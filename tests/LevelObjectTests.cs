/*
 * Exercises the interactive props of the Level_4 scene by feeding scripted contacts, frame
 * advances and property edits into Run, then reading component state back through Get, Find and
 * Count. The constructor steps past the menu's opening board and loads Level_4, and xUnit builds a
 * new instance for each test, so each test begins in a freshly loaded level. Several assertions
 * depend on frame counts that match the props' own timers, so a change to those timers means
 * changing the frame arguments here.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelObjectTests : Harness
{
	public LevelObjectTests()
	{
		// Twenty frames, a Cancel tap and twenty more frames; WelcomeTests checks that this same
		// sequence closes the welcome board, so the level load starts from a menu with no board
		// open.
		Run("frames 20", "tap Cancel", "frames 20");
		Load("Level_4");
	}

	/// <summary>
	/// Matches names exactly across every object the engine holds, so spawned copies such as
	/// Splinters or Projectile are each counted; gives 0 when none exist.
	/// </summary>
	static int Count(string name) => Engine.Objects.Count(go => go.name == name);

	/// <summary>
	/// Reads the Rigidbody directly, so it throws a NullReferenceException if the named object has
	/// no Rigidbody.
	/// </summary>
	static bool Kinematic(string name) => Get<Rigidbody>(name).isKinematic;

	[Fact]
	public void The_electrified_object_drops_the_climber_only_while_it_is_on()
	{
		// The first contact comes while the object is still off, so the climber must not fall; 99
		// more frames bring the total to 100, by which point the sparks, the green light and the
		// electrified flag are all expected.
		Run("contact collision-stay ElectrifiedObject B1", "frames 1");
		Assert.False(Get<Movement>("Main Camera").climber_fell);

		Run("frames 99");
		Assert.True(Get<ElectrifiedObject>("ElectrifiedObject").electrified);
		Assert.True(Get<ParticleSystem>("Sparks").isPlaying);
		Assert.Equal("green", Get<Renderer>("ElectrifiedLight").sharedMaterial.name);
		Run("contact collision-stay ElectrifiedObject B1", "frames 1");
		Assert.True(Get<Movement>("Main Camera").climber_fell);
		Steamworks.SteamUserStats.GetAchievement("ACHIEVEMENT_20", out bool unlocked);
		Assert.True(unlocked);
		// Besides dropping the climber and unlocking the achievement, the shock is expected to
		// throw body B1 toward negative x.
		Assert.True(Get<Rigidbody>("B1").velocity.x < 0);

		// Another 100 frames are expected to switch the object off again and turn the light back
		// to red.
		Run("frames 100");
		Assert.False(Get<ElectrifiedObject>("ElectrifiedObject").electrified);
		Assert.Equal("red", Get<Renderer>("ElectrifiedLight").sharedMaterial.name);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Breakables_take_their_hits_and_traps_spring_once()
	{
		// Two enter contacts from H1, one frame apart, are both counted as hits, and only one
		// Splinters copy exists at that point.
		Run("contact collision-enter BreakObject H1", "frames 1", "contact collision-enter BreakObject H1");
		Assert.Equal(2, Get<BreakObject>("BreakObject").hits);
		Assert.True(Get<AudioSource>("SFX-woodhit").isPlaying);
		Assert.Equal(1, Count("Splinters"));
		// Two more hits spaced 15 frames apart break the object: it stops being kinematic and the
		// break sound plays; after 60 further frames no Splinters copy remains.
		Run("frames 15", "contact collision-enter BreakObject H2", "frames 15", "contact collision-enter BreakObject H1");
		Assert.False(Kinematic("BreakObject"));
		Assert.True(Get<AudioSource>("SFX-woodbreak").isPlaying);
		Run("frames 60");
		Assert.Equal(0, Count("Splinters"));

		// One contact from B1 detaches the first board from its parent and gives the second a
		// Rigidbody; the BreakOnTag object itself is gone two frames later.
		Run("contact collision-enter BreakOnTag B1", "frames 1");
		Assert.Null(Find("Shelf_board1").transform.parent);
		Assert.NotNull(Get<Rigidbody>("Shelf_board2"));
		Run("frames 2");
		Assert.Null(Find("BreakOnTag"));

		// The trap's Animator switches on at the trigger, and one frame later the BearTrap
		// component is gone, so a second entry has nothing to spring.
		Run("contact trigger-enter BearTrap H1");
		Assert.True(Get<Animator>("BearTrap").enabled);
		Run("frames 1");
		Assert.Null(Get<BearTrap>("BearTrap"));
	}

	[Fact]
	public void Touching_frees_unfreezes_and_joins_what_the_inspector_names()
	{
		// A single lever contact does three things at once: enables its own Animator, sets open on
		// the door's Animator and frees LeverCrate.
		Run("contact collision-enter ActivateLever H1");
		Assert.True(Get<Animator>("ActivateLever").enabled);
		Assert.True(Get<Animator>("LeverDoor").GetBool("open"));
		Assert.False(Kinematic("LeverCrate"));

		Run("contact collision-enter UnfreezeRock T1", "frames 1");
		Assert.False(Kinematic("UnfreezeRock"));
		Assert.True(Get<Animator>("UnfreezeRock").enabled);

		Run("contact collision-enter TornBoard H1", "frames 1");
		Assert.Equal("Untagged", Find("TornBoard").tag);
		Assert.Equal("Untagged", Find("TornBoard_hold").tag);

		// Touching the a part strips the Rigidbody from classic_grab and removes classic_grab_b.
		Run("contact collision-enter classic_grab_a H2", "frames 1");
		Assert.Null(Get<Rigidbody>("classic_grab"));
		Assert.Null(Find("classic_grab_b"));

		// H2 enters first and gets a FixedJoint to GluedCrate; H1, entering second, is expected to
		// get no joint.
		Run("contact trigger-enter GlueZone H2", "contact trigger-enter GlueZone H1");
		Assert.Equal(Get<Rigidbody>("GluedCrate"), Get<FixedJoint>("H2").connectedBody);
		Assert.Null(Get<FixedJoint>("H1"));

		Run("contact trigger-enter CameraStop B1");
		Assert.False(Get<SmoothFollowScript>("Main Camera").enabled);
	}

	[Fact]
	public void A_lever_with_no_target_still_unfreezes_its_list()
	{
		// The lever's target is cleared and its condition name emptied before the contact; the
		// crate must still be freed without any error being logged.
		Run("set ActivateLever ActivateLever target null", "set ActivateLever ActivateLever change_boolean_condition \"\"",
			"contact collision-enter ActivateLever H1");
		Assert.False(Kinematic("LeverCrate"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void The_force_field_pushes_bodies_inside_once_its_button_is_pressed_and_the_turbine_lifts()
	{
		// BreakOnTag enters the field and is then broken, so the field has seen a body that is
		// later destroyed; the final errors check covers that case.
		Run("contact trigger-enter ForceField1 BreakOnTag", "contact collision-enter BreakOnTag B1");
		// Before the button is pressed the field does nothing: L1 stays still for five frames.
		Run("contact trigger-enter ForceField1 L1", "frames 5");
		Assert.Equal(Vector3.zero, Get<Rigidbody>("L1").velocity);
		Run("contact trigger-enter Stairs_Button B1", "frames 1");
		Assert.Equal("light_on", Get<Renderer>("Stairs_Light").sharedMaterial.name);
		Assert.False(Get<Animator>("Stairs_Light").enabled);
		Run("frames 4");
		// One frame after the button plus four more gives five pushed steps, so y is 5 × 30 ×
		// fixedDeltaTime; with a fixedDeltaTime of 0.02 that is 3.0, compared to three decimals.
		Assert.Equal(5 * 30 * Time.fixedDeltaTime, Get<Rigidbody>("L1").velocity.y, 3);
		// After L1 exits, the same value five frames later shows the push has stopped.
		Run("contact trigger-exit ForceField1 L1", "frames 5");
		Assert.Equal(5 * 30 * Time.fixedDeltaTime, Get<Rigidbody>("L1").velocity.y, 3);

		// A hand alone in the turbine leaves H still; B1 inside for two frames gives 2 × 50 ×
		// fixedDeltaTime, 2.0 at 0.02, and that speed is kept after B1 exits.
		Run("contact trigger-enter Turbine H1", "frames 2");
		Assert.Equal(Vector3.zero, Get<Rigidbody>("H").velocity);
		Run("contact trigger-enter Turbine B1", "frames 2", "contact trigger-exit Turbine B1", "frames 2");
		Assert.Equal(2 * 50 * Time.fixedDeltaTime, Get<Rigidbody>("H").velocity.y, 3);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Timed_parts_open_move_fire_and_drop_on_their_clocks()
	{
		// Records each distinct escalator state in the order it appears, starting from 0; over 100
		// single frames it is expected to pass through 0, 1 and 2 exactly.
		var legs = new System.Collections.Generic.List<int> { 0 };
		for (int i = 0; i < 100; i++)
		{
			Run("frames 1");
			int leg = Get<Escalator>("Escalator").current_state;
			if (leg != legs[legs.Count - 1]) legs.Add(leg);
		}
		Assert.Equal(new[] { 0, 1, 2 }, legs);
		Assert.Equal("PistonLadderOpen", State("PistonLadder"));
		Assert.Equal("Untagged", Find("piston_hold").tag);
		Assert.Equal(1, Count("Projectile"));
		Assert.True(Get<Rigidbody>("Projectile").velocity.y > 0);
		Assert.Equal(1, Count("DroppedItem"));

		// By frame 150 the escalator is expected back in state 0 at x 20, with y between 0 and
		// 0.5.
		Run("frames 50");
		Assert.Equal(0, Get<Escalator>("Escalator").current_state);
		Assert.Equal(20f, Find("Escalator").transform.position.x, 3);
		Assert.InRange(Find("Escalator").transform.position.y, 0f, 0.5f);
		Run("frames 50");

		// Auto fire is switched off once three projectiles exist, so moving one projectile down to
		// y −11 can only lower the count, to 2; the DroppedItem count is expected to stay at 1.
		Assert.Equal(3, Count("Projectile"));
		Get<ProjectileShoot>("Cannon").auto_fire = false;
		Run("move Projectile 0 -11 0", "move DroppedItem_body 0 -10 0", "frames 1");
		Assert.Equal(2, Count("Projectile"));
		Assert.Equal(1, Count("DroppedItem"));
		Run("frames 5");
		// Five frames later the piston's hold is expected to be grabbable again.
		Assert.Equal("GrabEnvironment", Find("piston_hold").tag);
	}

	[Fact]
	public void Small_effects_colour_follow_play_and_wake()
	{
		// These hold right after loading, before any frame is run.
		Assert.Equal("Unlit", Get<Renderer>("ShaderText").sharedMaterial.shader.name);
		Assert.Equal(new Color(1, 1, 0), Get<Renderer>("ShaderText").sharedMaterial.color);
		Assert.True(Get<AudioSource>("AudioPlay").isPlaying);

		// H is placed at (3, 4, −30); after 50 frames HeadLabel sits at (3, 4, 0), following H in
		// x and y with z at 0, and the sleeping Sleeper has been woken.
		Find("H").transform.position = new Vector3(3, 4, -30);
		Get<Rigidbody>("Sleeper").sleeping = true;
		Run("frames 50");
		Assert.Equal(new Vector3(3, 4, 0), Find("HeadLabel").transform.position);
		Assert.False(Get<Rigidbody>("Sleeper").sleeping);
		// The tile's current colour must come from its own colour array and must be a different
		// one 50 frames later.
		Color[] colors = Get<DiscoTile>("DiscoTile").color_array;
		Color first = Get<Renderer>("DiscoTile").sharedMaterial.color;
		Assert.Contains(first, colors);
		Run("frames 50");
		Assert.NotEqual(first, Get<Renderer>("DiscoTile").sharedMaterial.color);

		// Twenty frames after the trigger, the plank's Animator is removed and it has a Rigidbody.
		Run("contact trigger-enter FallingPlankTrigger B1", "frames 20");
		Assert.Null(Get<Animator>("FallingPlank"));
		Assert.NotNull(Get<Rigidbody>("FallingPlank"));
	}
}
