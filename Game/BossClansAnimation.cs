/// <summary>
/// In clan runs, this class picks and filters the boss's animation clips by clan type, and in other
/// runs it defers to the base class. Kraken drops the fire clips on the body, and it is the only
/// clan whose head animations pass through. Leviathan swaps idle and damage for front-facing clips
/// unless it faces LEFT. All other clans use the base behaviour.
/// </summary>
public class BossClansAnimation : BossClansAtkNext
{
	/// <summary>
	/// Leviathan opens on its front idle clip. Every other case plays body idle, and plays head
	/// idle only when a head animator exists and is active.
	/// </summary>
	public void IntroAniPlay()
	{
		if (main.m_runType != Main.RUNTYPE.CLANS)
		{
			ani.Play(ANI_IDLE);
			return;
		}
		switch (mgr.ui.GetClanType())
		{
		case UIBoss.CLANTYPE.LEVIATHAN:
			ani.Play(ANI_FRONT_IDLE);
			break;
		default:
			ani.Play(ANI_IDLE);
			if ((bool)aniHead && aniHead.gameObject.activeSelf)
			{
				aniHead.Play(ANI_IDLE);
			}
			break;
		}
	}

	protected override void SetAniPlayHead(string str)
	{
		// Head animation requests are dropped outside clan runs and for every clan except Kraken.
		if (main.m_runType != Main.RUNTYPE.CLANS)
		{
			return;
		}
		switch (mgr.ui.GetClanType())
		{
		case UIBoss.CLANTYPE.KRAKEN:
			base.SetAniPlayHead(str);
			break;
		default:
			break;
		}
	}

	protected override void SetAniPlayFrameHead(string str, int frame)
	{
		if (main.m_runType != Main.RUNTYPE.CLANS)
		{
			return;
		}
		switch (mgr.ui.GetClanType())
		{
		case UIBoss.CLANTYPE.KRAKEN:
			base.SetAniPlayFrameHead(str, frame);
			break;
		default:
			break;
		}
	}

	protected override void SetAniPlayBody(string str)
	{
		if (main.m_runType != Main.RUNTYPE.CLANS)
		{
			base.SetAniPlayBody(str);
			return;
		}
		switch (mgr.ui.GetClanType())
		{
		case UIBoss.CLANTYPE.KRAKEN:
			// Kraken ignores these five fire clips entirely, so whatever body animation is already
			// playing continues.
			if (str == ANI_FIRE_BACK || str == ANI_FIRE_BACK2 || str == ANI_FIRE_DO || str == ANI_FIRE_DO_BACK || str == ANI_FIRE_REDAY)
			{
				break;
			}
			base.SetAniPlayBody(str);
			break;
		case UIBoss.CLANTYPE.LEVIATHAN:
			// When the Leviathan is not facing LEFT, idle and damage are swapped for their
			// front-facing clips.
			if (str == ANI_IDLE && c_dir != FieldBossManager.DIR.LEFT)
			{
				str = ANI_FRONT_IDLE;
			}
			if (str == ANI_DMG && c_dir != FieldBossManager.DIR.LEFT)
			{
				str = ANI_DMG_FRONT;
			}
			base.SetAniPlayBody(str);
			break;
		default:
			base.SetAniPlayBody(str);
			break;
		}
	}

	protected override void SetAniPlayFrameBody(string str, int frame, bool isReturn = false)
	{
		if (main.m_runType != Main.RUNTYPE.CLANS)
		{
			base.SetAniPlayFrameBody(str, frame);
			return;
		}
		switch (mgr.ui.GetClanType())
		{
		case UIBoss.CLANTYPE.KRAKEN:
			// This uses the same fire-clip filter as SetAniPlayBody. When isReturn is set, a
			// filtered clip is replaced by idle at the requested frame, so a return can still
			// reset the body.
			if (str != ANI_FIRE_BACK && str != ANI_FIRE_BACK2 && str != ANI_FIRE_DO && str != ANI_FIRE_DO_BACK && str != ANI_FIRE_REDAY)
			{
				base.SetAniPlayFrameBody(str, frame);
			}
			else if (isReturn)
			{
				base.SetAniPlayFrameBody(ANI_IDLE, frame);
			}
			break;
		case UIBoss.CLANTYPE.LEVIATHAN:
			// This must match the substitution in SetAniPlayBody so that framed and unframed calls
			// pick the same clip.
			if (str == ANI_IDLE && c_dir != FieldBossManager.DIR.LEFT)
			{
				str = ANI_FRONT_IDLE;
			}
			if (str == ANI_DMG && c_dir != FieldBossManager.DIR.LEFT)
			{
				str = ANI_DMG_FRONT;
			}
			base.SetAniPlayFrameBody(str, frame);
			break;
		default:
			base.SetAniPlayFrameBody(str, frame);
			break;
		}
	}
}
