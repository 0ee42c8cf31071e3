/*
 * Specializes the champion boss for clan battles. When the run type is CLANS, ability values and
 * state times come from a table keyed by CLAN plus the current state, an optional sub key and the
 * ability name, and each entry is indexed by the clan type the UI reports. Outside clan runs, most
 * overrides hand straight back to BossChamp. Init resets position and flags, then for clan runs
 * takes life from the team's ranking entry. LoadResource and LoadeResourceMini pick the body and
 * mini boss sprites for each clan type.
 */
using UnityEngine;


public class BossClans:BossChamp
{
	// 클랜전
	public const string CLAN = "CLAN";

	[HideInInspector] public bool isLandDown;

	protected float tmpFloat;
    protected int tmpInt;
	protected int prauStep;
	protected int cntState;
	protected bool isDashBreezeShot;
	protected int introStep;

	/// <summary>
	/// SetOutsideState shifts these as a two-entry history, with the newest state in
	/// OUTSIDE_STATE1.
	/// </summary>
	protected BossChamp.STATE OUTSIDE_STATE1;
	protected BossChamp.STATE OUTSIDE_STATE2;

	/// <summary>
	/// Set in LoadResource only for the Kraken, to the parent of aniHead, so the head turns through
	/// its parent transform.
	/// </summary>
	[Header("KRAKEN HEAD")] protected Transform tranHead;
	protected float headRotation;
	protected float headDr;
	protected float headDegreeR;

	protected int KrakenDash = -1;
	protected bool isAtkTop = true;

	[Header("WAVE")][HideInInspector] public float waveBaseY;
	[HideInInspector] public float waveUp;
	[HideInInspector] public float waveGravity;
	[HideInInspector] public float waveSpeed;
	[HideInInspector] public int downlandPos = 400;

	public int GetStep() { return step; }
	public float GetDegreeX() { return degreeX; }

	protected override void InitAbility()
	{
		base.InitAbility();
		// Both calls take abilitys by ref, so the clan entries land in the dictionary the base
		// call prepared, and either call may replace it.
		BossClansAbility.InitAbility(ref abilitys);
		BossClansAbility.SetAbility(ref abilitys);
	}

	public override float GetAbility(string abilityValue, string strSub = "")
	{
		if(Main.GetInstance().m_runType != Main.RUNTYPE.CLANS) return base.GetAbility(abilityValue,strSub);

		// In state ATK_DASH with strSub "A" and abilityValue "X", the key is "CLANATK_DASHAX", and
		// the value is the array slot at the clan type's enum number. A missing key logs a warning
		// and yields 0.
		if(abilitys.ContainsKey(BossClans.CLAN + _state.ToString() + strSub + abilityValue))
		{
            return abilitys[BossClans.CLAN + _state.ToString() + strSub + abilityValue][(int)mgr.ui.GetClanType()];
		}
		else
		{
			Debug.LogWarning("NONE ABILITY : " + BossClans.CLAN + _state.ToString() + " " + abilityValue + strSub);
			return 0f;
		}
	}

	public override int GetAbilityTime(string strSub = "")
	{
		if(Main.GetInstance().m_runType != Main.RUNTYPE.CLANS) return base.GetAbilityTime(strSub);

		if (abilitys.ContainsKey(CLAN + _state.ToString() + strSub + BossChamp.timemin) &&
		    abilitys.ContainsKey(CLAN + _state.ToString() + strSub + BossChamp.timemax))
		{
			// Random.Range on ints excludes its max, so the +1 makes timemax inclusive: min 3 and
			// max 5 give 3, 4 or 5. If either key is missing, the result is 1.
			return Random.Range(
                (int)(abilitys[CLAN + _state.ToString() + strSub + BossChamp.timemin][(int)mgr.ui.GetClanType()]),
                (int)(abilitys[CLAN + _state.ToString() + strSub + BossChamp.timemax][(int)mgr.ui.GetClanType()] + 1));
		}
		else
		{
			Debug.LogWarning("NONE ABILITY : " + _state.ToString() + " timemin or time max " + strSub);
			return 1;
		}
	}

