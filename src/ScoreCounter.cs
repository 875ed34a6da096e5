/*
 * The first Fire1 or Fire2 press, made while no menu is open and no TutorialBoard exists, resets
 * the shared static scores and starts counting; then score_count gains 2 every fixed step until
 * finish_counting is set.
 */
using UnityEngine;

public class ScoreCounter : MonoBehaviour {
	public static int score_count = 0;

	public bool start_counting;
	public bool finish_counting;

	public static int score_for_level;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (!start_counting){
			if (Input.GetButtonDown("Fire1") || Input.GetButtonDown("Fire2")){
				if (!GetComponent<InGameMenuControl>().menu_open && !GameObject.Find ("TutorialBoard")){
					
					score_count = 0;
					score_for_level = 0;
					start_counting = true;
				}
			}
		}	
	}
	
	void FixedUpdate () {
		if (start_counting && !finish_counting){
			score_count += 2;
		}


	}
}
