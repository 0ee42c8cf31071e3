/*
 * A fireball scrolls across the field toward the player, and each one either hits, is blocked, is
 * pulled in by the magnet skill or leaves the screen. Init sets its speed, drop, rotation and
 * look, and may turn it into a larger, higher-scoring fire star. MoveAndUpdate runs once per
 * update, and each path that ends the fireball calls RemoveNowSearchingObject on the fireball
 * field manager, so it must run while that manager's search points at this fireball. Die awards
 * the score, label and coins.
 */
using UnityEngine;
using System;

public class Fireball : FieldObject
{
	private Vector3 scaleBig = new Vector3(2, 2, 1);
	private float _startX;
	private float _startDistance;
	public bool isChecked;
	public bool isPressable;
	public bool isAlarmed;

	public ParticleSystem[] fireballs;

	private int Init_i;
	private bool isBig;
	private float dropY;

	/// <summary>
	/// speed is stored as dx, so the default of -500 moves the fireball left. The base score is 50;
	/// fire star and big fireballs get 50 * 44 = 2200.
	/// </summary>
	public void Init(float startX_p, float startDistance_p, bool big = false, float drop = 0f, float rot = 0f, float speed = -500, bool isSound = true, bool volt = false)
	{
		_monsterScore = 50;

		z = 250f;
		_startX = startX_p;
		_startDistance = startDistance_p;
		isChecked = false;
		isAlarmed = false;

		isVolt = volt;
		isFireStar = false;

		isBig = big;
		dx = speed;
		dropY = drop;

		ani.Play("fireball");

		if (isSound == true)
		{
			SoundManager.GetInstance().fireball.PlaySound();
		}

		scaleX = scaleY = 1;
		SetBodyIndex(0);
		// An explicit rot wins. Otherwise a dropping fireball tilts to 165 degrees when moving
		// right or 15 when moving left, and a level one faces 180 or 0.
		if (rot != 0)
		{
			rotation = rot;
		}
		else if (dropY != 0)
		{
			if (speed > 0)
			{
				rotation = 165f;
			}
			else
			{
				rotation = 15f;
			}
		}
		else if (speed > 0 )
		{
			rotation = 180f;
		} else {
			rotation = 0f;
		}
		RenderRotation();

		if (isVolt == false && main.bossManager.GetCurrentType() == FieldBossManager.TYPE.NONE)
		{
			// While a fire-star window is open, each fireball fired inside it becomes a fire star.
			// Otherwise Random.Range(0, 101) gives an int from 0 to 100, and a roll at or under
			// the firecoin value opens a two-second window; a value of 30 passes on 31 of the 101
			// results.
			if (main.itemStatusManager.FireStartEndTime > Time.time)
			{
				isFireStar = true;
			}
			else if (PlayerInfo.GetInstance().GetCharacterAbillity_playing().skillAbillity_firecoin > 0)
			{
				if(UnityEngine.Random.Range(0, 101) <= PlayerInfo.GetInstance().GetCharacterAbillity_playing().skillAbillity_firecoin)
				{
					main.itemStatusManager.FireStartEndTime = Time.time + 2f;
					isFireStar = true;
				}
			}
		}

		if (isVolt == false && isFireStar == true)
		{
			scaleX = scaleY = 2;
			_monsterScore = 50 * 44;

			// At performance level 3 the sprite is hidden and only the particle system at index 3
			// plays; the others are deactivated.
			if (Options.staticPerformanceLevel == 3)
			{
				ani.gameObject.SetActive(false);
				for (Init_i = 0; Init_i < fireballs.Length; Init_i++)
				{
					fireballs[Init_i].gameObject.SetActive(true);
					fireballs[Init_i].Stop();

					if (Init_i == 3)
					{
						fireballs[Init_i].Play();
					}
					else
					{
						fireballs[Init_i].gameObject.SetActive(false);
					}
				}
			}
			else
			{
				for (Init_i = 0; Init_i < fireballs.Length; Init_i++)
				{
					fireballs[Init_i].Stop();
					fireballs[Init_i].gameObject.SetActive(false);
				}
				ani.gameObject.SetActive(true);
				ani.Play("firestar");
			}
			RenderScale();

		}
		else if (isBig)
		{
			scaleX = scaleY = 2;
			_monsterScore = 50 * 44;

			// At level 3, big and normal fireballs play particle systems 0 and 1, sized 250 with a
			// 0.9 lifetime for big and 120 with 0.6 for normal.
			if (Options.staticPerformanceLevel == 3)
			{
				ani.gameObject.SetActive(false);
				fireballs[0].startSize = 250f;
				fireballs[1].startSize = 250f;
				fireballs[1].startLifetime = 0.9f;
				for (Init_i = 0; Init_i < fireballs.Length; Init_i++)
				{
					fireballs[Init_i].gameObject.SetActive(true);
					fireballs[Init_i].Stop();

					if (Init_i == 0 || Init_i == 1)
					{
						fireballs[Init_i].Play();
					}
					else
					{
						fireballs[Init_i].gameObject.SetActive(false);
					}
				}
			}
			else
			{
				for (Init_i = 0; Init_i < fireballs.Length; Init_i++)
				{
					fireballs[Init_i].Stop();
					fireballs[Init_i].gameObject.SetActive(false);
				}
				ani.gameObject.SetActive(true);
				ani.Play("fireball");
			}
			RenderScale();

		}
		else
		{
			RenderScale();
			
			if (Options.staticPerformanceLevel == 3)
			{
				ani.gameObject.SetActive(false);
				fireballs[0].startSize = 120f;
				fireballs[1].startSize = 120f;
				fireballs[1].startLifetime = 0.6f;
				for (Init_i = 0; Init_i < fireballs.Length; Init_i++)
				{
					fireballs[Init_i].gameObject.SetActive(true);
					fireballs[Init_i].Stop();

					if (Init_i == 0 || Init_i == 1)
					{
						fireballs[Init_i].Play();
					}
					else
					{
						fireballs[Init_i].gameObject.SetActive(false);
					}
				}
			}
			else
			{
				for (Init_i = 0; Init_i < fireballs.Length; Init_i++)
				{
					fireballs[Init_i].Stop();
					fireballs[Init_i].gameObject.SetActive(false);
				}
				ani.gameObject.SetActive(true);
				ani.Play("fireball");
			}
		}
	}

