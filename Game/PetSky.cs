/*
 * Flying pet that holds a fixed x and bobs on a sine curve around y 530. SetTargetY sets dy toward
 * a target and flags the animation speed for refresh on the next frame. MoveAndUpdate does nothing
 * while time is stopped, and parks the pet at -1000 until isReady is set.
 */
using UnityEngine;

public class PetSky : PetBase
{
	public float targetY;
	
	private bool _isTargeting;
	private float _nonTargetTime;
	
	private bool _isMotionUpdated;
	
	private int flyYPosSource;
	
	protected override void FuncAwake()
	{
		base.FuncAwake();
	}
	
	// Use this for initialization
	void Start ()
	{
		baseX = 500f;
		
		targetY = y;
		
		_isMotionUpdated = false;
		
		_isTargeting = false;
		
		_nonTargetTime = Time.time;
		
		flyYPosSource = 0;
	}
	
	public void MoveAndUpdate()
	{
		if ( Time.timeScale > 0 ) {
			if ( isReady == false ) {
				x = -1000;
				y = -1000;
				return;
			} else {
				// The y set here is overwritten by the sine line below, so dy only shows through
				// the fps choice.
				y += dy;
				
				if ( _isMotionUpdated == false ) {
					_isMotionUpdated = true;
					
					if ( ani != null && ani.CurrentClip != null ) {
						if ( dy < 0 ) {
							ani.CurrentClip.fps = 20;
						} else if ( dy > 0 ) {
							ani.CurrentClip.fps = 30;
						} else {
							ani.CurrentClip.fps = 20;
						}
					}
				}
				
				x = baseX;
				
				// The phase steps 4 per frame, so the bob speed follows the frame rate.
				flyYPosSource += 4;
				y = 530f + MathDatas.Sin(flyYPosSource) * 50f;
				
				// After 3 s without a target it picks a random one from 600 to 759, since the int
				// upper bound is excluded.
				if ( _isTargeting == false && _nonTargetTime + 3f < Time.time ) {
					SetTargetY(Random.Range(600, 760), 1.0f);
				}
			}
		}
	}
	
	public void RemoveShield()
	{
		StopParticleTail(10);
	}
	
	public void SetTargetY(float y_p, float speed_p)
	{
		targetY = y_p;
		_isMotionUpdated = false;
		
		// A target equal to y stops motion and restarts the 3 s wait.
		if ( targetY < y ) {
			dy = -speed_p;
			_isTargeting = true;
		} else if ( targetY > y ) {
			dy = speed_p;
			_isTargeting = true;
		} else {
			dy = 0;
			_isTargeting = false;
			_nonTargetTime = Time.time;
		}
	}
}
