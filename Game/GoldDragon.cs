/*
 * A gold dragon appears on a timer, runs a short intro, then charges left across the field.
 * nextTime drives it: -1 means no appearance is scheduled, 0 means charging, and any other value
 * is when the next step is due, which is the next intro state or, from state 0, a new appearance.
 * Hitting it, or a player boost, dash or all-kill, calls Die, which pays gold and score, calls
 * StartAllKill and schedules the next appearance.
 */
using UnityEngine;
using System;

public class GoldDragon : FieldObject
{
	private const int ADDGOLD = 1000;
	private const int ADDSCORE = 500000;

	[HideInInspector]
	public int lv;

	private float nextTime = -1;
	private int dir = -1;

	private const float speed = 0.6f;
	public float moveSpeed = speed;
	private float tmpFloat;
	private int state;

	private bool isDie = true;
	private Vector3 vec3;
	private TweenPosition twP;

	private float playerLastY;
	private int tmpAddScore;

	public void Init()
	{
		isDie = true;
		state = 0;
		lv = 0;
		dir = -1;
		nextTime = -1;
		EffectManager.GetInstance().StopParticle(particle);
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Changes the level at once but reschedules only when not charging (nextTime 0) and not part
	/// way through the intro (state other than 0). A pending appearance is replaced by a new timer.
	/// </summary>
	public void Upgrade(int value)
	{
		lv = value;

		if (nextTime == 0)
		{
			return;
		}

		if (state != 0)
		{
			return;
		}

		SetNextTime();
	}

	public void Intro()
	{
		switch(state)
		{
		case 0:
			// The dragon does not appear while the player is last boosting, dashing or in fever; a
			// new timer is drawn instead and state stays 0.
			if (main.player.isLastBoosting == true || main.player.isDash == true || ((bool)(main.itemStatusManager.isFever) == true))
			{
				SetNextTime();
				return;
			}

			gameObject.SetActive(true);
			isDie = false;
			// Random.Range(0, 3) on ints gives 0, 1 or 2. Direction 1 enters from y 900 to 580, 2
			// from y -300 to 20, and 0 stays at y 200; all slide from x 1600 to 1280 over half a
			// second.
			dir = UnityEngine.Random.Range(0, 3);

			switch (dir)
			{
			case 1:
				rotation = 15;
				tmpFloat = 900;
				y = tmpFloat;
				vec3.y = tmpFloat;
				break;
			case 2:
				rotation = -30;
				tmpFloat = -300;
				y = tmpFloat;
				vec3.y = tmpFloat;
				break;
			default:
				tmpFloat = 200;
				y = tmpFloat;
				vec3.y = tmpFloat;
				rotation = 0;
				break;
			}

			tmpFloat = 1600;
			x = tmpFloat;
			vec3.x = tmpFloat;
			RenderRotation();
			RenderPosition();

			switch (dir)
			{
			case 1:
				vec3.y = 580;
				break;
			case 2:
				vec3.y = 20;
				break;
			}
			vec3.x = 1280;

			twP = TweenPosition.Begin(gameObject, 0.5f, vec3);
			twP.method = UITweener.Method.EaseOut;
			ani.Play("normal");
			nextTime = Time.time + 0.5f;
			break;
		// Steps back to x 1300 and waits a second. The dash animation follows, then 0.3 s later
		// the fire sound and particles, then 0.2 s later state 4 starts the charge.
		case 1:
			vec3.x = 1300;
			switch (dir)
			{
			case 1:
				vec3.y = 600;
				break;
			case 2:
				vec3.y = 0;
				break;
			}
			twP = TweenPosition.Begin(gameObject, 0.3f, vec3);
			twP.method = UITweener.Method.EaseIn;
			nextTime = Time.time + 1;
			break;
		case 2:
			ani.Play("dash");
			nextTime = Time.time + 0.3f;
			break;
		case 3:
			SoundManager.GetInstance().boss_fire.PlaySound((Options.staticPerformanceLevel < 3), false);
			EffectManager.GetInstance().StartParticle(particle);
			nextTime = Time.time + 0.2f;
			break;
		case 4:
			// Set to -1 so the increment below returns it to 0. nextTime 0 starts the charge, and
			// the tween is removed and the position snapped to its target so the charge starts
			// from there.
			state = -1;

			if (twP != null)
			{
				Destroy(twP);
			}

			nextTime = 0;
			x = vec3.x;
			y = vec3.y;
			RenderPosition();
			break;
		}

		state++;
	}

	private void SetNextTime()
	{
		switch(lv)
		{
		case 1:
			// Int overloads exclude the maximum, so level 1 waits 14 to 16 s, level 2 10 to 13,
			// level 3 7 to 9, and any other level 5 to 10.
			tmpFloat = UnityEngine.Random.Range(14, 17);
			break;
		case 2:
			tmpFloat = UnityEngine.Random.Range(10, 14);
			break;
		case 3:
			tmpFloat = UnityEngine.Random.Range(7, 10);
			break;
		default:
			tmpFloat = UnityEngine.Random.Range(5, 11);
			break;
		}

		nextTime = Time.time + tmpFloat;
	}

	public void MoveAndUpdate()
	{
		if (gameObject.activeSelf == true)
		{
			IsHitTestBoost();
		}

		if (main.isAllKilling == true && gameObject.activeSelf == true)
		{
			Die();
			return;
		}

		if (nextTime == -1)
		{
			return;
		}
		
		if (nextTime > Time.time)
		{
			return;
		}
		
		if (nextTime == 0)
		{
			// CheckHit runs before the player's y is recorded, so it compares against the previous
			// frame's player center.
			CheckHit();
			
			playerLastY = main.player.body_center_y;
			
			// The speed factor by level is 0.6, 0.66, 0.72, or 0.78 for other levels; at level 1
			// the dragon moves 2000 * 0.6 = 1200 units a second to the left.
			moveSpeed = speed;
			switch(lv)
			{
			case 1:
				moveSpeed *= 1f;
				break;
			case 2:
				moveSpeed *= 1.1f;
				break;
			case 3:
				moveSpeed *= 1.2f;
				break;
			default:
				moveSpeed *= 1.3f;
				break;
			}
			
			x -= 2000 * Time.smoothDeltaTime * moveSpeed;
			
			if (dir == 1)
			{
				y -= 800 * Time.smoothDeltaTime * moveSpeed;
			}
			
			if (dir == 2)
			{
				y += 1000 * Time.smoothDeltaTime * moveSpeed;
			}
			
			RenderPosition();
			
			// Passing x -600 ends the charge without scoring and schedules the next appearance.
			if (x < -600)
			{
				EffectManager.GetInstance().StopParticle(particle);
				gameObject.SetActive(false);
				isDie = true;
				SetNextTime();
			}
		}
		else
		{
			Intro();
		}
	}

	private void CheckHit()
	{
		if (gameObject.activeSelf == false)
		{
			return;
		}

		if (isDie == true)
		{
			return;
		}

		// The first test uses body 1: any overlap destroys the dragon, and it also pushes the
		// player unless the player is big. Only without overlap is the direction's body set for
		// the second test, and only that second test can hurt the player.
		SetBodyIndex(1);
		if (IsHitTestBoost() == false)
		{
			return;
		}
		if (HitTest(main.player) == true) 
		{
			if (main.player.isBig == true)
			{
				Die();
			}
			else
			{
				// If the dragon is above the player now or last frame while the player rises, the
				// player is pushed below it; otherwise the player is pushed onto its top.
				if (body_center_y > main.player.body_center_y || body_center_y > playerLastY)
				{
					if (main.player.dy > 0)
					{
						PlayerPressUpper();
						Die();
						return;
					}
				}
				PlayerPress();
				Die();
			}
			return;
		}
		else
		{
			switch (dir)
			{
			case 1:
				SetBodyIndex(2);
				break;
			case 2:
				SetBodyIndex(3);
				break;
			default:
				SetBodyIndex(0);
				break;
			}
		}

		if (HitTest(main.player) == false)
		{
		}
		else if (main.itemStatusManager.isGhostOn == true || (bool)(main.itemStatusManager.isShadowDashOn) == true || (bool)(main.player.isBig) == true)
		{
		}
		else
		{
			if (PlayerInfo.GetInstance().GetCharacterAbillity_playing().skillAbillity_dragonShild > 0 && UnityEngine.Random.Range(0, 101) <= PlayerInfo.GetInstance().GetCharacterAbillity_playing().skillAbillity_dragonShild)
			{
				main.player.effDragonShield.Show();
				Die();
			}
			else
			{
				if (main.player.StartBreath())
				{
				}
				else if (main.player.defanceMonsterCount > 0)
				{
					main.player.defanceMonsterCount--;
					main.player.updateMonsterCount();
					Die();
				}
				else if (main.itemStatusManager.isShieldOn == true || main.itemStatusManager.readyShieldNum > 0)
				{
					// The shield absorbs the hit, but the dragon is not destroyed.
					main.itemStatusManager.StopShield();
					PlayerPress();
				}
				else 
				{
					GameData.number_TryPlayerDie++;
					main.player.Die();
					Die();
				}
			}
		}
	}

	/// <summary>
	/// While the player is last boosting or dashing, destroys the dragon and returns false.
	/// </summary>
	public bool IsHitTestBoost()
	{
		if (!(main.player.isLastBoosting == true || main.player.isDash == true))
		{
			return true;
		}
		Die();
		return false;
	}

	public void PlayerPress()
	{
		if(main.player.isDash == false)
		{
			// Sets player y from the dragon's top plus the player's center-to-bottom offset, minus
			// one. Example: dragon top 400, player center 100 and bottom 60 give y = 400 + 40 - 1
			// = 439.
			main.player.y = body_top + (main.player.body_center_y - main.player.body_bottom) - 1;
			main.player.Press();
		}
	}

	public void PlayerPressUpper()
	{
		if (main.player.isDash == false)
		{
			main.player.y = body_bottom + (main.player.body_center_y - main.player.body_top) + 1;
			main.player.PressUpper();
		}
	}

	private void Die()
	{
		// These guards mean repeated calls pay nothing: an inactive or already-dead dragon returns
		// at once.
		if (gameObject.activeSelf == false)
		{
			return;
		}

		if (isDie == true)
		{
			return;
		}
		isDie = true;

		if (main.player.isBig == true)
		{
			SoundManager.GetInstance().pressBig.PlaySound((Options.staticPerformanceLevel < 3), false);
		}
		else
		{
			SoundManager.GetInstance().press.PlaySound((Options.staticPerformanceLevel < 3), false);
		}

		GameData.number_golddragondefeat++;
		GameData.AddMoneyBonus(ADDGOLD);


		tmpAddScore = ADDSCORE;
		// The label always shows ADDSCORE, whatever AddOrgScore leaves in tmpAddScore.
		GameData.AddOrgScore(ref tmpAddScore);
		main.CreateFieldLabel("+" + ADDSCORE, x, y, string.Empty);

		UIManager.GetInstance().goldBonus.Init(95, 21);
		main.CreateFieldEffect("pop", x + 100f, y + 200f);
		x = -1000;
		y = -1000;
		RenderPosition();
		// Resetting state and drawing a new timer ends any charge in progress.
		state = 0;
		SetNextTime();

		main.itemStatusManager.StartAllKill();

		gameObject.SetActive(false);
	}
}
