using UnityEngine;

public class ButtonSounds : MonoBehaviour {

// Use this for initialization
void Start ()
{
}

// Update is called once per frame
void Update ()
{
}

/// <summary>
/// Each sound needs a scene object with that exact name and an AudioSource.
/// </summary>
public void MouseOverButton ()
{
GameObject.Find("SFX-buttonover").GetComponent <AudioSource> ().Play();
}
	
public void MouseClickButton ()
{
GameObject.Find("SFX-buttonclick").GetComponent <AudioSource> ().Play();
}

}
