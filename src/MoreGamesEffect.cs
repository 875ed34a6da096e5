/*
 * Swaps this object's UI Text color between C_over and C_normal when SelectText or DeselectText is
 * called.
 */
using UnityEngine;

public class MoreGamesEffect : MonoBehaviour
{
	public Color C_normal;
	public Color C_over;

	void Start()
	{

	}

	void Update()
	{
		
	}

	public void SelectText()
    {
		gameObject.GetComponent<UnityEngine.UI.Text>().color = C_over;
	}

	public void DeselectText()
	{
		gameObject.GetComponent<UnityEngine.UI.Text>().color = C_normal;
	}
}
