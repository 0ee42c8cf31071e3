/*
 * Shows a warning at the start, then on each step hides it, spawns one marlin miniboss and
 * schedules the next step, ending the phase once step exceeds loopCnt.
 */
using System;
using UnityEngine;

public class BossClansAtk9Marlin : BossClansAtk8Legvolt
{
	protected void SetMarlin()
	{
		this.ViewWarning();
		this.loopCnt = this.GetAbilityTime(string.Empty);
		this.nextTime = Time.time + this.GetAbility(startani, string.Empty);
	}

	protected void NextMarlin()
	{
		this.HideWarning();
		this._tempMiniboss = this.main.bossManager.GetMiniBoss();
		// Spawns a red or blue marlin with even odds at x 1900.
		this._tempMiniboss.Init((float)this.main.distance, 1900f, 0f, UnityEngine.Random.Range(0, 2) != 0 ? MiniBoss.TYPE.BLUE_MARLIN : MiniBoss.TYPE.RED_MARLIN);
		this.nextTime = Time.time + this.GetAbility(inter, string.Empty);
		if (this.step > this.loopCnt)
		{
			this.EndPhase(this.GetAbility(endwait, string.Empty));
		}
	}

	protected void DoMarlin()
	{
	}
}
