/*
 * Runs the fire-curve attack as a step machine for the Kraken and the Leviathan. SetFireCurve sets
 * the dive target dy, the speed degreeY and the volley count loopCnt. DoFireCurve then moves y
 * toward dy each frame and calls nextState on arrival, and NextFireCurve acts on the current step.
 * A Leviathan facing right plays a poison-land attack instead, through its own Set, Next and Do
 * methods. stateSub counts volleys, against loopCnt here and against GetAbilityTime("2") in the
 * poison variant.
 */
using System;
using UnityEngine;

public class BossClansAtk7Firecurve : BossClansAtk6Minicurve
{
	protected void SetFireCurve()
	{
		UIBoss.CLANTYPE clanType = this.mgr.ui.GetClanType();
		// Clan types other than Kraken and Leviathan leave every field unchanged. Both dive at
		// -150 per second, the Kraken to 80 below basePosY and the Leviathan to 100 below; with
		// basePosY 500 the Kraken stops at 420, about 0.53 seconds later.
		if (clanType != UIBoss.CLANTYPE.KRAKEN)
		{
			if (clanType == UIBoss.CLANTYPE.LEVIATHAN)
			{
				if (this.c_dir == FieldBossManager.DIR.RIGHT)
				{
					this.SetLeviathsnPoisonLand();
					return;
				}
				this.stateSub = 0;
				this.dy = this.basePosY - 100f;
				this.degreeY = -150f;
				this.loopCnt = this.GetAbilityTime(string.Empty);
			}
		}
		else
		{
			this.stateSub = 0;
			this.dy = this.basePosY - 80f;
			this.degreeY = -150f;
			this.loopCnt = this.GetAbilityTime(string.Empty);
			this.ShowSeaWave(false);
		}
	}

	/// <summary>
	/// Only the Leviathan swaps the four fire animations for their FIRE2 counterparts; names that
	/// match none pass through unchanged.
	/// </summary>
	protected void SetFireCurveAni(string strAni)
	{
		if (this.mgr.ui.GetClanType() == UIBoss.CLANTYPE.LEVIATHAN)
		{
			if (strAni == BossChamp.ANI_FIRE_REDAY)
			{
				strAni = BossChamp.ANI_FIRE2_REDAY;
			}
			if (strAni == BossChamp.ANI_FIRE_DO)
			{
				strAni = BossChamp.ANI_FIRE2_DO;
			}
			if (strAni == BossChamp.ANI_FIRE_DO_BACK)
			{
				strAni = BossChamp.ANI_FIRE2_DO_BACK;
			}
			if (strAni == BossChamp.ANI_FIRE_BACK)
			{
				strAni = BossChamp.ANI_FIRE2_BACK;
			}
		}
		base.AniPlay(strAni, false);
	}

	protected void NextFireCurve()
	{
		if (this.mgr.ui.GetClanType() == UIBoss.CLANTYPE.LEVIATHAN && this.c_dir == FieldBossManager.DIR.RIGHT)
		{
			this.NextLeviathanPoisonLand();
			return;
		}
		// Steps: 1 charges, 2 fires a volley, 3 loops back or retracts, 4 sends the body back up
		// to basePosY at 200 per second, and 5 ends the phase.
		switch (this.step)
		{
		case 1:
			this.SetFireCurveAni(BossChamp.ANI_FIRE_REDAY);
			this.SetEnergyEff(true);
			// headDr is the head angle target and headDegreeR the turn speed, both read by
			// MoveRotationHead.
			this.headDr = 40f;
			this.headDegreeR = 50f;
			this.nextTime = Time.time + this.GetAbility(startani, string.Empty);
			break;
		case 2:
			this.CreateEffInkShot();
			this.SetFireCurveAni(BossChamp.ANI_FIRE_DO);
			this.SetEnergyEff(false);
			this.ShotFireCurve();
			this.nextTime = Time.time + 0.5f;
			break;
		case 3:
			this.stateSub++;
			if (this.stateSub < this.loopCnt)
			{
				this.SetFireCurveAni(BossChamp.ANI_FIRE_DO_BACK);
				// Going back to step 0 makes the next advance run case 1 again, which recharges
				// before the next volley.
				this.step = 0;
				this.nextTime = Time.time + this.GetAbility(inter, string.Empty);
			}
			else
			{
				// After the last volley the head target returns to 0, turning at -50 per second.
				this.SetFireCurveAni(BossChamp.ANI_FIRE_BACK);
				this.headDr = 0f;
				this.headDegreeR = -50f;
				this.nextTime = Time.time + 0.5f;
			}
			break;
		case 4:
			base.AniPlay(BossChamp.ANI_IDLE, false);
			this.dy = this.basePosY;
			this.degreeY = 200f;
			this.ShowSeaWave(true);
			break;
		case 5:
			this.EndPhase(this.GetAbility(endwait, string.Empty));
			break;
		}
	}

