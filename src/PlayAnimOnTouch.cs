/*
 * Runs scripted level events: on player contact it can release rigid bodies and start Animators. A
 * final_object's first Enable_Animation call only freezes player movement and starts FixedUpdate
 * countdowns, which then call Enable_Animation again for the falls and animations, fade the screen
 * to black and fade out sound. Once the Shadow Animator sits in IDLE_black, it records story
 * progress, unlocks and achievements, hands level_number to ScoreCounter and loads the Menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayAnimOnTouch : MonoBehaviour {

    public GameObject start_anim_of_object;
    public GameObject start_anim_of_object2;//if needed
    /// <summary>
    /// The value empty means only enable start_anim_of_object's Animator without forcing a state.
    /// </summary>
    public string anim_clip_name = "empty";
  
    public GameObject[] add_rigidbodies;
    /// <summary>
    /// Read by index alongside add_rigidbodies, only for entries that lack a Rigidbody; the int
    /// becomes that new Rigidbody's mass.
    /// </summary>
    public int[] add_rigidbodies_weight;

    public bool final_object;
    public bool is_trigger;
    public bool just_effect;
    public bool trigger_activated=false;
    public bool player_fall;
    public bool final_object_grabbed=false;
    public bool object_fall;
    public bool freeze_camera;

    /// <summary>
    /// Both delays count down by 0.05 per fixed step once final_object_grabbed is set; the default
    /// of 2 lasts about 40 steps.
    /// </summary>
    public float begin_delay=2f;
    public float blackout_delay = 2f;
    public int level_number = 1;

    public int set_tut_num=0;


    public void FixedUpdate()
    {
        if (final_object_grabbed)
        {

            // The > 0 check makes this fire once: the step that takes begin_delay to zero or below
            // calls Enable_Animation a second time, now reaching its grabbed branch. A begin_delay
            // set to 0 or less skips that second call entirely.
            if (begin_delay>0)
            {
                begin_delay -= 0.05f;
                if (begin_delay <= 0)
                {
                    Enable_Animation();
                }

            }
        }

        if (final_object_grabbed)
        {
            // Runs independently of begin_delay; with both at the default 2, the fall and the
            // blackout start in the same step, this block coming after the one above.
            if (blackout_delay > 0)
            {
                blackout_delay -= 0.05f;
                if (blackout_delay <= 0)
                {
                    GameObject.Find("Shadow").GetComponent<Animator>().Play("BlackIn");
                    // Setting sound_fadeout makes SFX_Controlls lower every SFX_ENVIRONMENT volume
                    // each step.
                    GameObject.Find("Main Camera").GetComponent<SFX_Controlls>().sound_fadeout=true;
                }

            }

        }

        if (final_object_grabbed)
        {
            // This check repeats every step until the Shadow Animator is in IDLE_black, so the
            // progress below waits for the blackout to end.
            if (GameObject.Find("Shadow").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("IDLE_black"))
            {
                //story
                if (level_number == Stored_Data.unlocked_levels)
                {
                    // A level_number equal to Stored_Data.unlocked_levels means the newest
                    // unlocked level was cleared; on the last stage it gets the story-finished
                    // handling, on any earlier stage Stored_Data.IncrementUnlockedLevels is
                    // called.
                    if (Level_selection.current_stage == Level_selection.max_stages)
                    {
                        // The story_won key stays 0 until the first finish, so only that run sets
                        // story_level_finish; later finishes of the last stage set
                        // story_level_replay.
                        if (PlayerPrefs.GetInt("story_won") == 0)//first time you won the story mode
                        {
                            PlayerPrefs.SetInt("story_won", 1);
                            MenuOrganizer.story_level_finish = true;
                            Unlockables.want_show = true;
                            //YOU WON THE STORY MODE!
                            Unlockables.UnlockShit(level_number);

                            GameAchievements.Achievements_unlock(level_number);

                        }
                        else//replay last one
                        {
                            MenuOrganizer.story_level_replay = true;
                            Unlockables.UnlockShit(level_number);
                            GameAchievements.Achievements_unlock(level_number);
                        }
                    }
                    else
                    {
                        Stored_Data.IncrementUnlockedLevels();
                        Unlockables.want_show = true;
                        MenuOrganizer.story_level_finish = true;
                    }

                    // This runs after either branch above, so on the last stage UnlockShit and
                    // Achievements_unlock are called a second time with the same level.
                    // Odd level numbers always set want_show, even when the branch above did not.
                    if (level_number % 2 == 1)
                    {
                        Unlockables.want_show = true;
                    }
                    Unlockables.UnlockShit(level_number);
                    GameAchievements.Achievements_unlock(level_number);
                }
                else//replay
                {
                    // Clearing an already passed level does not call IncrementUnlockedLevels, but
                    // unlocks and achievements for it are still requested.
                    MenuOrganizer.story_level_replay = true;
                    Unlockables.UnlockShit(level_number);
                    GameAchievements.Achievements_unlock(level_number);
                }
                //achievements

                if (PlayerPrefs.GetInt("story_achievement") == (level_number - 1))//all achievements unlocked 
                {
                  // story_achievement counts levels cleared in order: it moves from n-1 to n only
                  // when level n is cleared, so clearing level 3 at a count of 2 gives 3, while
                  // replaying level 1 at a count of 3 changes nothing.
                  PlayerPrefs.SetInt("story_achievement", PlayerPrefs.GetInt("story_achievement") + 1);
                    // The read follows the increment, so achievement 21 is requested on the clear
                    // that brings the count to max_stages.
                    if (PlayerPrefs.GetInt("story_achievement")==Level_selection.max_stages)
                    {
                        GameAchievements.Achievements_unlock(21);//unlock hidden
                    }


                }


                // ScoreBoard_Story.AlreadyShownLeaderBoards later reads score_for_level as its
                // leaderboard_id.
                GameObject.Find("Main Camera").GetComponent<ScoreCounter>().finish_counting = true;
                ScoreCounter.score_for_level = level_number;
                SceneManager.LoadScene("Menu");
                // The scene switches only at the end of the frame, so no later fixed step of a
                // slow frame may write the progress again.
                enabled = false;
            }
        }
    }

    /// <summary>
    /// For a final_object this is called twice: the first call only marks it grabbed and stops
    /// player movement, and the delayed second call runs the falls, camera freeze, rigid bodies and
    /// animations. Any other object runs everything in its single call and then removes this
    /// component.
    /// </summary>
    public void Enable_Animation()
    {
        if (final_object)
        {
            if (set_tut_num != 0)
            {
                GameObject.Find("Canvas").GetComponent<Tutorial_Control>().current_state = set_tut_num;
            }

            if (!final_object_grabbed)
            {
                final_object_grabbed = true;
                if (LevelPreview_COOP.co_op_enabled)
                {
                    GameObject.Find("Main Camera").GetComponent<MovementCoop>().enabled = false;
                }
                else
                {
                    GameObject.Find("Main Camera").GetComponent<Movement>().enabled = false;
                }
                // Returning here leaves rigid bodies and animations for the second call from the
                // begin_delay countdown.
                return;

            }
            else
            {
                if (player_fall)
                {
                    if (LevelPreview_COOP.co_op_enabled)
                    {
                        // Movement is enabled only around the ForceFall call and disabled again,
                        // so the player still has no control afterwards.
                        GameObject.Find("Main Camera").GetComponent<MovementCoop>().enabled = true;
                        GameObject.Find("Main Camera").GetComponent<MovementCoop>().ForceFall();
                        GameObject.Find("Main Camera").GetComponent<MovementCoop>().enabled = false;
                    }
                    else
                    {
                        GameObject.Find("Main Camera").GetComponent<Movement>().enabled = true;
                        GameObject.Find("Main Camera").GetComponent<Movement>().ForceFall();
                        GameObject.Find("Main Camera").GetComponent<Movement>().enabled = false;
                    }
                }
                if (object_fall)
                {
                    // Requires a Rigidbody on this object; making it non-kinematic hands it to
                    // physics.
                    gameObject.GetComponent<Rigidbody>().isKinematic=false;
                }
            }

            if (freeze_camera)
            {
                GameObject.Find("Main Camera").GetComponent<SmoothFollowScript>().enabled = false;
            }

        }

        if (add_rigidbodies.Length != 0)
        {
            for (int i = 0; i < add_rigidbodies.Length; i++)
            {
                // Existing Rigidbodies are only made non-kinematic and keep their mass; objects
                // without one get a new Rigidbody whose mass comes from add_rigidbodies_weight at
                // the same index, so that array needs an entry at each such index.
                if (add_rigidbodies[i].GetComponent<Rigidbody>())
                {
                    add_rigidbodies[i].GetComponent<Rigidbody>().isKinematic = false;
                }
                else
                {
                    add_rigidbodies[i].AddComponent<Rigidbody>();
                    add_rigidbodies[i].GetComponent<Rigidbody>().mass = add_rigidbodies_weight[i];
                }
            }
        }

        if (start_anim_of_object != null)
        {
            start_anim_of_object.GetComponent<Animator>().enabled = true;

            if (anim_clip_name != "empty")
            {
                start_anim_of_object.GetComponent<Animator>().Play(anim_clip_name);
            }

        }

        if (start_anim_of_object2 != null)
        {
            start_anim_of_object2.GetComponent<Animator>().enabled = true;

        }

        // Non-final objects act once; Destroy removes only this component and leaves the
        // GameObject.
        if (!final_object)
        {
            Destroy(this, 0);
        }

    }




    /// <summary>
    /// Acts only on trigger objects touched by a collider tagged Player, and trigger_activated
    /// limits it to the first such contact.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (is_trigger)
        {
            if (other.tag=="Player")
            {
                if (!trigger_activated)
                {
                    trigger_activated = true;
                    if (just_effect)
                    {
                        if (add_rigidbodies.Length != 0)
                        {
                            for (int i = 0; i < add_rigidbodies.Length; i++)
                            {
                                if (add_rigidbodies[i].GetComponent<Rigidbody>())
                                {
                                    add_rigidbodies[i].GetComponent<Rigidbody>().isKinematic = false;
                                    if (add_rigidbodies[i].GetComponent<Animator>())
                                    {
                                        Destroy(add_rigidbodies[i].GetComponent<Animator>(),0);
                                    }

                                }
                                else
                                {
                                    add_rigidbodies[i].AddComponent<Rigidbody>();
                                    add_rigidbodies[i].GetComponent<Rigidbody>().mass = add_rigidbodies_weight[i];
                                }
                            }

                            if (start_anim_of_object != null)
                            {
                                start_anim_of_object.GetComponent<Animator>().enabled = true;

                            }
                            // Destroy is deferred to the end of the frame, so the lines after it
                            // in this call still run.
                            Destroy(this, 0);
                        }

                        if (start_anim_of_object != null)
                        {
                            start_anim_of_object.GetComponent<Animator>().enabled = true;

                        }

                    }
                    else
                    {
                        // The circles are hidden and held bodies released before Enable_Animation,
                        // which for a final_object then freezes movement.
                        HideCircles();
                        Enable_Animation();

                    }

                }
            }
        }
    }

    /// <summary>
    /// Hides the Circle1 and GrabCircle1 images, and makes CH1 non-kinematic when the active
    /// movement script's last_left is set and CH2 when last_right is set.
    /// </summary>
    private void HideCircles()
    {
        GameObject.Find("Circle1").GetComponent<Image>().enabled = false;
        GameObject.Find("GrabCircle1").GetComponent<Image>().enabled = false;

        if (LevelPreview_COOP.co_op_enabled)
        {
            if (GameObject.Find("Main Camera").GetComponent<MovementCoop>().last_left)
            {
                GameObject.Find("CH1").GetComponent<Rigidbody>().isKinematic = false;

            }
            if (GameObject.Find("Main Camera").GetComponent<MovementCoop>().last_right)
            {
                GameObject.Find("CH2").GetComponent<Rigidbody>().isKinematic = false;

            }

        }
        else
        {
            if (GameObject.Find("Main Camera").GetComponent<Movement>().last_left)
            {
                GameObject.Find("CH1").GetComponent<Rigidbody>().isKinematic = false;

            }
            if (GameObject.Find("Main Camera").GetComponent<Movement>().last_right)
            {
                GameObject.Find("CH2").GetComponent<Rigidbody>().isKinematic = false;

            }

        }


    }

    void OnDrawGizmosSelected()
    {
        if (is_trigger)
        {
            // Drawn in the editor only while selected: a half-transparent red box sized by the
            // object's world scale, not by its collider.
            Gizmos.color = new Color(1, 0, 0, 0.5f);
            Gizmos.DrawCube(transform.position,transform.lossyScale);
        }
    }
}
