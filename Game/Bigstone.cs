/*
 * Simulates a rolling boulder that travels over the map terrain and collides with the player. Init
 * drops it from y 1000 with a horizontal speed. MoveAndUpdate takes the current run distance and
 * rolls the stone. It uses getCurrentIndex to find the land tile underneath, lands the stone on
 * the interpolated ground or a foothold, and settles contact with the player once, guarded by
 * isChecked. Die awards score and effects. Every exit path sends the stone off screen and tells
 * bigstoneFieldManager to remove it.
 */
using UnityEngine;

public class Bigstone : FieldObject
{
	private int		lastIndex = -1;
	private const string	pop = "pop";
	private const string	damage = "damage";
	private Xint		_monsterScore = 50;

	private float		_startX;
	private float		_startDistance;
	private int			_addedScore;
	
	public bool			isChecked;
	public bool			isPressable;
	public bool			isAlarmed;
	

	private int			currentLandIndex;
	private float		currentLandRate;
	private float		landY;
	private float		footY;
	
	private int			searchIndex;
	private float		lastLandY;
	private float		nextLandY;
	private float		lastGap;
	
	public	GameObject	spriteGO;
	private Transform	tranSpr;
	
	public void Init(float startX_p, float startDistance_p, float speedX = -500)
	{		
		z = 250;
		
		_startX = startX_p;
		_startDistance = startDistance_p;
		
		isChecked = false;
		isAlarmed = false;
		
		dx = speedX;
		y = 1000;
		dy = 0;
		isAir.Set(true);
		ani.gameObject.SetActive(true);
		ani.Play("bigstone");
		
		lastIndex = -1;
		
		if(spriteGO != null && tranSpr == null)
			tranSpr = spriteGO.transform;
		
		if(Options.staticPerformanceLevel == 3)
		{
			EffectManager.GetInstance().StartParticle(particle);
			EffectManager.GetInstance().StartParticle(particle2);
		}
		else
		{
			EffectManager.GetInstance().StopParticle(particle);
			EffectManager.GetInstance().StopParticle(particle2);
		}
		
		SoundManager.GetInstance().stone.PlaySound();
	}
	
	private static float popEffectLockTime = 0;
	
	public void MoveAndUpdate(float nowDistance_p)
	{
		if(dx < 0)
			tranSpr.Rotate(Vector3.forward, Time.smoothDeltaTime * 180);
		else
			tranSpr.Rotate(Vector3.back, Time.smoothDeltaTime * 180);
		
		// Shifting _startDistance by dx makes the stone travel relative to the map, so at dx -500
		// it closes on the player 500 units per second faster than the scenery.
		_startDistance += dx * Time.smoothDeltaTime;
		lastX = x;
		x = _startX - (nowDistance_p - _startDistance);
		
		getCurrentIndex();
		if(currentLandIndex > 0)
		{
			// The rate runs from 0 to 79 across the tile, with 39.5 at its centre. Past the
			// centre, heights blend toward the next tile, and before it toward the previous one.
			// The last tile uses its own height so the index stays inside lands.
			if(currentLandRate > 39.5f && currentLandIndex + 1 >= main.lands.Length)
			{
				footY = main.curvedMapFootHoldData[(int)main.mapStartIndex + currentLandIndex][1];
				landY = main.lands[currentLandIndex].y;
			}
			else if(currentLandRate > 39.5f)
			{
				// For example, rate 59.5 takes 20 / _tileWidth of the step from this tile's height
				// to the next tile's height.
				footY = (main.curvedMapFootHoldData[(int)main.mapStartIndex + currentLandIndex + 1][1] - main.curvedMapFootHoldData[(int)main.mapStartIndex + currentLandIndex][1]) * ((currentLandRate - 39.5f) / Main._tileWidth) + main.curvedMapFootHoldData[(int)main.mapStartIndex + currentLandIndex][1];
				landY = (main.lands[currentLandIndex + 1].y - main.lands[currentLandIndex].y) * ((currentLandRate - 39.5f) / Main._tileWidth) + main.lands[currentLandIndex].y;
			}
			else
			{
				footY = (main.curvedMapFootHoldData[(int)main.mapStartIndex + currentLandIndex - 1][1] - main.curvedMapFootHoldData[(int)main.mapStartIndex + currentLandIndex][1]) * ((39.5f - currentLandRate) / Main._tileWidth) + main.curvedMapFootHoldData[(int)main.mapStartIndex + currentLandIndex][1];
				landY = (main.lands[currentLandIndex - 1].y - main.lands[currentLandIndex].y) * ((39.5f - currentLandRate) / Main._tileWidth) + main.lands[currentLandIndex].y;
			}
			
			nextLandY = main.lands[currentLandIndex - 1].y;
			
			lastGap = lastLandY - landY;
		}
		else
		{
			// At index 0 the previous ground height is reused.
			landY = lastLandY;
		}
		
		if(isAlarmed == false && x < 1600)
		{
			isAlarmed = true;
		}
		
		if(x > -300)
		{
			if(currentLandIndex > 19 || lastY < 0)
				lastY = y;
			
			// The stone counts as airborne when its bottom is above the ground or there is no
			// ground; otherwise it snaps to 40 above the land.
			isAir.Set(body_bottom > landY || landY <= 0);
			if(isAir == false)
			{
				dy = 0;
				y = landY + 40;
			}
			else if(lastY >= footY && y <= footY + 40 && footY > 0 && y < footY + 40 && footY + 40 - y > 0 && footY + 40 - y < 70)
			{
				isAir.Set(false);
				dy = 0;
				y = footY + 40;
			}
		}
		
		// Stones moving right ignore the terrain and ride the boss manager's fixed height.
		if( dx > 0 )
			y = Main.GetInstance().bossManager.bigStoneLand;
		
		if(	x < -500 || y < -250 || x > 3000)
		{
			main.bigstoneFieldManager.RemoveNowSearchingObject();
			SoundManager.GetInstance().stone.Stop();
		}
		
		else if(isChecked == false)
		{
			if(main.itemStatusManager.CheckSkillMagnet(ref x))
			{
				main.CreateFieldLollipop(x, y, false);
				
				isChecked = true;
				main.CreateFieldEffect(pop, x + 20, y - 90).dx = main.player.speed;
				x = -1000;
				main.bigstoneFieldManager.RemoveNowSearchingObject();
				SoundManager.GetInstance().stone.Stop();
			}
			else if((main.itemStatusManager.isStartBooster || main.player.isDash) && x < main.player.x)
			{
				isChecked = true;
				main.CreateFieldEffect(pop, x + 20, y - 90).dx = main.player.speed;
				Die();
			}
			else
			{
				// Big players are tested with body index 1, and body index 0 is set after the
				// checks.
				if(main.player.isBig == true)
				{
					main.player.SetBodyIndex(1);
				}
				
				if(main.isAllKilling == true)
				{
					Die();
				}
				else if((!main.itemStatusManager.isGhostOn) && !main.player.isLastBoosting && body_left < main.player.body_right && main.player.body_left < body_right)
				{
					if(body_top > main.player.body_bottom && main.player.body_top > body_bottom)
					{
					if (main.player.CanDie())
					{
						// Protections are used in this order, each consuming one charge or shield
						// and destroying the stone. Shadow dash leaves both the player and the
						// stone alive. Only when none is left does the player die.
						if(!main.player.StartBreath())
						{
							if (main.itemStatusManager.isShadowDashOn == true)
							{
							}
							else if (main.player.bossshieldCount > 0 && main.bossManager.IsTypePlay())
							{
								main.itemStatusManager.StopBossshield();
								Die();
							}
							else if (main.player.defanceBigstoneCount > 0)
							{
								main.player.defanceBigstoneCount--;
								main.player.updateBigStoneCount();
								Die();
							}
							else if (main.player.defanceHurdleCount > 0)
							{
								main.player.defanceHurdleCount--;
								main.player.updateHurdleCount();
								Die();
							}
							else if (main.itemStatusManager.isShieldOn == true)
							{
								main.itemStatusManager.StopShield();
								
								main.player.Press();
								Die();
							}
							else
							{
								if(main.player.isDied == false)
								{
									PlayerInfo.GetInstance().WriteLog("LOG_DIE_BIGSTONE", GameData.GetDistance());
								}
								
								main.player.Die();
							}
						}
					}
					else
					{
						// A player that cannot die breaks the stone instead.
						Die();
					}
					}
				}
				
				main.player.SetBodyIndex(0);
			}
		}
		
		lastIndex = currentLandIndex;
		lastLandY = landY;
		
		lastY = y;
	}
	
