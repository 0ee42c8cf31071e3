/*
 * Runs a drifting cloud enemy that drops two objects shortly after it appears and can be popped or
 * hit like other hazards. Init arms the drop timer. MoveAndUpdate scrolls the cloud by run
 * distance, settles magnet, dash and body contact, then calls CheckDropObject every frame.
 * CheckDropObject emits at most one volt fireball, with coins otherwise. Die runs once per use and
 * removes the cloud.
 */
using UnityEngine;

public class OddCloud : FieldObject
{
	/// <summary>
	/// Used both as the cloud's z and as its drift speed. Dropped objects copy it so they move with
	/// the cloud.
	/// </summary>
	public const float EVT_MOD_DOWN_X = 250;
	
	private float _startX;
	private float _startDistance;	
	public bool isChecked;
	public bool isDied;
	
	private int createWeapon;
	private float weaponTime;
	
	private Coin tmpCoin;
	private Fireball tmpFire;
	
	private bool isFire;
	
	private const float dropSpeed1 = -450;
	private const float dropSpeed2 = -350;
	private float dropSpeed;
	
	private int ran;
	
	public void Init(float startX_p, float startDistance_p)
	{
		isDied = false;
		// Counts drops. Values 1 and 2 drop and anything above 2 stops, so each cloud drops
		// exactly twice. The first drop comes 0.2 s after Init.
		createWeapon = 1;
		z = EVT_MOD_DOWN_X;
		_startX = startX_p;
		_startDistance = startDistance_p;
		isChecked = false;
		
		// Turning the particle object off and on again restarts it for this reuse.
		animatorParticle.gameObject.SetActive(false);
		animatorParticle.gameObject.SetActive(true);
		
		isFire = false;

		createWeapon = 1;
		weaponTime = Time.time + 0.2f;
	}
	
	public void MoveAndUpdate(float nowDistance_p)
	{
		// STATUS_GAMEOVER stops the cloud's own drift so it only scrolls.
		if (main.playStatus == Main.STATUS_GAMEOVER) {
			dx = 0;
		}
		else {
			dx = EVT_MOD_DOWN_X;
		}
		
		_startDistance += dx*Time.smoothDeltaTime;
		x = _startX - (nowDistance_p - _startDistance);
		
		if (x < -300 ) {
            main.oddCloudFieldManager.RemoveNowSearchingObject();
		} else if ( main.itemStatusManager.CheckSkillMagnet(ref x) == true ) {
			main.CreateFieldLollipop(x, y, false);
			
			isChecked = true;
			isDied = true;
			
			Effect effect = main.CreateFieldEffect("pop", x + 20,y + 50);
			effect.dx = main.player.speed;
			x = -1000f;
			main.oddCloudFieldManager.RemoveNowSearchingObject();
			
			
		} else if ( (main.itemStatusManager.isStartBooster == true || main.player.isDash == true ) && x < main.player.x ) {
			isChecked = true;
			
			Effect effect = main.CreateFieldEffect("pop", x + 20,y + 50);
			effect.dx = main.player.speed;
			
			this.Die();
		} else {
			
			if ( main.player.isBig == true ) {
				main.player.SetBodyIndex(1);
			}
			if ( main.isAllKilling == true ) {
				
				this.Die();
				
			}
			else if ( ( main.itemStatusManager.isGhostOn == false && main.itemStatusManager.isShadowDashOn == false  || (main.itemStatusManager.isBombOn == true) ) &&
				main.player.isLastBoosting == false) {
				// Box overlap with y growing upward.
				if ( body_left < main.player.body_right && main.player.body_left < body_right &&
					main.player.body_top > body_bottom && body_top > main.player.body_bottom ) 
				{
					if ( main.player.CanDie() == true ) {
						if ( main.player.isDashAttack == true || main.player.isRollingAttack == true ) {
							this.Die();
						} else if ( main.player.StartBreath() == false ) {
							// A hurdle defence charge is used before the shield, and then the
							// counter display refreshes.
							if (main.player.defanceHurdleCount > 0) {
								main.player.defanceHurdleCount --;
								main.player.updateHurdleCount();
								
								this.Die();
								
							} else if ( main.itemStatusManager.isShieldOn == true ) {
								main.itemStatusManager.StopShield();
								
								main.player.Press();
								
								this.Die();
								
							} else {
								this.Die();
								
								GameData.number_TryPlayerDie ++;
								main.player.Die();
							}
						}
						
					} else {
						this.Die();
					}
				}
			}
			
			main.player.SetBodyIndex(0);
		}
		
		
		// Drops are checked on every path, including after the cloud has died this frame.
		CheckDropObject();
	}
	
