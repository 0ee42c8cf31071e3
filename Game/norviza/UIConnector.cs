/*
 * Declares an empty component with no fields or methods.
 */
using UnityEngine;

namespace norviza
{
	public class UIConnector : MonoBehaviour
	{
	}
}
