/*
 * Every second recolours the tile with a random color_array entry, stepping the index by one when
 * it repeats the previous pick.
 */
using UnityEngine;
using System.Collections;

public class DiscoTile : MonoBehaviour {

	public Color[] color_array;
	private int last_random;
	private int new_random=1;
	
	void Start () {
		StartCoroutine(ChangeColor (1f));
	}


    IEnumerator ChangeColor(float waitTime) {
        while (true) {
			yield return new WaitForSeconds (waitTime);
			// Picks 0 to 4; a repeat of 4 becomes 5 below, so color_array needs six entries.
			new_random = Random.Range(0, 5);

			if (last_random == new_random)
			{
				new_random = (new_random + 1) % 6;
			}

			this.gameObject.GetComponent<Renderer> ().material.color = color_array[new_random];
			last_random = new_random;
			
        }
    }
}
