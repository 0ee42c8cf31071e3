/*
 * Drives a companion cannon that trails the player and fires bursts at a boss. MoveAndUpdate,
 * called from outside each frame, eases its height toward the player and fills the slider over a
 * DELAY_TIME cooldown. During boss play it fires SHOT_COUNT shots 0.07 seconds apart, then
 * restarts the cooldown. Leaving boss play in the middle of a burst also restarts the cooldown.
 * Start hides the slider, and Init shows it and resets the burst.
 */
using UnityEngine;

public class AncientWeapon : MonoBehaviour
{
	public const int DELAY_TIME = 10;
	public const int SHOT_COUNT = 7;
	public tk2dAnimatedSprite ani;
	public const string SPRITE_NAME = "bullet";
	[HideInInspector]
	public Vector3	pos = new Vector3();
	private Transform _tran;
	private float	beforeY;
	public UISlider	slider;
	private float	nextTime = 0;
	private float	fNum;
	private int		cnt;
	private bool	isShoot;
	
	public void Start()
	{
		_tran = transform;
		beforeY = _tran.localPosition.y;
		if(slider != null)
			slider.gameObject.SetActive(false);
		nextTime = 0;
	}
	
	public void Init()
	{
		if(slider != null)
		{
			slider.gameObject.SetActive(true);
			slider.sliderValue = 0;
			nextTime = Time.time + DELAY_TIME;
		}
		cnt = 0;
		isShoot = false;
	}
	
	public void ChangeAnimation(string code)
	{
		ResourceManager.GetInstance().GetAncientSprite(code, ani, "run");
	}
	
	public void MoveAndUpdate()
	{
		if(Time.timeScale <= 0)
			return;

		if(Main.GetInstance().player.isDied)
			return;
		
		if(gameObject.activeSelf == false)
			return;
		
		if(Main.GetInstance().playStatus == Main.STATUS_GAMEOVER)
			return;
		
		if(Main.GetInstance().player.isBig)
		{
			pos.x = Main.GetInstance().player.x - 180;
			// Moves a quarter of the way to the target on each call, so from 100 toward 300 it
			// goes to 150.
			pos.y = beforeY - (beforeY - (Main.GetInstance().player.y + 210)) * 0.25f;
		
		}
		else
		{
			pos.x = Main.GetInstance().player.x - 180;
			pos.y = beforeY - (beforeY - (Main.GetInstance().player.y + 180)) * 0.25f;
		}
		
		pos.z = -10;
		
		_tran.localPosition = pos;
		
		beforeY = pos.y;
		
		if(!isShoot && nextTime > Time.time)
		{
			if(nextTime < Time.time)
				slider.sliderValue = 1;
			else
				slider.sliderValue = (DELAY_TIME - (nextTime - Time.time)) / DELAY_TIME;
		}
		if(Main.GetInstance().bossManager.GetCurrentType() == FieldBossManager.TYPE.PLAY)
		{
			if(nextTime < Time.time)
			{
				// If the boss refuses the shot, nothing is counted and the same shot is tried
				// again on the next call.
				if(Main.GetInstance().bossManager.PlayerAncientShot() == false)
					return;
				
				slider.sliderValue = 0;
				nextTime = Time.time + 0.07f;
				isShoot = true;
				cnt++;
				
				// The cannon particle appears only on the first shot of each burst and only at
				// performance level 3.
				if(Options.staticPerformanceLevel == 3 && cnt == 1)
					Main.GetInstance().CreateFieldParticle(Particle3D.TYPE.CANNON, pos.x + 30, pos.y - 50, -150);
				
				SoundManager.GetInstance().cannon.PlaySound();
				
				if(cnt >= SHOT_COUNT)
				{
					isShoot = false;
					nextTime = Time.time + DELAY_TIME;
					cnt = 0;
				}
			}
		}
		else
		{
			if(isShoot)
			{
				isShoot = false;
				nextTime = Time.time + DELAY_TIME;
				cnt = 0;
			}
		}
	}
}
