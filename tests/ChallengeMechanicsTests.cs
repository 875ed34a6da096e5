/*
 * Scene tests for two challenge mechanics, the leap-of-faith wind, drop and target, and the
 * crazy-carts start, hold and thruster, each driven by input lines and checked through the
 * camera's follow target and the components on named objects.
 */
using UnityEngine;
using Xunit;

public class ChallengeMechanicsTests : Harness
{
	/// <summary>
	/// Lets the Menu scene's opening run for 20 frames and dismisses its first board with Cancel,
	/// so every test starts from the shown main menu.
	/// </summary>
	public ChallengeMechanicsTests() => Run("frames 20", "tap Cancel", "frames 20");

	/// <summary>
	/// Whatever the main camera is following at the moment; the look-down checks read it to see
	/// where the view points.
	/// </summary>
	static GameObject Target => Get<SmoothFollowScript>("Main Camera").target_climber;

	[Fact]
	public void Leap_of_faith_looks_down_shows_the_wind_blows_after_the_fall_and_breaks_the_target()
	{
		Load("lof_stage3");
		// The stage shows its wind as text, and which of the two arrow objects exists gives the
		// direction.
		Assert.Equal("2.3", Get<TextMesh>("WindText").text);
		Assert.Null(Find("WindTextArrow1"));
		Assert.NotNull(Find("WindTextArrow2"));

		// Looking down moves the follow target to the ground for as long as the button is held,
		// and releasing it puts the camera back on the climber's body B1.
		Run("press LookDown", "frames 1");
		Assert.Equal("Ground", Target.name);
		Run("release LookDown", "frames 1");
		Assert.Equal("B1", Target.name);

		// Tapping both hands drops the climber; two frames later the wind acts as a constant force
		// on L1, and the wind and camera-switch components have removed themselves.
		Run("tap Fire1", "tap Fire2", "frames 2");
		Assert.Equal(new Vector3(-2.34f, 0, 0), Get<ConstantForce>("L1").force);
		Assert.Null(Get<lof_wind>("Wind"));
		Assert.Null(Get<LeapOfFaith_switch_camera>("Main Camera"));

		// Landing on the target frees board_1, starts the final animation and breaks the joint on
		// LOF_Jointed, which is left with an upward velocity of 5.
		Run("contact trigger-enter LOF_Target B1", "frames 1");
		Assert.False(Get<Rigidbody>("board_1").isKinematic);
		Assert.True(Get<Animator>("FinalAnimation").enabled);
		Assert.Null(Get<FixedJoint>("LOF_Jointed"));
		Assert.Equal(new Vector3(0, 5, 0), Get<Rigidbody>("LOF_Jointed").velocity);
	}

	[Fact]
	public void Crazy_carts_start_on_look_down_holding_on_and_burning_fuel()
	{
		Load("cc_stage2");
		// Looking down with no hand on the cart enables the cart logic but leaves the cart
		// kinematic, so the ride has not started yet.
		Run("tap Cancel", "frames 20", "tap LookDown", "frames 1");
		Assert.True(Get<CrazyCarts_Logic>("Main Camera").enabled);
		Assert.True(Get<Rigidbody>("Cart").isKinematic);
		Run("tap Cancel", "frames 20");

		// Holding Fire1 over critical_object and releasing it grabs the cart; looking down then
		// hinges H1 to it with a break force of 500, frees the cart, fires Thruster1 and its
		// particles and widens the camera limits, after which the cart logic removes itself.
		Run("press Fire1", "frames 1", "contact trigger-enter H1 critical_object", "release Fire1", "frames 1", "tap LookDown", "frames 1");
		Assert.Equal(Get<Rigidbody>("critical_object"), Get<HingeJoint>("H1").connectedBody);
		Assert.Equal(500f, Get<HingeJoint>("H1").breakForce);
		Assert.False(Get<Rigidbody>("Cart").isKinematic);
		Assert.True(Get<ConstantForce>("Thruster1").enabled);
		Assert.True(Find("Thruster1").transform.Find("Particle System").GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(40f, Get<SmoothFollowScript>("Main Camera").right_limit);
		Assert.Equal(-5f, Get<SmoothFollowScript>("Main Camera").bot_limit);
		Assert.Null(Get<CrazyCarts_Logic>("Main Camera"));

		// After 45 more frames the thruster has switched itself off and its force is disabled.
		Run("frames 45");
		Assert.False(Get<ThrusterConfig>("Thruster1").turned_on);
		Assert.False(Get<ConstantForce>("Thruster1").enabled);
	}
}
