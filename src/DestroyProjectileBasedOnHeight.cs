/*
 * Destroys its object once its height falls to critical_height or below.
 */
using UnityEngine;


public class DestroyProjectileBasedOnHeight : MonoBehaviour {
	
	public float critical_height;
	
	void Start () {
	
	}
	void FixedUpdate () {
		if(transform.position.y<=critical_height){
			Destroy(this.gameObject, 0);
		}
	}
}
