/*
 * Drives a two-player climber in which joystick 1 steers Hand1 and joystick 2 steers Hand2, each
 * with its own fire button and Mouse X/Y axes. Update runs the whole loop each frame. Holding a
 * button frees that hand and moves it within hand_reach of the other hand. Releasing the button
 * anchors the hand to whatever its CheckGrab reported, by FixedJoint to a body or by kinematic
 * pinning to a static object. When neither hand is jointed or kinematic, the climber falls once,
 * drag and camera speed change, and a later key press reloads the scene; pressing both buttons
 * together forces that fall.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Update reads a Camera, InGameMenuControl and SmoothFollowScript from this same GameObject, and
/// in story mode also an Animator and SFX_Controlls, so these components must be present.
/// </summary>
public class MovementCoop : MonoBehaviour {

	/// <summary>
	/// When true, each hand's controls run only while the other hand is jointed or kinematic, so
	/// one hand must stay anchored while the other moves.
	/// </summary>
	private static bool hardcore_mode = false;

	/// <summary>
	/// Hand1 and Hand2 (found as CH1 and CH2) are the steered hands; a FixedJoint or the kinematic
	/// flag on them is what counts as holding on.
	/// </summary>
	public GameObject Hand1;
	public GameObject Hand2;
	/// <summary>
	/// Hand1_real and Hand2_real (H1 and H2) carry the CheckGrab that reports a grab target and the
	/// SpringJoint whose damper this script switches.
	/// </summary>
	public GameObject Hand1_real;
	public GameObject Hand2_real;

	/// <summary>
	/// World points that are projected to screen each frame a button is held, to place the grab
	/// circle.
	/// </summary>
	public GameObject Hand1_grab;
	public GameObject Hand2_grab;

	public GameObject Climber;

	public KeyCode player_left_hand;
	public KeyCode player_left_x1;
	public KeyCode player_left_x2;
	public KeyCode player_left_y1;
	public KeyCode player_left_y2;
	public KeyCode player_right_hand;
	public KeyCode player_right_x1;
	public KeyCode player_right_x2;
	public KeyCode player_right_y1;
	public KeyCode player_right_y2;

	/// <summary>
	/// Both hands share one pair of circles: Circle1 shows while nothing is detected, GrabCircle1
	/// while something is.
	/// </summary>
	public GameObject Circle1;
	public GameObject GrabCircle1;

	/// <summary>
	/// When true, Update skips all hand input, hides both circles and disables SmoothFollowScript
	/// on this object every frame.
	/// </summary>
	public bool win_check;

	/// <summary>
	/// Set on each button press; Hand1 sets last_left and Hand2 sets last_right, so together they
	/// record which hand moved last.
	/// </summary>
	public bool last_right;
	public bool last_left;
	/// <summary>
	/// Largest allowed 3D distance between the hands after a single axis step; any step past it is
	/// undone.
	/// </summary>
	public float hand_reach = 3.1f;

	/// <summary>
	/// Set whenever both buttons act together and cleared only when both are up; while set, neither
	/// hand reads grab input.
	/// </summary>
	public bool climbing_block;
	public float camera_speed_on_fall = 0.75f;

	/// <summary>
	/// Latched once both hands are free; from then on Update only runs the restart path.
	/// </summary>
	public bool climber_fell;

	/// <summary>
	/// Objects named falling_object that a hand is carrying. The joint sits on the object, and it
	/// is removed on that hand's next button press.
	/// </summary>
	GameObject Hand_1_falling_object = null;
	GameObject Hand_2_falling_object = null;

	/// <summary>
	/// Set when a hand anchors on an object named critical_object; while the object's tag is not
	/// GrabEnvironment, Update tears that hand loose every frame.
	/// </summary>
	public GameObject Hand_1_critical_object = null;
	public GameObject Hand_2_critical_object = null;
	/// <summary>
	/// Static objects named frozen_object that a hand is pinned to; the next move of that hand
	/// gives the object a Rigidbody, unless the other hand is recorded on the same object.
	/// </summary>
	GameObject Hand_1_frozen_object = null;
	GameObject Hand_2_frozen_object = null;

	/// <summary>
	/// playing_lof picks the drag set used at the fall; playing_story also starts the death
	/// animations and the pitch fade.
	/// </summary>
	public bool playing_lof;
	public bool playing_story;

	void Start() {
		// Every reference is looked up by object name, so the scene needs objects named CH1, CH2,
		// H1, H2, Climber, Circle1, GrabCircle1, H1_Grab and H2_Grab.
		SetupObjectReferences();
	}

	/// <summary>
	/// Destroys only this component; the GameObject and the hands stay in the scene.
	/// </summary>
	public void Destroy_Yourself() {
		Destroy(this, 0);
	}

	/// <summary>
	/// GameObject.Find returns only active objects, so any field here stays null if its object is
	/// inactive or absent. Update calls this again while Hand1 or Hand1_grab is missing.
	/// </summary>
	public void SetupObjectReferences() {
		Hand1 = GameObject.Find("CH1");
		Hand2 = GameObject.Find("CH2");
		Hand1_real = GameObject.Find ("H1");
		Hand2_real = GameObject.Find ("H2");
		Climber = GameObject.Find ("Climber");
		Circle1 = GameObject.Find ("Circle1");
		GrabCircle1 = GameObject.Find ("GrabCircle1");
		Hand1_grab = GameObject.Find ("H1_Grab");
		Hand2_grab = GameObject.Find ("H2_Grab");
	}

	/// <summary>
	/// Removes both hands' joints and makes both hands non-kinematic. Because Destroy takes effect
	/// at the end of the frame, Update's fall check sees the joints gone and latches climber_fell
	/// on the next frame.
	/// </summary>
	public void ForceFall() {
		if(Hand1.GetComponent<FixedJoint>()) { Destroy(Hand1.GetComponent<FixedJoint>(), 0); }
		if(Hand2.GetComponent<FixedJoint>()) { Destroy(Hand2.GetComponent<FixedJoint>(), 0); }
		Hand1.gameObject.GetComponent<Rigidbody>().isKinematic = false;
		Hand2.gameObject.GetComponent<Rigidbody>().isKinematic = false;
		// Each listed body part gets drag 0.3. When climber_fell latches, Update's fall branch
		// sets drag again, with other values if playing_lof is set.
		GameObject.Find ("L1").GetComponent<Rigidbody> ().drag = 0.3f;
		GameObject.Find ("L2").GetComponent<Rigidbody> ().drag = 0.3f;
		GameObject.Find ("T1").GetComponent<Rigidbody> ().drag = 0.3f;
		GameObject.Find ("T2").GetComponent<Rigidbody> ().drag = 0.3f;
		GameObject.Find ("H").GetComponent<Rigidbody> ().drag = 0.3f;
		GameObject.Find ("H").GetComponent<Rigidbody> ().drag = 0.3f;
		GameObject.Find ("H1").GetComponent<Rigidbody> ().drag = 0.3f;
		GameObject.Find ("H2").GetComponent<Rigidbody> ().drag = 0.3f;
		GameObject.Find ("A1").GetComponent<Rigidbody> ().drag = 0.3f;
		GameObject.Find ("A2").GetComponent<Rigidbody> ().drag = 0.3f;
		GameObject.Find ("B1").GetComponent<Rigidbody> ().drag = 0.3f;
		GameObject.Find ("B2").GetComponent<Rigidbody> ().drag = 0.3f;
		GameObject.Find ("B3").GetComponent<Rigidbody> ().drag = 0.3f;
		GameObject.Find ("Main Camera").GetComponent<SmoothFollowScript> ().my_speed = camera_speed_on_fall;
	}

	void FixedUpdate(){	}

	void Update(){
		// Returns for the whole frame after the lookup, so no input or fall check runs until Hand1
		// and Hand1_grab are found.
		if(Hand1 == null || Hand1_grab == null) {
			SetupObjectReferences();
			return;
		}

		// A critical hold never lasts: every frame Hand1's joint is destroyed and its body freed,
		// so the climber hangs by Hand2 only. Pressing the other player's button, Fire2_Joy2,
		// drops the climber outright.
		if(Hand_1_critical_object != null && Hand_1_critical_object.tag != "GrabEnvironment") {
			Destroy(Hand1.GetComponent<FixedJoint>(), 0);
			Hand1.gameObject.GetComponent<Rigidbody>().isKinematic = false;
			if(Input.GetButton("Fire2_Joy2")) {
				ForceFall();
			}
		}
		// Mirror of the check above for Hand2; here Fire1_Joy1, the other player's button, forces
		// the fall.
		if(Hand_2_critical_object != null && Hand_2_critical_object.tag != "GrabEnvironment") {
			Destroy(Hand2.GetComponent<FixedJoint>(), 0);
			Hand2.gameObject.GetComponent<Rigidbody>().isKinematic = false;
			if(Input.GetButton("Fire1_Joy1")) {
				ForceFall();
			}
		}

		if(climber_fell) {
			// The restart only runs once the DeathMessage animator is in DeathMessageIdle. Any key
			// starts the Shadow BlackIn if Shadow is still in IDLE_clear.
			if(GameObject.Find("DeathMessage").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("DeathMessageIdle")) {
				if(Input.anyKeyDown) {
					if(GameObject.Find("Shadow").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("IDLE_clear")) {
						GameObject.Find("Shadow").GetComponent<Animator>().Play("BlackIn");
					}
				}

				// The scene is reloaded only after Shadow reaches IDLE_black, so the screen is
				// dark at the moment of reload.
				if(GameObject.Find("Shadow").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("IDLE_black")) {
					SceneManager.LoadScene(SceneManager.GetActiveScene().name);
				}
			}
		}

		// A hand counts as holding if it has a FixedJoint or is kinematic. The climber falls only
		// when neither hand holds, and the !climber_fell term makes this block run once.
		if(!Hand1.GetComponent<FixedJoint>() && !Hand1.gameObject.GetComponent<Rigidbody>().isKinematic
			&& !Hand2.GetComponent<FixedJoint>() && !Hand2.gameObject.GetComponent<Rigidbody>().isKinematic
			&& !climber_fell
		) {

			climber_fell = true;
			GrabCircle1.GetComponent<Image>().enabled = false;
			Circle1.GetComponent<Image>().enabled = false;

			// The playing_lof set gives L1/L2 drag 1, T1/T2 0.8 and A1/A2 0.2, against 0.3 for
			// those parts in the other branch.
			if(playing_lof) {
				GameObject.Find ("L1").GetComponent<Rigidbody> ().drag = 1;
				GameObject.Find ("L2").GetComponent<Rigidbody> ().drag = 1;
				GameObject.Find ("T1").GetComponent<Rigidbody> ().drag = 0.8f;
				GameObject.Find ("T2").GetComponent<Rigidbody> ().drag = 0.8f;
				GameObject.Find ("H").GetComponent<Rigidbody> ().drag = 0.3f;
				GameObject.Find ("H").GetComponent<Rigidbody> ().drag = 0f;
				GameObject.Find ("H1").GetComponent<Rigidbody> ().drag = 0.3f;
				GameObject.Find ("H2").GetComponent<Rigidbody> ().drag = 0.3f;
				GameObject.Find ("A1").GetComponent<Rigidbody> ().drag = 0.2f;
				GameObject.Find ("A2").GetComponent<Rigidbody> ().drag = 0.2f;
				GameObject.Find ("B1").GetComponent<Rigidbody> ().drag = 0.3f;
				GameObject.Find ("B2").GetComponent<Rigidbody> ().drag = 0.3f;
				GameObject.Find ("B3").GetComponent<Rigidbody> ().drag = 0.3f;
				GameObject.Find ("Main Camera").GetComponent<SmoothFollowScript> ().my_speed = camera_speed_on_fall;
			}
			else {
				GameObject.Find ("L1").GetComponent<Rigidbody> ().drag = 0.3f;
				GameObject.Find ("L2").GetComponent<Rigidbody> ().drag = 0.3f;
				GameObject.Find ("T1").GetComponent<Rigidbody> ().drag = 0.3f;
				GameObject.Find ("T2").GetComponent<Rigidbody> ().drag = 0.3f;
				GameObject.Find ("H").GetComponent<Rigidbody> ().drag = 0.3f;
				GameObject.Find ("H").GetComponent<Rigidbody> ().drag = 0.3f;
				GameObject.Find ("H1").GetComponent<Rigidbody> ().drag = 0.3f;
				GameObject.Find ("H2").GetComponent<Rigidbody> ().drag = 0.3f;
				GameObject.Find ("A1").GetComponent<Rigidbody> ().drag = 0.3f;
				GameObject.Find ("A2").GetComponent<Rigidbody> ().drag = 0.3f;
				GameObject.Find ("B1").GetComponent<Rigidbody> ().drag = 0.3f;
				GameObject.Find ("B2").GetComponent<Rigidbody> ().drag = 0.3f;
				GameObject.Find ("B3").GetComponent<Rigidbody> ().drag = 0.3f;
				GameObject.Find ("Main Camera").GetComponent<SmoothFollowScript> ().my_speed = camera_speed_on_fall;
			}

			// Story mode enables this object's Animator and the DeathMessage Animator. The
			// DeathMessage animator reaching DeathMessageIdle is what opens the restart path
			// above.
			if(playing_story) {
				this.gameObject.GetComponent<Animator>().enabled = true;
				GameObject.Find("DeathMessage").GetComponent<Animator>().enabled = true;
				this.gameObject.GetComponent<SFX_Controlls>().pitch_fadeout = true;
			}
		}

		// After a fall no hand input is read, so restarting is the only way on.
		if(climber_fell) { return; }

		if(!win_check) {
			// Input is ignored while the in-game menu is open or while an object named
			// TutorialBoard exists.
			if(!this.gameObject.GetComponent<InGameMenuControl>().menu_open && GameObject.Find("TutorialBoard") == null) {
				// Each pairing of press, hold and release of the two buttons within one frame is
				// tested on its own. All but the hold-plus-release pair below call ForceFall, and
				// every pair sets climbing_block.
				if(Input.GetButton("Fire1_Joy1") && Input.GetButtonDown("Fire2_Joy2")) {
					ForceFall();
					climbing_block = true;
				}
				if(Input.GetButtonDown("Fire1_Joy1") && Input.GetButton("Fire2_Joy2")) {
					ForceFall();
					climbing_block = true;
				}
				if(Input.GetButtonDown("Fire1_Joy1") && Input.GetButtonDown("Fire2_Joy2")) {
					ForceFall();
					climbing_block = true;
				}
				if(Input.GetButton("Fire1_Joy1") && Input.GetButtonUp("Fire2_Joy2")) {
					climbing_block = true;
				}
				if(Input.GetButtonUp("Fire1_Joy1") && Input.GetButton("Fire2_Joy2")) {
					ForceFall();
					climbing_block = true;
				}
				if(Input.GetButtonUp("Fire1_Joy1") && Input.GetButtonUp("Fire2_Joy2")) {
					ForceFall();
					climbing_block = true;
				}
				if(Input.GetButtonUp("Fire1_Joy1") && Input.GetButtonDown("Fire2_Joy2")) {
					ForceFall();
					climbing_block = true;
				}
				if(Input.GetButtonDown("Fire1_Joy1") && Input.GetButtonUp("Fire2_Joy2")) {
					ForceFall();
					climbing_block = true;
				}
				// The block is cleared only once both buttons are up, so after a double press
				// neither player can grab until both let go.
				if(!Input.GetButton("Fire1_Joy1") && !Input.GetButton("Fire2_Joy2")) {
					//activating FREE MODE
					climbing_block = false;
				}

				// Holding both buttons calls ForceFall again on every frame they stay held.
				if(Input.GetButton("Fire1_Joy1") && Input.GetButton("Fire2_Joy2")) {
					ForceFall();
					climbing_block = true;
				}

				// The Hand1 block runs before the Hand2 block in the same frame. Each block
				// decides whether the other hand keeps its hold.
				if(!climbing_block) {
					//ALLOW GRABBING
					if(!hardcore_mode || Hand2.GetComponent<FixedJoint>() || Hand2.gameObject.GetComponent<Rigidbody>().isKinematic) {
						// Starting a move reparents Hand1 to Climber_parts, or to Hand2's parent
						// when Hand2 is jointed, so Hand1 moves with whatever Hand2 follows.
						// Clearing detected stops a stale detection from being used on release.
						if(Input.GetButtonDown("Fire1_Joy1")){
							last_left = true;
							last_right = false;
							Hand1.transform.parent = GameObject.Find("Climber_parts").transform;
							Hand1_real.GetComponent<CheckGrab>().detected = false;
							if(Hand2.GetComponent<FixedJoint>()) {
								Hand1.transform.parent = Hand2.transform.parent;
							}

							// The moving hand is kinematic while Hand2 is anchored and
							// non-kinematic while Hand2 is free.
							if(Hand2.gameObject.GetComponent<Rigidbody>().isKinematic || Hand2.GetComponent<FixedJoint>()) { Hand1.gameObject.GetComponent<Rigidbody>().isKinematic = true; }
							else { Hand1.gameObject.GetComponent<Rigidbody>().isKinematic = false; }
							// A carried falling_object is let go here, and any critical hold is
							// forgotten.
							if(Hand_1_falling_object != null) {
								Destroy(Hand_1_falling_object.GetComponent<FixedJoint>(), 0);
								Hand_1_falling_object = null;
							}
							if(Hand_1_critical_object != null) {
								Hand_1_critical_object = null;
							}
						}
						if(Input.GetButton("Fire1_Joy1")){
							// The grab point is projected through this object's Camera, and z is
							// dropped so the UI circle sits on the canvas plane.
							Vector3 PosGrab = GetComponent<Camera>().WorldToScreenPoint(Hand1_grab.transform.position);
							if(!Hand1_real.GetComponent<CheckGrab>().detected) {
								GrabCircle1.GetComponent<Image>().enabled = false;
								Circle1.GetComponent<Image>().enabled = true;
								Circle1.GetComponent<RectTransform>().position = new Vector3(PosGrab.x, PosGrab.y, 0);
							}
							else {
								GrabCircle1.GetComponent<Image>().enabled = true;
								Circle1.GetComponent<Image>().enabled = false;
								GrabCircle1.GetComponent<RectTransform>().position = new Vector3(PosGrab.x, PosGrab.y, 0);
							}
							// Lifting off a body removes the joint and restores damper 1500, the
							// value used whenever the hand is not anchored to a body.
							if(Hand1.GetComponent<FixedJoint>()) {
								Destroy(Hand1.GetComponent<FixedJoint>(), 0);
								Hand1_real.GetComponent<SpringJoint>().damper = 1500;
							}

							// Higher divisors mean slower hands. Sensitivity 0.5 gives sens 0.51,
							// so a full axis value of 1 moves 1/3.06, about 0.33 units per frame.
							// Sensitivity 0 gives sens 1.01 and about 0.165 units. Because of Abs,
							// sensitivity 2 also gives 1.01, and the +0.01 keeps sensitivity 1
							// from dividing by zero, which makes the move 1/0.06, about 16.7
							// units.
							float sens = Mathf.Abs(1.0f - Stored_Data.sensitivity) + 0.01f;
							// Each axis is a separate step, undone on its own if Hand1 ends up
							// more than hand_reach from Hand2. With the hands 3.0 apart on x, a
							// +0.2 step gives 3.2, which is above 3.1, so x is restored while a y
							// step can still apply. A zero axis takes no branch. Z is forced to
							// -30, and the distance is 3D, so any z gap counts toward the reach.
							if(Input.GetAxis("Mouse X Joy1") < 0) {
								Hand1.transform.position = new Vector3(Hand1.transform.position.x + Input.GetAxis("Mouse X Joy1")/(6*sens), Hand1.transform.position.y, -30);
								if(Vector3.Distance(Hand2.transform.position, Hand1.transform.position) > hand_reach) {
									Hand1.transform.position = new Vector3(Hand1.transform.position.x - Input.GetAxis("Mouse X Joy1")/(6*sens), Hand1.transform.position.y, -30);
								}
							}
							if(Input.GetAxis("Mouse X Joy1") > 0) {
								Hand1.transform.position = new Vector3(Hand1.transform.position.x + Input.GetAxis("Mouse X Joy1")/(6*sens), Hand1.transform.position.y, -30);
								if(Vector3.Distance(Hand2.transform.position, Hand1.transform.position) > hand_reach) {
									Hand1.transform.position = new Vector3(Hand1.transform.position.x - Input.GetAxis("Mouse X Joy1")/(6*sens), Hand1.transform.position.y, -30);
								}
							}
							if(Input.GetAxis("Mouse Y Joy1") < 0) {
								Hand1.transform.position = new Vector3(Hand1.transform.position.x, Hand1.transform.position.y + Input.GetAxis("Mouse Y Joy1")/(6*sens), -30);
								if(Vector3.Distance(Hand2.transform.position, Hand1.transform.position) > hand_reach) {
									Hand1.transform.position = new Vector3(Hand1.transform.position.x, Hand1.transform.position.y - Input.GetAxis("Mouse Y Joy1")/(6*sens), -30);
								}
							}
							if(Input.GetAxis("Mouse Y Joy1") > 0) {
								Hand1.transform.position = new Vector3(Hand1.transform.position.x, Hand1.transform.position.y + Input.GetAxis("Mouse Y Joy1")/(6*sens), -30);
								if(Vector3.Distance(Hand2.transform.position, Hand1.transform.position) > hand_reach) {
									Hand1.transform.position = new Vector3(Hand1.transform.position.x, Hand1.transform.position.y - Input.GetAxis("Mouse Y Joy1")/(6*sens), -30);
								}
							}


							// Moving off a frozen_object gives it a Rigidbody and the Untagged
							// tag, leaving it to physics. This is skipped if Hand2 is recorded on
							// the same object, but Hand1's record is cleared either way.
							if(Hand_1_frozen_object != null) {
								if(Hand_2_frozen_object != Hand_1_frozen_object) {
									Hand_1_frozen_object.AddComponent<Rigidbody>();
									Hand_1_frozen_object.tag = "Untagged";
								}
								
								Hand_1_frozen_object = null;
							}
						}
						// On release, Hand1 goes back under Climber_parts and both circles hide
						// before the grab target is resolved.
						if(Input.GetButtonUp("Fire1_Joy1")){
							Hand1.transform.parent = GameObject.Find("Climber_parts").transform;
							GrabCircle1.GetComponent<Image>().enabled = false;
							Circle1.GetComponent<Image>().enabled = false;

							// With nothing detected, the hand stays free and unjointed; if Hand2
							// is also free, the fall check fires next frame.
							if(!Hand1_real.GetComponent<CheckGrab>().detected) {
								Hand1.gameObject.GetComponent<Rigidbody>().isKinematic = false;
							}
							else {
								if(Hand1_real.GetComponent<CheckGrab>().detected_object.gameObject.GetComponent<Rigidbody>()) {
									// Here the joint is added on the object and tied to H1's body,
									// so the object dangles from the hand. Hand1 stays
									// non-kinematic and does not count as holding.
									if(Hand1_real.GetComponent<CheckGrab>().detected_object.name == "falling_object") {
										Hand_1_falling_object = Hand1_real.GetComponent<CheckGrab>().detected_object;
										Hand_1_falling_object.AddComponent<FixedJoint>().connectedBody = Hand1_real.GetComponent<Rigidbody>();
										Hand_1_falling_object.GetComponent<Rigidbody>().isKinematic = false;
										Hand1.gameObject.GetComponent<Rigidbody>().isKinematic = false;

									}
									else {
										// Anchors like a body grab but keeps Climber_parts as
										// parent and the current damper, and records the object so
										// the check at the top of Update releases it unless its
										// tag is GrabEnvironment.
										if(Hand1_real.GetComponent<CheckGrab>().detected_object.name == "critical_object") {
											Hand_1_critical_object = Hand1_real.GetComponent<CheckGrab>().detected_object;
											GameObject.Find("SFX-grab").GetComponent<AudioSource>().Play();
											Hand1.gameObject.GetComponent<Rigidbody>().isKinematic = false;
											Hand1.gameObject.transform.position = GameObject.Find("CH1default_pos").transform.position;
											Hand1.AddComponent<FixedJoint>().connectedBody = Hand1_real.GetComponent<CheckGrab>().detected_object.gameObject.GetComponent<Rigidbody>();
											Hand1.gameObject.GetComponent<Rigidbody>().isKinematic = true;
										}
										else {
											// A normal body grab snaps Hand1 to CH1default_pos,
											// joints it to the body, sets damper 200 and parents
											// Hand1 to the object so it follows the body.
											GameObject.Find("SFX-grab").GetComponent<AudioSource>().Play();
											Hand1.gameObject.GetComponent<Rigidbody>().isKinematic = false;
											Hand1.gameObject.transform.position = GameObject.Find("CH1default_pos").transform.position;
											Hand1.AddComponent<FixedJoint>().connectedBody = Hand1_real.GetComponent<CheckGrab>().detected_object.gameObject.GetComponent<Rigidbody>();
											Hand1_real.GetComponent<SpringJoint>().damper = 200;
											Hand1.gameObject.GetComponent<Rigidbody>().isKinematic = true;
											Hand1.transform.parent = Hand1_real.GetComponent<CheckGrab>().detected_object.transform;
											// Objects named play_on_grab start their animation
											// only when they also carry PlayAnimOnTouch.
											if(Hand1_real.GetComponent<CheckGrab>().detected_object.name == "play_on_grab"
												&& Hand1_real.GetComponent<CheckGrab>().detected_object.GetComponent<PlayAnimOnTouch>()
											) {
												Hand1_real.GetComponent<CheckGrab>().detected_object.GetComponent<PlayAnimOnTouch>().Enable_Animation();
											}
										}
										// A Ladder object must have a parent with an Animator;
										// that Animator is enabled here.
										if(Hand1_real.GetComponent<CheckGrab>().detected_object.name == "Ladder") {
											//PLAY LADDER ANIMATOR
											Hand1_real.GetComponent<CheckGrab>().detected_object.gameObject.transform.parent.GetComponent<Animator>().enabled = true;
										}
										// Both hands may hang only from one body. If Hand2 is
										// jointed to a different body, it is freed with damper
										// 1500. If Hand2 has no joint, it is made non-kinematic,
										// which drops a static hold. Neither happens after a
										// critical grab.
										if(Hand2.GetComponent<FixedJoint>() && Hand_1_critical_object == null) {
											if(Hand2.GetComponent<FixedJoint>().connectedBody.gameObject != Hand1.GetComponent<FixedJoint>().connectedBody.gameObject) {
												Destroy(Hand2.GetComponent<FixedJoint>(), 0);
												Hand2.gameObject.GetComponent<Rigidbody>().isKinematic = false;
												Hand2_real.GetComponent<SpringJoint>().damper = 1500;
											}
										}
										else if(Hand_1_critical_object == null) {
											Hand2.gameObject.GetComponent<Rigidbody>().isKinematic = false;
										}

									}
								}
								else {
									// An object without a Rigidbody pins Hand1 by kinematic alone.
									// Hand2 loses any joint to a body unless it holds a critical
									// object, while a kinematic Hand2 on a static hold keeps it.
									if(Hand2.GetComponent<FixedJoint>() && Hand_2_critical_object == null) {
										Destroy(Hand2.GetComponent<FixedJoint>(), 0);
										Hand2_real.GetComponent<SpringJoint>().damper = 1500;
										Hand2.gameObject.GetComponent<Rigidbody>().isKinematic = false;
									}
									Hand1.gameObject.GetComponent<Rigidbody>().isKinematic = true;
									Hand1.gameObject.transform.position = GameObject.Find("CH1default_pos").transform.position;
									GameObject.Find("SFX-grab").GetComponent<AudioSource>().Play();

									if(Hand1_real.GetComponent<CheckGrab>().detected_object.gameObject.name == "frozen_object") {
										Hand_1_frozen_object = Hand1_real.GetComponent<CheckGrab>().detected_object.gameObject;
									}

									// Grabs on layer 15 copy the object's TutorialGrabDetection
									// set_state into the Canvas Tutorial_Control, so such objects
									// must carry TutorialGrabDetection.
									if(Hand1_real.GetComponent<CheckGrab>().detected_object.gameObject.layer == 15) {
										GameObject.Find("Canvas").GetComponent<Tutorial_Control>().current_state = Hand1_real.GetComponent<CheckGrab>().detected_object.gameObject.GetComponent<TutorialGrabDetection>().set_state;
									}
								}
							}
						}
					}




					/*HAND 2 CONTROLS




					*/
					if(!hardcore_mode || Hand1.GetComponent<FixedJoint>() || Hand1.gameObject.GetComponent<Rigidbody>().isKinematic) {
						// Hand2's controls mirror Hand1's, using joystick 2 and CH2default_pos,
						// and hardcore mode gates them on Hand1. On press, the reparent and
						// kinematic choice follow Hand1's state.
						if(Input.GetButtonDown("Fire2_Joy2")){
							last_left = false;
							last_right = true;
							Hand2.transform.parent = GameObject.Find("Climber_parts").transform;
							if(Hand1.GetComponent<FixedJoint>()) {
								Hand2.transform.parent = Hand1.transform.parent;
							}
							Hand2_real.GetComponent<CheckGrab>().detected = false;
							if(Hand1.gameObject.GetComponent<Rigidbody>().isKinematic || Hand1.GetComponent<FixedJoint>()) { Hand2.gameObject.GetComponent<Rigidbody>().isKinematic = true; }
							else { Hand2.gameObject.GetComponent<Rigidbody>().isKinematic = false; }



							// A carried falling_object is let go and any critical hold is
							// forgotten, as for Hand1.
							if(Hand_2_falling_object != null) {
								Destroy(Hand_2_falling_object.GetComponent<FixedJoint>(), 0);
								Hand_2_falling_object = null;
							}
							if(Hand_2_critical_object != null) {
								Hand_2_critical_object = null;
							}
						}
						if(Input.GetButton("Fire2_Joy2")){
							// Shares the same circles as Hand1; only one hand can be moving at
							// once, because holding both buttons sets climbing_block.
							Vector3 PosGrab = GetComponent<Camera>().WorldToScreenPoint(Hand2_grab.transform.position);
							if(!Hand2_real.GetComponent<CheckGrab>().detected) {
								GrabCircle1.GetComponent<Image>().enabled = false;
								Circle1.GetComponent<Image>().enabled = true;
								Circle1.GetComponent<RectTransform>().position = new Vector3(PosGrab.x, PosGrab.y, 0);
							}
							else {
								GrabCircle1.GetComponent<Image>().enabled = true;
								Circle1.GetComponent<Image>().enabled = false;
								GrabCircle1.GetComponent<RectTransform>().position = new Vector3(PosGrab.x, PosGrab.y, 0);
							}
							if(Hand2.GetComponent<FixedJoint>()) {
								Destroy(Hand2.GetComponent<FixedJoint>(), 0);
								Hand2_real.GetComponent<SpringJoint>().damper = 1500;
							}

							// Same sensitivity mapping as Hand1, for example 0.5 giving a divisor
							// of 3.06.
							float sens = Mathf.Abs(1.0f - Stored_Data.sensitivity) + 0.01f;
							// Hand2 is held at z -29, one unit off Hand1's -30. With both hands on
							// those planes, that gap uses part of hand_reach.
							if(Input.GetAxis("Mouse X Joy2") < 0) {
								Hand2.transform.position = new Vector3(Hand2.transform.position.x + Input.GetAxis("Mouse X Joy2")/(6*sens), Hand2.transform.position.y, -29);
								if(Vector3.Distance(Hand2.transform.position, Hand1.transform.position) > hand_reach) {
									Hand2.transform.position = new Vector3(Hand2.transform.position.x - Input.GetAxis("Mouse X Joy2")/(6*sens), Hand2.transform.position.y, -29);
								}
							}
							if(Input.GetAxis("Mouse X Joy2") > 0) {
								Hand2.transform.position = new Vector3(Hand2.transform.position.x + Input.GetAxis("Mouse X Joy2")/(6*sens), Hand2.transform.position.y, -29);
								if(Vector3.Distance(Hand2.transform.position, Hand1.transform.position) > hand_reach) {
									Hand2.transform.position = new Vector3(Hand2.transform.position.x - Input.GetAxis("Mouse X Joy2")/(6*sens), Hand2.transform.position.y, -29);
								}
							}
							if(Input.GetAxis("Mouse Y Joy2") < 0) {
								Hand2.transform.position = new Vector3(Hand2.transform.position.x, Hand2.transform.position.y + Input.GetAxis("Mouse Y Joy2")/(6*sens), -29);
								if(Vector3.Distance(Hand2.transform.position, Hand1.transform.position) > hand_reach) {
									Hand2.transform.position = new Vector3(Hand2.transform.position.x, Hand2.transform.position.y - Input.GetAxis("Mouse Y Joy2")/(6*sens), -29);
								}
							}
							if(Input.GetAxis("Mouse Y Joy2") > 0) {
								Hand2.transform.position = new Vector3(Hand2.transform.position.x, Hand2.transform.position.y + Input.GetAxis("Mouse Y Joy2")/(6*sens), -29);
								if(Vector3.Distance(Hand2.transform.position, Hand1.transform.position) > hand_reach) {
									Hand2.transform.position = new Vector3(Hand2.transform.position.x, Hand2.transform.position.y - Input.GetAxis("Mouse Y Joy2")/(6*sens), -29);
								}
							}



							// Moving off a frozen_object gives it physics unless Hand1 is recorded
							// on the same object.
							if(Hand_2_frozen_object != null) {
								if(Hand_1_frozen_object != Hand_2_frozen_object) {
									Hand_2_frozen_object.AddComponent<Rigidbody>();
									Hand_2_frozen_object.tag = "Untagged";
								}
								
								Hand_2_frozen_object = null;
							}
						}
						// Release for Hand2 follows the same cases as Hand1: nothing detected,
						// falling_object, critical_object, other body, or static object.
						if(Input.GetButtonUp("Fire2_Joy2")){
							Hand2.transform.parent = GameObject.Find("Climber_parts").transform;
							GrabCircle1.GetComponent<Image>().enabled = false;
							Circle1.GetComponent<Image>().enabled = false;

							if(!Hand2_real.GetComponent<CheckGrab>().detected) {
								Hand2.gameObject.GetComponent<Rigidbody>().isKinematic = false;
							}
							else {
								if(Hand2_real.GetComponent<CheckGrab>().detected_object.gameObject.GetComponent<Rigidbody>()) {
									// The object hangs from H2's body, and Hand2 stays free.
									if(Hand2_real.GetComponent<CheckGrab>().detected_object.name == "falling_object") {
										Hand_2_falling_object = Hand2_real.GetComponent<CheckGrab>().detected_object;
										Hand_2_falling_object.AddComponent<FixedJoint>().connectedBody = Hand2_real.GetComponent<Rigidbody>();
										Hand_2_falling_object.GetComponent<Rigidbody>().isKinematic = false;
										Hand2.gameObject.GetComponent<Rigidbody>().isKinematic = false;

									}
									else {
										// Records the critical hold; the top of Update keeps
										// tearing it loose unless the tag is GrabEnvironment.
										if(Hand2_real.GetComponent<CheckGrab>().detected_object.name == "critical_object") {
											Hand_2_critical_object = Hand2_real.GetComponent<CheckGrab>().detected_object;

											GameObject.Find("SFX-grab").GetComponent<AudioSource>().Play();
											Hand2.gameObject.GetComponent<Rigidbody>().isKinematic = false;
											Hand2.gameObject.transform.position = GameObject.Find("CH2default_pos").transform.position;
											Hand2.AddComponent<FixedJoint>().connectedBody = Hand2_real.GetComponent<CheckGrab>().detected_object.gameObject.GetComponent<Rigidbody>();
											Hand2.gameObject.GetComponent<Rigidbody>().isKinematic = true;
										}
										else {
											// Damper 200 and parenting to the object keep Hand2
											// attached to the moving body.
											GameObject.Find("SFX-grab").GetComponent<AudioSource>().Play();
											Hand2.gameObject.GetComponent<Rigidbody>().isKinematic = false;
											Hand2.gameObject.transform.position = GameObject.Find("CH2default_pos").transform.position;
											Hand2.AddComponent<FixedJoint>().connectedBody = Hand2_real.GetComponent<CheckGrab>().detected_object.gameObject.GetComponent<Rigidbody>();
											Hand2_real.GetComponent<SpringJoint>().damper = 200;
											Hand2.gameObject.GetComponent<Rigidbody>().isKinematic = true;
											Hand2.transform.parent = Hand2_real.GetComponent<CheckGrab>().detected_object.transform;
											if(Hand2_real.GetComponent<CheckGrab>().detected_object.name == "play_on_grab"
												&& Hand2_real.GetComponent<CheckGrab>().detected_object.GetComponent<PlayAnimOnTouch>()
											) {
												Hand2_real.GetComponent<CheckGrab>().detected_object.GetComponent<PlayAnimOnTouch>().Enable_Animation();
											}
										}

										// The ladder's parent must carry an Animator.
										if(Hand2_real.GetComponent<CheckGrab>().detected_object.name == "Ladder") {
											//PLAY LADDER ANIMATOR
											Hand2_real.GetComponent<CheckGrab>().detected_object.gameObject.transform.parent.GetComponent<Animator>().enabled = true;
										}

										// Hand1 keeps its joint only if it is tied to the same
										// body as Hand2; a Hand1 without a joint is made
										// non-kinematic. Both steps are skipped after a critical
										// grab.
										if(Hand1.GetComponent<FixedJoint>() && Hand_2_critical_object == null) {
											if(Hand1.GetComponent<FixedJoint>().connectedBody.gameObject != Hand2.GetComponent<FixedJoint>().connectedBody.gameObject) {
												Destroy(Hand1.GetComponent<FixedJoint>(), 0);
												Hand1.gameObject.GetComponent<Rigidbody>().isKinematic = false;
												Hand1_real.GetComponent<SpringJoint>().damper = 1500;
											}
										}
										else if(Hand_2_critical_object == null) {
											Hand1.gameObject.GetComponent<Rigidbody>().isKinematic = false;
										}
									}
								}
								else {
									// A static hold pins Hand2 kinematic, and Hand1 loses any
									// joint unless it holds a critical object.
									if(Hand1.GetComponent<FixedJoint>() && Hand_1_critical_object == null) {
										Destroy(Hand1.GetComponent<FixedJoint>(), 0);
										Hand1_real.GetComponent<SpringJoint>().damper = 1500;
										Hand1.gameObject.GetComponent<Rigidbody>().isKinematic = false;
									}
									Hand2.gameObject.GetComponent<Rigidbody>().isKinematic = true;
									Hand2.gameObject.transform.position = GameObject.Find("CH2default_pos").transform.position;
									GameObject.Find("SFX-grab").GetComponent<AudioSource>().Play();

									if(Hand2_real.GetComponent<CheckGrab>().detected_object.gameObject.name == "frozen_object") {
										Hand_2_frozen_object = Hand2_real.GetComponent<CheckGrab>().detected_object.gameObject;
									}

									// Layer 15 objects must carry TutorialGrabDetection for this
									// lookup.
									if(Hand2_real.GetComponent<CheckGrab>().detected_object.gameObject.layer == 15) {
										GameObject.Find("Canvas").GetComponent<Tutorial_Control>().current_state = Hand2_real.GetComponent<CheckGrab>().detected_object.gameObject.GetComponent<TutorialGrabDetection>().set_state;
									}
								}

							}

						}
					}
				}
			}
		}
		else {
			// The win state hides the circles and stops SmoothFollowScript on this object on every
			// frame it lasts.
			GrabCircle1.GetComponent<Image>().enabled = false;
			Circle1.GetComponent<Image>().enabled = false;
			this.gameObject.GetComponent<SmoothFollowScript>().enabled = false;
		}
		// A paused game (timeScale 0) hides both circles after the input code has run, overriding
		// anything a held button showed this frame.
		if(Time.timeScale == 0) {
			GrabCircle1.GetComponent<Image>().enabled = false;
			Circle1.GetComponent<Image>().enabled = false;
		}
	}
}
