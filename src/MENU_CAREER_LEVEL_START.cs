using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Pressing Return enables the Shadow and camera animators, which start the level-start animations;
/// before that they are presumably disabled in the scene.
/// </summary>
public class MENU_CAREER_LEVEL_START : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if(Input.GetKeyDown(KeyCode.Return))
        {
            GameObject.Find("Shadow").GetComponent<Animator>().enabled = true;
            GameObject.Find("Level_Camera").GetComponent<Animator>().enabled = true;
        }      
	}
}
