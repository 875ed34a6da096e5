/*
 * Fades the AudioSources under SFX_ENVIRONMENT each physics step according to flags that other
 * scripts set, such as sound_fadeout from PlayAnimOnTouch. Volume and pitch move by fixed amounts
 * per step, and a finished pitch fade disables the Main Camera's AudioListener.
 */
using UnityEngine;


public class SFX_Controlls : MonoBehaviour
{
    public bool sound_fadeout = false;
    public bool sound_fadeout_challenges = false;
    public bool pitch_fadeout = false;
    public bool pitch_fadeout_challenges = false;
    public bool sound_fadein = false;
    public bool playing_challenges_block = false;

    // Use this for initialization
    void Start()
    {

    }

    void FixedUpdate()
    {

        // playing_challenges_block holds back only the plain fades; the _challenges variants run
        // regardless and move by 0.035 per step, so a volume of 1 reaches zero in about 29 steps.
        if ((sound_fadeout && !playing_challenges_block) || sound_fadeout_challenges)
        {
            // Fade-out clears sound_fadein before that block runs, so with both flags set fade-out
            // wins.
            sound_fadein = false;

            foreach (Transform child in GameObject.Find("SFX_ENVIRONMENT").transform)
            {
                child.GetComponent<AudioSource>().volume -= 0.035f;
            }


        }


        if (sound_fadein)
        {
            // Fade-in at 0.01 per step clears sound_fadeout but not sound_fadeout_challenges.
            sound_fadeout = false;
            foreach (Transform child in GameObject.Find("SFX_ENVIRONMENT").transform)
            {
                child.GetComponent<AudioSource>().volume += 0.01f;
            }


        }

        if (pitch_fadeout && !playing_challenges_block)
        {
            foreach (Transform child in GameObject.Find("SFX_ENVIRONMENT").transform)
            {
                // A pitch of exactly 0 is skipped, so a source that has been clamped stops
                // changing; from pitch 1 this takes about 100 steps at 0.01.
                if (child.GetComponent<AudioSource>().pitch != 0)
                {
                    child.GetComponent<AudioSource>().pitch -= 0.01f;
                    child.GetComponent<AudioSource>().volume -= 0.01f;

                    if (child.GetComponent<AudioSource>().pitch < 0)
                    {
                        child.GetComponent<AudioSource>().pitch = 0;

                        if (GameObject.Find("Main Camera") && GameObject.Find("Main Camera").GetComponent<AudioListener>())
                        {
                            // With the listener disabled, nothing from any AudioSource is heard.
                            GameObject.Find("Main Camera").GetComponent<AudioListener>().enabled = false;
                        }

                    }
                }

            }


        }

        if (pitch_fadeout_challenges)
        {
            foreach (Transform child in GameObject.Find("SFX_ENVIRONMENT").transform)
            {
                if (child.GetComponent<AudioSource>().pitch != 0)
                {
                    child.GetComponent<AudioSource>().pitch -= 0.035f;
                    child.GetComponent<AudioSource>().volume -= 0.035f;

                    if (child.GetComponent<AudioSource>().pitch < 0)
                    {
                        child.GetComponent<AudioSource>().pitch = 0;

                        if (GameObject.Find("Main Camera") && GameObject.Find("Main Camera").GetComponent<AudioListener>())
                        {
                            GameObject.Find("Main Camera").GetComponent<AudioListener>().enabled = false;
                        }

                    }
                }

            }


        }


    }


}
