/*
 * Hides every assigned mask sprite at startup and stores this object's Camera in the static cam
 * field for other code.
 */
using UnityEngine;

public class UIClearCamera : MonoBehaviour {

	public UISprite[] uimask;
	
	public static Camera cam;

	// Use this for initialization
	void Start () {
		
		for(int i=0; i<uimask.Length; ++i)
		{
			uimask[i].gameObject.SetActive (false);
		}
		cam = gameObject.GetComponent<Camera>();
	}
}