	/// <summary>
	/// Set false at the start of MoveAndUpdate and true at its end. Finding it false on entry means
	/// the previous call did not finish, and that sets the cheat flag.
	/// </summary>
	Xbool2 isCompleteProcess = new Xbool2(true);
	public void MoveAndUpdate(float nowDistance_p)
	{
		if (isCompleteProcess == false)
		{
			PerformanceManager.GetInstance().SetCheater();
		}

		isCompleteProcess.Set(false);
		// The fireball's own motion is folded into its start distance, then x is the start x minus
		// how far the field has scrolled past it. Example: startX 1800, start distance 1000, dx
		// -500, a 0.02 s frame and a field distance of 1000 make the start distance 990 and x =
		// 1800 - (1000 - 990) = 1790.
		_startDistance += dx * Time.smoothDeltaTime;
		lastX = x;

		x = _startX - (nowDistance_p - _startDistance);
		// Drop stops while time is paused.
		if (dropY != 0f && Time.timeScale > 0f)
		{
			y += dropY * Time.smoothDeltaTime;
		}

		if ((isAlarmed == false) && (x < 1600f))
		{
			isAlarmed = true;
		}

		// Outside -300..2000 the fireball goes back to the pool without scoring.
		if ((x < -300) || (x > 2000))
		{
			main.fireballFieldManager.RemoveNowSearchingObject();
		}
		else if (isChecked == false)
		{
			// CheckSkillMagnet takes x by ref and may change it. A pulled fireball becomes a
			// lollipop and possibly coins, and is removed without calling Die, so it scores
			// nothing.
			if (main.itemStatusManager.CheckSkillMagnet(ref x))
			{
				main.CreateFieldLollipop(x, y, false);
				CreateCoin();
				isChecked = true;
				Effect effect_pop = main.CreateFieldEffect("pop", x + 20f, y + 50f);
				effect_pop.dx = main.player.speed;
				main.fireballFieldManager.RemoveNowSearchingObject();
			}
			else if ((main.itemStatusManager.isStartBooster == true || main.player.isDash == true) && (x < main.player.x))
			{
				// Under the start booster or a dash, a fireball whose x is left of the player's is
				// destroyed and scored.
				isChecked = true;
				Effect effect_pop = main.CreateFieldEffect("pop", x + 20f, y + 50f);
				effect_pop.dx = main.player.speed;
				Die();
			}
			else
			{
				// A big player's body is switched to index 1 for the hit tests below and set back
				// to 0 at the end of this branch.
				if (main.player.isBig == true)
				{
					main.player.SetBodyIndex(1);
				}

				if (main.isAllKilling == true)   // 전체클리어 아이템 on
				{
					Die();
				}
				else if (isFireStar == true)
				{
					// Axis-aligned overlap of the two bodies, where top is greater than bottom. A
					// fire star touching the player is destroyed and scored and never hurts the
					// player.
					if (body_left < main.player.body_right &&
						main.player.body_left < body_right &&
						main.player.body_top > body_bottom &&
						body_top > main.player.body_bottom)
					{
						Die();
					}
				}
				else
				{
					// Contact is ignored while ghost or shadow dash is on without the bomb, unless
					// the fireball is non-volt and the destroy-fireball ability is on. Last
					// boosting also ignores contact.
					if ((isVolt == true || PlayerInfo.GetInstance().isDestroyFireball == false) &&
						(main.itemStatusManager.isGhostOn == true ||
						 main.itemStatusManager.isShadowDashOn == true) &&
						main.itemStatusManager.isBombOn == false)
					{
					}
					else if (main.player.isLastBoosting == true)
					{
					}
					else if (body_left < main.player.body_right &&
							 main.player.body_left < body_right &&
							 main.player.body_top > body_bottom &&
							 body_top > main.player.body_bottom)
					{

						// Checks run in order and the first that applies wins: attacks, breath,
						// the destroy-fireball ability, the boss shield during a boss, the
						// fireball and hurdle defense counts, the shield, and finally the player's
						// death. Volt fireballs skip the ability and the fireball count, and when
						// StartBreath returns true the fireball is left untouched.
						if (main.player.CanDie() == true)
						{
							if (main.player.isDashAttack == true || main.player.isRollingAttack == true)
							{
								Die();
							}
							else
							{
								if (main.player.StartBreath())
								{
								}
								else if (isVolt == false && PlayerInfo.GetInstance().isDestroyFireball == true)
								{
									Die();
								}
								else if (main.player.bossshieldCount > 0 && main.bossManager.IsTypePlay())
								{
									main.itemStatusManager.StopBossshield();
									Die();
								}
								else if (isVolt == false && main.player.defanceFireBallCount > 0)
								{
									main.player.defanceFireBallCount--;
									main.player.updateFireballCount();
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
									if (main.player.isDied == false)
									{
										PlayerInfo.GetInstance().WriteLog("DIE_FIREBALL", GameData.GetDistance());
									}
									Die();
									GameData.number_TryPlayerDie++;
									main.player.Die();
								}
							}
						}
						else
						{
							// When the player cannot die, contact only destroys the fireball.
							Die();
						}
					}
				}
				main.player.SetBodyIndex(0);
			}
		}
		isCompleteProcess.Set(true);
	}

