/*
 * Turns mouse motion and two fire buttons into two-handed climbing. Each button drives one hand
 * target: the target moves while the button is held and, on release, attaches to whatever that
 * hand's CheckGrab reports. Update runs the whole cycle each frame. It refreshes lost scene
 * references, loosens hands on certain grabbed objects, detects when neither hand is anchored and
 * starts the fall, runs the restart fade, and, only while the climber has not fallen, reads input
 * for hand one and then hand two. A hand counts as anchored when its target has a FixedJoint or a
 * kinematic Rigidbody, and the fall check, the hardcore gate and the release of the other hand all
 * read that state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Expects to share its object with a Camera, SmoothFollowScript, InGameMenuControl, SFX_Controlls
/// and, in story play, an Animator, since Update fetches each of these with GetComponent on itself.
/// </summary>
public class Movement : MonoBehaviour {

	/// <summary>
	/// Hand1 and Hand2 are the targets that input moves and that a FixedJoint or a kinematic body
	/// holds in place. Hand1_real and Hand2_real carry the SpringJoint and CheckGrab that follow
	/// them. Hand1_grab and Hand2_grab set where the on-screen circles are drawn.
	/// SetupObjectReferences fills all of them by name.
	/// </summary>
	public GameObject Hand1, Hand2, Hand1_real, Hand2_real, Hand1_grab, Hand2_grab, Climber, Circle1, GrabCircle1;

	/// <summary>
	/// climber_fell is set once, when both hands are loose, and from then on stops all hand input.
	/// climbing_block is set when both buttons are used together and clears only when neither is
	/// held. last_left and last_right record which button was pressed last.
	/// </summary>
	public bool win_check = false, last_right = false, last_left = false, climbing_block, climber_fell = false;
	/// <summary>
	/// Objects named falling_object that a hand carries; their FixedJoint to the physical hand is
	/// destroyed when that hand's button is pressed again.
	/// </summary>
	private GameObject Hand_1_falling_object, Hand_2_falling_object;
	/// <summary>
	/// Set when a hand grabs an object named critical_object. While that object's tag differs from
	/// GrabEnvironment, Update removes the hand's joint each frame, and the opposite hand's button
	/// forces a fall. Cleared on the next press of the same hand's button.
	/// </summary>
	public GameObject Hand_1_critical_object, Hand_2_critical_object;
	/// <summary>
	/// Static holds on objects named frozen_object; when that hand next moves, the object gets a
	/// Rigidbody and loses its tag unless the other hand still holds it.
	/// </summary>
	private GameObject Hand_1_frozen_object, Hand_2_frozen_object;
	public bool playing_lof, playing_story;

	/// <summary>
	/// Sign applied to the mouse axes: 1 when the matching option is stored as 1, otherwise -1. A
	/// key that was never saved also gives -1, since GetInt then returns 0.
	/// </summary>
	private int reverse_x, reverse_y;
   /// <summary>
   /// Largest allowed 3D distance between the two hand targets. While the hands sit at z -30 and
   /// -29, that unit of depth counts too, so the planar reach is sqrt(3.1*3.1 - 1), about 2.93
   /// units.
   /// </summary>
   public float hand_reach = 3.1f;
	/// <summary>
	/// When true, a hand can move only while the other hand is anchored; the gate before each
	/// hand's input block reads it.
	/// </summary>
	private static bool hardcore_mode = false;
	/// <summary>
	/// Follow speed handed to the camera's SmoothFollowScript once the climber starts falling.
	/// </summary>
	public float camera_speed_on_fall = 0.75f;

	// Use this for initialization
	void Start () {
		// References are found first so later frames can use them. Axis signs are read only here,
		// so a changed option takes effect on the next Start.
		SetupObjectReferences();
		if(PlayerPrefs.GetInt("options_xag") == 1){
			reverse_x = 1;
		}else{
			reverse_x = -1;
		}
		if(PlayerPrefs.GetInt("options_yag") == 1){
			reverse_y = 1;
		}else{
			reverse_y = -1;
		}

	}

	public void Destroy_Yourself(){
		// Removes only this component; the GameObject and the rest of the climber stay.
		Destroy (this, 0f);
	}

	/// <summary>
	/// Each lookup gives null if no active object has that name; Update checks Hand1 and Hand1_grab
	/// and calls this again until both resolve.
	/// </summary>
	public void SetupObjectReferences(){
		Hand1 = GameObject.Find("CH1");
		Hand2 = GameObject.Find("CH2");
		Hand1_real = GameObject.Find("H1");
		Hand2_real = GameObject.Find("H2");
		Climber = GameObject.Find("Climber");
		Circle1 = GameObject.Find("Circle1");
		GrabCircle1 = GameObject.Find("GrabCircle1");
		Hand1_grab = GameObject.Find("H1_Grab");
		Hand2_grab = GameObject.Find("H2_Grab");
	}

	/// <summary>
	/// Drops both hands at once: with both joints gone and both bodies non-kinematic, the fall
	/// check in Update sets climber_fell. Destroy with a zero delay still completes only at the end
	/// of the frame, so the joints still count as present this frame, and the fall begins on the
	/// next Update.
	/// </summary>
	public void ForceFall(){
		if (Hand1.GetComponent<FixedJoint> ()) {
			Destroy (Hand1.GetComponent<FixedJoint> (), 0f);
		}
		if (Hand2.GetComponent<FixedJoint> ()) {
			Destroy (Hand2.GetComponent<FixedJoint> (), 0f);
		}
		Hand1.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
		Hand2.gameObject.GetComponent<Rigidbody> ().isKinematic = false;

		// Lower drag on every body part lets the limbs drop freely; the values match the non-lof
		// fall in Update.
		GameObject.Find("L1").GetComponent<Rigidbody>().drag = 0.3f;
		GameObject.Find("L2").GetComponent<Rigidbody>().drag = 0.3f;
		GameObject.Find("T1").GetComponent<Rigidbody>().drag = 0.3f;
		GameObject.Find("T2").GetComponent<Rigidbody>().drag = 0.3f;
		GameObject.Find("H").GetComponent<Rigidbody>().drag = 0.3f; 
		GameObject.Find("H").GetComponent<Rigidbody>().drag = 0.3f;
		GameObject.Find("H1").GetComponent<Rigidbody>().drag = 0.3f;
		GameObject.Find("H2").GetComponent<Rigidbody>().drag = 0.3f;
		GameObject.Find("A1").GetComponent<Rigidbody>().drag = 0.3f;
		GameObject.Find("A2").GetComponent<Rigidbody>().drag = 0.3f;
		GameObject.Find("B1").GetComponent<Rigidbody>().drag = 0.3f;
		GameObject.Find("B2").GetComponent<Rigidbody>().drag = 0.3f;
		GameObject.Find("B3").GetComponent<Rigidbody>().drag = 0.3f;

		// Needs an object named Main Camera with SmoothFollowScript; this sets how fast the camera
		// tracks the falling body.
		GameObject.Find("Main Camera").GetComponent<SmoothFollowScript> ().my_speed = camera_speed_on_fall;
	}

	void FixedUpdate () {

	}

	// Update is called once per frame
	void Update () {

		// Returning after the lookup keeps the rest of Update from running on a frame where the
		// hand references are still null.
		if((Hand1 == null) || (Hand1_grab == null)){
			SetupObjectReferences();
			return;
		}

		// A critical grab keeps its joint only while the object is tagged GrabEnvironment. Once
		// the tag changes, the joint and the kinematic lock are removed each frame, so the hand
		// hangs loose. Holding the other hand's button then drops the whole climber.
		if (Hand_1_critical_object != null) {
			if (Hand_1_critical_object.tag != "GrabEnvironment") {
				Destroy (Hand1.GetComponent<FixedJoint> (), 0f);
				Hand1.gameObject.GetComponent<Rigidbody> ().isKinematic = false;

				if (Input.GetButton ("Fire2")) {
					ForceFall ();
				}
			}
		}
		if (Hand_2_critical_object != null) {
			if (Hand_2_critical_object.tag != "GrabEnvironment") {
				Destroy (Hand2.GetComponent<FixedJoint> (), 0f);
				Hand2.gameObject.GetComponent<Rigidbody> ().isKinematic = false;

				if (Input.GetButton ("Fire1")) {
					ForceFall ();
				}
			}
		}

		// Restart waits until DeathMessage reaches its idle state. If a FinishZone exists and was
		// already passed, nothing happens. Otherwise any key press locks the stage restart, starts
		// the pitch fade and, if Shadow is clear, plays BlackIn. The scene changes only once
		// Shadow reaches IDLE_black, frames after the key press.
		if((climber_fell) && (GameObject.Find("DeathMessage").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("DeathMessageIdle"))){
			if(GameObject.Find("FinishZone")){
				if(GameObject.Find("FinishZone").GetComponent<StageFinish>().passed_finish){

				}else{
					if (Input.anyKeyDown){
						if(GameObject.Find("FinishZone")){
                  // LookDown does not trigger a restart; returning here also skips the rest of
                  // Update for that frame.
                  if (Input.GetButtonDown("LookDown"))
                     return;

							GameObject.Find("FinishZone").GetComponent<StageFinish>().restart_lock = true;
							GetComponent<SFX_Controlls>().pitch_fadeout_challenges = true;
						}
						if(GameObject.Find("Shadow").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("IDLE_clear")){
							GameObject.Find("Shadow").GetComponent<Animator>().Play("BlackIn");
						}
					}
					// Party mode goes to PartyVoid; any other play reloads the active scene by
					// name.
					if(GameObject.Find("Shadow").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("IDLE_black")){
						if(Minigames_Player_Config.playing_partymode){
							SceneManager.LoadScene("PartyVoid");
						}else{
							SceneManager.LoadScene(SceneManager.GetActiveScene().name);
						}
					}
				}
			}else{
				// Without a FinishZone the same press, fade and reload steps run, but with no
				// LookDown exclusion.
				if (Input.anyKeyDown){
					if(GameObject.Find("FinishZone")){
						GameObject.Find("FinishZone").GetComponent<StageFinish>().restart_lock = true;
						GetComponent<SFX_Controlls>().pitch_fadeout_challenges = true;
					}
					if(GameObject.Find("Shadow").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("IDLE_clear")){
						GameObject.Find("Shadow").GetComponent<Animator> ().Play ("BlackIn");
					}
				}
				if(GameObject.Find("Shadow").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("IDLE_black")){
					if(Minigames_Player_Config.playing_partymode){
						SceneManager.LoadScene("PartyVoid");
					}else{
						SceneManager.LoadScene(SceneManager.GetActiveScene().name);
					}
				}
			}
		}

		// Comparing a component to false uses Unity's null check, so each part is true when the
		// joint is absent. The climber falls only when both hands are neither jointed nor
		// kinematic, and the climber_fell test makes this block run once.
		if ((Hand1.GetComponent<FixedJoint>()==false)&&
			(Hand1.gameObject.GetComponent<Rigidbody> ().isKinematic == false)&&
			(Hand2.GetComponent<FixedJoint>()==false)&&
			(Hand2.gameObject.GetComponent<Rigidbody>().isKinematic == false) && 
			(climber_fell == false)
		) {
			climber_fell = true;

			GrabCircle1.GetComponent<Image>().enabled = false;
			Circle1.GetComponent<Image>().enabled = false;

			// playing_lof gives the legs and torso more drag than the arms, and H ends at 0
			// because the second of its two assignments wins. Other modes use 0.3 on every part,
			// as ForceFall does.
			if(playing_lof){
				GameObject.Find("L1").GetComponent<Rigidbody>().drag = 1.0f;
				GameObject.Find("L2").GetComponent<Rigidbody>().drag = 1.0f;
				GameObject.Find("T1").GetComponent<Rigidbody>().drag = 0.8f;
				GameObject.Find("T2").GetComponent<Rigidbody>().drag = 0.8f;
				GameObject.Find("H").GetComponent<Rigidbody>().drag = 0.3f;
				GameObject.Find("H").GetComponent<Rigidbody>().drag = 0.0f;
				GameObject.Find("H1").GetComponent<Rigidbody>().drag = 0.3f;
				GameObject.Find("H2").GetComponent<Rigidbody>().drag = 0.3f;
				GameObject.Find("A1").GetComponent<Rigidbody>().drag = 0.2f;
				GameObject.Find("A2").GetComponent<Rigidbody>().drag = 0.2f;
				GameObject.Find("B1").GetComponent<Rigidbody>().drag = 0.3f;
				GameObject.Find("B2").GetComponent<Rigidbody>().drag = 0.3f;
				GameObject.Find("B3").GetComponent<Rigidbody>().drag = 0.3f;

				GameObject.Find("Main Camera").GetComponent<SmoothFollowScript> ().my_speed = camera_speed_on_fall;
			}else{
				GameObject.Find("L1").GetComponent<Rigidbody>().drag = 0.3f;
				GameObject.Find("L2").GetComponent<Rigidbody>().drag = 0.3f;
				GameObject.Find("T1").GetComponent<Rigidbody>().drag = 0.3f;
				GameObject.Find("T2").GetComponent<Rigidbody>().drag = 0.3f;
				GameObject.Find("H").GetComponent<Rigidbody>().drag = 0.3f; 
				GameObject.Find("H").GetComponent<Rigidbody>().drag = 0.3f;
				GameObject.Find("H1").GetComponent<Rigidbody>().drag = 0.3f;
				GameObject.Find("H2").GetComponent<Rigidbody>().drag = 0.3f;
				GameObject.Find("A1").GetComponent<Rigidbody>().drag = 0.3f;
				GameObject.Find("A2").GetComponent<Rigidbody>().drag = 0.3f;
				GameObject.Find("B1").GetComponent<Rigidbody>().drag = 0.3f;
				GameObject.Find("B2").GetComponent<Rigidbody>().drag = 0.3f;
				GameObject.Find("B3").GetComponent<Rigidbody>().drag = 0.3f;

				GameObject.Find("Main Camera").GetComponent<SmoothFollowScript> ().my_speed = camera_speed_on_fall;
			}

			// Story play starts the death animations and the audio fade. When the scene has no
			// FinishZone, achievement 19 is unlocked and story_achievement is set to 0.
			if(playing_story){
				GetComponent<Animator>().enabled = true;
				GameObject.Find("DeathMessage").GetComponent<Animator>().enabled = true;
				GetComponent<SFX_Controlls>().pitch_fadeout = true;
				if(GameObject.Find("FinishZone")){

				}else{
					GameAchievements.Achievements_unlock(19);
					PlayerPrefs.SetInt("story_achievement",0);
				}
			}
		}
		
		// After the fall, no hand input or circle updates run; only the restart flow above keeps
		// working.
		if(climber_fell)
			return;

		if (win_check == false) {
			// Hand input is read only while the in-game menu is closed and no TutorialBoard object
			// exists.
			if (gameObject.GetComponent<InGameMenuControl> ().menu_open == false && !GameObject.Find("TutorialBoard")) {
				// Every pairing of held, pressed and released for both buttons in one frame drops
				// the climber and sets climbing_block. Holding both buttons calls ForceFall every
				// frame. The block clears only on a frame where neither button is held, so the
				// player must let go of both before either hand responds again.
				if (Input.GetButton ("Fire1") && Input.GetButtonDown ("Fire2")) {ForceFall ();climbing_block = true;}
				if (Input.GetButtonDown ("Fire1") && Input.GetButton ("Fire2")) {ForceFall ();climbing_block = true;}
				if (Input.GetButtonDown ("Fire1") && Input.GetButtonDown ("Fire2")) {ForceFall ();climbing_block = true;}
				if (Input.GetButton ("Fire1") && Input.GetButtonUp ("Fire2")) {ForceFall ();climbing_block = true;}
				if (Input.GetButtonUp ("Fire1") && Input.GetButton ("Fire2")) {ForceFall ();climbing_block = true;}
				if (Input.GetButtonUp ("Fire1") && Input.GetButtonUp ("Fire2")) {ForceFall ();climbing_block = true;}
				if (Input.GetButtonUp ("Fire1") && Input.GetButtonDown ("Fire2")) {ForceFall ();climbing_block = true;}
				if (Input.GetButtonDown ("Fire1") && Input.GetButtonUp ("Fire2")) {ForceFall ();climbing_block = true;}
				if (!Input.GetButton ("Fire1") && !Input.GetButton ("Fire2")) {climbing_block = false;}
				if (Input.GetButton ("Fire1") && Input.GetButton ("Fire2")) {ForceFall ();climbing_block = true;}

				if (climbing_block == false){
					// With hardcore_mode false this always passes; otherwise Hand1 may act only
					// while Hand2 is jointed or kinematic.
					if(((hardcore_mode==false) || (Hand2.GetComponent<FixedJoint>() || (Hand2.gameObject.GetComponent<Rigidbody>().isKinematic == true)))){
						if (Input.GetButtonDown ("Fire1")) { //Reset H1 and CH1 when the player press Fire1 
							last_left = true;
							last_right = false;
							// Hand1 goes back under Climber_parts, or under Hand2's parent when
							// Hand2 is jointed; after a plain body grab, that parent is the
							// grabbed object.
							Hand1.transform.parent = GameObject.Find ("Climber_parts").transform;
							Hand1_real.GetComponent<CheckGrab> ().detected = false;

							if (Hand2.GetComponent<FixedJoint> ()) {
								Hand1.transform.parent = Hand2.transform.parent;
							}

							// Hand1 stays kinematic while Hand2 is anchored, so lifting it does
							// not meet the fall condition. If Hand2 is loose, Hand1 is freed too,
							// and the next frame's fall check fires.
							if((Hand2.gameObject.GetComponent<Rigidbody>().isKinematic==true)||(Hand2.GetComponent<FixedJoint>())){
								Hand1.gameObject.GetComponent<Rigidbody>().isKinematic = true;
							}else{
								Hand1.gameObject.GetComponent<Rigidbody>().isKinematic = false;
							}

							// Pressing again lets go of a carried falling_object by destroying the
							// joint that ties it to the hand.
							if(Hand_1_falling_object != null){
								Destroy(Hand_1_falling_object.GetComponent<FixedJoint>(),0f);
								Hand_1_falling_object = null;
							}

							if(Hand_1_critical_object != null){
								Hand_1_critical_object = null;
							}
						}

						if (Input.GetButton ("Fire1")) { //Movement code for CH1 while the player press Fire1 
							// The circle follows Hand1_grab in screen space; the grab circle
							// replaces the plain one while CheckGrab detects something.
							Vector3 scrnPos1 = GetComponent<Camera>().WorldToScreenPoint(Hand1_grab.transform.position);
							if(Hand1_real.GetComponent<CheckGrab>().detected == false){
								GrabCircle1.GetComponent<Image>().enabled = false;
								Circle1.GetComponent<Image>().enabled = true;
								Circle1.GetComponent<RectTransform>().position = new Vector3(scrnPos1.x,scrnPos1.y,0);
							}else{
								GrabCircle1.GetComponent<Image>().enabled = true;
								Circle1.GetComponent<Image>().enabled = false;
								GrabCircle1.GetComponent<RectTransform>().position = new Vector3(scrnPos1.x,scrnPos1.y,0);
							}

							// Moving breaks any hold. The physical hand's spring damper goes to
							// 1500 while it trails the target, against 200 while gripping a body.
							if (Hand1.GetComponent<FixedJoint> ()) {
								Destroy (Hand1.GetComponent<FixedJoint> (), 0f);
								Hand1_real.GetComponent<SpringJoint> ().damper = 1500;
							}

							// Hand1 is kept at z = -30 and Hand2 at z = -29, so the two hands stay
							// on separate depths.
							// The divisor is 6 * sensitivity. With Stored_Data.sensitivity 0.5 it
							// is 6 * 0.51 = 3.06, so an axis value of 1 moves the hand about 0.33
							// units. At 1.0 it is 6 * 0.01 = 0.06, about 16.7 units per axis unit.
							// The added 0.01 keeps the divisor above zero.
							float sensitivity = Mathf.Abs(1-Stored_Data.sensitivity) + 0.01f;
							//Movement constraint by HAND REACH and range limiter

							if(Input.GetAxis ("Mouse X")*reverse_x < 0){
								// Each axis step is applied and undone if the hands end up farther
								// apart than hand_reach. Example with divisor 3.06 and reverse_x
								// 1: a Mouse X of 0.6 moves Hand1 by 0.196. With Hand2 at
								// (0,0,-29) and Hand1 reaching (2.95,0,-30), the distance is about
								// 3.115, over 3.1, so the step is reverted. Checking the axes
								// apart lets a blocked diagonal still slide along the other axis.
								Hand1.transform.position = new Vector3 (Hand1.transform.position.x + Input.GetAxis ("Mouse X")*reverse_x/(6*sensitivity), Hand1.transform.position.y, -30);

								if(Vector3.Distance(Hand2.transform.position,Hand1.transform.position)>hand_reach){
									Hand1.transform.position = new Vector3 (Hand1.transform.position.x - Input.GetAxis ("Mouse X")*reverse_x/(6*sensitivity), Hand1.transform.position.y, -30);
								}
							}

							// Same step for the opposite sign; an axis value of zero takes neither
							// branch and leaves the hand in place.
							if(Input.GetAxis ("Mouse X")*reverse_x > 0){
								Hand1.transform.position = new Vector3 (Hand1.transform.position.x + Input.GetAxis ("Mouse X")*reverse_x/(6*sensitivity), Hand1.transform.position.y, -30);
								if(Vector3.Distance(Hand2.transform.position,Hand1.transform.position)>hand_reach){
									Hand1.transform.position = new Vector3 (Hand1.transform.position.x - Input.GetAxis ("Mouse X")*reverse_x/(6*sensitivity), Hand1.transform.position.y, -30);
								}
							}

							// Vertical movement repeats the same apply-then-undo reach check on y.
							if(Input.GetAxis ("Mouse Y")*reverse_y < 0){
								Hand1.transform.position = new Vector3 (Hand1.transform.position.x, Hand1.transform.position.y + Input.GetAxis ("Mouse Y")*reverse_y/(6*sensitivity), -30);
								if(Vector3.Distance(Hand2.transform.position,Hand1.transform.position)>hand_reach){
									Hand1.transform.position = new Vector3 (Hand1.transform.position.x, Hand1.transform.position.y - Input.GetAxis ("Mouse Y")*reverse_y/(6*sensitivity), -30);
								}
							}

							if(Input.GetAxis ("Mouse Y")*reverse_y > 0){
								Hand1.transform.position = new Vector3 (Hand1.transform.position.x, Hand1.transform.position.y + Input.GetAxis ("Mouse Y")*reverse_y/(6*sensitivity), -30);
								if(Vector3.Distance(Hand2.transform.position,Hand1.transform.position)>hand_reach){
									Hand1.transform.position = new Vector3 (Hand1.transform.position.x, Hand1.transform.position.y - Input.GetAxis ("Mouse Y")*reverse_y/(6*sensitivity), -30);
								}
							}

							//Movement constraint by HAND REACH and range limiter


							//Behavior to manage frozen event (give the object a rigidbody again)
							if(Hand_1_frozen_object != null){
								// A frozen object gets its Rigidbody back when this hand leaves
								// it, unless the other hand holds the same object. In both cases
								// this hand forgets it.
								if(Hand_2_frozen_object != Hand_1_frozen_object){
									Hand_1_frozen_object.AddComponent<Rigidbody>();
									Hand_1_frozen_object.tag = "Untagged";

								}
								Hand_1_frozen_object = null;
							}
							//Behavior to manage frozen event (give the object a rigidbody again)
						}

						if (Input.GetButtonUp ("Fire1")) { //Link H1 and CH1 to some physical object
							Hand1.transform.parent = GameObject.Find ("Climber_parts").transform;
							GrabCircle1.GetComponent<Image>().enabled = false;
							Circle1.GetComponent<Image>().enabled = false;
							// With nothing detected Hand1 stays loose; if Hand2 is loose as well,
							// the fall check fires on the next frame.
							if (Hand1_real.GetComponent<CheckGrab> ().detected == false) {
								Hand1.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
							} else {
								// Objects with a Rigidbody are held through a FixedJoint; static
								// ones, in the else branch, are held by making the target
								// kinematic in place.
								if (Hand1_real.GetComponent<CheckGrab> ().detected_object.gameObject.GetComponent<Rigidbody> ()) {
									// A falling_object is not gripped. The joint goes on the
									// object toward the physical hand, so the hand carries it
									// while the hand target itself stays loose.
									if (Hand1_real.GetComponent<CheckGrab> ().detected_object.name == "falling_object") {
										Hand_1_falling_object = Hand1_real.GetComponent<CheckGrab> ().detected_object;
										Hand_1_falling_object.AddComponent<FixedJoint> ().connectedBody = Hand1_real.GetComponent<Rigidbody> ();
										Hand_1_falling_object.GetComponent<Rigidbody> ().isKinematic = false;
										Hand1.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
									} else {
										
										// critical_object is gripped like other bodies but
										// recorded, so the top of Update can release it when its
										// tag changes. Unlike the plain grab, it keeps the 1500
										// damper and the Climber_parts parent.
										if (Hand1_real.GetComponent<CheckGrab> ().detected_object.name == "critical_object") {
											Hand_1_critical_object = Hand1_real.GetComponent<CheckGrab> ().detected_object;
											GameObject.Find("SFX-grab").GetComponent<AudioSource>().Play();
											Hand1.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
											Hand1.gameObject.transform.position = GameObject.Find ("CH1default_pos").transform.position;
											Hand1.AddComponent<FixedJoint> ().connectedBody = Hand1_real.GetComponent<CheckGrab> ().detected_object.gameObject.GetComponent<Rigidbody> ();
											Hand1.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
										} else {
											GameObject.Find("SFX-grab").GetComponent<AudioSource>().Play();
											Hand1.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
											Hand1.gameObject.transform.position = GameObject.Find ("CH1default_pos").transform.position;
											Hand1.AddComponent<FixedJoint> ().connectedBody = Hand1_real.GetComponent<CheckGrab> ().detected_object.gameObject.GetComponent<Rigidbody> ();
											// Damper 200 while gripping; parenting the target to
											// the object makes the target move with it.
											Hand1_real.GetComponent<SpringJoint> ().damper = 200;
											Hand1.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
											Hand1.transform.parent = Hand1_real.GetComponent<CheckGrab>().detected_object.transform;
											// Both the name play_on_grab and a PlayAnimOnTouch
											// component are needed to start its animation.
											if((Hand1_real.GetComponent<CheckGrab> ().detected_object.name == "play_on_grab")&&(Hand1_real.GetComponent<CheckGrab>().detected_object.GetComponent<PlayAnimOnTouch>())){
												Hand1_real.GetComponent<CheckGrab> ().detected_object.GetComponent<PlayAnimOnTouch>().Enable_Animation();
											}
										}
										// Grabbing an object named Ladder enables the Animator on
										// its parent.
										if (Hand1_real.GetComponent<CheckGrab> ().detected_object.name == "Ladder") {
											Hand1_real.GetComponent<CheckGrab> ().detected_object.gameObject.transform.parent.GetComponent<Animator> ().enabled = true;
										}

										// After a body grab, a Hand2 jointed to a different body
										// is released, while a hold on the same body is kept. A
										// Hand2 with no joint is made non-kinematic. Both steps
										// are skipped when Hand1 has just taken a critical_object.
										if (Hand2.GetComponent<FixedJoint> () && (Hand_1_critical_object == null)) {
											if (Hand2.GetComponent<FixedJoint> ().connectedBody.gameObject != Hand1.GetComponent<FixedJoint> ().connectedBody.gameObject) {
												Destroy (Hand2.GetComponent<FixedJoint> (), 0f);
												Hand2.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
												Hand2_real.GetComponent<SpringJoint> ().damper = 1500;
											}
										} else {
											if (Hand_1_critical_object == null)
												Hand2.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
										}
									}
								} else {
									// A static hold releases a jointed Hand2 unless Hand2 is on a
									// critical object; a kinematic Hand2 without a joint is left
									// as it is.
									if (Hand2.GetComponent<FixedJoint> () && (Hand_2_critical_object == null)) {
										Destroy (Hand2.GetComponent<FixedJoint> (), 0f);
										Hand2_real.GetComponent<SpringJoint> ().damper = 1500;
										Hand2.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
									}
									Hand1.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
									Hand1.gameObject.transform.position = GameObject.Find ("CH1default_pos").transform.position;
									GameObject.Find("SFX-grab").GetComponent<AudioSource>().Play();

									// A frozen_object is remembered so the next move of this hand
									// can return its Rigidbody.
									if (Hand1_real.GetComponent<CheckGrab> ().detected_object.gameObject.name == "frozen_object") {
										Hand_1_frozen_object = Hand1_real.GetComponent<CheckGrab> ().detected_object.gameObject;
									}

									// On layer 15, the grabbed object's
									// TutorialGrabDetection.set_state is copied to the
									// Tutorial_Control on Canvas.
									if (Hand1_real.GetComponent<CheckGrab> ().detected_object.gameObject.layer == 15) {
										GameObject.Find ("Canvas").GetComponent<Tutorial_Control> ().current_state = Hand1_real.GetComponent<CheckGrab>().detected_object.gameObject.GetComponent<TutorialGrabDetection>().set_state;
									}
								}
							}
						}
					}

					// Hand2 mirrors the Hand1 gate and flow with Fire2, CH2default_pos and z -29,
					// measuring reach from Hand2 to Hand1.
					if(((hardcore_mode==false) || (Hand1.GetComponent<FixedJoint>() || (Hand1.gameObject.GetComponent<Rigidbody>().isKinematic == true)))){
				if (Input.GetButtonDown ("Fire2")) { //Reset H2 and CH2 when the player press Fire2
					last_left = false;
					last_right = true;
					Hand2.transform.parent = GameObject.Find ("Climber_parts").transform;

					if (Hand1.GetComponent<FixedJoint> ()) {
						Hand2.transform.parent = Hand1.transform.parent;
					}

					Hand2_real.GetComponent<CheckGrab> ().detected = false;
					if((Hand1.gameObject.GetComponent<Rigidbody>().isKinematic==true)||(Hand1.GetComponent<FixedJoint>())){
						Hand2.gameObject.GetComponent<Rigidbody>().isKinematic = true;
					}else{
						Hand2.gameObject.GetComponent<Rigidbody>().isKinematic = false;
					}

					if(Hand_2_falling_object != null){
						Destroy(Hand_2_falling_object.GetComponent<FixedJoint>(),0f);
						Hand_2_falling_object = null;
					}

					if(Hand_2_critical_object != null){
						Hand_2_critical_object = null;
					}
				}

				if (Input.GetButton ("Fire2")) { //Movement code for CH2 while the player press Fire2
					Vector3 scrnPos2 = GetComponent<Camera>().WorldToScreenPoint(Hand2_grab.transform.position);
					if(Hand2_real.GetComponent<CheckGrab>().detected == false){
						GrabCircle1.GetComponent<Image>().enabled = false;
						Circle1.GetComponent<Image>().enabled = true;
						Circle1.GetComponent<RectTransform>().position = new Vector3(scrnPos2.x,scrnPos2.y,0);
					}else{
						GrabCircle1.GetComponent<Image>().enabled = true;
						Circle1.GetComponent<Image>().enabled = false;
						GrabCircle1.GetComponent<RectTransform>().position = new Vector3(scrnPos2.x,scrnPos2.y,0);
					}

					if (Hand2.GetComponent<FixedJoint> ()) {
						Destroy (Hand2.GetComponent<FixedJoint> (), 0f);
						Hand2_real.GetComponent<SpringJoint> ().damper = 1500;
					}

					float sensitivity = Mathf.Abs(1-Stored_Data.sensitivity) + 0.01f;

					//Movement constraint by HAND REACH and range limiter
					if(Input.GetAxis ("Mouse X")*reverse_x < 0){
						// Hand2 stays at z -29, one unit off Hand1's depth, so its reach check
						// includes the same unit of depth.
						Hand2.transform.position = new Vector3 (Hand2.transform.position.x + Input.GetAxis ("Mouse X")*reverse_x/(6*sensitivity), Hand2.transform.position.y, -29);
						if(Vector3.Distance(Hand2.transform.position,Hand1.transform.position)>hand_reach){
							Hand2.transform.position = new Vector3 (Hand2.transform.position.x - Input.GetAxis ("Mouse X")*reverse_x/(6*sensitivity), Hand2.transform.position.y, -29);
						}
					}

					if(Input.GetAxis ("Mouse X")*reverse_x > 0){
						Hand2.transform.position = new Vector3 (Hand2.transform.position.x + Input.GetAxis ("Mouse X")*reverse_x/(6*sensitivity), Hand2.transform.position.y, -29);
						if(Vector3.Distance(Hand2.transform.position,Hand1.transform.position)>hand_reach){
							Hand2.transform.position = new Vector3 (Hand2.transform.position.x - Input.GetAxis ("Mouse X")*reverse_x/(6*sensitivity), Hand2.transform.position.y, -29);
						}
					}

					if(Input.GetAxis ("Mouse Y")*reverse_y < 0){
						Hand2.transform.position = new Vector3 (Hand2.transform.position.x, Hand2.transform.position.y + Input.GetAxis ("Mouse Y")*reverse_y/(6*sensitivity), -29);
						if(Vector3.Distance(Hand2.transform.position,Hand1.transform.position)>hand_reach){
							Hand2.transform.position = new Vector3 (Hand2.transform.position.x, Hand2.transform.position.y - Input.GetAxis ("Mouse Y")*reverse_y/(6*sensitivity), -29);
						}
					}

					if(Input.GetAxis ("Mouse Y")*reverse_y > 0){
						Hand2.transform.position = new Vector3 (Hand2.transform.position.x, Hand2.transform.position.y + Input.GetAxis ("Mouse Y")*reverse_y/(6*sensitivity), -29);
						if(Vector3.Distance(Hand2.transform.position,Hand1.transform.position)>hand_reach){
							Hand2.transform.position = new Vector3 (Hand2.transform.position.x, Hand2.transform.position.y - Input.GetAxis ("Mouse Y")*reverse_y/(6*sensitivity), -29);
						}
					}
					//Movement constraint by HAND REACH and range limiter


					//Behavior to manage frozen event (give the object a rigidbody again)
					if(Hand_2_frozen_object != null){
						// As for Hand1: an object that Hand1 still holds gets no Rigidbody back.
						if(Hand_1_frozen_object != Hand_2_frozen_object){
							Hand_2_frozen_object.AddComponent<Rigidbody>();
							Hand_2_frozen_object.tag = "Untagged";
						}
						Hand_2_frozen_object = null;
					}
					//Behavior to manage frozen event (give the object a rigidbody again)
				}

				if (Input.GetButtonUp ("Fire2")) { //Link H2 and CH2 to some physical object
					Hand2.transform.parent = GameObject.Find ("Climber_parts").transform;
					GrabCircle1.GetComponent<Image>().enabled = false;
					Circle1.GetComponent<Image>().enabled = false;
					if (Hand2_real.GetComponent<CheckGrab> ().detected == false) {
						Hand2.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
					} else {
						if (Hand2_real.GetComponent<CheckGrab> ().detected_object.gameObject.GetComponent<Rigidbody> ()) {
							if (Hand2_real.GetComponent<CheckGrab> ().detected_object.name == "falling_object") {
								Hand_2_falling_object = Hand2_real.GetComponent<CheckGrab> ().detected_object;
								Hand_2_falling_object.AddComponent<FixedJoint> ().connectedBody = Hand2_real.GetComponent<Rigidbody> ();
								Hand_2_falling_object.GetComponent<Rigidbody> ().isKinematic = false;
								Hand2.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
							} else {
								
								if (Hand2_real.GetComponent<CheckGrab> ().detected_object.name == "critical_object") {
									Hand_2_critical_object = Hand2_real.GetComponent<CheckGrab> ().detected_object;
									GameObject.Find("SFX-grab").GetComponent<AudioSource>().Play();
									Hand2.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
									Hand2.gameObject.transform.position = GameObject.Find ("CH2default_pos").transform.position;
									Hand2.AddComponent<FixedJoint> ().connectedBody = Hand2_real.GetComponent<CheckGrab> ().detected_object.gameObject.GetComponent<Rigidbody> ();
									Hand2.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
								} else {
									GameObject.Find("SFX-grab").GetComponent<AudioSource>().Play();
									Hand2.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
									Hand2.gameObject.transform.position = GameObject.Find ("CH2default_pos").transform.position;
									Hand2.AddComponent<FixedJoint> ().connectedBody = Hand2_real.GetComponent<CheckGrab> ().detected_object.gameObject.GetComponent<Rigidbody> ();
									Hand2_real.GetComponent<SpringJoint> ().damper = 200;
									Hand2.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
									Hand2.transform.parent = Hand2_real.GetComponent<CheckGrab>().detected_object.transform;
									if((Hand2_real.GetComponent<CheckGrab> ().detected_object.name == "play_on_grab")&&(Hand2_real.GetComponent<CheckGrab>().detected_object.GetComponent<PlayAnimOnTouch>())){
										Hand2_real.GetComponent<CheckGrab> ().detected_object.GetComponent<PlayAnimOnTouch>().Enable_Animation();
									}
								}
								if (Hand2_real.GetComponent<CheckGrab> ().detected_object.name == "Ladder") {
									Hand2_real.GetComponent<CheckGrab> ().detected_object.gameObject.transform.parent.GetComponent<Animator> ().enabled = true;
								}

								// Mirrors the Hand1 rule: Hand1 on a different body is let go, a
								// shared body keeps both hands on it, and a critical grab by Hand2
								// leaves Hand1 untouched.
								if (Hand1.GetComponent<FixedJoint> () &&(Hand_2_critical_object==null)) {
									if (Hand1.GetComponent<FixedJoint> ().connectedBody.gameObject != Hand2.GetComponent<FixedJoint> ().connectedBody.gameObject) {
										Destroy (Hand1.GetComponent<FixedJoint> (), 0f);
										Hand1.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
										Hand1_real.GetComponent<SpringJoint> ().damper = 1500;
									}
								} else {
									if (Hand_2_critical_object == null)
										Hand1.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
								}
							}
						} else {
							if (Hand1.GetComponent<FixedJoint> () && (Hand_1_critical_object == null)) {
								Destroy (Hand1.GetComponent<FixedJoint> (), 0f);
								Hand1_real.GetComponent<SpringJoint> ().damper = 1500;
								Hand1.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
							}
							Hand2.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
							Hand2.gameObject.transform.position = GameObject.Find ("CH2default_pos").transform.position;
							GameObject.Find("SFX-grab").GetComponent<AudioSource>().Play();

							if (Hand2_real.GetComponent<CheckGrab> ().detected_object.gameObject.name == "frozen_object") {
								Hand_2_frozen_object = Hand2_real.GetComponent<CheckGrab> ().detected_object.gameObject;
							}

							if (Hand2_real.GetComponent<CheckGrab> ().detected_object.gameObject.layer == 15) {
								GameObject.Find ("Canvas").GetComponent<Tutorial_Control> ().current_state = Hand2_real.GetComponent<CheckGrab>().detected_object.gameObject.GetComponent<TutorialGrabDetection>().set_state;
							}
						}
					}
				}
					}
				}
			}
		}else {
			// Once win_check is set, the circles are hidden and this object's SmoothFollowScript
			// is turned off, so the camera stops following.
			GrabCircle1.GetComponent<Image>().enabled = false;
			Circle1.GetComponent<Image>().enabled = false;
			gameObject.GetComponent<SmoothFollowScript>().enabled = false;
		}

		// Runs last, so a paused game hides the circles even when input above showed them this
		// frame.
		if (Time.timeScale == 0) {
			GrabCircle1.GetComponent<Image>().enabled = false;
			Circle1.GetComponent<Image>().enabled = false;
		}

	}
}
