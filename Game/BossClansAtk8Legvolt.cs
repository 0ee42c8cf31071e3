/*
 * Spawns leg attacks in timed rounds, each followed by coins. NextLegVolt picks the leg layout,
 * places the legs and records the last leg's start x and y in tmpFloat and tmpInt, which
 * SetLegVoltItem reads, so coins must be placed after a leg. When step reaches loopCnt, step
 * becomes 100 so the next call ends the phase.
 */
using System;
using UnityEngine;

public class BossClansAtk8Legvolt : BossClansAtk7Firecurve
{
	protected void SetLegVolt()
	{
		this.loopCnt = this.GetAbilityTime(string.Empty);
		this.nextTime = Time.time + this.GetAbility(startani, string.Empty);
	}

	protected void SetLegVoltItem(int dir = -1)
	{
		this._tempItem = this.main.bossManager.GetBossItem();
		this._tempItem.SetItemWithCoin((float)this.main.distance, this.tmpFloat + 70f * (float)dir);
		this._tempItem.y = (float)(this.tmpInt + 400);
		// In bottom-leg rounds (stateSub 61) the coin sits 50 higher.
		if (this.stateSub % 10 != 0)
		{
			this._tempItem.y += 50f;
		}
		this._tempItem.RenderPosition();
		this._tempItem.gameObject.SetActive(true);
	}

	protected void NextLegVolt()
	{
		if (this.step >= 100)
		{
			this.EndPhase(1f);
			return;
		}
		UIBoss.CLANTYPE clanType = this.mgr.ui.GetClanType();
		if (clanType != UIBoss.CLANTYPE.LEVIATHAN)
		{
			// stateSub packs count and kind together: 10 gives floor(10 * 0.1) = 1 top leg, 61
			// gives floor(6.1) = 6 bottom legs, and stateSub % 10 tells them apart. The Leviathan
			// uses only 10.
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				this.stateSub = 10;
			}
			else
			{
				this.stateSub = 61;
			}
		}
		else
		{
			this.stateSub = 10;
		}
		for (this.num = 0; this.num < Mathf.FloorToInt((float)this.stateSub * 0.1f); this.num++)
		{
			this._tempItemWeapon = this.main.bossManager.GetBossItem();
			if (this.stateSub % 10 == 0)
			{
				this._tempItemWeapon.SetLegVolt(this.num, true);
			}
			else
			{
				this._tempItemWeapon.SetLegVoltBottom(this.num, this.num == 0);
			}
			this._tempItemWeapon.z = 600f;
			this._tempItemWeapon.RenderPosition();
			this._tempItemWeapon.gameObject.SetActive(true);
			this.tmpFloat = this._tempItemWeapon.getStartX();
			this.tmpInt = Mathf.RoundToInt(this._tempItemWeapon.y);
			if (this.mgr.ui.GetClanType() == UIBoss.CLANTYPE.LEVIATHAN)
			{
				this._tempItemWeapon.sp.spriteName = "leviathan_leg";
				this._tempItemWeapon.sp.MakePixelPerfect();
			}
			this.SetLegVoltItem(-1);
		}
		this.SetLegVoltItem(1);
		this.nextTime = Time.time + this.GetAbility(inter, string.Empty);
		if (this.step >= this.loopCnt)
		{
			this.step = 100;
			this.nextTime = Time.time + this.GetAbility(endwait, string.Empty);
		}
	}

	protected void DoLegVolt()
	{
	}
}
