using UnityEngine;

/// <summary>
/// Empty Unity behaviour with no Start or Update logic.
/// </summary>
public class NewBehaviourScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
