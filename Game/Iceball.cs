/*
 * Moves an iceball hazard across the field, settles its contact with the player each frame, and
 * pays out score when it is destroyed. Init resets per-use state, picks a rotation from rot, drop
 * and speed, and chooses between the animated sprite and the particle systems by size and
 * performance level. MoveAndUpdate is called every frame with the current run distance. It derives
 * x from the start point and the distance travelled, then removes the iceball off-screen, pops it
 * by magnet or dash, or tests its box against the player's. Die awards score, except in clan runs,
 * and hands the object back through RemoveNowSearchingObject.
 */
using UnityEngine;

public class Iceball : FieldObject
{ 
	private float _startX;
	private float _startDistance;	
	public bool isChecked;
	public bool isPressable;
	public bool isAlarmed;
	public ParticleSystem[] iceballs;
	
	/// <summary>
	/// Field used as the loop counter in every particle loop of Init.
	/// </summary>
	private int Init_i;
	
	private bool isBig = false;
	private float dropY;
	
	private float _tmpFloat;
	
	private Vector3 scaleBig = new Vector3(2f,2f,1f);

	/// <summary>
	/// Static, so all iceballs share it. At performance level 1, a death effect blocks further
	/// damage effects and explosion sounds from any iceball for 0.5 s.
	/// </summary>
	private static float popEffectLockTime = 0;
	
	/// <summary>
	/// MoveAndUpdate sets this false on entry and true on exit. Finding it already false on entry
	/// means the previous call never reached its end, which triggers SetCheater. It starts true, so
	/// the first call passes.
	/// </summary>
	private Xbool2 isCompleteProcess = new Xbool2(true);

	/// <summary>
	/// Base score for a kill. Init resets it to 50 and raises it to 2200 for a big iceball.
	/// </summary>
	private Xint _monsterScore = (Xint)50;
	private Xint _tempmonsterScore = (Xint)50;
	
	
	/// <summary>
	/// rot overrides the computed rotation, speed becomes dx, and drop becomes a vertical speed per
	/// second.
	/// </summary>
	public void Init(float startX_p, float startDistance_p, bool big = false, float drop = 0.0f, float rot = 0.0f, float speed = -500, bool isSound = true)
	{
		_monsterScore = (Xint) 50;

		z = 250f;
		_startX = startX_p;
		_startDistance = startDistance_p;
		isChecked = false;
		isAlarmed = false;
		isBig = big;
		
		dx = speed;
		dropY = drop;
		
		ani.Play("iceball");

		if ( isSound ){
			SoundManager.GetInstance().fireball.PlaySound();	
		}
		
		scaleX = scaleY = 1;
		
		this.SetBodyIndex(0);
		
		// Examples: speed -500 with no drop gives 0; speed 300 with drop -100 gives 165; rot 30
		// gives 30 whatever the other values.
		if (rot != 0) {
			rotation = rot;
		} else if (dropY != 0) {
			if ( speed > 0 ) {
				rotation = 165f;
			} else {
				rotation = 15f;
			}
		} else if (speed > 0) {
			rotation = 180f;
		} else {
			rotation = 0f;
		}
		
		RenderRotation();

		if (isBig) {
			scaleX = scaleY = 2;
			
			_monsterScore = (Xint) 2200;
			
			// At level 3 the sprite is hidden and the particles draw the ball. Element 2 is
			// activated but left stopped, and the others play. Elements 0 and 1 are written
			// directly, so the array needs at least two entries.
			if ( Options.staticPerformanceLevel == 3 ) {
				ani.gameObject.SetActive(false);
				
				iceballs[0].startSize = 250;
				iceballs[1].startSize = 250;
				iceballs[1].startLifetime = 0.9f;

				for(Init_i = 0; Init_i < iceballs.Length; Init_i ++) {
					iceballs[Init_i].gameObject.SetActive(true);
					iceballs[Init_i].Stop();
					
					if(Init_i != 2) {
                        iceballs[Init_i].Play();
					}
					
					
				}
			}
			else {
				// At other levels every particle system is stopped and hidden, and the sprite
				// animation restarts.
				for(Init_i = 0; Init_i < iceballs.Length; Init_i ++) {
					iceballs[Init_i].Stop();
					iceballs[Init_i].gameObject.SetActive(false);
					
				}
				
				ani.gameObject.SetActive(true);
				ani.Play("iceball");
				
			}
			RenderScale();
			
		} else {
			
			// The scale was set to 1 above, so this applies the normal size.
			RenderScale();
			
			if ( Options.staticPerformanceLevel == 3 ) {
				ani.gameObject.SetActive(false);
				
				iceballs[0].startSize = 120;
				iceballs[1].startSize = 120;
				iceballs[1].startLifetime = 0.6f;
				
				for(Init_i = 0; Init_i < iceballs.Length; Init_i ++) {
					iceballs[Init_i].gameObject.SetActive(true);
					iceballs[Init_i].Stop();
					if(Init_i != 2){
						iceballs[Init_i].Play();
					}
					
				}
			}
			else {
				for(Init_i = 0; Init_i < iceballs.Length; Init_i ++) {
					iceballs[Init_i].Stop();
					iceballs[Init_i].gameObject.SetActive(false);
					
				}
				
				ani.gameObject.SetActive(true);
				ani.Play("iceball");
				
			}
			
		}
		
	}
	
