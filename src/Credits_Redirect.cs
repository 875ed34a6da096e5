/*
 * Opens whatever address a UI event passes in.
 */
using UnityEngine;

public class Credits_Redirect : MonoBehaviour {

	void Start () {
		
	}

	void Update () {
	
	}
	public void OpenPage(string my_string){
		Application.OpenURL(my_string);
	}
}
