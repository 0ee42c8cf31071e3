/*
 * Interpolates the Euler angles themselves, not quaternions, so rotations spanning 360 degrees or
 * more are kept.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Tween/360Rotation")]
public class MyTweenRotation : TweenRotation
{
	/// <summary>
	/// Vector3.Slerp treats the angle triples as vectors. For example, from (0,0,0) to (0,720,0) at
	/// factor 0.5 gives (0,360,0), so the object turns through full circles and does not take the
	/// shortest quaternion path.
	/// </summary>
	protected override void OnUpdate(float factor, bool isFinished)
	{
		cachedTransform.localRotation = Quaternion.Euler(Vector3.Slerp(from, to, factor));
	}
}
