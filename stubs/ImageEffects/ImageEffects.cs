// Stand-in for Unity's Standard Assets image effects (UnityStandardAssets.ImageEffects). They are
// camera renderer effects; there is no renderer here, so each is a plain MonoBehaviour whose
// enabled flag (and EdgeDetection's sampleDist) the options set and read back.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class Antialiasing : MonoBehaviour { }

	public class DepthOfField : MonoBehaviour { }

	public class EdgeDetection : MonoBehaviour
	{
		public float sampleDist = 1f;
	}

	public class ScreenSpaceAmbientOcclusion : MonoBehaviour { }
}
