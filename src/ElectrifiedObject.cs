/*
 * Switches an electrified state on a fixed timer. Each switch starts or stops the spark and glow
 * particles and can also recolor a linked light green or red. While the state is on, a player
 * touching this object is made to fall and is pushed away from it. FixedUpdate alone counts down
 * and flips the flag, and OnCollisionStay only reads it.
 */
using UnityEngine;

public class ElectrifiedObject : MonoBehaviour
{
    public GameObject sparks_prefab;
    public GameObject glow_prefab;
    public bool electrified;

    //lab specific variables
    public bool connected_light;
    public GameObject light_object;
    public Material green;
    public Material red;

    /// <summary>
    /// These durations use the same units as the countdown, which drops by 0.01 each physics step,
    /// so 1.0 means 100 steps.
    /// </summary>
    public float enabled_time = 1.0f;
    public float disabled_time = 2.0f;
    /// <summary>
    /// Steps left until the next switch. The starting value of 1.0 makes the first switch, to on,
    /// happen after 100 physics steps.
    /// </summary>
    public float counter_time = 1.0f;
    public float electricity_force_push = 50;

	// Use this for initialization
	void Start ()
    {
		
	}
	
	void FixedUpdate ()
    {
        // The decrement is fixed per step rather than scaled by time, so real duration follows the
        // physics rate: 100 steps is 2 seconds at Unity's default 0.02 s fixed step.
        counter_time -= 0.01f;
        if(counter_time <= 0)
        {
            // The counter is reloaded from the new state's duration, so the default cycle is 1.0
            // on and 2.0 off, which is 100 and 200 steps.
            electrified = !electrified;
            if(electrified)
            {
                counter_time = enabled_time;
                sparks_prefab.GetComponent<ParticleSystem>().Play();
                glow_prefab.GetComponent<ParticleSystem>().Play();

                // The light and its materials are only used when connected_light is set, so they
                // can stay unassigned otherwise.
                if (connected_light)
                {
                    light_object.GetComponent<Renderer>().material = green;
                }
            }
            else
            {
                counter_time = disabled_time;
                sparks_prefab.GetComponent<ParticleSystem>().Stop();
                glow_prefab.GetComponent<ParticleSystem>().Stop();

                if (connected_light)
                {
                    light_object.GetComponent<Renderer>().material = red;
                }
            }
        }
	}

    private void OnCollisionStay(Collision collision)
    {
        // This runs on every physics step that the contact lasts, not once per touch.
        if(electrified)
        {
            if (collision.gameObject.tag == "Player")
            {
                // In co-op mode MovementCoop is used, and otherwise Movement. If the component is
                // missing, the fall and the achievement are skipped, but the push below still
                // runs.
                if (LevelPreview_COOP.co_op_enabled)
                {
                    if (GameObject.Find("Main Camera").GetComponent<MovementCoop>())
                    {
                        GameObject.Find("Main Camera").GetComponent<MovementCoop>().ForceFall();
                        GameAchievements.Achievements_unlock(20);
                    }
                }
                else
                {
                    if (GameObject.Find("Main Camera").GetComponent<Movement>())
                    {
                        GameObject.Find("Main Camera").GetComponent<Movement>().ForceFall();
                        GameAchievements.Achievements_unlock(20);
                    }
                }
                

                // The offset is not normalized, so the push grows with the distance between the
                // centers: an offset of (0,1,0) times 50 gives a force of 50 upward.
                Vector3 force_dir = collision.transform.position - this.gameObject.transform.position;
                collision.gameObject.GetComponent<Rigidbody>().AddForce(force_dir * electricity_force_push);
            }
        }
    }
 
    

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = new Color(1.0f, 0.0f, 0.0f, 0.5f);
         Gizmos.DrawCube(transform.position, transform.lossyScale);
    }
}
