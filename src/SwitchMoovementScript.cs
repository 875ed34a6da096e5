/*
 * When LevelPreview_COOP.co_op_enabled is set, Start swaps the player's Movement component for
 * MovementCoop and changes the look of the scene's named body parts. The two arm groups (H1/A1 and
 * H2/A2) get separate materials, and B1 gets the metal material with a copy of robot_body attached
 * to it. H, B2, B3, L1, L2, T1 and T2 lose both their renderers and their colliders. Update then
 * keeps hiding the hat and face objects, because the hat may not exist yet when Start runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SwitchMoovementScript : MonoBehaviour {

	public Material blue_color;
	public Material green_color;
	public Material metal_color;
	public Transform robot_body;
	/// <summary>
	/// Becomes true once the spawned hat has been deactivated, which ends the per-frame search in
	/// Update.
	/// </summary>
	bool hidden_hat;

	// Use this for initialization
	void Start () {
		if (LevelPreview_COOP.co_op_enabled){
		// Destroy is deferred to the end of the frame, so adding MovementCoop in the same frame
		// does not wait for Movement to go.
		Destroy(gameObject.GetComponent<Movement>(),0);	
		gameObject.AddComponent<MovementCoop>();
		gameObject.GetComponent<MovementCoop>().playing_story = true;
		GameObject.Find("H1").GetComponent<Renderer>().material = blue_color;
		GameObject.Find("A1").GetComponent<Renderer>().material = blue_color;
		GameObject.Find("H2").GetComponent<Renderer>().material = green_color;
		GameObject.Find("A2").GetComponent<Renderer>().material = green_color;
		GameObject.Find("B1").GetComponent<Renderer>().material = metal_color;
		GameObject.Find("H").GetComponent<Renderer>().enabled = false;
		GameObject.Find("B2").GetComponent<Renderer>().enabled = false;
		GameObject.Find("B3").GetComponent<Renderer>().enabled = false;
		GameObject.Find("L1").GetComponent<Renderer>().enabled = false;
		GameObject.Find("L2").GetComponent<Renderer>().enabled = false;
		GameObject.Find("T1").GetComponent<Renderer>().enabled = false;
		GameObject.Find("T2").GetComponent<Renderer>().enabled = false;
		// The parts hidden above also lose their colliders, so they can neither be seen nor
		// touched.
		GameObject.Find("H").GetComponent<Collider>().enabled = false;
		GameObject.Find("B2").GetComponent<Collider>().enabled = false;
		GameObject.Find("B3").GetComponent<Collider>().enabled = false;
		GameObject.Find("L1").GetComponent<Collider>().enabled = false;
		GameObject.Find("L2").GetComponent<Collider>().enabled = false;
		GameObject.Find("T1").GetComponent<Collider>().enabled = false;
		GameObject.Find("T2").GetComponent<Collider>().enabled = false;
		// The chest copy spawns at B1's pose and is then parented to B1, so the scale and rotation
		// set next are relative to B1; the Y rotation of 180 turns it to face the other way.
		Transform robot_chest = Instantiate(robot_body,GameObject.Find("B1").transform.position,GameObject.Find("B1").transform.rotation);
		robot_chest.transform.parent = GameObject.Find("B1").transform;
		robot_chest.transform.localScale = new Vector3(2.66f,2.53f,0.7f);
		robot_chest.transform.localRotation = Quaternion.Euler(0,180,0);
		// Runs only on Level_6 and only while broken_leg1 still exists.
		if ((SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Level_6"))&&(GameObject.Find("broken_leg1"))){
			Destroy(GameObject.Find("broken_leg1").gameObject,0);
			Destroy(GameObject.Find("broken_leg2").gameObject,0);
			Destroy(GameObject.Find("broken_leg3").gameObject,0);
		}
		}
	}

	// Update is called once per frame
	void Update () {
		if ((LevelPreview_COOP.co_op_enabled)&&(!hidden_hat)){
		if (GameObject.Find("H").GetComponent<Game_LoadHat>().spawned_hat){
		GameObject.Find("H").GetComponent<Game_LoadHat>().spawned_hat.SetActive(false);
		hidden_hat = true;
		}
		// GameObject.Find returns only active objects, so once a face object is deactivated, later
		// frames no longer find it and skip it.
		if (GameObject.Find("FaceParts")){
			GameObject.Find("FaceParts").SetActive(false);
		}
		if (GameObject.Find("FaceParts (1)")){
			GameObject.Find("FaceParts (1)").SetActive(false);
		}
		}
	}
}