	protected void ShotFireCurve()
	{
		UIBoss.CLANTYPE clanType = this.mgr.ui.GetClanType();
		if (clanType != UIBoss.CLANTYPE.KRAKEN)
		{
			if (clanType == UIBoss.CLANTYPE.LEVIATHAN)
			{
				// itemLane picks one lane that always drops an item. Lane 1 is also forced to an
				// item when itemLane is 2, so each volley has at least one item. With itemLane = 0,
				// lanes 1 and 2 each get an item or a hazard on a coin flip.
				this.itemLane = UnityEngine.Random.Range(0, 3);
				for (this.num = 0; this.num < 3; this.num++)
				{
					if (UnityEngine.Random.Range(0, 2) == 0 || this.itemLane == this.num || (this.num == 1 && this.itemLane == 2))
					{
						int num = this.num;
						if (num != 0)
						{
							if (num != 1)
							{
								if (num == 2)
								{
									this.CreateItem(1750, this.y - 160f, 410f);
								}
							}
							else
							{
								this.CreateItem(1450, this.y - 160f, 410f);
							}
						}
						else
						{
							this.CreateItem(1000, this.y - 160f, 410f);
						}
					}
					else
					{
						int num = this.num;
						if (num != 0)
						{
							if (num != 1)
							{
								if (num == 2)
								{
									this.CreatePoison(1750, this.y - 160f, 410f);
								}
							}
							else
							{
								this.CreatePoison(1450, this.y - 160f, 410f);
							}
						}
						else
						{
							this.CreatePoison(1000, this.y - 160f, 410f);
						}
					}
					this._tempItem.gravity = -50f;
				}
				SoundManager.GetInstance().clans_14_levi_fire.PlaySound(true, false);
			}
		}
		else
		{
			// Uses the same lane rule as the Leviathan branch, but spawns 70 above y and uses
			// fireballs as the hazard.
			this.itemLane = UnityEngine.Random.Range(0, 3);
			for (this.num = 0; this.num < 3; this.num++)
			{
				if (UnityEngine.Random.Range(0, 2) == 0 || this.itemLane == this.num || (this.num == 1 && this.itemLane == 2))
				{
					int num = this.num;
					if (num != 0)
					{
						if (num != 1)
						{
							if (num == 2)
							{
								this.CreateItem(1750, this.y + 70f, 410f);
							}
						}
						else
						{
							this.CreateItem(1450, this.y + 70f, 410f);
						}
					}
					else
					{
						this.CreateItem(1000, this.y + 70f, 410f);
					}
				}
				else
				{
					int num = this.num;
					if (num != 0)
					{
						if (num != 1)
						{
							if (num == 2)
							{
								this.CreateFireball(1750, this.y + 70f, 410f);
							}
						}
						else
						{
							this.CreateFireball(1450, this.y + 70f, 410f);
						}
					}
					else
					{
						this.CreateFireball(1000, this.y + 70f, 410f);
					}
				}
				this._tempItem.gravity = -50f;
			}
			SoundManager.GetInstance().clans_6_kraken_ink.PlaySound(false, false);
		}
	}