	public override void Init()
	{
		base.Init();

        SetBodyIndex(0);

		isLandDown = false;
		isDashBreezeShot = false;
		cntState = 0;
		introStep = 0;

		// Runs for every run type, so the body height and loopPos.z start at zero even when the
		// clan branch below returns early.
		vec3 = ani.transform.localPosition;
		vec3.y = loopPos.z = 0f;
		ani.transform.localPosition = vec3;

		pnl.transform.localPosition = Vector3.zero;
		pnlRot.localRotation = Quaternion.identity;
		pnlRot.localPosition = Vector3.zero;

		// Everything after this point applies only to clan runs.
		if(Main.GetInstance().m_runType != Main.RUNTYPE.CLANS) return;

		// 처음 나왔을 때 틱틱틱 하지 않도록 처리
		OUTSIDE_STATE1 = OUTSIDE_STATE2 = BossChamp.STATE.MAX;

		// 이 이후로는 클랜 보스에서만 돕니다.
		UIManager.GetInstance().InitUsingSkills();

		// Life comes from this team's ranking entry, so damage dealt earlier carries over: a max
		// of 1000 with 250 damaged starts the boss at 750.
		bossLifeMax = lormevex.GAME_DATA.clansData.teamRanking[lormevex.GAME_DATA.clansData.myTeamId].bossMaxHp;
		bossLife = bossLifeMax - lormevex.GAME_DATA.clansData.teamRanking[lormevex.GAME_DATA.clansData.myTeamId].bossDamagedHp;

		// LoadResource places the Kraken body at the same x and z but with y at 0, so whichever of
		// the two runs later sets the height.
		if(mgr.ui.GetClanType() == UIBoss.CLANTYPE.KRAKEN)
		{
			vec3 = ani.transform.localPosition;
			vec3.x = -20f;
			vec3.y = -15f;
			vec3.z = 510f;
			ani.transform.localPosition = vec3;
		}
	}

	protected override void LoadResource()
	{
		// All three extra animators are emptied and hidden before the branch, so non-clan runs and
		// clan types that don't use them show no leftover sprites. The main animation is
		// re-enabled here because the Kraken and Leviathan branches turn it off.
		aniLeg2.anim = mgr.animEmpty;
		aniLeg2.Play("empty");

		aniLeg1.anim = mgr.animEmpty;
		aniLeg1.Play("empty");

		aniHead.anim = mgr.animEmpty;
		aniHead.Play("empty");

		aniLeg2.gameObject.SetActive(false);
		aniHead.gameObject.SetActive(false);
		aniLeg1.gameObject.SetActive(false);
		ani.animation.enabled = true;

		if(main.m_runType != Main.RUNTYPE.CLANS)
		{
			base.LoadResource();
			return;
		}
		
		switch(mgr.ui.GetClanType())
		{
		case UIBoss.CLANTYPE.KRAKEN:
			ani.animation.enabled = false;
			ResourceManager.GetInstance().GetBossSprite("BOSS_009", ani, BossChamp.ANI_IDLE);

			vec3 = ani.transform.localPosition;
			vec3.x = -20f;
			vec3.y = 0f;
			vec3.z = 510f;
			ani.transform.localPosition = vec3;

			aniHead.gameObject.SetActive(true);
			ResourceManager.GetInstance().GetBossSprite("BOSS_010", aniHead, BossChamp.ANI_IDLE);

			vec3 = aniHead.transform.localPosition;
			vec3.x = 0f;
			vec3.y = -35f;
			aniHead.transform.localPosition = vec3;

			vec3 = aniLeg1.transform.localPosition;
			vec3.x = -17f;
			vec3.y = -35f;
			vec3.z = 530f;
			aniLeg1.transform.localPosition = vec3;
			// The first leg is placed for the Kraken but stays hidden here.
			aniLeg1.gameObject.SetActive(false);

			// The parent rotation is cleared and headRotation zeroed, so the head starts upright
			// on every load.
			tranHead = aniHead.transform.parent;
			tranHead.localRotation = Quaternion.identity;

			headRotation = 0f;
			break;
		case UIBoss.CLANTYPE.PRAU:
			ResourceManager.GetInstance().GetBossSprite("BOSS_007", this.ani, BossChamp.ANI_DASH_DO);
			break;
		case UIBoss.CLANTYPE.LEVIATHAN:
			ani.animation.enabled = false;

			vec3 = ani.transform.localPosition;
			vec3.x = -20f;
			vec3.y = 0f;
			vec3.z = 0f;
			ani.transform.localPosition = vec3;

			ResourceManager.GetInstance().GetBossSprite("BOSS_008", this.ani, BossChamp.ANI_FRONT_IDLE);
			break;
		case UIBoss.CLANTYPE.BAHAMUT:
			ResourceManager.GetInstance().GetBossSprite("BOSS_006", ani, BossChamp.ANI_DASH_DO);
			break;
		default:
			ResourceManager.GetInstance().GetBossSprite("BOSS_005", ani, BossChamp.ANI_IDLE);
			break;
		}
	}

