/*
 * Spawns a copy of projectile at this transform, pushed along its local up axis and spun at
 * random, once per shoot request; with auto_fire it makes those requests itself on a countdown.
 */
using UnityEngine;


public class ProjectileShoot : MonoBehaviour
{
    public Transform projectile;
    public bool shoot;
    public bool shoot_finished;
    public float forward_force=10f;
    public float max_rotation_force = 10f;
    public bool auto_fire;
    public float auto_fire_delay;
    private float auto_fire_countdown; 
    public float auto_fire_initial_delay;

    // Use this for initialization
    void Start()
    {
        if (auto_fire)
        {
            auto_fire_countdown = auto_fire_delay;
        }
    }

    void FixedUpdate()
    {
        if (auto_fire)
        {
            if (auto_fire_initial_delay <= 0)
            {
                // Both countdowns drop by 0.02 per fixed step: an auto_fire_delay of 1 gives a
                // shot about every 50 steps, once auto_fire_initial_delay has run out.
                auto_fire_countdown -= 0.02f;
                if (auto_fire_countdown <= 0)
                {
                    shoot = true;
                    auto_fire_countdown = auto_fire_delay;
                }
            }
            else
            {
                auto_fire_initial_delay-=0.02f;
            }
            
        }



        if (shoot)
        {
            // shoot_finished latches, so a shoot that stays true fires once; only a step with
            // shoot false clears the latch and re-arms it.
            if (!shoot_finished)
            {
                shoot_finished = true;
                Transform shoot_projectile = Instantiate(projectile, transform.position, transform.rotation);

                shoot_projectile.GetComponent<Rigidbody>().AddForce(transform.up * forward_force);
                // Each torque axis gets its own random value from 0 to max_rotation_force.
                shoot_projectile.GetComponent<Rigidbody>().AddTorque(new Vector3(Random.Range(0, max_rotation_force), Random.Range(0, max_rotation_force), Random.Range(0, max_rotation_force)));
                if (auto_fire)
                {
                    // Auto fire drops its own request, so the next step re-arms the latch well
                    // before the countdown ends.
                    shoot = false;
                }
            }
        }
        if (!shoot)
        {
            if (shoot_finished)
            {
                shoot_finished = false;
            }
        }

    }


    void OnDrawGizmosSelected()
    {
        Gizmos.color = new Color(1, 0, 0, 0.5f);
        Gizmos.DrawCube(transform.position, transform.lossyScale);
    }
}