	void CreateCoin()
	{
		if (isVolt == false && PlayerInfo.GetInstance().isDestroyFireball == true)
		{
			main.CreateFieldWingCoin(x, y, 5);
		}
	}

	/// <summary>
	/// Static, so every fireball shares this throttle: at performance level 1 the damage effect and
	/// explosion sound play at most once per half second.
	/// </summary>
	static float popEffectLockTime = 0;
	Xint _monsterScore = 50;
	Xint _tempmonsterScore = 50;
	[HideInInspector]
	public bool isVolt;
	[HideInInspector]
	public bool isFireStar;
	float _tmpFloat;
	private void Die()
	{
		isChecked = true;

		if (popEffectLockTime < Time.time)
		{
			main.CreateFieldEffect("damage", x - 70f, y + 50f);
			SoundManager.GetInstance().explosion.PlaySound(true, false);

			if (Options.staticPerformanceLevel == 1)
			{
				popEffectLockTime = Time.time + 0.5f;
			}
		}

		// In the CLANS run type the fireball is removed with no score, label or coins.
		if (main.m_runType == Main.RUNTYPE.CLANS)
		{
			main.fireballFieldManager.RemoveNowSearchingObject();
			return;
		}

		// Score example for a non-volt fireball: 50 plus a bonus of 10 gives 60, and a multiplier
		// of 1.5 gives CeilToInt(90) = 90. With a monster score scale of 1.5, a further (int)(0.5
		// * 90) = 45 goes to the bonus.
		_tempmonsterScore = _monsterScore;

		if (isVolt == false)
		{
			_tempmonsterScore += PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_fireballBonus;
		}

		if (isVolt == false && PlayerInfo.GetInstance().fireballScroeMulti > 0)
		{
			_tempmonsterScore = Mathf.CeilToInt(_tempmonsterScore * PlayerInfo.GetInstance().fireballScroeMulti);
		}
		GameData.AddScore(_tempmonsterScore, false);
		GameData.AddScoreRuneStoneBonus(_tempmonsterScore, "RSTA3", true);

		_tmpFloat = PlayerInfo.GetInstance().GetBonusMonsterScoreScale();
		if (_tmpFloat > 1f)
		{
			GameData.AddBonus((int)((_tmpFloat - 1f) * _tempmonsterScore));

			// Volt labels sit at (x - 200, y - 50); the others sit at the body center.
			if (isVolt == true)
			{
				main.CreateFieldLabel("+" + _tempmonsterScore, x - 200f, y - 50f, ("*" + _tmpFloat));
			}
			else
			{
				main.CreateFieldLabel("+" + _tempmonsterScore, body_center_x, body_center_y, ("*" + _tmpFloat));
			}
			GameData.AddScoreRuneStoneBonus((int)( (_tmpFloat - 1f) * _tempmonsterScore), "RSTA3", true);
		}
		else
		{
			if (isVolt == true)
			{
				main.CreateFieldLabel("+" + _tempmonsterScore, x - 200f, y - 50f, null);
			}
			else
			{
				main.CreateFieldLabel("+" + _tempmonsterScore, body_center_x, body_center_y, null);
			}
		}

		// The concatenation is true only when bloodType's string form is "2".
		if (isVolt == false && "CHAR" + PlayerInfo.GetInstance().GetCharacterAbillity_playing().bloodType == "CHAR2")
		{
			GameData.number_event_2_fire++;
		}
		CreateCoin();
		main.fireballFieldManager.RemoveNowSearchingObject();
	}
}
