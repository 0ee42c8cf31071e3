/*
 * Caches its Transform in Awake so Scale can set an equal x and y local scale without looking it
 * up on each call.
 */
using UnityEngine;

public class FlyCoin : MonoBehaviour
{
	public Animation[] wingAnimations;
	public UISprite[] spWing;

	float _defaultScale;
	Transform _transform;

	Vector3 scaleVec = new Vector3();
	void Awake()
	{
		_transform = gameObject.transform;
	}

	public void Scale(float scale_p)
	{
		scaleVec.x = scaleVec.y = scale_p;
		_transform.localScale = scaleVec;
	}
}
