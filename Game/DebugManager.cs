// The debug switches of a development build.
using UnityEngine;

/// <summary>
/// Scene singleton; GetInstance is null before Awake. Both switches start off: bAdventureTest lets
/// the adventure screens skip their locks for testing, bSpeedControl turns on FPSDisplay's time
/// controls.
/// </summary>
public class DebugManager : MonoBehaviour
{
	private static DebugManager instance;

	public bool bAdventureTest;
	public bool bSpeedControl;

	public static DebugManager GetInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}
}
