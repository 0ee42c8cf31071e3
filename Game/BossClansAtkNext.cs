/*
 * Chooses and runs clan attacks in clans runs. NextIdle hands off to a per-clan picker, and each
 * picker uses beforeAtk and beforeAtk2 to avoid repeating the last two attacks. Each picker also
 * forces a special attack after enough states, and stores history in one numbering before mapping
 * to the state that plays. FinishSetState counts the state, casts atkType to STATE and sets it up.
 * nextState, SetStateSet and SetStateDo try the base first and handle clan states only when it
 * returns false.
 */
using System;
using UnityEngine;

public class BossClansAtkNext : BossClansAtk9Marlin
{
	protected override void NextIdle()
	{
		base.SetBodyIndex(0);
		Main.RUNTYPE runType = Main.GetInstance().m_runType;
		if (runType != Main.RUNTYPE.CLANS)
		{
			base.NextIdle();
			return;
		}
		UIBoss.CLANTYPE clanType = this.mgr.ui.GetClanType();
		if (clanType != UIBoss.CLANTYPE.PRAU)
		{
			if (clanType != UIBoss.CLANTYPE.KRAKEN)
			{
				if (clanType != UIBoss.CLANTYPE.BAHAMUT)
				{
					if (clanType != UIBoss.CLANTYPE.LEVIATHAN)
					{
						base.NextIdle();
					}
					else
					{
						this.nextLeviathan();
					}
				}
				else
				{
					this.nextBahamut();
				}
			}
			else
			{
				this.nextKrarenIdle();
			}
		}
		else
		{
			this.nextPrauIdle();
		}
	}

	protected void nextLeviathan()
	{
		// Maps the last attack's direction-specific id back (facing right 8 to 5 and 7 to 2,
		// facing left 7 to 4) so it compares against history, which holds the mapped-back ids.
		if (this.c_dir == FieldBossManager.DIR.RIGHT)
		{
			if (this.atkType == 8)
			{
				this.atkType = 5;
			}
			if (this.atkType == 7)
			{
				this.atkType = 2;
			}
		}
		else if (this.atkType == 7)
		{
			this.atkType = 4;
		}
		while (this.atkType == this.beforeAtk || this.atkType == this.beforeAtk2)
		{
			this.atkType = UnityEngine.Random.Range(2, 6);
		}
		// After more than 2 states a coin flip picks the special attack, and after more than 5 it
		// is forced: 1 facing left, 10 facing right. Choosing it resets cntState.
		if ((this.cntState > 2 && UnityEngine.Random.Range(0, 2) == 0) || this.cntState > 5)
		{
			if (this.c_dir == FieldBossManager.DIR.LEFT)
			{
				this.atkType = 1;
			}
			else
			{
				this.atkType = 10;
			}
		}
		if (this.atkType == 10 || this.atkType == 1)
		{
			this.cntState = 0;
		}
		this.beforeAtk2 = this.beforeAtk;
		this.beforeAtk = this.atkType;
		// Maps forward again; for example, facing right, a drawn 5 is stored as 5 in history and
		// plays as state 8.
		if (this.c_dir == FieldBossManager.DIR.RIGHT)
		{
			if (this.atkType == 5)
			{
				this.atkType = 8;
			}
			if (this.atkType == 2)
			{
				this.atkType = 7;
			}
		}
		else if (this.atkType == 4)
		{
			this.atkType = 7;
		}
		this.FinishSetState();
	}

