/*
 * When the Player enters this trigger, it stops the light's Animator, swaps in light_material and
 * sets force_enabled on both ForceField targets.
 */
using UnityEngine;

public class Stairs_Stage4_Button : MonoBehaviour {

	public Material light_material;
	public Transform light_object;

	public Transform force_field1;
	public Transform force_field2;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDrawGizmosSelected() {
		Gizmos.color = new Color(0,0,1,0.5f);
		Gizmos.DrawCube(transform.position, transform.lossyScale);
	}
	
	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player"){
			light_object.gameObject.GetComponent<Animator>().enabled=false;
			light_object.gameObject.GetComponent<Renderer>().material = light_material;
			force_field1.GetComponent<ForceField>().force_enabled = true;
			force_field2.GetComponent<ForceField>().force_enabled = true;
			// Destroy(this) removes only this component, not its GameObject, so the switch acts
			// once.
			Destroy (this,0);   
		}

		
	}
}
