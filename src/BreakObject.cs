/*
 * Takes hits only from objects named H1 or H2: each one spawns particles and lowers hits, the last
 * one frees the rigidbody and plays the break sound, and earlier ones flash the color and block
 * further hits for 0.3 seconds.
 */
using UnityEngine;
using System.Collections;

public class BreakObject : MonoBehaviour {

public Transform particles;
public int hits = 3;
public bool can_hit = true;

public bool change_color;
public Color FromColor;
public Color ToColor;
public Color CurrentColor;
public float ColorFloat;


// Use this for initialization
void Start ()
{
}

void FixedUpdate()
{
	if(change_color){
		CurrentColor = Color.Lerp(FromColor, ToColor, ColorFloat );
		gameObject.GetComponent <Renderer> ().material.color = CurrentColor;
		ColorFloat = ColorFloat + 0.05F;
		// ColorFloat rises 0.05 per fixed step, so the fade from FromColor to ToColor takes about
		// 20 steps before it stops and resets.
		if(ColorFloat >= 1){
			change_color = false;
			ColorFloat = 0;
		}
	}
}

void OnCollisionEnter (Collision other)
{
    if (can_hit == true)
    {
       if(other.gameObject.name == "H1" || other.gameObject.name == "H2")
        {
			Instantiate(particles, transform.position, transform.rotation);
			hits = hits - 1;
			if(hits <= 0){
				gameObject.GetComponent <Rigidbody> ().isKinematic = false;
				can_hit = false;
				GameObject.Find("SFX-woodbreak").GetComponent <AudioSource> ().Play();
			} else{
				change_color = true;
				gameObject.GetComponent <Renderer> ().material.color = FromColor;
				can_hit = false;
				StartCoroutine(WaitBetweenHits());
				GameObject.Find("SFX-woodhit").GetComponent <AudioSource> ().Play();
			}
        }
    }
    }

IEnumerator WaitBetweenHits()
{
		yield return new WaitForSeconds(0.3F);
		can_hit = true;
}


}
