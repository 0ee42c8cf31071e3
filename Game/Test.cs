/*
 * Scrolls testBack along x from 500 to -500 at 500 units per second at z 300, then wraps back to
 * 500, so one pass takes about two seconds.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    public GameObject testBack;
    private Vector3 _backVector = new Vector3(0, 0, 300);

	// Update is called once per frame
	void Update ()
	{
		_backVector.x -= 500 * Time.smoothDeltaTime;
		if (_backVector.x < -500)
		    _backVector.x = 500;
		
		testBack.transform.localPosition = _backVector;
	}
}