	protected void DoFireCurve()
	{
		if (this.mgr.ui.GetClanType() == UIBoss.CLANTYPE.LEVIATHAN && this.c_dir == FieldBossManager.DIR.RIGHT)
		{
			this.DoLeviathanPoisonLand();
			return;
		}
		if (this.y != this.dy)
		{
			// If a step lands exactly on dy, a second step pushes y past it, because the overshoot
			// test below only fires on a strict pass.
			this.y += this.degreeY * Time.smoothDeltaTime;
			if (this.y == this.dy)
			{
				this.y += this.degreeY * Time.smoothDeltaTime;
			}
		}
		if ((this.degreeY < 0f && this.y < this.dy) || (this.degreeY > 0f && this.y > this.dy))
		{
			// Clamping makes y equal dy, so neither block moves y again and nextState fires once
			// per arrival, not every frame.
			this.y = this.dy;
			base.nextState();
		}
		base.RenderPosition();
		// Only the Kraken turns its head during this attack.
		if (this.mgr.ui.GetClanType() == UIBoss.CLANTYPE.KRAKEN)
		{
			this.MoveRotationHead();
		}
	}

	protected void MoveRotationHead()
	{
		// Uses the same approach as the body move in DoFireCurve: step, nudge past an exact hit,
		// clamp on overshoot. Unlike the body move, the clamp here does not call nextState.
		if (this.headDr != this.headRotation)
		{
			this.headRotation += this.headDegreeR * Time.smoothDeltaTime;
			if (this.headDr == this.headRotation)
			{
				this.headRotation += this.headDegreeR * Time.smoothDeltaTime;
			}
		}
		if ((this.headDegreeR < 0f && this.headRotation < this.headDr) || (this.headDegreeR > 0f && this.headRotation > this.headDr))
		{
			this.headRotation = this.headDr;
		}
		// Resetting to identity first makes headRotation an absolute angle about z, so it does not
		// add to the previous frame's turn.
		this.tranHead.localRotation = Quaternion.identity;
		this.tranHead.Rotate(Vector3.forward, this.headRotation);
	}

	protected void SetLeviathsnPoisonLand()
	{
		base.AniPlay(BossChamp.ANI_POISON_DO, false);
		this.stateSub = 0;
	}

	protected void NextLeviathanPoisonLand()
	{
		switch (this.step)
		{
		case 1:
			// Each volley spawns GetAbility(objcnt, "2") poison pools at x + 100. Their third
			// argument steps by 450 from 1800, and their rotation is num * 50 / count; with a
			// count of 2 that gives 1800 and 2250, rotated 0 and 25.
			this.AniPlay(BossChamp.ANI_POISON_BACK, false);
			for (this.num = 0; this.num < this.GetAbility(objcnt, "2"); this.num++)
			{
				this._tempItem = this.mgr.GetBossItem();
				this._tempItem.SetPoisonPool((float)this.main.distance, this.x + 100f, 1800 + this.num * 450);
				this._tempItem.y = this.y - 120f;
				this._tempItem.z = 100f;
				this._tempItem.RenderPosition();
				this._tempItem.rotation = (float)this.num * (50f / this.GetAbility(objcnt, "2"));
				this._tempItem.RenderRotation();
				this._tempItem.gravity = -30f;
				this._tempItem.gameObject.SetActive(true);
			}
			this.nextTime = Time.time + this.GetAbility(inter, "2");
			SoundManager.GetInstance().clans_14_levi_fire.PlaySound(true, false);
			break;
		case 2:
			this.stateSub++;
			// Repeats by returning to step 0 until stateSub reaches GetAbilityTime("2"), then ends
			// the phase.
			if (this.stateSub >= this.GetAbilityTime("2"))
			{
				this.EndPhase(this.GetAbility(endwait, "2"));
			}
			else
			{
				this.AniPlay(BossChamp.ANI_POISON_DO, false);
				this.step = 0;
			}
			break;
		}
	}

	protected void DoLeviathanPoisonLand()
	{
		// Advances only from step 0, once the current animation is within its last 2 frames, so
		// each volley waits for the poison animation to nearly finish.
		if (this.step == 0 && this.ani.GetCurrentFrame() >= this.ani.CurrentClip.frames.Length - 2)
		{
			base.nextState();
		}
	}
}
