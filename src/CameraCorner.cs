/*
 * When selected in the editor, draws a translucent green box sized by the world scale.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraCorner : MonoBehaviour {

void OnDrawGizmosSelected()
{
	Gizmos.color = new Color(0,1,0,0.5F);
	Gizmos.DrawCube(transform.position, transform.lossyScale);
}

}
