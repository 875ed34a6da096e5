/*
 * Cycles a piston ladder between closed and open on physics-step countdowns, after an optional
 * start delay, and retags grab_objects GrabEnvironment while closed and Untagged while open.
 */
using UnityEngine;

public class PistonLadder : MonoBehaviour {

    public float open_time=0f;
    public float close_time=0f;
    private float current_open_time = 0f;
    private float current_close_time = 0f;
    private bool closed=true;
    public float delay_time=0f;
    public bool start_delay=true;

    public GameObject[] grab_objects;


    // Use this for initialization
    void Start () 
    {
        // Both counters start full, and closed starts true, so the first opening comes close_time
        // after any delay.
        current_close_time = close_time;
        current_open_time = open_time;
        if (delay_time==0)
        {
            start_delay = false;
        }
       
    }
	
	void FixedUpdate ()
    {
        if (start_delay)
        {
            // Counts by 0.01 per fixed step, not by elapsed time: a delay_time of 0.5 ends after
            // about 50 steps.
            delay_time -= 0.01f;
            if (delay_time <= 0)
            {
                start_delay = false;
            }
        }
        else
        {
            if (closed)
            {
                current_close_time -= 0.01f;
                if (current_close_time <= 0)
                {
                    closed = false;
                    gameObject.GetComponent<Animator>().Play("PistonLadderOpen");
                    // The open countdown is refilled on each switch, and so is the close countdown
                    // below, so open_time and close_time apply afresh to every cycle.
                    current_open_time = open_time;
                    foreach (GameObject grab_object in grab_objects)
                    {
                        grab_object.tag = "Untagged";
                    }
                }
            }
            else
            {
                current_open_time -= 0.01f;
                if (current_open_time <= 0)
                {
                    closed = true;
                   gameObject.GetComponent<Animator>().Play("PistonLadderClose");
                    current_close_time = close_time;
                    foreach (GameObject grab_object in grab_objects)
                    {
                        grab_object.tag = "GrabEnvironment";
                    }
                }
            }
        }
        
    }

}
