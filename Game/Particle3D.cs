/*
 * Pooled 3D particle effect whose type selects which child particle system plays. Init stops and
 * hides every system, then starts only the one at the index equal to the type value. MoveAndUpdate
 * scrolls the effect with run distance. A cannon effect also drifts at its own speed and is
 * removed 2 s after Init.
 */
using UnityEngine;

public class Particle3D : FieldObject
{ 
	private float _startX;
	private float _startDistance;	
	
	public ParticleSystem[] particles;
	
	/// <summary>
	/// Each value is also an index into particles, so the array needs an entry for every type used.
	/// </summary>
	public enum TYPE : int
	{
		CRASH = 0,
		WING_EFFECT = 1
		, RING_EFFECT = 2
		, ACCEL_END = 3
		, CANNON = 4
	
	};
	
	private TYPE c_type;
	
	private float endTime = 0f;
	
	int ranX;
	int ranY;
	
	private FieldObject _trackingObject;
	private int _trackingDX;
	private int _trackingDY;
	
	private FieldObject targetObj;

	
	public void Init(TYPE type_p, float startX_p, float startY_p, float startZ_p, float startDistance_p, FieldObject valueTarget)
	{
		c_type = type_p;
		targetObj = valueTarget;
		_startX = startX_p;
		_startDistance = startDistance_p;
		x = startX_p;
		y = startY_p;
		z = startZ_p;
		dx = 0;
		dy = 0;
		
		if( type_p == TYPE.CANNON ) {
			// Cannon effects live 2 s and drift at 300 below the current run speed.
			endTime = Time.time + 2f;
			
			dx = Main.GetInstance().GetNowSpeed() - 300;
		}
		
		_trackingObject = null;
		
		ResetScale();
		
		rotation = 0;
		RenderRotation();
		
		for(int i = 0; i < particles.Length; i++) {
			EffectManager.GetInstance().StopParticle(particles[i]);
			particles[i].gameObject.SetActive(false);
			
			
		}
		
		particle = particles[(int)type_p];

		particle.gameObject.SetActive(true);
		
		EffectManager.GetInstance().StartParticle(particle);

	}
	
	public void MoveAndUpdate(float nowDistance_p)
	{
	
		// Removal does not return, so the rest of the update still runs this frame.
		if( c_type == TYPE.CANNON && endTime < Time.time ) {
			main.effect3DFieldManager.RemoveNowSearchingObject();
		}
		
		this._startX += dx * Time.smoothDeltaTime;
		
		// This tests x from the previous frame before the new x is computed.
		if (x < -400f) {
			
			main.effect3DFieldManager.RemoveNowSearchingObject();
		}
		else if (_trackingObject != null) { 
			this.x = _trackingObject.x + _trackingDX;
			this.y = _trackingObject.y + _trackingDY;	
		} else {
			this.x = _startX - (nowDistance_p - _startDistance);
		}
	}
}
