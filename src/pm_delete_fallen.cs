/*
 * Once this object falls to a height of y = -10 or lower, it destroys its parent along with
 * everything under it.
 */
using UnityEngine;

public class pm_delete_fallen : MonoBehaviour {

	void Start () {
	
	}
	
	void FixedUpdate () {
        if(transform.position.y <= -10)
        {
            Destroy(gameObject.transform.parent.gameObject, 0);
        }
	}
}
