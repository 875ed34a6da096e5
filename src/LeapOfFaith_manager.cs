/*
 * Declares an empty component with no fields or behavior.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeapOfFaith_manager : MonoBehaviour
{
}
