using UnityEngine;

/// <summary>
/// Plays this object's AudioSource once when the object starts.
/// </summary>
public class AudioPlay : MonoBehaviour {

// Use this for initialization
void Start () {
		gameObject.GetComponent <AudioSource> ().Play();
}

// Update is called once per frame
void Update () {

}

}
