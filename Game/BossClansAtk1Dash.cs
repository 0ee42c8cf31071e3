/*
 * Replaces the boss's dash attack with a version for each clan when the run type is CLANS, and
 * defers to BossClansNewObject for any other run type or clan. Each phase hook reads the clan type
 * from the boss UI and branches on it. SetDashAtk starts the attack, NextDashAtk handles the timed
 * transitions and DoDashAtk does the frame-by-frame work, with DashMaster and the two finish
 * handlers alongside them. Prau counts through prauStep, chaining a blizzard swing, breeze shots
 * and a random follow-up state. Kraken cycles KrakenDash through a leg slam that repeats up to
 * loopCnt times, and Leviathan walks step through a rise, a swinging head strike and a return.
 * Each branch sets nextTime as the delay before its next transition.
 */
using UnityEngine;

public class BossClansAtk1Dash : BossClansNewObject
{
	/// <summary>
	/// Counts the Kraken slams already repeated in this dash; it is reset to 0 when the dash starts
	/// and compared with loopCnt - 1 to end the phase.
	/// </summary>
	protected int KrakenDashLoopCnt;

	protected override void SetDashAtk()
	{
		if(Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
		{
			base.SetDashAtk();
		}
		else
		{
			switch(Main.GetInstance().bossManager.ui.GetClanType())
			{
			case UIBoss.CLANTYPE.PRAU:
				createDropLand = 0;

				// dr is the target rotation, and degreeR is the turn rate toward it, scaled by
				// dashRotationSpeed.
				dr = 0;
				degreeX = degreeY = 0;
				degreeR = (dr - rotation) * dashRotationSpeed;

				if(c_dir == FieldBossManager.DIR.CENTER)
				{
					// CENTER skips the blizzard swing, because prauStep 4 sends NextDashAtk
					// straight to the base dash.
					prauStep = 4;
					base.SetDashAtk();
				}
				else
				{
					AniPlay (ANI_FIRE_REDAY, false);
					
					SetBlizzardEff(FieldBossManager.DIR.NONE);
					
					// The side path starts at prauStep 0, and NextDashAtk advances it by one on
					// each call.
					prauStep = 0;
					nextTime = Time.time + 0.5f;
				}
				break;
				
			case UIBoss.CLANTYPE.KRAKEN:
				base.SetDashAtk ();
				
				// Reset after the base call so that each new dash counts its slams from zero.
				KrakenDashLoopCnt = 0;
				
				SetDashKraken ();
				break;
				
			case UIBoss.CLANTYPE.LEVIATHAN:
				SetDashAtkLeviathan();
				break;
				
			default:
				base.SetDashAtk();
				break;
			}
		}
	}

	/// <summary>
	/// Starts one Kraken slam. The leg object borrows the body's animation set and is tilted 340
	/// degrees around z for a top slam or 350 otherwise, chosen by a coin flip. KrakenDash 0 marks
	/// the wind-up, which ends when NextDashAtk plays the strike.
	/// </summary>
	protected void SetDashKraken()
	{
		AniPlay (ANI_DASH_READY, false);
		
		SetEnergyEff(true);
		
		createDropLand = 0;
		
		aniLeg1.gameObject.SetActive (true);
		aniLeg1.anim = ani.anim;
		// The rotation is cleared first because Rotate adds to the current rotation in Space.Self.
		aniLeg1.transform.localRotation = Quaternion.identity;
		vec3 = Vector3.zero;
		
		isAtkTop = Random.Range (0, 2) == 0;
		
		if(isAtkTop)
		{
			vec3.z = 340;
		}
		else
		{
			vec3.z = 350;
		}
		
		aniLeg1.transform.Rotate (vec3, Space.Self);
		
		aniLeg1.Play ("leg_ready");
		
		nextTime = Time.time + GetAbility (startani);
		
		KrakenDash = 0;
		
		if(!isAtkTop)
		{
			AniPlay (ANI_DASH_READY_UP, false);
		}
		
		ShowSeaWavePong ();
	}

	protected override void NextDashAtk()
	{
		if(Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
		{
			base.NextDashAtk();
		}
		else
		{
			switch(Main.GetInstance().bossManager.ui.GetClanType())
			{
			case UIBoss.CLANTYPE.PRAU:
				// Steps 0 to 3 each run once and advance prauStep; step 4 hands off to the base
				// dash and stays at 4.
				switch(prauStep)
				{
				case 0:
					effBlizzadStart.SetActive (false);
					
					SetBlizzardEffDo(FieldBossManager.DIR.NONE);
					AniPlay (ANI_FIRE_DO, false);
					
					nextTime = Time.time + 0.5f;
					break;

				case 1:
					// Step 1 freezes through the UI and holds for one second, the longest pause in
					// the sequence.
					mgr.ui.SetFreeze();
					
					nextTime = Time.time + 1f;
					break;

				case 2:
					AniPlay (ANI_FIRE_BACK, false);
					nextTime = Time.time + 0.5f;
					
					dr = 20;
					
					// c_dir LEFT mirrors the swing to the other side: dr 20 becomes -20.
					if(c_dir == FieldBossManager.DIR.LEFT)
					{
						dr *= -1;
					}
					
					degreeR = (dr - rotation) * dashRotationSpeed;
					break;

				case 3:
					effBlizzardDo.SetActive (false);
					nextTime = Time.time + 0.01f;
					break;

				case 4:
					base.NextDashAtk ();
					break;
				}

				if(prauStep != 4)
				{
					prauStep++;
				}
				break;

			case UIBoss.CLANTYPE.KRAKEN:
				// DoDashAtk sets KrakenDash 3 when another slam is allowed; SetDashKraken puts it
				// back to 0, and the loop counter grows by one.
				if(KrakenDash == 3)
				{
					// 다시 돌진
					KrakenDash = -2;
					SetDashKraken();
					KrakenDashLoopCnt++;
				}
				else
				{
					// Any other state means the wind-up is over: the strike plays, and KrakenDash
					// -1 hands control to DoDashAtk.
					AniPlay (ANI_DASH_DO, false);
					if(!isAtkTop)
					{
						AniPlay (ANI_DASH_DO_UP, false);
					}
					
					SetEnergyEff(false);
					
					aniLeg1.Play ("leg");
					
					KrakenDash = -1;
				}
				break;

			case UIBoss.CLANTYPE.LEVIATHAN:
				NextDashAtkLeviathan ();
				break;
				
			default:
				base.NextDashAtk();
				break;
			}
		}
	}

	// 발 후퇴
	protected void KrakenDashBack()
	{
		// Reached from DoDashAtk at the strike's last frame. KrakenDash 1 makes DoDashAtk wait for
		// the retreat clip to end, and downlandPos goes back to 400.
		aniLeg1.Play ("leg_back");
		
		KrakenDash = 1;
		
		AniPlay (ANI_DASH_BACK, false);
		
		if(!isAtkTop)
		{
			AniPlay (ANI_DASH_BACK_UP, false);
		}
		
		downlandPos = 400;
	}

	protected override void DoDashAtk()
	{
		if(Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
		{
			base.DoDashAtk();
		}
		else
		{
			switch(Main.GetInstance().bossManager.ui.GetClanType())
			{
			case UIBoss.CLANTYPE.PRAU:
				base.DoDashAtk ();
				break;

			case UIBoss.CLANTYPE.KRAKEN:
				// KrakenDash runs -1 (strike), then 1 (retreat), then 3 (another slam due) or 2
				// (phase over); states 0, 2 and 3 do nothing per frame here.
				switch(KrakenDash)
				{
				case -1:
					if(isAtkTop)
					{
						downlandPos = 800;
					}
					else if(!isAtkTop)
					{
						downlandPos = 1000;
					}
					else
					{
						downlandPos = 400;
					}
					
					// The hit check repeats on every update during the clip's last frames, for
					// example frames above 21 in a 30-frame clip. SetBodyIndex picks the collider
					// variant for the slam side, and the reset to 0 keeps later checks on the
					// default body.
					if(aniLeg1.GetCurrentFrame() > aniLeg1.CurrentClip.frames.Length - 9)
					{
						// 땅울림
						if(isAtkTop)
						{
							SetBodyIndex(1);
						}
						else
						{
							SetBodyIndex(2);
						}

						CheckHitTest(false);
						
						SetBodyIndex(0);
					}
					
					if(aniLeg1.IsLastFrame())
					{
						// 다리 후퇴
						KrakenDashBack();
					}
					break;

				case 1:
					if(aniLeg1.IsLastFrame())
					{
						aniLeg1.gameObject.SetActive (false);
						
						AniPlay (ANI_IDLE, false);
						
						// With loopCnt 3 the counter is 0, 1, then 2 at the third retreat, so
						// three slams run before EndPhase.
						if(KrakenDashLoopCnt >= loopCnt - 1)
						{
							// 한패턴 끝
							EndPhase (GetAbility(endwait));
							
							KrakenDash = 2;
						}
						else
						{
							// 한패턴 더 할 수 있음
							KrakenDash = 3;
							// The inter ability sets the pause before NextDashAtk starts the next
							// slam.
							nextTime = Time.time + GetAbility(inter);
						}
					}
					break;
				}
				break;

			case UIBoss.CLANTYPE.LEVIATHAN:
				DoDashAtkLeviathan ();
				break;
				
			default:
				base.DoDashAtk();
				break;
			}
		}
	}

	/// <summary>
	/// For Prau, a pending breeze shot or a step at or past the timemax ability calls the base with
	/// direction 1, and otherwise the base default is used. If dr is still 0 after that, a breeze
	/// shot starts: a fixed 10-degree tilt, or -10 when x is negative, with the blizzard on the
	/// matching side and a freeze.
	/// </summary>
	protected override void DashMaster(int dir = -1)
	{
		if(Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
		{
			base.DashMaster(dir);
		}
		else
		{
			UIBoss.CLANTYPE type = Main.GetInstance ().bossManager.ui.GetClanType ();
			
			switch(type)
			{
			case UIBoss.CLANTYPE.PRAU:
				if(isDashBreezeShot)
				{
					base.DashMaster (1);
				}
				else
				{
					if(step >= GetAbility(timemax))
					{
						base.DashMaster (1);
					}
					else
					{
						base.DashMaster ();
					}
				}
				
				// The flag lasts one call unless the dr check below sets it again;
				// DashShotFinishMaster reads it to restart the dash.
				isDashBreezeShot = false;
				
				if(dr == 0)
				{
					isDashBreezeShot = true;
					
					base.DashMaster(0);
					
					dr = 10;
					AniPlay (ANI_FIRE_DO, false);
					
					if(x < 0)
					{
						dr *= -1;
						SetBlizzardEffDo(FieldBossManager.DIR.LEFT);
					}
					else
					{
						SetBlizzardEffDo(FieldBossManager.DIR.RIGHT);
					}
					
					// rotation is assigned directly so that RenderRotation shows the tilt at once
					// instead of turning toward it.
					rotation = dr;
					RenderRotation ();
					
					mgr.ui.SetFreeze();
				}
				break;
				
			default:
				base.DashMaster();
				break;			
			}
		}
	}

	protected void SetDashShot()
	{
		// Clearing the flag keeps DashShotFinishMaster on its loop-count path for this shot.
		isDashBreezeShot = false;
		
		SetDir(FieldBossManager.DIR.CENTER);
		_state = STATE.DASH_SHOT_READY;
	}

	protected override void DashShotFinishMaster()
	{
		if(Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
		{
			base.DashShotFinishMaster();
		}
		else
		{
			UIBoss.CLANTYPE type = 
				Main.GetInstance ().bossManager.ui.GetClanType ();
			
			switch(type)
			{
			case UIBoss.CLANTYPE.PRAU:
				ResetRotation();
				
				effBlizzardDo.SetActive(false);
				
				// A breeze shot always restarts the dash. Otherwise the loop ends once step
				// reaches loopCnt, with a 50% chance of a wind attack unless either outside slot
				// already holds ATK_WIND.
				if(isDashBreezeShot)
				{
					SetDashAtk();
				}
				else
				{
					if(step >= loopCnt)
					{
						if(Random.Range(0, 2) == 0 
						   && (OUTSIDE_STATE1 != STATE.ATK_WIND 
						    && OUTSIDE_STATE2 != STATE.ATK_WIND))
						{
							_state = STATE.WIND_READY;
							nextTime = Time.time + 0.5f;
							
							SetOutsideState(STATE.ATK_WIND);						
						}
						else
						{
							SetReturn();
						}
					}
					else
					{
						SetDashAtk();
					}
				}
				break;
				
			default:
				base.DashShotFinishMaster();
				break;			
			}
		}
	}

	protected override void DashFinishMaster()
	{
		if(Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
		{
			base.DashFinishMaster();
		}
		else
		{
			UIBoss.CLANTYPE type = Main.GetInstance ().bossManager.ui.GetClanType ();
			
			switch(type)
			{
			case UIBoss.CLANTYPE.PRAU:
				ResetRotation();

				// tmpInt 0 means wind, 1 a dash shot and 2 a return. If wind is already in a slot,
				// a roll of 0 becomes 1 or 2. If a dash is in a slot, a 1 becomes wind on a coin
				// flip when wind is unused, and 2 otherwise. With both already used, every roll
				// ends in a return.
				tmpInt = Random.Range(0, 3);

				if(OUTSIDE_STATE1 == STATE.ATK_WIND || OUTSIDE_STATE2 == STATE.ATK_WIND)
				{
					if(tmpInt == 0)
					{
						tmpInt = Random.Range(1, 3);
					}
				}

				if(OUTSIDE_STATE1 == STATE.ATK_DASH || OUTSIDE_STATE2 == STATE.ATK_DASH)
				{
					if(tmpInt == 1)
					{
						if(Random.Range(0, 2) == 0 
						   && (OUTSIDE_STATE1 != STATE.ATK_WIND 
						    && OUTSIDE_STATE2 != STATE.ATK_WIND))
						{
							tmpInt = 0;
						}
						else
						{
							tmpInt = 2;
						}
					}
				}

				switch(tmpInt)
				{
	            case 0:
	                _state = STATE.WIND_READY;
	                nextTime = Time.time + 0.5f;
	                
	                SetOutsideState(STATE.ATK_WIND);
	                break;
	            
	            case 1:
	                SetDashShot();
	                SetOutsideState(STATE.ATK_DASH);
	                break;
	                
	            default:
	                SetReturn();
	                break;
				}
				break;
				
			default:
				base.DashFinishMaster();
				break;			
			}
		}
	}

	protected void DoReturnDashShot()
	{
		// Moves the player by 8 on each call, or by -8 when before_dir was LEFT, and switches to
		// ATK_DASH once MovePlayeRight returns true.
		if(mgr.MovePlayeRight(true, false, true,
		                      before_dir == FieldBossManager.DIR.LEFT ? -8 : 8))
		{
			SetState(STATE.ATK_DASH);
			SetStateSet();
		}
	}

	protected void SetDashAtkLeviathan()
	{
		// The rise always goes 80 up at speed 200. A coin flip also adds 150 to the right at speed
		// 250, and degreeX 0 marks the unshifted variant that the later steps test.
		dy = basePosY + 80;
		degreeY = 200;
		
		if(Random.Range(0, 2) == 0)
		{
			dx = basePosX + 150;
			degreeX = 250;
		}
		else
		{
			dx = basePosX;
			degreeX = 0;
		}
	}

	protected void NextDashAtkLeviathan()
	{
		// Only step 3 acts here. The shifted variant's x speed jumps to 550, so steps 3 and 4 of
		// DoDashAtkLeviathan carry it right.
		if(step == 3)
		{
			ShowPoisonWavePong(x, 0);
			ShowPoisonWavePong(x, 20);
			
			SetEnergyEff(false);
			AniPlay (ANI_DASH_DO, false);
			
			hpSlider.gameObject.SetActive(false);
			
			if(degreeX != 0)
			{
				degreeX = 550;
			}
		}
	}

	/// <summary>
	/// Step 0 waits for frame 1, and step 1 rises to the target. Step 3 starts the head strike near
	/// the end of the dash clip, and step 4 swings the head. Step 5 brings the player back, and
	/// step 6 runs the entry view until it reports done.
	/// </summary>
	protected void DoDashAtkLeviathan ()
	{
		switch(step)
		{
		case 0:
			if(ani.GetCurrentFrame() == 1)
			{
				SetEnergyEff(true);
				
				AniPlay (ANI_DASH_READY, false);
				step = 1;
			}
			break;
			
		case 1:
			x += degreeX * Time.smoothDeltaTime;
			y += degreeY * Time.smoothDeltaTime;
			
			// Both axes are clamped from above only; the step ends when x and y sit exactly on the
			// target.
			if(y > dy)
			{
				y = dy;
			}
			
			if(x > dx)
			{
				x = dx;
			}
			
			RenderPosition ();
			
			if(y == dy && x == dx)
			{
				step = 2;
				nextTime = Time.time + GetAbility(startani);
			}
			break;

		case 3:
			if(C_ANI == ANI_DASH_DO && ani.GetCurrentFrame() >= ani.CurrentClip.frames.Length - 2)
			{
				SoundManager.GetInstance().clans_19_levi_pongdown.PlaySound(false, false);
				step = 4;
				
				// pnl and pnlRot get equal and opposite offsets, (-550, 600) and (550, -600), with
				// 750 in place of 600 for the unshifted variant, before step 4 rotates pnlRot.
				vec3 = pnl.localPosition;
				
				if(degreeX == 0)
				{
					vec3.y = 750;
					downlandPos = 1100;
				}
				else
				{
					vec3.y = 600;
					downlandPos = 900;
				}
				
				vec3.x = -550;
				pnl.localPosition = vec3;
				
				if(degreeX == 0)
				{
					vec3.y = -750;
				}
				else
				{
					vec3.y = -600;
				}
				
				vec3.x = 550;
				vec3.z = 0;
				pnlRot.localPosition = vec3;
				
				headRotation = 0;
				stateSub = 0;
			}
			break;

		case 4:
			headRotation += -150 * Time.smoothDeltaTime;
			pnlRot.localRotation = Quaternion.identity;
			pnlRot.Rotate (Vector3.forward, headRotation);
			
			num = degreeX == 0 ? 25 : 30;
			
			// headRotation falls by 150 degrees per second. Until stateSub reaches 25 (unshifted)
			// or 30, each pass below -40 snaps it back to -32, an 8-degree shake of about 0.05 s
			// each.
			if(stateSub < num && headRotation < -40)
			{
				stateSub++;
				
				headRotation = degreeX == 0 ? -32 : -32;
			}
			else
			{
				// After the shakes it falls on to -180, about one more second, and then the
				// panels, position and rotation return to base.
				if(headRotation < -180)
				{	
					step = 5;
					
					pnl.localPosition = Vector3.zero;
					
					x = basePosX;
					y = basePosY;
					isLandDown = false;
					
					RenderPosition();
					
					ResetRotation();
					pnlRot.localRotation = Quaternion.identity;
					pnlRot.localPosition = Vector3.zero;
					
					SetDir(FieldBossManager.DIR.RIGHT);
					
					SetIntroLeviathan (ref degreeY);
				}
			}
			break;

		case 5:
			SetBodyIndex(0);
			
			// Moves the player by -8 on each call until MovePlayeRight returns true.
			if(mgr.MovePlayeRight(false, false, false, -8))
			{
				step = 6;
				
				degreeY = 0;
				
				SetViewLeviathanRightBaseY(ref degreeX);
			}
			break;

		case 6:
			// isDashBreezeShot is passed by reference and read as the signal that the entry view
			// has finished.
			DoStartViewLeviathan(ref degreeX, ref isDashBreezeShot, ref degreeY);
			
			if(isDashBreezeShot)
			{
				EndPhase (GetAbility(endwait));
				
				hpSlider.gameObject.SetActive(true);
			}
			break;
		}
		
		// During steps 3 and 4 the body slides at degreeX, capped at x 800. Hit tests use body
		// index 4 for the unshifted variant and 3 for the shifted one, and the shifted check stops
		// once headRotation passes -50.
		if(step == 3 || step == 4)
		{
			x += degreeX * Time.smoothDeltaTime;
			
			if(x > 800)
			{
				x = 800;
			}
			
			RenderPosition ();
			
			if(degreeX == 0)
			{
				if(step == 4 || 
				   (step == 3 && C_ANI == ANI_DASH_DO
				 && ani.GetCurrentFrame() >= ani.CurrentClip.frames.Length - 5))
				{		
					SetBodyIndex(4);
					
					CheckHitTest (true);
				}
			}

			if(degreeX != 0)
			{
				if((step == 4 && headRotation > -50) ||
				   (step == 3 && C_ANI == ANI_DASH_DO
				 && ani.GetCurrentFrame() >= ani.CurrentClip.frames.Length - 5))
				{		
					SetBodyIndex(3);
					
					CheckHitTest (true);
				}
			}
		}
	}
}
