/*
 * On the first trigger entry by a Player-tagged object, triggers a one-time break. Children of
 * break_object switch to physics and have their animators changed, listed rigidbodies stop being
 * kinematic, listed joints are destroyed, and listed bodies get a set velocity. hit_target
 * latches, so later entries do nothing.
 */
using UnityEngine;

public class LOF_break_system : MonoBehaviour
{
    /// <summary>
    /// Optional. When null, the children step is skipped and only the lists below are used.
    /// </summary>
    public Transform break_object;


    /// <summary>
    /// Every entry must have the matching component, because each one is fetched and used without a
    /// check.
    /// </summary>
    public Transform[] destroy_rigidbodies;
    public Transform[] destroy_fixedjoints;
    public Transform[] destroy_hingejoints;
    public Transform[] destroy_springjoints;

    public Transform[] apply_force_rigidbodies;
    public Vector3 apply_force_vector;

    public bool hit_target;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}



    void FixedUpdate()
    {
    }

    public void FireworksOn()
    {
    }
    public void FireworksReload()
    {
    }


    


    private void OnTriggerEnter(Collider other)
    {
        if(!hit_target && other.gameObject.tag == "Player")
        {
            // Set before any work so the break cannot run twice.
            hit_target = true;

            
            //if we're chaning other objects instead
            if (break_object != null)
            {
                //objects located below break_object are the ones we have to turn on
                foreach (Transform tr in break_object.transform)
                {
                    // Looping over a Transform visits only its direct children. A child with a
                    // Rigidbody becomes physical and loses its Animator, so animation no longer
                    // drives it.
                    if(tr.GetComponent<Rigidbody>())
                    {
                        tr.GetComponent<Rigidbody>().isKinematic = false;

                        if (tr.GetComponent<Animator>())
                        {
                            tr.GetComponent<Animator>().enabled = false;
                        }
                    }

                    // Chosen by exact child name: AnimatedObject stops animating and
                    // FinalAnimation starts.
                    if(tr.name == "AnimatedObject")
                    {
                        tr.GetComponent<Animator>().enabled = false;
                    }

                    if(tr.name == "FinalAnimation")
                    {
                        tr.GetComponent<Animator>().enabled = true;
                    }
                }
            }

            

            // Kinematic is turned off first, so a body that is also in the velocity list can
            // actually move from the velocity set below.
            foreach(Transform tr in destroy_rigidbodies)
            {
                tr.GetComponent<Rigidbody>().isKinematic = false;
            }
            foreach (Transform tr in destroy_fixedjoints)
            {
                Destroy(tr.GetComponent<FixedJoint>(), 0);
            }
            foreach (Transform tr in destroy_hingejoints)
            {
                Destroy(tr.GetComponent<HingeJoint>(), 0);
            }
            foreach (Transform tr in destroy_springjoints)
            {
                Destroy(tr.GetComponent<SpringJoint>(), 0);
            }

            foreach(Transform tr in apply_force_rigidbodies)
            {
                // Sets the velocity directly, replacing the current motion rather than adding to
                // it.
                tr.GetComponent<Rigidbody>().velocity = apply_force_vector;
            }
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = new Color(1.0f, 0.0f, 0.0f, 0.5f);
        Gizmos.DrawCube(transform.position, transform.lossyScale);
    }
}
