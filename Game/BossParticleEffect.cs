/*
 * A pooled particle effect that either follows a hit target or drifts with the scrolling field.
 * Init picks the particles entry whose index equals the TYPE value, so the array order must match
 * the enum. It also sets a lifetime and a horizontal speed derived from the current run speed.
 * MoveAndUpdate removes the effect through the manager's RemoveNowSearchingObject, which acts on
 * the entry at the manager's current search index.
 */
using UnityEngine;

public class BossParticleEffect : FieldObject
{
	public enum TYPE
	{
		BOSS_HIT		= 0,
		BOSS_HIT_CRITICAL,
		ICE_LAND,
		POISON_LAND,
	}
	
	private float _startX;
	private float _startDistance;
	
	private FieldObject _trackingObject;
	private int _trackingDX;
	private int _trackingDY;

	public ParticleSystem[] particles;
	
	private TYPE c_type;
	private float endTime;

    int ranX = 0;
    int ranY = 0;

	FieldObject targetObj;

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

		// Random.Range with ints excludes 100, so the later offsets ranX - 50 fall in -50..49
		// around the target's body center.
		if(type_p == TYPE.BOSS_HIT || type_p == TYPE.BOSS_HIT_CRITICAL)
		{
			ranX = UnityEngine.Random.Range(0, 100);
			ranY = UnityEngine.Random.Range(0, 100);
		}

		if(type_p == TYPE.BOSS_HIT || type_p == TYPE.BOSS_HIT_CRITICAL) 
        {
			endTime = UnityEngine.Time.time + 2.0f;
			// Hit effects live 2 seconds and drift at run speed minus 300, so a speed of 1000
			// gives dx 700.
			dx = (Main.GetInstance().GetNowSpeed() - 300);
		}
        else if(type_p == TYPE.ICE_LAND || type_p == TYPE.POISON_LAND)
        {
            endTime = UnityEngine.Time.time + 0.8f;
            dx = (Main.GetInstance().GetNowSpeed() - 800);
        }

		_trackingObject = null;

		ResetScale();

		rotation = 0;
		RenderRotation();

		for (int i=0; i<particles.Length; i++)
		{
			EffectManager.GetInstance().StopParticle(particles[i]);
			particles[i].gameObject.SetActive(false);
		}
		
		particle = particles[(int)type_p];
		particle.gameObject.SetActive(true);
		EffectManager.GetInstance().StartParticle(particle);
	}
	
	public void MoveAndUpdate(float nowDistance_p)
	{
		if(this.c_type == TYPE.BOSS_HIT || this.c_type == TYPE.BOSS_HIT_CRITICAL ||
            this.c_type == TYPE.ICE_LAND || this.c_type == TYPE.POISON_LAND) 
        {
            if (endTime < UnityEngine.Time.time)
            {
                main.effectBossManager.RemoveNowSearchingObject();
            }
        }

		if(this.c_type == TYPE.BOSS_HIT || this.c_type == TYPE.BOSS_HIT_CRITICAL)
        {
			if(targetObj != null)
            {
				x = targetObj.body_center_x + ( ranX - 50 );
				y = targetObj.body_center_y + ( ranY - 50 );
				RenderPosition();
			}

			// Hit effects are removed once they leave -200..1300 horizontally or -200..700
			// vertically.
			if(x < -200 || x > 1300 || y < -200 || y > 700) 
			{
				main.effectBossManager.RemoveNowSearchingObject();
			}
			return;
		}

		// x is recomputed last, so the -400 check below tests the x from the previous call. For
		// example, _startX 500 with 300 distance travelled since spawn gives x 200.
		_startX += dx * UnityEngine.Time.smoothDeltaTime;
		
		if(x < -400) // 400 파티클 길이 반영
        {
			main.effectBossManager.RemoveNowSearchingObject();
			return;
		}
		
		if(_trackingObject != null) 
        {
			x = _trackingObject.x + _trackingDX;
			y = _trackingObject.y + _trackingDY;
			return;
		}
		
		x = _startX - (nowDistance_p - _startDistance);
	}
}
