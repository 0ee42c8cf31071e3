// The prefabs the run copies at play time that no pool owns.
using UnityEngine;

/// <summary>
/// Scene singleton; GetInstance is null before Awake. flyCoin is the wing pair a flying coin gets.
/// </summary>
public class PrefabManager : MonoBehaviour
{
	private static PrefabManager instance;

	public FlyCoin flyCoin;

	public static PrefabManager GetInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}
}
