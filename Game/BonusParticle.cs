/*
 * Moves a trail-rendered sprite in local space each time an outside caller runs UpdateEffect.
 * StartEffect places it, randomizes its speed, heading and turn line, and may delay the start via
 * Invoke. It flies straight until x passes the turn line, then steers toward a fixed target, snaps
 * there and is parked off screen 0.3 s later.
 */
using System;
using UnityEngine;

public class BonusParticle : MonoBehaviour
{
	public TrailRenderer trailRenderer;

	public bool isBonusEffect;

	private Vector3 _bonusEffectVector = default(Vector3);

	private Vector3 _bonusEffectTargetVector = default(Vector3);

	private bool _isDelay;

	private float _bonusAngle;

	private float _deltaAngle;

	private float _bonusSpeed;

	private bool _isBonusEffectModeReturn;

	private int _limitTurnLine;

	public void StartEffect(float startX_p, float startY_p, float delayTime_p)
	{
		// Zero trail time avoids a streak from the old position to the new start; UpdateEffect
		// restores 0.2 on the first moving frame.
		trailRenderer.time = 0f;
		_bonusEffectVector.x = startX_p;
		_bonusEffectVector.y = startY_p;
		_bonusEffectVector.z = base.gameObject.transform.localPosition.z;
		base.gameObject.transform.localPosition = _bonusEffectVector;
		_bonusEffectTargetVector.x = 150f;
		_bonusEffectTargetVector.y = 670f;
		_bonusEffectTargetVector.z = _bonusEffectVector.z;
		isBonusEffect = true;
		_bonusSpeed = UnityEngine.Random.Range(900, 1001);
		_bonusAngle = UnityEngine.Random.Range(0, 30);
		_isBonusEffectModeReturn = false;
		_limitTurnLine = UnityEngine.Random.Range(300, 400);
		_isDelay = true;
		if (delayTime_p <= 0f)
		{
			EndDelay();
		}
		else
		{
			Invoke("EndDelay", delayTime_p);
		}
	}

	private void EndDelay()
	{
		_isDelay = false;
	}

	public void UpdateEffect()
	{
		if (!isBonusEffect || _isDelay)
		{
			return;
		}
		if (trailRenderer.time == 0f)
		{
			trailRenderer.time = 0.2f;
		}
		if (_bonusEffectVector.x > (float)_limitTurnLine)
		{
			_isBonusEffectModeReturn = true;
		}
		if (_isBonusEffectModeReturn)
		{
			// Atan2 times 57.29578 gives degrees. A gap of 180 or more shifts the target by 360 so
			// the turn takes the short way: angle 20 and target -170 give a gap of -190, the
			// target becomes 190, and the angle moves 30% toward it, to 71.
			float targetAngle = Mathf.Atan2(_bonusEffectTargetVector.y - _bonusEffectVector.y, _bonusEffectTargetVector.x - _bonusEffectVector.x) * 57.29578f;
			float angleDiff = targetAngle - _bonusAngle;
			if (Mathf.Abs(angleDiff) >= 180f)
			{
				if (angleDiff < 0f)
				{
					targetAngle += 360f;
				}
				else if (angleDiff > 0f)
				{
					targetAngle -= 360f;
				}
			}
			_bonusAngle += (targetAngle - _bonusAngle) * 0.3f;
		}
		float velocityX = MathDatas.Cos((int)_bonusAngle) * _bonusSpeed;
		float velocityY = MathDatas.Sin((int)_bonusAngle) * _bonusSpeed;
		_bonusEffectVector.x += velocityX * Time.deltaTime;
		_bonusEffectVector.y += velocityY * Time.deltaTime;
		base.gameObject.transform.localPosition = _bonusEffectVector;
		_bonusSpeed += 100f;
		// Arrival is when the target lies within one step at the current speed, and that speed
		// grows by 100 per call.
		if (_isBonusEffectModeReturn && Vector3.Distance(_bonusEffectTargetVector, _bonusEffectVector) < _bonusSpeed * Time.deltaTime)
		{
			base.gameObject.transform.localPosition = _bonusEffectTargetVector;
			Invoke("RemoveFromScreen", 0.3f);
			isBonusEffect = false;
		}
		else if (_bonusEffectVector.x < -150f || _bonusEffectVector.x > 1127f || _bonusEffectVector.y < -100f || _bonusEffectVector.y > 760f)
		{
			base.gameObject.transform.localPosition = _bonusEffectTargetVector;
			Invoke("RemoveFromScreen", 0.3f);
			isBonusEffect = false;
		}
	}

	private void RemoveFromScreen()
	{
		trailRenderer.time = 0f;
		_bonusEffectVector.x = -1000f;
		_bonusEffectVector.y = -1000f;
		base.gameObject.transform.localPosition = _bonusEffectVector;
	}
}