	protected void nextBahamut()
	{
		// Facing left, state 6 stands for 4 in history; rerolls draw from 2 to 4.
		if (this.c_dir == FieldBossManager.DIR.LEFT && this.atkType == 6)
		{
			this.atkType = 4;
		}
		while (this.atkType == this.beforeAtk || this.atkType == this.beforeAtk2)
		{
			this.atkType = UnityEngine.Random.Range(2, 5);
		}
		// The coin flip for attack 1 starts at 2 states facing left and 3 facing right, and at 5
		// states attack 1 is forced.
		if ((this.c_dir == FieldBossManager.DIR.LEFT && this.cntState >= 2) || (this.c_dir == FieldBossManager.DIR.RIGHT && this.cntState >= 3))
		{
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				this.atkType = 1;
			}
		}
		if (this.cntState >= 5)
		{
			this.atkType = 1;
		}
		this.beforeAtk2 = this.beforeAtk;
		this.beforeAtk = this.atkType;
		if (this.c_dir == FieldBossManager.DIR.LEFT && this.atkType == 4)
		{
			this.atkType = 6;
		}
		this.FinishSetState();
	}

	protected void nextPrauIdle()
	{
		// A fresh draw from 2 to 5 happens only at cntState 0. Later calls start from the previous
		// atkType, with 6 read back as 5.
		if (this.cntState == 0)
		{
			this.atkType = UnityEngine.Random.Range(2, 6);
		}
		if (this.atkType == 6)
		{
			this.atkType = 5;
		}
		// Attack 4 is never chosen here; the reroll draws from 1 to 5, excluding 4 and the last
		// two attacks.
		while (this.atkType == this.beforeAtk || this.atkType == this.beforeAtk2 || this.atkType == 4)
		{
			this.atkType = UnityEngine.Random.Range(1, 6);
		}
		if (this.cntState != 0 && this.cntState >= 5)
		{
			this.atkType = 1;
		}
		this.beforeAtk2 = this.beforeAtk;
		this.beforeAtk = this.atkType;
		if (this.atkType == 5)
		{
			this.atkType = 6;
		}
		this.FinishSetState();
	}

	protected void nextKrarenIdle()
	{
		// Uses two id sets depending on whether y is at basePosY. At base, 6 and 7 read back as 3
		// and 4; off base, 5, 8 and 9 read back as 1, 2 and 3.
		if (this.y == this.basePosY)
		{
			int num = this.atkType;
			if (num != 6)
			{
				if (num == 7)
				{
					this.atkType = 4;
				}
			}
			else
			{
				this.atkType = 3;
			}
		}
		else
		{
			int num = this.atkType;
			if (num != 5)
			{
				if (num != 8)
				{
					if (num == 9)
					{
						this.atkType = 3;
					}
				}
				else
				{
					this.atkType = 2;
				}
			}
			else
			{
				this.atkType = 1;
			}
		}
		while (this.atkType == this.beforeAtk || this.atkType == this.beforeAtk2)
		{
			this.atkType = UnityEngine.Random.Range(1, 5);
		}
		// At base, after more than 3 states a coin flip picks 10; off base, after more than 2
		// states 11 is forced.
		if (this.y == this.basePosY)
		{
			if (this.cntState > 3 && UnityEngine.Random.Range(0, 2) == 0)
			{
				this.atkType = 10;
			}
		}
		else if (this.cntState > 2)
		{
			this.atkType = 11;
		}
		if (this.atkType == 10 || this.atkType == 11)
		{
			this.cntState = 0;
		}
		this.beforeAtk2 = this.beforeAtk;
		this.beforeAtk = this.atkType;
		// For example, off base a drawn 2 plays as 8, and at base a drawn 3 plays as 6.
		if (this.y == this.basePosY)
		{
			int num = this.atkType;
			if (num != 3)
			{
				if (num == 4)
				{
					this.atkType = 7;
				}
			}
			else
			{
				this.atkType = 6;
			}
		}
		else
		{
			int num = this.atkType;
			if (num != 1)
			{
				if (num != 2)
				{
					if (num == 3)
					{
						this.atkType = 9;
					}
				}
				else
				{
					this.atkType = 8;
				}
			}
			else
			{
				this.atkType = 5;
			}
		}
		this.FinishSetState();
	}

	protected void FinishSetState()
	{
		// cntState is incremented before the state is set up, so the pickers see how many states
		// have run since the last reset.
		this.cntState++;
		this._state = (BossChamp.STATE)this.atkType;
		this.SetStateSet();
	}

	protected override bool nextState()
	{
		Main.RUNTYPE runType = Main.GetInstance().m_runType;
		if (runType != Main.RUNTYPE.CLANS)
		{
			return base.nextState();
		}
		// Base handling takes priority; clan states run only when the base returns false.
		if (base.nextState())
		{
			return true;
		}
		switch (this._state)
		{
		case BossChamp.STATE.ATK_MINI_CURVE:
			this.NextMiniCurve();
			return true;
		case BossChamp.STATE.ATK_FIRE_CURVE:
			this.NextFireCurve();
			return true;
		case BossChamp.STATE.ATK_LEGVOLT:
			this.NextLegVolt();
			return true;
		case BossChamp.STATE.ATK_MARLIN:
			this.NextMarlin();
			return true;
		case BossChamp.STATE.RETURN:
			this.NextReturn();
			return true;
		default:
			return false;
		}
	}

	protected override bool SetStateSet()
	{
		Main.RUNTYPE runType = Main.GetInstance().m_runType;
		if (runType != Main.RUNTYPE.CLANS)
		{
			return base.SetStateSet();
		}
		if (base.SetStateSet())
		{
			return true;
		}
		switch (this._state)
		{
		case BossChamp.STATE.ATK_MINI_CURVE:
			this.SetMiniCurve();
			return true;
		case BossChamp.STATE.ATK_FIRE_CURVE:
			this.SetFireCurve();
			return true;
		case BossChamp.STATE.ATK_LEGVOLT:
			this.SetLegVolt();
			return true;
		case BossChamp.STATE.ATK_MARLIN:
			this.SetMarlin();
			return true;
		case BossChamp.STATE.OUT:
			this.SetOut();
			return true;
		case BossChamp.STATE.RETURN:
			this.SetReturn();
			return true;
		default:
			return false;
		}
	}

	protected override bool SetStateDo()
	{
		Main.RUNTYPE runType = Main.GetInstance().m_runType;
		if (runType != Main.RUNTYPE.CLANS)
		{
			return base.SetStateDo();
		}
		if (base.SetStateDo())
		{
			return true;
		}
		switch (this._state)
		{
		case BossChamp.STATE.ATK_MINI_CURVE:
			this.DoMiniCurve();
			return true;
		case BossChamp.STATE.DASH_SHOT_READY:
			this.DoReturnDashShot();
			return true;
		case BossChamp.STATE.ATK_FIRE_CURVE:
			this.DoFireCurve();
			return true;
		case BossChamp.STATE.ATK_LEGVOLT:
			this.DoLegVolt();
			return true;
		case BossChamp.STATE.ATK_MARLIN:
			this.DoMarlin();
			return true;
		case BossChamp.STATE.OUT:
			this.DoOut();
			return true;
		default:
			return false;
		}
	}
}
