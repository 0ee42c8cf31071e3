/*
 * Adapts the boss's fire attack to each clan when the run type is CLANS and calls the
 * BossClansAtk1Dash versions otherwise. NextFireOne and NextFireTwo choose which shots to spawn,
 * with their drop values and heights. CreateFireball and CreatePoison set up each shot on an
 * object taken from a manager. Leviathan volleys are delayed 0.1 s through Invoke, so NextFireOne
 * passes checkStep on through the shared num field. SetFirePosition sets the firing height, and
 * AniFireOne skips the base fire animation for Kraken and Leviathan.
 */
using UnityEngine;

public class BossClansAtk2Fire : BossClansAtk1Dash
{
	protected override void AniFireOne()
	{
		if(main.m_runType != Main.RUNTYPE.CLANS)
		{
			base.AniFireOne();
		}
		else
		{
			switch(mgr.ui.GetClanType())
			{
			case UIBoss.CLANTYPE.KRAKEN:
			case UIBoss.CLANTYPE.LEVIATHAN:
				break;

			default:
				base.AniFireOne ();
				break;
			}
		}
	}

	protected override void SetFirePosition ()
	{
		if(Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
		{
			base.SetFirePosition();
		}
		else
		{
			switch(Main.GetInstance().bossManager.ui.GetClanType())
			{
			case UIBoss.CLANTYPE.KRAKEN:
				// editY 0 removes any height offset, so y + editY in the volley methods is the
				// plain position; Kraken fires from just below its base height and Leviathan from
				// 160 above.
				editY = 0;
				dy = basePosY - 5f;
				break;
				
			case UIBoss.CLANTYPE.LEVIATHAN:
				editY = 0;
				dy = basePosY + 160;
				break;
				
			default:
				base.SetFirePosition();
				break;
			}
		}
	}

	protected override void CreateFireball (int valueDrop, float valueY, float valueZ = 410)
	{
		if(Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
		{
			base.CreateFireball (valueDrop, valueY , valueZ);
		}
		else
		{
			switch(Main.GetInstance().bossManager.ui.GetClanType())
			{
			case UIBoss.CLANTYPE.PRAU:
				// Prau shots are ice balls; ShotFire runs after _tmpIceball is assigned and before
				// its height and depth are set.
				_tmpIceball = main.iceballFieldManager.GetNewObject();
				ShotFire(valueDrop);
				_tmpIceball.y = valueY;
				_tmpIceball.z = valueZ;
				break;

			case UIBoss.CLANTYPE.KRAKEN:
				_tempItem = main.bossManager.GetBossItem();
				ShotKraken(valueDrop);
				_tempItem.y = valueY;
				_tempItem.z = valueZ;
			
				_tempItem.RenderResetRotation();
				
				// Drops above 100 get a 15-degree tilt, applied after RenderResetRotation clears
				// any earlier one.
				if(valueDrop > 100)
				{
					_tempItem.rotation = 15;
					_tempItem.RenderRotation();
				}
		
				_tempItem.RenderPosition();
				_tempItem.gameObject.SetActive(true);
				break;
				
			case UIBoss.CLANTYPE.BAHAMUT:
				if(_state == STATE.ATK_FIRE)
				{
					_tempItem = main.bossManager.GetBossItem();
					
					// Only ATK_FIRE uses rocks, and nonzero drops shift down by 100: -340 becomes
					// -440, while 0 stays 0.
					if(valueDrop != 0)
					{
						valueDrop -= 100;
					}
					
					ShotRock(valueDrop, -0.01f, -500, FieldBossManager.DIR.NONE);
					_tempItem.y = valueY;
					_tempItem.z = valueZ;
					
					_tempItem.RenderPosition();
					
					// The mace particle plays only at performance level 3.
					if(Options.staticPerformanceLevel == 3)
					{
						_tempItem.effMace.gameObject.SetActive(true);
						EffectManager.GetInstance().StartParticle(_tempItem.effMace);
					}
					
					_tempItem.gameObject.SetActive(true);
					_tempItem.sp.transform.localRotation = Quaternion.identity;
				}
				else
				{
					base.CreateFireball(valueDrop, valueY, valueZ);
				}
				break;
				
			default:
				base.CreateFireball(valueDrop, valueY, valueZ);
				break;
			}
		}
	}

	protected void CreatePoison (int valueDrop, float valueY, float valueZ = 410)
	{
		_tempItem = main.bossManager.GetBossItem();
		// Same setup as the Kraken shot in CreateFireball, but launched by SetShotPoison from 100
		// ahead of x at the current distance.
		_tempItem.SetShotPoison((float)main.distance, x + 100, valueDrop, 2500f);
		_tempItem.y = valueY;
		_tempItem.z = valueZ;
		
		_tempItem.RenderResetRotation();
		
		if(valueDrop > 100)
		{
			_tempItem.rotation = 15;
			_tempItem.RenderRotation();
		}
		
		_tempItem.RenderPosition();
		_tempItem.gameObject.SetActive(true);
	}

	protected override void NextFireTwo (int checkStep)
	{
		if(Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
		{
			base.NextFireTwo(checkStep);
		}
		else
		{
			switch(main.bossManager.ui.GetClanType ())
			{
			case UIBoss.CLANTYPE.KRAKEN:
				// Each volley has one shot at drop 370 and one at 30. With num 0 an item comes
				// first, then a fireball or a second item on a coin flip. With num 1 a fireball
				// comes first, then an item. So every volley has at least one item and at most one
				// fireball.
				num = Random.Range(0, 2);
				
				if(num == 0)
				{
					CreateItem(370, y + editY - 20f);
				}
				else
				{
					CreateFireball(370, y + editY - 20f);
				}
				
				if(num == 0 && Random.Range(0, 2) == 0)
				{
					CreateFireball(30, y + editY - 20f);
				}
				else
				{
					CreateItem(30, y + editY - 20f);
				}
	
				CreateEffInkShot();
				break;
				
			case UIBoss.CLANTYPE.LEVIATHAN:
				// Invoke passes no arguments, so the shot is built 0.1 s later from y as it is
				// then.
				Invoke ("ShotLeviathanPoisionTwo", 0.1f);
				break;

			case UIBoss.CLANTYPE.BAHAMUT:
				// Same one-item-at-least rule as the Kraken volley, with drops -420 or -340 and 0.
				int tmp = Random.Range(0, 2);
				if(tmp == 0)
				{
					CreateItem(-420, y + editY);
				}
				else
				{
					CreateFireball(-340, y + editY + 20f);
				}
				
				if(tmp == 0 && Random.Range(0, 2) == 0)
				{
					CreateFireball(0, 
					               c_dir == FieldBossManager.DIR.LEFT ? y + editY - 60f : y + editY);
				}
				else
				{
					CreateItem(0, y + editY - 20f);
				}
				break;
				
			default:
				base.NextFireTwo (checkStep);
				break;
			}
		}
	}

	protected override void NextFireOne (int checkStep)
	{
		if(Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
		{
			base.NextFireOne(checkStep);
		}
		else
		{
			switch(main.bossManager.ui.GetClanType ())
			{
			case UIBoss.CLANTYPE.KRAKEN:
				SoundManager.GetInstance().clans_6_kraken_ink.PlaySound(false, false);
	
				// checkStep picks the shot. 220 or more gives an item at 30, 210 to 219 an item at
				// 390, 120 to 200 a fireball at 30, and 110 to 119 a fireball at 380. Values of
				// 100 or less, 101 to 109 and 201 to 209 spawn nothing, though the ink effect
				// still plays.
				if(checkStep > 200)
				{
					if(checkStep >= 220)
					{
						CreateItem(30, y + editY - 20f);
					}
					else if(checkStep >= 210)
					{
						CreateItem(390, y + editY - 30f);
					}
				}
				else if(checkStep > 100)
				{
					if(checkStep >= 120)
					{
						CreateFireball(30, y + editY - 20f);
					}
					else if(checkStep >= 110)
					{
						CreateFireball(380, y + editY - 30f);
					}
				}
				CreateEffInkShot();
	
				break;
				
			case UIBoss.CLANTYPE.LEVIATHAN:
				// num carries checkStep into ShotLeviathanPoisionOne, which reads it 0.1 s later.
				num = checkStep;
				
				Invoke ("ShotLeviathanPoisionOne", 0.1f);
				break;

			case UIBoss.CLANTYPE.PRAU:
				// Above 200 comes a fireball at 0 and an item at -420; from 101 to 200 a fireball
				// at -350 and an item at 0. Both items use depth 460.
				if(checkStep > 200)
				{
					CreateFireball(0, c_dir == FieldBossManager.DIR.LEFT ? y + editY - 60f : y + editY - 20f);
					CreateItem(-420, y + editY, 460);
				}
				else if(checkStep > 100)
				{
					CreateFireball(-350, c_dir == FieldBossManager.DIR.LEFT ? y + editY - 20f : y + editY);
					CreateItem(0, y + editY - 40f, 460);
				}
				break;

			case UIBoss.CLANTYPE.BAHAMUT:
				if(checkStep > 200)
				{
					CreateFireball(0, c_dir == FieldBossManager.DIR.LEFT ? y + editY - 60f : y + editY - 20f);
					CreateItem(-420, y + editY, 460);
				}
				else if(checkStep > 100)
				{
					CreateFireball(-340, c_dir == FieldBossManager.DIR.LEFT ? y + editY + 20f : y + editY);
					CreateItem(0, y + editY - 40f, 460);
				}
				break;
				
			default:
				base.NextFireOne(checkStep);
				break;
			}
		}
	}
	
	protected void ShotLeviathanPoisionOne()
	{
		// Same ranges as the Kraken volley, with poison in place of fireballs, and every shot
		// placed 200 below y.
		if(num > 200)
		{
			if(num >= 220)
			{
				CreateItem(0, y - 200);
			}
			else if(num >= 210)
			{
				CreateItem(-320, y - 200);
			}
		}
		else if(num > 100)
		{
			if(num >= 120)
			{
				CreatePoison(0, y - 200);
			}
			else if(num >= 110)
			{
				CreatePoison(-320, y - 200);
			}
		}
	}
	
	
	protected void ShotLeviathanPoisionTwo()
	{
		// Same rule as the Kraken two-shot volley: at least one item and at most one poison shot.
		num = Random.Range(0, 2);
		
		if(num == 0)
		{
			CreateItem(0, y - 190);
		}
		else
		{
			CreatePoison(0, y - 190);
		}
		
		if(num == 0 && Random.Range(0, 2) == 0)
		{
			CreatePoison(-320, y - 200);
		}
		else
		{
			CreateItem(-320, y - 200);
		}
	}
}