	public void MoveAndUpdate(float nowDistance_p)
	{
		if (isCompleteProcess == false) {
			PerformanceManager.GetInstance().SetCheater();
		}

		isCompleteProcess.Set(false);


		// Example: with _startX 1800, _startDistance 1000, dx -500 and a 0.02 s frame,
		// _startDistance becomes 990. At distance 1100, x = 1800 - 110 = 1690. A negative dx moves
		// the ball left faster than the scroll alone.
		_startDistance += dx*Time.smoothDeltaTime;
		lastX = x;
		x = _startX - (nowDistance_p - _startDistance);
		
		if (dropY != 0 ) {
			// The drop pauses while time is stopped, but the horizontal step above does not.
			if (Time.timeScale > 0 ) {
				y += dropY*Time.smoothDeltaTime;
			}
		}
		
		// Latches once x falls below 1600. Only Init clears it.
		if (isAlarmed != true && x < 1600 ) {
			isAlarmed = true;
		}
		
		// Anything outside -300..2000 is handed back without score.
		if (x < -300 || x > 2000 ) {
            main.iceballFieldManager.RemoveNowSearchingObject();
		} else if (isChecked == false)
		{
			// CheckSkillMagnet takes x by ref and may change it. A hit turns the iceball into a
			// lollipop and coin with no score.
			if ( main.itemStatusManager.CheckSkillMagnet(ref x) == true ) {
				main.CreateFieldLollipop(x, y, false);
				CreateCoin();
				
				isChecked = true;
				
				Effect effect = main.CreateFieldEffect("pop", x + 20,y + 50);
				effect.dx = main.player.speed;
				main.iceballFieldManager.RemoveNowSearchingObject();
				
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
					
				} else if ( ( main.itemStatusManager.isGhostOn == false && main.itemStatusManager.isShadowDashOn == false || (main.itemStatusManager.isBombOn == true) ) && main.player.isLastBoosting == false ) {
					// Box overlap with y growing upward, so top is greater than bottom.
					if ( body_left < main.player.body_right && main.player.body_left < body_right &&  main.player.body_top > body_bottom && body_top > main.player.body_bottom ) 
					{
						// Checked in order: attack, breath, boss shield, shield, then death. A
						// player who cannot die just destroys the iceball.
						if ( main.player.CanDie() == true ) {
							if ( main.player.isDashAttack == true || main.player.isRollingAttack == true ) {
                                this.Die();
							} else if ( main.player.StartBreath() == false ) {
								if ( main.player.bossshieldCount > 0 && main.bossManager.IsTypePlay() ) {
									main.itemStatusManager.StopBossshield();
									
									this.Die();
								
								} else if ( main.itemStatusManager.isShieldOn == true ) {
									main.itemStatusManager.StopShield();
									
									main.player.Press();
									
									this.Die();
									
								} else {
									// Logs the death only if the player was not already dead.
									if ( main.player.isDied == false ){
										PlayerInfo.GetInstance().WriteLog("DIE_FIREBALL", GameData.GetDistance());
									}

									this.Die();
									
									GameData.number_TryPlayerDie++;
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
		}
		
		isCompleteProcess.Set(true);
	}
	
	/// <summary>
	/// Drops a wing coin worth 5 only when the player's isDestroyFireball flag is set.
	/// </summary>
	private void CreateCoin()
	{
		if ( PlayerInfo.GetInstance().isDestroyFireball == true ) {
			main.CreateFieldWingCoin(x, y, 5);
		}
	}
	
	private void Die()
	{
		isChecked = true;
		
		// Skips the effect and sound while the shared lock is still running.
		if ( popEffectLockTime < Time.time ) {
			main.CreateFieldEffect("damage", x - 70f +0, y + 50f);
			SoundManager.GetInstance().explosion.PlaySound(true, false);
			if ( Options.staticPerformanceLevel == 1 ) {
				popEffectLockTime = Time.time + 0.5f;
			}
		}
		
		// Clan runs remove the iceball with no score and no coin.
		if ( main.m_runType == Main.RUNTYPE.CLANS ) {
			main.iceballFieldManager.RemoveNowSearchingObject();
			return;
		}
		
		_tempmonsterScore = _monsterScore;
		
		// Adds the character's fireball bonus. For example, 50 plus a bonus of 10 scores 60.
		_tempmonsterScore = (Xint)((int)_tempmonsterScore + (int)PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_fireballBonus);
		GameData.AddScore((int) _tempmonsterScore);
		GameData.AddScoreRuneStoneBonus((int) _tempmonsterScore, "RSTA3");
		
		_tmpFloat = PlayerInfo.GetInstance().GetBonusMonsterScoreScale();

		if (_tmpFloat > 1) {

			// The scale minus 1 multiplies the score before the product is cast to int, so a
			// scale of 1.5 adds half the score.
			GameData.AddBonus( (int)((_tmpFloat - 1) * (int) _tempmonsterScore) );

			// The label shows the unscaled score with the scale beside it.
			main.CreateFieldLabel("+" + _tempmonsterScore, body_center_x, body_center_y, "*" + _tmpFloat);
			
			GameData.AddScoreRuneStoneBonus((int)((_tmpFloat - 1) * (int) _tempmonsterScore), "RSTA3");
		} else {
			main.CreateFieldLabel("+" + _tempmonsterScore, body_center_x, body_center_y);
		}

		CreateCoin();
		
        main.iceballFieldManager.RemoveNowSearchingObject();
	}
}
