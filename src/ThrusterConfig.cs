/*
 * Drives a thruster that pushes its object along local Z with a ConstantForce while fuel lasts.
 * Start sets the force from thruster_force. TurnOn enables the force and the child particle
 * system, and each physics step then drains fuel_loss until fuel drops below zero, when TurnOff
 * disables both.
 */
using UnityEngine;

public class ThrusterConfig : MonoBehaviour {
    public float thruster_force = 10;
    public float fuel = 20;
    public float fuel_loss = .5f;
    public bool turned_on = false;

	void Start () {
        gameObject.GetComponent<ConstantForce>().relativeForce = new Vector3(0,0,thruster_force);
	}
		
	void Update () {
	
	}

    void FixedUpdate ()
    {
        if(turned_on)
        {
            // With the defaults, 20 / 0.5 gives 40 steps to reach exactly 0, which is not below
            // zero, so shutdown happens on the 41st step at -0.5.
            fuel -= fuel_loss;
            if(fuel < 0)
            {
                TurnOff();
            }
        }
        else
        {
        }
    }

    public void TurnOn ()
    {
        turned_on = true;
        transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
        gameObject.GetComponent<ConstantForce>().enabled = true;
    }

    void TurnOff ()
    {
        turned_on = false;
        transform.Find("Particle System").GetComponent<ParticleSystem>().Stop();
        gameObject.GetComponent<ConstantForce>().enabled = false;
    }
}
