/*
 * Overrides the boss's return and out phases for clan runs, and defers to the base class outside
 * clan runs and for clans with no case of their own. For Kraken's return, SetReturn starts
 * stateSub at 0, NextReturn steps it to 1 (intro) and then 2 (start view), and DoReturn runs the
 * current step each frame until isDashBreezeShot ends the phase. For the out phase, SetOut gives
 * Kraken and Leviathan a target 600 below basePosY. Kraken ends once it has sunk past that target.
 * Leviathan instead calls StartLeftLeviathan, which moves it to a new spot and brings it back up
 * in stateSub 1.
 */
using UnityEngine;

public class BossClansAtkOutReturn : BossClansIntro
{
	protected override void SetReturn()
	{
		if (Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
		{
			base.SetReturn();
			return;
		}
		// The counter is reset for every clan before the per-clan setup runs.
		cntState = 0;
		switch (main.bossManager.ui.GetClanType())
		{
		case UIBoss.CLANTYPE.KRAKEN:
			// Kraken skips the base setup and starts its own sub-state sequence at 0, which
			// NextReturn steps through.
			stateSub = 0;
			nextTime = Time.time + 1f;
			break;
		case UIBoss.CLANTYPE.PRAU:
			base.SetReturn();
			// Prau runs the base setup and then clears both OUTSIDE_STATE values.
			OUTSIDE_STATE1 = STATE.NONE;
			OUTSIDE_STATE2 = STATE.NONE;
			break;
		default:
			base.SetReturn();
			break;
		}
	}

	protected override void NextReturn()
	{
		if (Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
		{
			base.NextReturn();
			return;
		}
		switch (main.bossManager.ui.GetClanType())
		{
		case UIBoss.CLANTYPE.KRAKEN:
			// Step 0 goes to 1 and starts the intro with a 2-second gap. Step 1 goes to 2 and
			// starts the start view. Step 2 has no case, so DoReturn finishes the phase.
			switch (stateSub)
			{
			case 0:
				stateSub = 1;
				SetIntroKraken(ref degreeY);
				nextTime = Time.time + 2f;
				break;
			case 1:
				stateSub = 2;
				SetStartViewKraken(ref num, ref degreeX, ref degreeY);
				break;
			}
			break;
		default:
			base.NextReturn();
			break;
		}
	}

	protected override void DoReturn()
	{
		if (Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
		{
			base.DoReturn();
			return;
		}
		UIBoss.CLANTYPE clanType = main.bossManager.ui.GetClanType();
		if (clanType != UIBoss.CLANTYPE.KRAKEN)
		{
			base.DoReturn();
			return;
		}
		// The player is pushed right on every Kraken return frame, before the sub-state work runs.
		mgr.MovePlayeRight(true);
		switch (stateSub)
		{
		case 1:
			DoIntroKraken(ref degreeY);
			break;
		case 2:
			DoStartViewKraken(ref degreeX, ref isDashBreezeShot, ref degreeY);
			if (isDashBreezeShot)
			{
				EndPhase(1f);
			}
			break;
		}
	}

	protected override void SetOut()
	{
		if (Main.GetInstance().m_runType != Main.RUNTYPE.CLANS)
		{
			base.SetOut();
			return;
		}
		switch (main.bossManager.ui.GetClanType())
		{
		case UIBoss.CLANTYPE.KRAKEN:
			SoundManager.GetInstance().clans_8_kraken_pongdown.PlaySound();
			// Kraken sinks at 250 per second, so at a steady frame rate it covers the 600 units in
			// about 2.4 s.
			dy = basePosY - 600f;
			degreeY = -250f;
			break;
		case UIBoss.CLANTYPE.LEVIATHAN:
			dy = basePosY - 600f;
			degreeY = -450f;
			stateSub = 0;
			break;
		default:
			base.SetOut();
			break;
		}
	}

	protected override void NextOut()
	{
		if (main.m_runType != Main.RUNTYPE.CLANS)
		{
			base.NextOut();
			return;
		}
		switch (mgr.ui.GetClanType())
		{
		default:
			base.NextOut();
			break;
		case UIBoss.CLANTYPE.KRAKEN:
		case UIBoss.CLANTYPE.LEVIATHAN:
			break;
		}
	}

	protected override void DoOut()
	{
		if (main.m_runType != Main.RUNTYPE.CLANS)
		{
			base.DoOut();
			return;
		}
		switch (mgr.ui.GetClanType())
		{
		case UIBoss.CLANTYPE.KRAKEN:
			// The extra step on an exact hit of dy keeps y moving past the target, because the end
			// check below needs y to have passed dy in the direction of travel.
			if (y != dy)
			{
				y += degreeY * Time.smoothDeltaTime;
				if (y == dy)
				{
					y += degreeY * Time.smoothDeltaTime;
				}
			}
			if (y < basePosY - 200f)
			{
				isLandDown = false;
				vec3 = hpSlider.transform.localPosition;
				vec3.y = -170f;
				hpSlider.transform.localPosition = vec3;
			}
			// The phase ends only when the player move reports done and y is beyond dy. After
			// that, y is snapped to dy and x is placed 700 left of BOSSBASEX.
			if (mgr.MovePlayeRight(false, false, false, -8) && ((degreeY < 0f && y < dy) || (degreeY > 0f && y > dy)))
			{
				EndPhase(1f);
				y = dy;
				x = mgr.BOSSBASEX - 700;
			}
			break;
		case UIBoss.CLANTYPE.LEVIATHAN:
			switch (stateSub)
			{
			case 0:
				if (y != dy)
				{
					y += degreeY * Time.smoothDeltaTime;
					if (y == dy)
					{
						y += degreeY * Time.smoothDeltaTime;
					}
				}
				// Leviathan hides its HP slider once it is 200 below base, whereas Kraken moves
				// its slider instead.
				if (y < basePosY - 200f)
				{
					isLandDown = false;
					hpSlider.gameObject.SetActive(false);
				}
				if (mgr.MovePlayeRight() && y < dy)
				{
					StartLeftLeviathan();
					hpSlider.gameObject.SetActive(false);
				}
				break;
			case 1:
				if (y != dy)
				{
					y += degreeY * Time.smoothDeltaTime;
					if (y == dy)
					{
						y += degreeY * Time.smoothDeltaTime;
					}
				}
				if (x != dx)
				{
					x += degreeX * Time.smoothDeltaTime;
					if (x == dx)
					{
						x += degreeX * Time.smoothDeltaTime;
					}
				}
				// The first frame with y above 0 counts as landing: the slider is shown, two
				// poison waves spawn, and the sound plays, all once until isLandDown is cleared.
				if (!isLandDown && y > 0f)
				{
					hpSlider.gameObject.SetActive(true);
					isLandDown = true;
					downlandPos = 400;
					ShowPoisonWavePong(x, 0f);
					ShowPoisonWavePong(x, 20f);
					SoundManager.GetInstance().clans_19_levi_pongdown.PlaySound();
				}
				// Clamping makes the exact equality check below reachable, so the phase ends once
				// both axes arrive.
				if (y > dy)
				{
					y = dy;
				}
				if (x > dx)
				{
					x = dx;
				}
				if (x == dx && y == dy)
				{
					EndPhase(1f);
				}
				break;
			case 2:
				break;
			}
			break;
		default:
			base.DoOut();
			break;
		}
	}

	protected void StartLeftLeviathan()
	{
		// Rises from the old sunken dy toward 350 at 900 per second. Because BOSSBASEX is set to
		// 200, x starts at 0 and moves right at 270 per second, reaching 200 after about 0.74 s.
		stateSub = 1;
		z = 410f;
		y = dy;
		// basePosY and BOSSBASEX are overwritten here, so later code that reads them sees the new
		// position.
		dy = (basePosY = 350f);
		degreeY = 900f;
		degreeX = 270f;
		SetDir(FieldBossManager.DIR.LEFT);
		dx = (basePosX = (mgr.BOSSBASEX = 200));
		x = mgr.BOSSBASEX - 200;
		AniPlay(ANI_IDLE, false);
	}
}