	private void getCurrentIndex()
	{
		// The search starts from the last matched tile, or from the last land tile on the first
		// call, and only walks toward lower indices. With no match, currentLandIndex and
		// currentLandRate keep their old values.
		if(lastIndex < 0)
			lastIndex = main.lands.Length - 1;
		
		searchIndex = lastIndex;
		while(searchIndex >= 0)
		{
			if(x < main.lands[searchIndex].x + 39.5f && x >= main.lands[searchIndex].x - 39.5f)
			{
				currentLandIndex = searchIndex;
				currentLandRate = 39.5f - (main.lands[searchIndex].x - x);
				break;
			}
			searchIndex--;
		}
	}
	
	private void Die()
	{
		isChecked = true;
		
		// popEffectLockTime is static, so at performance level 1 every stone shares one
		// half-second throttle on the damage effect and sound.
		if(popEffectLockTime < Time.time)
		{
			main.CreateFieldEffect(damage, x - 70, y + 20);
			SoundManager.GetInstance().explosion.PlaySound(true);
			
			if(Options.staticPerformanceLevel == 1)
				popEffectLockTime = Time.time + 0.5f;
		}
		
		// Clans runs remove the stone without scoring.
		if(main.m_runType == Main.RUNTYPE.CLANS)
		{
			x = -1000;
			main.bigstoneFieldManager.RemoveNowSearchingObject();
			SoundManager.GetInstance().stone.Stop();
			
			return;
		}
		
		int addedScore = (int)_monsterScore + (int)PlayerInfo.GetInstance().GetSettingAccessoryNowCharGradeA(false).bigStoneScore;
		GameData.AddScore(addedScore, false);
		GameData.AddScoreRuneStoneBonus(addedScore, "RSTA3", true);
		
		float	fTemp = PlayerInfo.GetInstance().GetBonusMonsterScoreScale();
		if(fTemp > 1)
		{
			GameData.AddBonus((int)((fTemp - 1) * addedScore));
			main.CreateFieldLabel("+" + addedScore, body_center_x, body_center_y, "*" + fTemp);
			GameData.AddScoreRuneStoneBonus((int)((fTemp - 1) * addedScore), "RSTA3", true);
		}
		else
		{
			main.CreateFieldLabel("+" + addedScore, body_center_x, body_center_y);
		}
		
		if(PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_BigStoneTornadoDelCreateFlyCoin)
		{
			main.CreateFieldWingCoin(x, y, 30);
		}
		
		x = -1000;
		main.bigstoneFieldManager.RemoveNowSearchingObject();
		SoundManager.GetInstance().stone.Stop();
	}
}