	private void CheckDropObject()
	{
		if ( createWeapon > 2 ) {
			return;
		}
		
		if ( Time.time > weaponTime ) {
			if ( createWeapon == 1 ) {
				// Faster runs give a steeper fall. At speed 1300 the drop speed is -450; at 900 it
				// is -450 + 200 = -250.
				dropSpeed = dropSpeed1 + (1300f - main.GetNowSpeed())*0.5f;
			}
			
			// Roll 1..100. Values of 51 or more give a fireball if none has dropped yet, so at
			// most one fireball falls. Otherwise a coin drops, using type 11 for rolls of 1 or 2
			// and type 21 for the rest.
			ran = Random.Range(1,101);
			SoundManager.GetInstance().oddcloud.PlaySound();
			if ( isFire == false && ran >= 51 ) {
				tmpFire = main.fireballFieldManager.GetNewObject();
				tmpFire.x = x + 20;
				
				// After Init, the fireball's y and dx are overwritten and it is restyled as a volt
				// with body index 1.
				tmpFire.Init(tmpFire.x, main.distance, false, dropSpeed, 0, -500, false, true);
				
				tmpFire.y = y + 20;
				tmpFire.dx = EVT_MOD_DOWN_X;
				tmpFire.ani.gameObject.SetActive(true);
				tmpFire.ani.Play("volt");
				
				tmpFire.isVolt = true;
				
				tmpFire.z = z + 10;
				tmpFire.SetBodyIndex(1);
				
				for(int i = 0; i < tmpFire.fireballs.Length; i++  ) {
					tmpFire.fireballs[i].Stop();
					
					// At level 3 only fireball particle 2 is shown and played; at other levels all
					// are hidden.
					if(Options.staticPerformanceLevel == 3){
						if(i != 2){
							tmpFire.fireballs[i].gameObject.SetActive(false);
						}
						
						if(i == 2){
							tmpFire.fireballs[i].gameObject.SetActive(true);
							tmpFire.fireballs[i].Play();
						}

					} else {
						tmpFire.fireballs[i].gameObject.SetActive(false);
					}
				}
				
				isFire = true;
				
			} else {
				tmpCoin = main.coinFieldManager.GetNewObject();
				if ( ran <= 2 ) {
					tmpCoin.Init(11, x, y, main.distance);
				} else {
					tmpCoin.Init(21, x, y, main.distance);
				}

				
				tmpCoin.x = x;
				tmpCoin.y = y;
				tmpCoin.speedX = EVT_MOD_DOWN_X;
				tmpCoin.dropY = dropSpeed;
				
				tmpCoin.RenderPosition();
				
				tmpCoin.RenderPosition();
			}
			weaponTime = Time.time + 0.45f;
			
			if ( createWeapon == 1 ) {
				// The second drop falls slower. At speed 900 it is -350 + 200 = -150.
				dropSpeed = dropSpeed2 + (1300f - main.GetNowSpeed())*0.5f;
			}
			createWeapon++;
		}
	}
	
	/// <summary>
	/// The isDied guard makes scoring and removal happen only once per use.
	/// </summary>
	private void Die()
	{
		if ( isDied == true ) {
			return;
		}
		
		isChecked = true;
		isDied = true;
		
		int tmpscore = 50;

		GameData.AddScore(tmpscore);
		GameData.AddScoreRuneStoneBonus(tmpscore, "RSTA3");
		
		float tmpFloat = PlayerInfo.GetInstance().GetBonusMonsterScoreScale();

		if (tmpFloat > 1) {
			// Bonus is the scale minus 1 times the score, as in Iceball.
			GameData.AddBonus( (int)((tmpFloat - 1) * tmpscore) );
			
			main.CreateFieldLabel("+" + tmpscore, x - 200f, y - 50f, "*" + tmpFloat);
			GameData.AddScoreRuneStoneBonus((int)((tmpFloat - 1) * tmpscore), "RSTA3");
		} else {
			main.CreateFieldLabel("+" + tmpscore, x - 200f, y - 50f);
		}
		
		Effect effect = main.CreateFieldEffect("pop", x - 200f,y +200);
		effect.dx = main.player.speed;
		
		// x = -1000 moves the cloud off-screen as it is handed back.
		x = -1000f;
		main.oddCloudFieldManager.RemoveNowSearchingObject();
	}
}
