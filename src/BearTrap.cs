/*
 * Plays the trap animation on the first trigger entry, then removes this component.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BearTrap : MonoBehaviour {

void OnTriggerEnter (Collider other) {
		gameObject.GetComponent <Animator> ().enabled = true;
		Destroy(this, 0);
}

}
