/*
 * Adds Kraken behaviour to the inherited boss during clans runs against the Kraken, and defers to
 * the base class in every other case. Damage applies the base damage first and may then cut a dash
 * short. MoveAndUpdate runs the marlin update only when the base update returns true.
 */
using UnityEngine;

public class Boss : BossClansAnimation
{
	public override void Damage(float valueX, float valueY, float dmg = 0f, bool isAni = true, int multi = 1, bool sizeBig = false)
	{
		Main.RUNTYPE runType = this.main.m_runType;
		if (runType != Main.RUNTYPE.CLANS)
		{
			base.Damage(valueX, valueY, dmg, isAni, multi, sizeBig);
		}
		else
		{
			UIBoss.CLANTYPE clanType = this.main.bossManager.ui.GetClanType();
			if (clanType != UIBoss.CLANTYPE.KRAKEN)
			{
				base.Damage(valueX, valueY, dmg, isAni, multi, sizeBig);
			}
			else
			{
				base.Damage(valueX, valueY, dmg, isAni, multi, sizeBig);
				// Dash-back needs a dash in progress with KrakenDash at -1, the leg animation in
				// its last 10 frames, and damage equal to one of the two press attack values.
				if (this._state == BossChamp.STATE.ATK_DASH && this.KrakenDash == -1 && this.aniLeg1.GetCurrentFrame() > this.aniLeg1.CurrentClip.frames.Length - 10 && (dmg == this.GetPressUpperAtk() || dmg == this.GetPressAtk()))
				{
					this.KrakenDashBack();
				}
			}
		}
	}

	public override bool MoveAndUpdate()
	{
		Main.RUNTYPE runType = this.main.m_runType;
		UIBoss.CLANTYPE clanType;
		if (runType != Main.RUNTYPE.CLANS || (clanType = this.mgr.ui.GetClanType()) != UIBoss.CLANTYPE.KRAKEN)
		{
			return base.MoveAndUpdate();
		}
		if (!base.MoveAndUpdate())
		{
			return false;
		}
		this.UpdateMarlingPong();
		return true;
	}
}
