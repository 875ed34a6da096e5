/*
 * Cycles a loading label and its shadow through one to five dots and then blank, one step each
 * time a countdown runs out. The countdown ticks in FixedUpdate, so its speed follows the physics
 * timestep, not the frame rate.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingAnimation : MonoBehaviour {

    public GameObject loading_object;
    public GameObject loading_object_shadow;

    /// <summary>
    /// Value the countdown is reset to after each step; with time_speed 0.05, one step takes about
    /// 100 fixed updates, roughly 2 seconds at Unity's default 0.02 s timestep.
    /// </summary>
    private float time_interval = 5;
    private float time_current = 5;
    public float time_speed = 0.05f;
    /// <summary>
    /// States 1 to 6 each show the next pattern and point to the following state; state 6 blanks
    /// the text and wraps back to 1.
    /// </summary>
    private int current_state = 1;
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void FixedUpdate ()
    {
	    // The first pattern appears only after the first full countdown, since time_current starts
	    // at the full interval.
	    if(time_current > 0)
        {
            time_current = time_current - time_speed;
        }
        else
        {
            time_current = time_interval;

            switch(current_state)
            {
                case 1:
                    current_state = 2;
                    loading_object.GetComponent<Text>().text = ".";
                    loading_object_shadow.GetComponent<Text>().text = ".";
                    break;
                case 2:
                    current_state = 3;
                    loading_object.GetComponent<Text>().text = "..";
                    loading_object_shadow.GetComponent<Text>().text = "..";
                    break;
                case 3:
                    current_state = 4;
                    loading_object.GetComponent<Text>().text = "...";
                    loading_object_shadow.GetComponent<Text>().text = "...";
                    break;
                case 4:
                    current_state = 5;
                    loading_object.GetComponent<Text>().text = "....";
                    loading_object_shadow.GetComponent<Text>().text = "....";
                    break;
                case 5:
                    current_state = 6;
                    loading_object.GetComponent<Text>().text = ".....";
                    loading_object_shadow.GetComponent<Text>().text = ".....";
                    break;
                case 6:
                    current_state = 1;
                    loading_object.GetComponent<Text>().text = string.Empty;
                    loading_object_shadow.GetComponent<Text>().text = string.Empty;
                    break;             
            }
        }
	}
}
