/*
 * Steps through six tutorial canvases named Canvas_tut, then Canvas_tut2 to Canvas_tut6. Each
 * transition method plays Tut_hide on the current canvas, turns on the next canvas and plays
 * Tut_show on it. The animators are enabled after Play, so they run the requested state. The End
 * coroutines wait one second and then turn a canvas on; they do nothing unless started through
 * StartCoroutine.
 */
using UnityEngine;
using System.Collections;

public class TutorialScreens : MonoBehaviour {

	void Start () {
	}

	void Update () {
	}

	/// <summary>
	/// The first canvas name has no "1" suffix, unlike the later ones; renaming a canvas means
	/// editing both methods that refer to it.
	/// </summary>
	public void OneToTwo(){
		GameObject.Find("Canvas_tut").GetComponent<Animator>().Play("Tut_hide");
		GameObject.Find("Canvas_tut").GetComponent<Animator>().enabled = true;
		// The next canvas is turned on before its show animation plays, so it is visible while it
		// animates in.
		GameObject.Find("Canvas_tut2").GetComponent<Canvas>().enabled = true;
		GameObject.Find("Canvas_tut2").GetComponent<Animator>().Play("Tut_show");
		GameObject.Find("Canvas_tut2").GetComponent<Animator>().enabled = true;
	}
	public void TwoToThree(){
		GameObject.Find("Canvas_tut2").GetComponent<Animator>().Play("Tut_hide");
		GameObject.Find("Canvas_tut2").GetComponent<Animator>().enabled = true;
		GameObject.Find("Canvas_tut3").GetComponent<Canvas>().enabled = true;
		GameObject.Find("Canvas_tut3").GetComponent<Animator>().Play("Tut_show");
		GameObject.Find("Canvas_tut3").GetComponent<Animator>().enabled = true;
	}
	public void ThreeToFour(){
		GameObject.Find("Canvas_tut3").GetComponent<Animator>().Play("Tut_hide");
		GameObject.Find("Canvas_tut3").GetComponent<Animator>().enabled = true;
		GameObject.Find("Canvas_tut4").GetComponent<Canvas>().enabled = true;
		GameObject.Find("Canvas_tut4").GetComponent<Animator>().Play("Tut_show");
		GameObject.Find("Canvas_tut4").GetComponent<Animator>().enabled = true;
	}
	public void FourToFive(){
		GameObject.Find("Canvas_tut4").GetComponent<Animator>().Play("Tut_hide");
		GameObject.Find("Canvas_tut4").GetComponent<Animator>().enabled = true;
		GameObject.Find("Canvas_tut5").GetComponent<Canvas>().enabled = true;
		GameObject.Find("Canvas_tut5").GetComponent<Animator>().Play("Tut_show");
		GameObject.Find("Canvas_tut5").GetComponent<Animator>().enabled = true;
	}
	public void FiveToSix(){
		GameObject.Find("Canvas_tut5").GetComponent<Animator>().Play("Tut_hide");
		GameObject.Find("Canvas_tut5").GetComponent<Animator>().enabled = true;
		GameObject.Find("Canvas_tut6").GetComponent<Canvas>().enabled = true;
		GameObject.Find("Canvas_tut6").GetComponent<Animator>().Play("Tut_show");
		GameObject.Find("Canvas_tut6").GetComponent<Animator>().enabled = true;
	}
	/// <summary>
	/// WaitForSeconds uses scaled time, so this wait stalls while Time.timeScale is 0.
	/// </summary>
	public IEnumerator OneEnd(){
		yield return new WaitForSeconds(1);
		GameObject.Find("Canvas_tut").GetComponent<Canvas>().enabled = true;
	}
	public IEnumerator TwoEnd(){
		yield return new WaitForSeconds(1);
		GameObject.Find("Canvas_tut2").GetComponent<Canvas>().enabled = true;
	}
	public IEnumerator ThreeEnd(){
		yield return new WaitForSeconds(1);
		GameObject.Find("Canvas_tut3").GetComponent<Canvas>().enabled = true;
	}
	public IEnumerator FourEnd(){
		yield return new WaitForSeconds(1);
		GameObject.Find("Canvas_tut4").GetComponent<Canvas>().enabled = true;
	}
	public IEnumerator FiveEnd(){
		yield return new WaitForSeconds(1);
		GameObject.Find("Canvas_tut5").GetComponent<Canvas>().enabled = true;
	}
	public IEnumerator SixEnd(){
		yield return new WaitForSeconds(1);
		GameObject.Find("Canvas_tut6").GetComponent<Canvas>().enabled = true;
	}
}