	/// <summary>
	/// Non-clan runs load two mini bosses, and clan types load one to three. GetMiniBoss must hold
	/// that many slots for the current type, and the default case loads none.
	/// </summary>
	public void LoadeResourceMini()
	{
		if(main.m_runType != Main.RUNTYPE.CLANS)
		{
			ResourceManager.GetInstance().GetBossSprite("MINIBOSS_001", this.mgr.GetMiniBoss(0).ani, "empty");
			ResourceManager.GetInstance().GetBossSprite("MINIBOSS_002", this.mgr.GetMiniBoss(1).ani, "empty");
			return;
		}

		switch(mgr.ui.GetClanType())
		{
		case UIBoss.CLANTYPE.KRAKEN:
			ResourceManager.GetInstance().GetBossSprite("MINIBOSS_004", this.mgr.GetMiniBoss(0).ani, "empty");
			ResourceManager.GetInstance().GetBossSprite("MINIBOSS_005", this.mgr.GetMiniBoss(1).ani, "empty");
			ResourceManager.GetInstance().GetBossSprite("MINIBOSS_006", this.mgr.GetMiniBoss(2).ani, "empty");
			break;
		case UIBoss.CLANTYPE.PRAU:
			ResourceManager.GetInstance().GetBossSprite("MINIBOSS_003", this.mgr.GetMiniBoss(0).ani, "empty");
			break;
		case UIBoss.CLANTYPE.LEVIATHAN:
			ResourceManager.GetInstance().GetBossSprite("MINIBOSS_007", this.mgr.GetMiniBoss(0).ani, "empty");
			ResourceManager.GetInstance().GetBossSprite("MINIBOSS_008", this.mgr.GetMiniBoss(1).ani, "empty");
			break;
		case UIBoss.CLANTYPE.BAHAMUT:
			ResourceManager.GetInstance().GetBossSprite("MINIBOSS_009", this.mgr.GetMiniBoss(0).ani, "empty");
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Reads the clan type without checking the run type, and unknown types start on the left.
	/// </summary>
	public FieldBossManager.DIR getStartDir()
	{
		switch(Main.GetInstance().bossManager.ui.GetClanType())
		{
		case UIBoss.CLANTYPE.KRAKEN:
			return FieldBossManager.DIR.LEFT;
		case UIBoss.CLANTYPE.PRAU:
			return FieldBossManager.DIR.RIGHT;
		case UIBoss.CLANTYPE.BAHAMUT:
			return FieldBossManager.DIR.RIGHT;
		case UIBoss.CLANTYPE.LEVIATHAN:
			return FieldBossManager.DIR.RIGHT;
		default:
			return FieldBossManager.DIR.LEFT;
		}
	}

	/// <summary>
	/// In clan runs this instance always acts as master.
	/// </summary>
	public override bool isMaster()
	{
		if(main.m_runType != Main.RUNTYPE.CLANS)
			return base.isMaster();

		return true;
	}

	protected void SetOutsideState(BossChamp.STATE value)
	{
		OUTSIDE_STATE2 = OUTSIDE_STATE1;
		OUTSIDE_STATE1 = value;
	}

	protected override void CheckHitTest(bool isCheck = false)
	{
		if(main.m_runType != Main.RUNTYPE.CLANS)
		{
			base.CheckHitTest(isCheck);
			return;
		}

        UIBoss.CLANTYPE bossID = mgr.ui.GetClanType();

		switch(bossID)
		{
		case UIBoss.CLANTYPE.KRAKEN:
		case UIBoss.CLANTYPE.PRAU:
		case UIBoss.CLANTYPE.BAHAMUT: // 돌진이 없으니
		default:
			base.CheckHitTest(isCheck);
			break;
		// The Leviathan runs the base hit test only while dashing and only when isCheck is set.
		// Every other type always uses the base test.
		case UIBoss.CLANTYPE.LEVIATHAN:
			if(_state == BossChamp.STATE.ATK_DASH && isCheck)
			{
				base.CheckHitTest(isCheck);
			}
			break;
		}
	}
}
