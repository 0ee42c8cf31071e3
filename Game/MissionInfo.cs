/*
 * Empty component whose only member is a parameterless constructor.
 */
using UnityEngine;

public class MissionInfo : MonoBehaviour
{
	public MissionInfo(){}
}
