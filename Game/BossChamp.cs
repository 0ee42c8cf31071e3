/*
 * Runs one field boss as a timed state machine: each frame, MoveAndUpdate first resumes an
 * animation that a hit interrupted, then calls nextState when the nextTime deadline passes, then
 * runs SetStateDo's per-frame movement before rendering and hit testing. Each attack (dash, fire,
 * land, mini, wind) has a Set method that starts it, a Next method for each timed tick and a Do
 * method for per-frame motion. These share step, loopCnt, nextTime, the degree velocities and the
 * dx/dy/dr targets, and read tuning from an ability table keyed by state name and indexed by
 * mgr.lv. Init must run before MoveAndUpdate, and StartState arms the first transition; EndPhase
 * returns to IDLE, whose next tick picks another attack.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.InteropServices;
using System;

/// <summary>
/// Position (x, y, z), targets dx and dy, rotation, ani, particle, main and the RenderPosition
/// calls used here are inherited from FieldObject.
/// </summary>
public class BossChamp : FieldObject
{
	#region CONST
	/// <summary>
	/// Key suffixes for the ability table: a key is the state name, an optional variant such as "2"
	/// or "3", then one of these, e.g. "ATK_LAND" + "3" + "endwait".
	/// </summary>
	public const string startani = "startani";
	public const string objcnt = "objcnt";
	public const string timemin = "timemin";
	public const string timemax = "timemax";
	public const string inter = "inter";
	public const string inter2 = "inter2";
	public const string endwait = "endwait";

	/// <summary>
	/// Clip names passed to AniPlay; Damage and CheckHitTest compare C_ANI against them to decide
	/// whether a hit may interrupt the animation.
	/// </summary>
	public const string ANI_DMG = "damage";
	public const string ANI_DEFEAT = "defeat";
	
	public const string ANI_DASH_DO = "dash_do";
	public const string ANI_DASH_READY = "dash_ready";
	public const string ANI_DASH_BACK = "dash_back";

	public const string ANI_FIRE_BACK = "fire_back";
	public const string ANI_FIRE_BACK2 = "fire_back2";
	public const string ANI_FIRE_DO = "fire_do";
	public const string ANI_FIRE_DO_BACK = "fire_do_back";
	public const string ANI_FIRE_REDAY = "fire_ready";

	public const string ANI_IDLE = "idle";

	public const string ANI_LAND_READY = "land_ready";
	public const string ANI_LAND_UP = "land_up";
	
	public const string ANI_WIND_READY = "wind_ready";
	public const string ANI_WIND_DO = "wind_do";
	public const string ANI_WIND_BACK = "wind_back";

	public const string ANI_FRONT_IDLE = "front_idle";
	public const string ANI_IDLE_LEG = "idle_leg";

	public const string ANI_DASH_READY_UP = "dash_ready_up";
	public const string ANI_DASH_DO_UP = "dash_do_up";
	public const string ANI_DASH_BACK_UP = "dash_back_up";

	public const string ANI_FIRE2_BACK = "fire2_back";
	public const string ANI_FIRE2_DO = "fire2_do";
	public const string ANI_FIRE2_DO_BACK = "fire2_do_back";
	public const string ANI_FIRE2_REDAY = "fire2_ready";

	public const string ANI_POISON_DO = "poison_do";
	public const string ANI_POISON_BACK = "poison_back";

	public const string ANI_DMG_FRONT = "damage_front";


	/// <summary>
	/// Besides setting dash speeds, these values are reused as entries in InitAbility's tables, so
	/// changing one also changes those tuning values.
	/// </summary>
	protected const float dashDownSpeed			= 1.3f;
	protected const float dashUpSpeed			= 1.5f;
	protected const float dashRotationSpeed		= 0.05f;
	protected const float dashMasterUpSpeed		= 0.8f;
	protected const float dashMasterDownSpeed	= 0.65f;

	#endregion
	/// <summary>
	/// NextIdle casts atkType 1 to 5 straight to this enum, so ATK_DASH through ATK_WIND must keep
	/// values 1 to 5; NONE is pinned to 15, so MAX is 16.
	/// </summary>
	public enum STATE
	{
		IDLE = 0,	// 아무것도 안함
		ATK_DASH,
		ATK_FIRE,
		ATK_LAND,
		ATK_MINI,
		ATK_WIND,
		ATK_MINI_CURVE,
		ATK_FIRE_CURVE,
		ATK_LEGVOLT,
		ATK_MARLIN,
		OUT,
		RETURN,
		DASH_SHOT_READY,
		WIND_READY,
		HIDE,		// 도망 숨기
		NONE = 15,	// 미사용
		MAX,		// 어느 상태도 아님
	}

	#region common
	protected STATE _state;

	/// <summary>
	/// The two most recent attack values; NextIdle rerolls until its pick matches neither, and
	/// SetState shifts them along.
	/// </summary>
	protected int beforeAtk = -1;
	protected int beforeAtk2 = -1;
	protected int atkType = -1;
	/// <summary>
	/// Time.time at which nextState fires; -1 means no timed transition is pending.
	/// </summary>
	protected float nextTime = -1f;

	public tk2dAnimatedSprite aniHead;
	public tk2dAnimatedSprite aniLeg1;
	public tk2dAnimatedSprite aniLeg2;

	/// <summary>
	/// Name of the clip last started through AniPlay's play branch; completion delegates check it
	/// to see whether their clip is still current.
	/// </summary>
	protected string C_ANI;

	/// <summary>
	/// Resting X for the current direction, reset by SetDir from the manager's base position.
	/// </summary>
	[HideInInspector]public float basePosX;
	[HideInInspector]public float basePosY;

	/// <summary>
	/// dr is the target rotation and degreeR the rotation step; degreeX and degreeY are velocities,
	/// per frame in most patterns but per second in DoDashAtk.
	/// </summary>
	protected float dr;
	protected float degreeX;
	protected float degreeY;
	protected float degreeR;
	/// <summary>
	/// Time.time when a damage flash ends and the interrupted clip resumes; -1 when no flash is
	/// pending, which also lets AniPlay play new clips immediately.
	/// </summary>
	protected float damageTime;

	protected FieldSprite shadow;

	#endregion

	#region Start Animation
	#endregion
	#region Effect
	[Header("EFFECT")]
	public Transform tranBlizzard;
	public Transform tranEffShotInk;

	protected GameObject EffReady;
	protected GameObject effBlizzadStart;
	protected GameObject effBlizzardDo;
	protected GameObject goEffIceEnergy;
	protected GameObject goEffReadyInk;
	protected GameObject goEffPoisonReady;
	protected GameObject goEffSteelReady;

	protected ParticleSystem effIceEnergy;
	protected ParticleSystem effReadyInk;
	protected ParticleSystem effShotInk1;
	protected ParticleSystem effShotInk2;
	protected ParticleSystem effShotInk3;
	protected ParticleSystem effShotInk4;
	protected ParticleSystem effPoisonReady;
	protected ParticleSystem effSteelReady;
	#endregion

	#region ui
	public Transform pnl;
	public Transform pnlRot;
	public UISlider hpSlider;
	#endregion

	/// <summary>
	/// Counts nextState ticks within a pattern; fire and wind also store a random pattern code in
	/// its higher digits, so only step % 10 counts ticks there.
	/// </summary>
	protected int step;
	protected float playerLastY;
	protected float moveSpeed;

	protected FieldBossManager mgr;

	#region pool
	/// <summary>
	/// Reused per pattern: pending lane drops in land and dash, or the previous lane in
	/// LeftMiniBoss, where -1 means none.
	/// </summary>
	protected int createDropLand;

	/// <summary>
	/// Land variant (0 drop, 1 icevolt, -1 left side) or, in fire, the number of volleys finished.
	/// </summary>
	protected int stateSub;

	protected Bigstone			_tmpBigstone;
	protected Hurdle			_tmpHurdle;
	protected Fireball			_tmpFireball;
	protected Iceball			_tmpIceball;
	protected PlayerWeapon			_tempItem;
	protected PlayerWeapon			_tempItemWeapon;
	protected MiniBoss			_tempMiniboss;
	#endregion

	/// <summary>
	/// Clip and frame to resume after a damage flash; AniPlay records the clip, Damage records the
	/// frame.
	/// </summary>
	protected string 	dmgBackAni;
	protected int		dmgBackAniFrame;

	/// <summary>
	/// Current and maximum life; Defeat sets life to exactly 0, which Damage and MoveAndUpdate use
	/// as the dead marker.
	/// </summary>
	protected Xfloat bossLife;
	protected Xfloat bossLifeMax;
	/// <summary>
	/// Vertical offset added to fire projectile heights; SetFirePosition sets it to 70.
	/// </summary>
	protected int	editY		= 0;

	protected FieldBossManager.DIR tmpDir;
	protected FieldBossManager.DIR	c_dir;
	protected FieldBossManager.DIR	before_dir;

	/// <summary>
	/// -1 when facing LEFT, 1 otherwise; NextDashAtk uses it to aim the low dash 50 units short of
	/// the player.
	/// </summary>
	[HideInInspector]public int dirNum;

	#region pattern
	/// <summary>
	/// Number of ticks or repetitions for the running pattern, usually drawn by GetAbilityTime.
	/// </summary>
	protected int loopCnt;
	/// <summary>
	/// Each array holds five values indexed by mgr.lv, so lv must stay within 0 to 4.
	/// </summary>
	protected Dictionary<string, float[]> abilitys;
	#endregion

	#region for
	protected int		num;
	protected int		itemLane;

	protected Vector3	loopPos;
	protected Vector3	vec3 = Vector3.zero;
	#endregion

	public FieldBossManager.DIR GetDir()
	{
		return c_dir;
	}

	/// <summary>
	/// Keeps the old direction in before_dir, which DoWind reads to choose the push direction, then
	/// moves basePosX and dx to the new side's base so later movement returns there. Needs mgr,
	/// which Init assigns.
	/// </summary>
	public void SetDir(FieldBossManager.DIR dir)
	{
		before_dir = c_dir;
		c_dir = dir;

		if(c_dir == FieldBossManager.DIR.LEFT)
			dirNum = -1;
		else
			dirNum = 1;
		mgr.SetBossScale(c_dir);

		basePosX = mgr.GetBasePos(c_dir);
		dx = basePosX;
	}

	/// <summary>
	/// Unity calls Start, so the ability table exists before any GetAbility lookup made during
	/// play.
	/// </summary>
	public void Start()
	{
		InitAbility();	
	}

	/// <summary>
	/// Virtual so a derived boss can supply its own tables. Example: ATK_DASH timemin and timemax
	/// at lv 2 are 2 and 3, so GetAbilityTime yields 2 or 3 dash loops.
	/// </summary>
	protected virtual void InitAbility()
	{
		abilitys = new Dictionary<string, float[]>();
		abilitys[STATE.ATK_DASH.ToString() + timemin] = new float[] { 1.0f, 1.0f, 2.0f, 2.0f, 1.0f };
		abilitys[STATE.ATK_DASH.ToString() + timemax] = new float[] { 1.0f, 2.0f, 3.0f, 4.0f, 3.0f };
		abilitys[STATE.ATK_DASH.ToString() + inter] = new float[] { dashDownSpeed, 1.2f, 1.1f, 1.0f, 0.9f };
		abilitys[STATE.ATK_DASH.ToString() + endwait] = new float[] { 1.0f, 1.0f, 0.7f, 0.5f, 0.1f };

		abilitys[STATE.ATK_FIRE.ToString() + startani] = new float[] { dashUpSpeed, dashUpSpeed, dashUpSpeed, dashUpSpeed, dashUpSpeed };
		abilitys[STATE.ATK_FIRE.ToString() + objcnt] = new float[] { 1.0f, 1.0f, 1.0f, 1.0f, 7.0f };
		abilitys[STATE.ATK_FIRE.ToString() + timemin] = new float[] { 3.0f, 4.0f, 5.0f, 6.0f, 1.0f };
		abilitys[STATE.ATK_FIRE.ToString() + timemax] = new float[] { 3.0f, 4.0f, 5.0f, 6.0f, 3.0f };
		abilitys[STATE.ATK_FIRE.ToString() + inter] = new float[] { 0.1f, 0.1f, 0.1f, 0.1f, dashMasterUpSpeed };
		abilitys[STATE.ATK_FIRE.ToString() + endwait] = new float[] { 1.0f, 1.0f, 0.7f, 0.5f, 0.4f };

		abilitys[STATE.ATK_FIRE.ToString() + "2" + startani] = new float[] { 1.0f, 1.0f, 1.0f, 1.0f, 1.0f };
		abilitys[STATE.ATK_FIRE.ToString() + "2" + timemin] = new float[] { 2.0f, 3.0f, 3.0f, 4.0f, 5.0f };
		abilitys[STATE.ATK_FIRE.ToString() + "2" + timemax] = new float[] { 2.0f, 3.0f, 4.0f, 5.0f, 6.0f };
		abilitys[STATE.ATK_FIRE.ToString() + "2" + inter] = new float[] { 1.0f, dashMasterUpSpeed, dashMasterUpSpeed, 0.6f, 0.6f };

		abilitys[STATE.ATK_LAND.ToString() + objcnt] = new float[] { 3.0f, 5.0f, 7.0f, 9.0f, 11.0f };
		abilitys[STATE.ATK_LAND.ToString() + timemin] = new float[] { 1.0f, 1.0f, 1.0f, 2.0f, 2.0f };
		abilitys[STATE.ATK_LAND.ToString() + timemax] = new float[] { 1.0f, 2.0f, 2.0f, 3.0f, 3.0f };
		abilitys[STATE.ATK_LAND.ToString() + inter] = new float[] { 0.0f, 1.6f, 1.6f, 1.6f, 1.6f };
		abilitys[STATE.ATK_LAND.ToString() + endwait] = new float[] { dashUpSpeed, dashUpSpeed, 1.2f, 1.0f, 0.6f };

		abilitys[STATE.ATK_LAND.ToString() + "2" + objcnt] = new float[] { 3.0f, 3.0f, 4.0f, 4.0f, 4.0f };
		abilitys[STATE.ATK_LAND.ToString() + "2" + timemin] = new float[] { 1.0f, 1.0f, 1.0f, 2.0f, 2.0f };
		abilitys[STATE.ATK_LAND.ToString() + "2" + timemax] = new float[] { 1.0f, 2.0f, 2.0f, 3.0f, 3.0f };
		abilitys[STATE.ATK_LAND.ToString() + "2" + inter] = new float[] { 0.0f, 1.2f, 1.2f, 1.0f, 1.0f };
		
		abilitys[STATE.ATK_LAND.ToString() + "3" + timemin] = new float[] { 1.0f, 2.0f, 2.0f, 3.0f, 4.0f };
		abilitys[STATE.ATK_LAND.ToString() + "3" + timemax] = new float[] { 1.0f, 2.0f, 3.0f, 4.0f, 5.0f };
		abilitys[STATE.ATK_LAND.ToString() + "3" + inter] = new float[] { 0.0f, 1.1f, 1.0f, 0.9f, 0.9f };

		abilitys[STATE.ATK_LAND.ToString() + "3" + endwait] = new float[] { 1.0f, 1.0f, 0.7f, 0.5f, 0.4f };
			
		abilitys[STATE.ATK_MINI.ToString() + startani] = new float[] { dashUpSpeed, dashUpSpeed, dashUpSpeed, dashUpSpeed, dashUpSpeed };
		abilitys[STATE.ATK_MINI.ToString() + timemin] = new float[] { 2.0f, 3.0f, 3.0f, 4.0f, 5.0f };
		abilitys[STATE.ATK_MINI.ToString() + timemax] = new float[] { 2.0f, 3.0f, 4.0f, 5.0f, 6.0f };
		abilitys[STATE.ATK_MINI.ToString() + inter] = new float[] { dashMasterUpSpeed, dashMasterUpSpeed, 0.7f, 0.6f, 0.6f };
		abilitys[STATE.ATK_MINI.ToString() + endwait] = new float[] { 0.5f, 0.5f, 0.2f, 0.1f, 0.4f };

		abilitys[STATE.ATK_MINI.ToString() + "2" + timemin] = new float[] { 2.0f, 3.0f, 3.0f, 4.0f, 5.0f };
		abilitys[STATE.ATK_MINI.ToString() + "2" + timemax] = new float[] { 2.0f, 3.0f, 4.0f, 5.0f, 6.0f };
		abilitys[STATE.ATK_MINI.ToString() + "2" + inter] = new float[] { 0.7f, 0.6f, 0.5f, 0.4f, 0.3f };

		abilitys[STATE.ATK_MINI.ToString() + "2" + inter2] = new float[] { 0.5f, 0.5f, 0.5f, 0.4f, 0.3f };

		abilitys[STATE.ATK_WIND.ToString() + startani] = new float[] { 1.0f, 1.0f, 1.0f, 1.0f, 1.0f };
		abilitys[STATE.ATK_WIND.ToString() + timemin] = new float[] { 2.0f, 3.0f, 3.0f, 4.0f, 5.0f };
		abilitys[STATE.ATK_WIND.ToString() + timemax] = new float[] { 2.0f, 3.0f, 4.0f, 5.0f, 6.0f };
		abilitys[STATE.ATK_WIND.ToString() + inter] = new float[] { 1.0f, dashMasterUpSpeed, dashMasterUpSpeed, 0.7f, dashMasterUpSpeed };
		abilitys[STATE.ATK_WIND.ToString() + endwait] = new float[] { 1.0f, 1.0f, 0.7f, 0.5f, 0.1f };
	}

	#region EFFECT
	/// <summary>
	/// The skill sound follows value on every call, but the ready visuals are switched on only at
	/// performance level 3; switching off always reaches the particle stop and the EffReady toggle.
	/// </summary>
	protected virtual void SetEnergyEff(bool value)
	{
		if(value == true)
			SoundManager.GetInstance().boss_skill.PlaySound (true);
		else
			SoundManager.GetInstance().boss_skill.Stop();

		if(value == true && Options.staticPerformanceLevel != 3)
			return;

		if(EffReady != null)
			EffReady.SetActive(value);
	
		// Stopping before the value check means both calls end the running particle, and only
		// value true goes on to start it again.
		EffectManager.GetInstance().StopParticle(particle);

		if(value == false)
			return;
		EffectManager.GetInstance().StartParticle(particle);
		vec3.z = -300f;

		// The effect offset depends on state: master wind uses (-4, -10), other wind (-41, 58),
		// every other state (-22, 0), all at z -300.
		if(isMaster() == true && _state == STATE.ATK_WIND)
		{
			vec3.x = -4f;
			vec3.y = -10f;
		}
		else if(_state == STATE.ATK_WIND)
		{
			vec3.x = -41f;
			vec3.y = 58f;
		}
		else
		{
			vec3.x = -22f;
			vec3.y = 0f;
		}
		
		if(EffReady != null)
			EffReady.transform.parent.localPosition = vec3;
	}

	/// <summary>
	/// The landing sound plays on every call; the effect is shown only at performance level 3 and
	/// is placed at the boss x and y plus the editY argument, which hides the field of the same
	/// name.
	/// </summary>
	protected virtual void SetEffectLand(bool value, int editY = -120)
	{
		SoundManager.GetInstance().boss_land.PlaySound (false);
		if(value == true && Options.staticPerformanceLevel != 3)
			return;

		mgr.eff_land.gameObject.SetActive(value);

		if(value == false)
			return;
		mgr.eff_land.x = x;
		mgr.eff_land.y = y + editY;
		mgr.eff_land.RenderPosition();
	}
	#endregion

	/// <summary>
	/// Builds the key from the current _state, so callers must ask before changing state;
	/// EndPhase(GetAbility(endwait)) works because the argument is evaluated first. Example:
	/// ATK_LAND with "3" and endwait at lv 3 gives 0.5. A missing key logs a warning and returns 0.
	/// </summary>
	public virtual float GetAbility(string abilityValue, string strSub = "")
	{
		if(abilitys.ContainsKey (_state.ToString () + strSub + abilityValue) == true)
		{
			return abilitys[_state.ToString () + strSub + abilityValue][mgr.lv];
		}

		UnityEngine.Debug.LogWarning ("NONE ABILITY : " + _state.ToString () + " " + abilityValue + strSub);
		return 0f;
	}

	/// <summary>
	/// Random.Range with ints excludes its upper bound, hence the +1 making timemax inclusive.
	/// Example: ATK_DASH at lv 1 has min 1 and max 2, so Range(1, 3) returns 1 or 2. Missing keys
	/// log and return 1.
	/// </summary>
	public virtual int GetAbilityTime(string strSub = "")
	{
		if(abilitys.ContainsKey (_state.ToString () + strSub + timemin) == true && abilitys.ContainsKey (_state.ToString () + strSub + timemax) == true)
		{
			return UnityEngine.Random.Range ((int)abilitys[_state.ToString () + strSub + timemin][mgr.lv], (int)abilitys[_state.ToString () + strSub + timemax][mgr.lv] + 1);
		}

		UnityEngine.Debug.LogWarning ("NONE ABILITY : " + _state.ToString () + " timemin or time max " + strSub);
		return 1;
	}

	/// <summary>
	/// Starts the all-kill, puts its effect on the boss position and starts the ghost item with 8f.
	/// </summary>
	public void LastBomb()
	{
		main.itemStatusManager.StartAllKill();
		main.allKillEffect.x = x;
		main.allKillEffect.y = y;
		main.allKillEffect.RenderPosition();

		Main.GetInstance().itemStatusManager.StartGhostItem(8f);
	}

	/// <summary>
	/// Zeroing life first stops further Damage and makes MoveAndUpdate return false; once C_ANI is
	/// the defeat clip, AniPlay ignores every later request.
	/// </summary>
	public virtual void Defeat()
	{
		bossLife = 0;

		mgr.NextType(FieldBossManager.TYPE.DESTROYBOSS);
		AniPlay(ANI_DEFEAT);
		SetEnergyEff(false);
		hpSlider.gameObject.SetActive(false);
		
		SoundManager.GetInstance().boss_wing.Stop();
		SoundManager.GetInstance().boss_alert.Stop();
		LastBomb();
	}

	/// <summary>
	/// The label shows the unmultiplied damage, while life and the damage statistic use dmg *
	/// multi. Example: dmg 150 with multi 2 shows 150 and removes 300.
	/// </summary>
	public virtual void Damage(float valueX, float valueY, float dmg = 0, bool isAni = true, int multi = 1, bool sizeBig = false)
	{
		// Exactly 0 only after Defeat, so hits after death are ignored.
		if(bossLife == 0)
			return;
		if(sizeBig == true)
			SoundManager.GetInstance().passingFriend.PlaySound();
		else
			SoundManager.GetInstance().boss_hit.PlaySound(true);

		mgr.CreatLabel(valueX, valueY, Mathf.RoundToInt(dmg), multi, sizeBig);
		dmg *= multi;
		bossLife = bossLife - dmg;

		GameData.number_boss_hit[Main.GetInstance().bossManager.bossType]++;
		GameData.number_boss_damage[Main.GetInstance().bossManager.bossType] += System.Convert.ToInt32(dmg);

		if(bossLife <= 0)
			Defeat();
		else
		{
			if(isAni == false)
				return;

			// Hits during attack clips still cost life but do not start the flash, so the attack
			// animation is not broken.
			if(C_ANI == ANI_DASH_DO ||
				C_ANI == ANI_DASH_READY ||
				C_ANI == ANI_DASH_BACK ||
				C_ANI == ANI_FIRE_BACK ||
				C_ANI == ANI_FIRE_BACK2 ||
				C_ANI == ANI_FIRE_DO ||
				C_ANI == ANI_FIRE_DO_BACK ||
				C_ANI == ANI_FIRE_REDAY ||
				C_ANI == ANI_LAND_READY ||
				C_ANI == ANI_LAND_UP ||
				C_ANI == ANI_FRONT_IDLE ||
				C_ANI == ANI_IDLE_LEG ||
				C_ANI == ANI_DASH_READY_UP ||
				C_ANI == ANI_DASH_DO_UP ||
				C_ANI == ANI_DASH_BACK_UP ||
				C_ANI == ANI_FIRE2_BACK ||
				C_ANI == ANI_FIRE2_DO ||
				C_ANI == ANI_FIRE2_DO_BACK ||
				C_ANI == ANI_FIRE2_REDAY ||
				C_ANI == ANI_POISON_BACK ||
				C_ANI == ANI_POISON_DO)
				return;

			// The master also keeps its wind clips, during which CheckHitTest skips contact as
			// well.
			if(isMaster() == true)
			{
				if(C_ANI == ANI_WIND_DO ||
				   C_ANI == ANI_WIND_READY ||
				   C_ANI == ANI_WIND_BACK)
					return;
			}

			damageTime = Time.time + 0.2f;
			// While a flash is already showing, the saved frame is kept so a second hit within 0.2
			// s does not replace it with a frame of the damage clip.
			if(C_ANI != ANI_DMG && C_ANI != ANI_DMG_FRONT)
				dmgBackAniFrame = ani.GetCurrentFrame();

			AniPlay(ANI_DMG);
		}
	}

	/// <summary>
	/// These four virtual hooks let a derived boss drive more sprite parts; the head plays only
	/// when assigned and active.
	/// </summary>
	protected virtual void SetAniPlayBody(string str)
	{
		ani.Play (str);
	}

	protected virtual void SetAniPlayHead(string str)
	{
		if(aniHead != null && aniHead.gameObject.activeSelf == true)
			aniHead.Play (str);
	}
	
	protected virtual void SetAniPlayFrameBody(string str, int frame, bool isReturn = false)
	{
		ani.PlayFromFrame(str, frame);
	}
	
	protected virtual void SetAniPlayFrameHead(string str, int frame)
	{
		if(aniHead != null && aniHead.gameObject.activeSelf == true)
			aniHead.PlayFromFrame(str, frame);
	}

	/// <summary>
	/// Single entry for clip changes. While a flash is pending (damageTime not -1), a new clip is
	/// not played; it is only stored in dmgBackAni with frame 0, so MoveAndUpdate starts it when
	/// the flash ends. With isReturn true, the clip is played and then restarted at the saved
	/// frame.
	/// </summary>
	protected void AniPlay(string str, bool isReturn = false)
	{
		if(C_ANI == ANI_DEFEAT)
			return;
		// Sounds trigger only on a fresh request, not when a clip resumes after a flash, so
		// resuming does not replay them.
		if(isReturn == false)
		{
			switch(str)
			{
			case ANI_FIRE_DO :
				if(main.m_runType == Main.RUNTYPE.CLANS && mgr.ui.GetClanType() == UIBoss.CLANTYPE.KRAKEN)
					SoundManager.GetInstance().clans_6_kraken_ink.PlaySound();
				else if(main.m_runType == Main.RUNTYPE.CLANS && mgr.ui.GetClanType() == UIBoss.CLANTYPE.LEVIATHAN)
					SoundManager.GetInstance().clans_14_levi_fire.PlaySound(true);
				else
					SoundManager.GetInstance().boss_fire.PlaySound(true);
				break;

			case ANI_WIND_READY :
				SoundManager.GetInstance().boss_wing.PlaySound(true, true);
				break;

			case ANI_WIND_BACK :
				SoundManager.GetInstance().boss_wing.Stop();
				break;

			case ANI_DASH_DO :
				if(main.m_runType == Main.RUNTYPE.CLANS && mgr.ui.GetClanType() == UIBoss.CLANTYPE.KRAKEN)
					SoundManager.GetInstance().clans_7_kraken_dash.PlaySound(true);
				else
					SoundManager.GetInstance().hyperJump.PlaySound();
				break;
			}
		}
		// Damage and resume requests must not overwrite the clip to return to.
		if(str != ANI_DMG_FRONT
			&& str != ANI_DMG
			&& isReturn == false)
		{
			dmgBackAniFrame = 0;
			dmgBackAni = str;
		}
		// isReturn calls reach here just after MoveAndUpdate reset damageTime to -1, so they also
		// pass this check and update C_ANI.
		if(damageTime == -1f || str == ANI_DMG || str == ANI_DEFEAT || str == ANI_DMG_FRONT)
		{
			SetAniPlayBody(str);
			SetAniPlayHead(str);

			C_ANI = str;
		}
		if(isReturn == true)
		{
			SetAniPlayFrameBody(str, dmgBackAniFrame, true);
			SetAniPlayFrameHead(str, dmgBackAniFrame);
		}

		// Completion delegates chain clips; each clears itself so it runs once, and its C_ANI
		// check skips the chain when another clip has taken over.
		switch(str)
		{
		case ANI_DASH_BACK :
			ani.animationCompleteDelegate = delegate(tk2dAnimatedSprite sprite, int clipId)
			{
				if(C_ANI == ANI_DASH_BACK)
					AniPlay(ANI_IDLE);
				ani.animationCompleteDelegate = null; 
			};
			break;
		
		case ANI_LAND_UP :
			ani.animationCompleteDelegate = delegate(tk2dAnimatedSprite sprite, int clipId)
			{
				if(C_ANI == ANI_LAND_UP)
					AniPlay(ANI_IDLE);
				ani.animationCompleteDelegate = null; 
			};
			break;

		case ANI_WIND_READY :
			ani.animationCompleteDelegate = delegate(tk2dAnimatedSprite sprite, int clipId)
			{
				if(C_ANI == ANI_WIND_READY)
					AniPlay(ANI_WIND_DO);
				ani.animationCompleteDelegate = null; 
			};
			break;

		// Ending the wind clip ends the phase with a 2 s rest for a normal boss; the master
		// returns to front idle and DoWind finishes its phase.
		case ANI_WIND_BACK :
			ani.animationCompleteDelegate = delegate(tk2dAnimatedSprite sprite, int clipId)
			{
				if(C_ANI == ANI_WIND_BACK && isMaster() == false)
					EndPhase(2f);
				if(isMaster() == true)
					AniPlay(ANI_FRONT_IDLE);
				ani.animationCompleteDelegate = null; 
			};
			break;

		case ANI_POISON_BACK :
			ani.animationCompleteDelegate = delegate(tk2dAnimatedSprite sprite, int clipId)
			{
				if(C_ANI == ANI_POISON_BACK)
					AniPlay(ANI_IDLE);
				ani.animationCompleteDelegate = null; 
			};
			break;
		}
	}

	/// <summary>
	/// Fraction of life left; e.g. 300 of 1200 gives 0.25.
	/// </summary>
	public float GetLife()
	{
		return Convert.ToSingle((float)bossLife) / Convert.ToSingle((float)bossLifeMax);
	}

	/// <summary>
	/// True on the last level in BossLifes; many patterns branch on it.
	/// </summary>
	public virtual bool isMaster()
	{
		return mgr.lv == mgr.BossLifes.Count - 1;
	}

	public STATE GetState()
	{
		return _state;
	}

	/// <summary>
	/// Must run before MoveAndUpdate: it sets mgr, takes life from BossLifes[lv] and resets pattern
	/// state. The shadow is cloned only on the first call and reused after that.
	/// </summary>
	public virtual void Init()
	{
		mgr				= Main.GetInstance().bossManager;

		bossLife = bossLifeMax	= mgr.BossLifes[mgr.lv];
		_state					= STATE.IDLE;
		beforeAtk				= -1;
		beforeAtk2				= -1;
		atkType					= -1;
		step					= 0;
		damageTime				= -1f;

		dmgBackAni				= string.Empty;
		dmgBackAniFrame			= -1;

		if(shadow == null)
		{
			shadow = (FieldSprite)UnityEngine.Object.Instantiate(Main.GetInstance().shadow);
			shadow.transform.parent = Main.GetInstance().shadow.transform.parent;
		}

		hpSlider.gameObject.SetActive(false);
		shadow.gameObject.SetActive (false);
		nextTime = -1f;
		// Chosen before LoadResource because LoadResource passes C_ANI as the clip to load.
		C_ANI = (isMaster() == true) ? ANI_FRONT_IDLE : ANI_IDLE;

		LoadResource();
		dmgBackAni = C_ANI;

		// Starts at y -3000 and keeps nextTime -1, so the boss stays inactive until StartState and
		// the manager move it.
		y = -3000;
		RenderPosition();
	}

	public virtual void InitEffect()
	{
	}

	protected virtual void LoadResource()
	{
		// Sheet name is bossType + 1 padded to three digits, e.g. bossType 0 gives "BOSS_001".
		ResourceManager.GetInstance().GetBossSprite (string.Format("BOSS_{0:d3}", (mgr.bossType + 1)), ani, C_ANI);
	}

	/// <summary>
	/// Arms the first nextState one second later; from IDLE that picks the first attack.
	/// </summary>
	public void StartState()
	{
		nextTime = Time.time + 1.0f;
	}

	/// <summary>
	/// Order matters: resume after a flash, run the timed transition, move, render, then hit test.
	/// playerLastY is saved last so the next frame's CheckHitTest can compare against the player's
	/// previous centre.
	/// </summary>
	public virtual bool MoveAndUpdate()
	{
		if(bossLife <= 0)
			return false;
		
		if(dmgBackAni != string.Empty && damageTime != -1f && damageTime < Time.time)
		{
			damageTime = -1f;
			AniPlay(dmgBackAni, true);
		}

		if(nextTime != -1f && nextTime < Time.time)
			nextState();
		SetStateDo();		

		RenderPosition();
		RenderRotation();
		CheckHitTest();

		playerLastY = main.player.body_center_y;
		return true;
	}

	/// <summary>
	/// The master's first pick is forced to 5 (ATK_WIND). Otherwise it rerolls while the pick
	/// equals either of the last two; Range's exclusive bound gives the master 1 to 4 and others 1
	/// to 5. Example: last two were 1 and 2, so the master gets 3 or 4.
	/// </summary>
	protected virtual void NextIdle()
	{
		if(isMaster() == true && atkType == -1)
			atkType = 5;

		while (atkType == beforeAtk || atkType == beforeAtk2)
		{
			if(isMaster () == true)
				atkType = UnityEngine.Random.Range (1, 5);
			else
				atkType = UnityEngine.Random.Range (1, 6);
		}
		
		beforeAtk2 = beforeAtk;
		beforeAtk = atkType;
		
		_state = (STATE)atkType;
		SetStateSet();
	}

	/// <summary>
	/// Clears nextTime before dispatch so a handler that schedules nothing leaves the boss waiting
	/// on Do methods, and increments step first, so the first tick of a pattern sees step 1. States
	/// without a case, such as RETURN and HIDE, return false.
	/// </summary>
	protected virtual bool nextState()
	{
		nextTime = -1f;
		step++;

		switch(_state)
		{
		case STATE.IDLE				: 
			NextIdle();
			break;
		case STATE.ATK_DASH			: NextDashAtk();
			break;
		case STATE.ATK_FIRE			: NextFire();
			break;
		case STATE.ATK_LAND			: NextLand();
			break;
		case STATE.ATK_MINI			: NextMiniboss();
			break;
		case STATE.ATK_WIND			: NextWind();
			break;
		case STATE.OUT				: NextOut();
			break;
		// DashFinishMaster parks the boss in WIND_READY; the tick turns it into a full wind
		// attack.
		case STATE.WIND_READY		: 
			SetState(STATE.ATK_WIND);
			SetStateSet();
			break;
		default 					: return false;
		}
		return true;
	}

	/// <summary>
	/// Resets step to 0 and loopCnt to 1 before each Set method, which may overwrite both.
	/// </summary>
	protected virtual bool SetStateSet()
	{
		step		= 0;
		loopCnt		= 1;

		switch (_state)
		{
		case STATE.ATK_DASH			: SetDashAtk();
			break;
		case STATE.ATK_FIRE			: SetFire();
			break;
		case STATE.ATK_LAND			: SetLandAtk();
			break;
		case STATE.ATK_MINI			: SetMiniboss();
			break;
		case STATE.ATK_WIND			: SetWind();
			break;
		default						: return false;
		}
		return true;
	}

	protected virtual bool SetStateDo()
	{
		switch (_state)
		{
		// degreeY is shared with the attack velocities and cleared here every frame; it only
		// nudges the sprite parent by 0.05 when its local y is at or below 0 or at or above 5.
		case STATE.IDLE			: 
			degreeY = 0;
			if(ani.transform.parent.localPosition.y <= 0)
				degreeY = dashRotationSpeed;
			else if(ani.transform.parent.localPosition.y >= 5)
				degreeY = -0.05f;
			
			loopPos = ani.transform.parent.localPosition;
			loopPos.y += degreeY;
			ani.transform.parent.localPosition = loopPos;
			break;
		case STATE.ATK_DASH		: DoDashAtk();
			break;
		case STATE.ATK_FIRE		: DoFire();
			break;
		case STATE.ATK_LAND		: DoLandAtk();
			break;
		case STATE.ATK_MINI		: DoMiniboss();
			break;
		case STATE.ATK_WIND		: DoWind();
			break;
		case STATE.RETURN		: DoReturn();
			break;
		default					: return false;
		}
		return true;
	}

	/// <summary>
	/// Shifts the attack history using the state being left, then switches without running any Set
	/// method.
	/// </summary>
	protected void SetState(STATE stateValue)
	{
		beforeAtk2	= beforeAtk;
		beforeAtk	= (int)_state;

		_state		= stateValue;
	}
	#region DASH
	/// <summary>
	/// Moves the boss 500 units beyond the left or right base position at random.
	/// </summary>
	protected void SetLeftRight()
	{
		if(UnityEngine.Random.Range(0, 2) == 0)
			x = mgr.GetBasePos(FieldBossManager.DIR.LEFT) - 500;
		else
			x = mgr.GetBasePos(FieldBossManager.DIR.RIGHT) + 500;

		RenderPosition();
	}

	/// <summary>
	/// Starts one dash loop; DoDashAtk calls it again for each repeat, redrawing loopCnt each time.
	/// From the centre it forces 2 loops and jumps to a side. Otherwise dr is 20 or 0 at random,
	/// which NextDashAtk reads as low dash or high dash; the sign flips on the left.
	/// </summary>
	protected virtual void SetDashAtk()
	{
		AniPlay(ANI_DASH_READY);
		SetEnergyEff(true);

		createDropLand = 0;

		loopCnt = GetAbilityTime();

		if(x == mgr.GetBasePos(FieldBossManager.DIR.CENTER))
		{
			loopCnt = 2;
			SetLeftRight();
		}
		else
		{
			dr = UnityEngine.Random.Range (0, 2) == 0 ? 20 : 0;
			if(c_dir == FieldBossManager.DIR.LEFT)
				dr *= -1;
		}

		degreeX = degreeY = 0f;
		// Spreads the tilt over 20 steps: e.g. dr 20 from rotation 0 gives a degreeR of 1.
		degreeR = (dr - rotation) * dashRotationSpeed;
		nextTime = Time.time + GetAbility (inter);

		if(c_dir == FieldBossManager.DIR.CENTER)
		{
			if(x < 0f)
				mgr.SetBossScale(FieldBossManager.DIR.LEFT);
			else
				mgr.SetBossScale(FieldBossManager.DIR.RIGHT);
			nextTime = Time.time + GetAbility (inter);
		}
	}

	/// <summary>
	/// Velocities here are scaled by smoothDeltaTime and come from distance * moveSpeed, so a dash
	/// takes about 1/moveSpeed seconds. Example: 650 units at 1.3 moves 845 units per second and
	/// takes about 0.77 s.
	/// </summary>
	protected virtual void DoDashAtk()
	{
		x		+= degreeX * Time.smoothDeltaTime;
		y		+= degreeY * Time.smoothDeltaTime;
		
		// Stepping off an exact equality lets the strict overshoot test below detect arrival.
		if(x == dx)
			x	+= degreeX * Time.smoothDeltaTime;
		if(y == dy)
			y	+= degreeY * Time.smoothDeltaTime;

		if(c_dir == FieldBossManager.DIR.CENTER)
		{
			// A centre dash bounces when it falls below dy: vertical motion reverses, the body
			// tilts, land_up plays and LandDown hits lanes 9 and 11.
			if(y < dy && degreeY < 0)
			{
				degreeY = degreeY * -1;

				dr = -5;
				degreeR = 0.02f;
				if(degreeX > 0)
				{
					dr *= -1;
					degreeR *= -1;
				}

				AniPlay(ANI_LAND_UP);
				SetEffectLand(true, -120);
				for(int i = 0; i < 2; ++i)
					LandDown(9 + i * 2);
			}

			// Undoing the horizontal step for the first 10 frames of land_up holds the boss in
			// place while the clip starts.
			if(C_ANI == ANI_LAND_UP && ani.GetCurrentFrame() < 10)
				x -= degreeX * Time.smoothDeltaTime;
		}

		// A master dash from the left drops lane LANDLENGTH - 4 while below y 250 until 14 drops
		// are counted, or while land_up plays; from the right it drops lane 4 once and again
		// during land_up.
		if(isMaster() == true && c_dir == FieldBossManager.DIR.LEFT && y < 250)
		{
			if(C_ANI == ANI_LAND_UP || createDropLand < 14)
			{
				if(createDropLand == 0)
					SetEffectLand(true, -120);

				createDropLand++;
				LandDown(main.bossManager.LANDLENGTH - 4);
			}
		}
		if(isMaster() == true && c_dir == FieldBossManager.DIR.RIGHT && y < 250)
		{
			if(C_ANI == ANI_LAND_UP || createDropLand == 0)
			{
				if(createDropLand == 0)
					SetEffectLand(true, -120);

				createDropLand++;
				LandDown(4);
			}
		}
		if(isMaster() == true && c_dir != FieldBossManager.DIR.CENTER)
		{		
			// The first drop (count exactly 1) bounces the master: vertical motion and tilt
			// reverse and land_up plays.
			if(createDropLand == 1)
			{
				dr = dr * -1;
				degreeR = degreeR * -1;

				degreeY = degreeY * -1;
				AniPlay(ANI_LAND_UP);
            }

            if (C_ANI == ANI_LAND_UP && ani.GetCurrentFrame() < 10)
            {
                x -= degreeX * Time.smoothDeltaTime;
                y -= degreeY * Time.smoothDeltaTime;
            }
		}

		// Arrival is detected by passing dx in the direction of travel. Arriving at the base loops
		// or ends the phase; otherwise the centre, master and normal routes each branch. A normal
		// boss heads back to base using its current moveSpeed.
		if((degreeX < 0 && x < dx) || (degreeX > 0 && x > dx))
		{
			x = dx;
			y = dy;

			if(dx == basePosX)
			{
				if(step >= loopCnt)
					EndPhase(GetAbility (endwait));
				else
					SetDashAtk();
			}
			else if(c_dir == FieldBossManager.DIR.CENTER)
				DashShotFinishMaster();
			else if(isMaster() == true)
				DashFinishMaster();
			else
			{
				AniPlay(ANI_DASH_BACK);
			
				dx		= basePosX;
				dy		= basePosY;
				dr		= 0f;
				
				degreeX = (dx - x) * moveSpeed;
				degreeY = (dy - y) * moveSpeed;
				degreeR = (dr - rotation) * moveSpeed * Time.smoothDeltaTime;
			}
		}
		MoveRotation();
	}

	/// <summary>
	/// Repeats centre dashes until step reaches loopCnt, then slides back in through SetReturn.
	/// </summary>
	protected virtual void DashShotFinishMaster()
	{
		ResetRotation();
		if(step >= loopCnt)
			SetReturn();
		else
			SetDashAtk();
	}

	/// <summary>
	/// Half the time the master chains into wind 0.5 s later via WIND_READY; otherwise it returns.
	/// </summary>
	protected virtual void DashFinishMaster()
	{
		ResetRotation();
		if(UnityEngine.Random.Range (0, 2) == 0)
		{
			_state = STATE.WIND_READY;
			nextTime = Time.time + 0.5f;
		}
		else
			SetReturn();
	}

	/// <summary>
	/// dir 0 forces the high dash (y 500), any value other than 0 or -1 forces the low dash (y
	/// 350), and -1 picks at random. The target is 500 beyond the opposite side, and the tilt sign
	/// flips when heading right.
	/// </summary>
	protected virtual void DashMaster(int dir = -1)
	{
		if(dir == 0 || (dir == -1 && UnityEngine.Random.Range (0, 2) == 0))
		{
			y = 500f;
			moveSpeed = dashMasterUpSpeed;
			ResetRotation();
		}
		else
		{
			y = 350f;
			moveSpeed = dashMasterDownSpeed;
			dr = 5f;
			degreeR = 0.02f;			
		}

		if(x < 0)
		{
			dx = mgr.GetBasePos(FieldBossManager.DIR.RIGHT) + 500;
			if(dr != 0)
				dr = dr * -1;
		}
		else
			dx = mgr.GetBasePos(FieldBossManager.DIR.LEFT) - 500;
	}

	/// <summary>
	/// Launches the dash readied by SetDashAtk: dr 0 gives a high dash to the player's x at y 500,
	/// any other dr a low dash to y 215.
	/// </summary>
	protected virtual void NextDashAtk()
	{
		AniPlay(ANI_DASH_DO);
		SetEnergyEff(false);
		nextTime = -1f;
		
		if(isMaster() == true && c_dir == FieldBossManager.DIR.CENTER)
		{
			DashMaster(-1);
		}
		else if(dr == 0)
		{
			dy = 500;

			dx = main.player.baseX;
			moveSpeed = dashUpSpeed;
		}
		else
		{
			dy = 215;
			dx = main.player.baseX - 50 * dirNum;
			moveSpeed = dashDownSpeed;
		}

		// Velocity is taken before the master's 700-unit extension, so it keeps the speed aimed at
		// the player but flies past to the farther endpoint.
		degreeX = (dx - x) * moveSpeed;
		degreeY = (dy - y) * moveSpeed;
		if(isMaster() == true && c_dir != FieldBossManager.DIR.CENTER)
		{
			if(c_dir == FieldBossManager.DIR.LEFT)
				dx += 700f;
			else
				dx -= 700f;
		}
		// Centre dashes move only horizontally, except the low master dash from y 350, which
		// descends toward 248 at double rate.
		if(c_dir == FieldBossManager.DIR.CENTER)
		{
			degreeY = 0;
			if(y == 350f)
			{
				dy	= 248;
				degreeY = (dy - y) * moveSpeed * 2;
			}
		}
	}
	#endregion

	#region LAND
	/// <summary>
	/// Rises to y 250 at a fifth of the remaining distance per step. stateSub 1 uses the base
	/// timing keys (icevolt) and 0 uses "2" (drop); the left side always uses "3".
	/// </summary>
	protected virtual void SetLandAtk(int subValue = -1)
	{
		AniPlay(ANI_LAND_READY);

		dy = 250;
		moveSpeed = 0.2f;
		degreeY = (dy - y) * moveSpeed;
		
		createDropLand = 0;

		if(subValue == -1)
			stateSub = UnityEngine.Random.Range(0, 2);
		else
			stateSub = subValue;

		if(stateSub == 1)
			loopCnt = GetAbilityTime(string.Empty);
		else
			loopCnt = GetAbilityTime("2");
		
		if(c_dir == FieldBossManager.DIR.LEFT)
			loopCnt = GetAbilityTime("3");
	}

	/// <summary>
	/// Acts only when column 1 of both the lane's and the next lane's curvedMapData entries is
	/// above -1000000; it then overwrites both from the lands' y and shows a pop unless isPop is
	/// false. Returns whether it wrote.
	/// </summary>
	protected bool LandDown(int idxValue, bool isPop = true)
	{
		if(main.curvedMapData [(int)main.mapStartIndex + idxValue][1] > -1000000 && main.curvedMapData [(int)main.mapStartIndex + idxValue + 1][1] > -1000000)
		{
			main.curvedMapData [(int)main.mapStartIndex + idxValue][1] = -1000000 - Convert.ToInt32 (main.lands [main.bossManager.LANDLENGTH - 2].y);
			main.curvedMapData [(int)main.mapStartIndex + idxValue + 1][1] = -11000000 - Convert.ToInt32 (main.lands [main.bossManager.LANDLENGTH - 1].y);

			if(isPop == true)
				main.CreateFieldEffect("pop", main.lands [idxValue].x + 20f, main.lands [main.bossManager.LANDLENGTH - 2].y + 130f);
			return true;
		}
		return false;
	}

	protected virtual void DoLandAtk()
	{
		// Pending drops count down only on frames where LandDown reports a write.
		if(createDropLand > 0 && LandDown(main.bossManager.LANDLENGTH - 2))
		{
			createDropLand--;
		}

		y		+= degreeY;
		if(y == dy)
			y	+= 0.01f;
		// Crossing 250 starts the slam: a slow fall to basePosY at 0.025 per step, an earthquake,
		// land_up and the variant's spawn. The left side switches to stateSub -1 and spawns at
		// once through NextLand.
		if((degreeY < 0 && y < dy) || (degreeY > 0 && y > dy))
		{
			if(dy == 250)
			{
				dy			= basePosY;
				moveSpeed	= 0.025f;
				degreeY		= (dy - y) * moveSpeed;	

				CameraManager.GetInstance().StartEarthquake();
				AniPlay(ANI_LAND_UP);
				SetEffectLand(true, -120);

				if(c_dir == FieldBossManager.DIR.LEFT)
				{
					stateSub = -1;
					NextLand();
				}

				if(stateSub == 1)
					SetLandIcevolt();

				if(stateSub == 0 && main.isAllKilling == false && main.itemStatusManager.isBridgeOn == false)
					SetLandDrop();
			}
			else
			{
				// On landing, the left side stops and ends only once step reaches loopCnt;
				// otherwise NextLand keeps spawning. Other sides end at loopCnt - 1 or idle for
				// inter before NextLand repeats the same variant.
				if(c_dir == FieldBossManager.DIR.LEFT)
				{
					degreeY		= 0;
					if(step >= loopCnt)
						EndPhase(GetAbility (endwait, "3"));
				}
				else if(step >= (loopCnt - 1))
					EndPhase(GetAbility (endwait));
				else
				{
					degreeY		= 0;
					if(stateSub == 1)
						nextTime	= Time.time + GetAbility (inter);
					else
						nextTime	= Time.time + GetAbility (inter, "2");
					AniPlay(ANI_IDLE);
				}
			}
		}
	}

	/// <summary>
	/// Places objcnt icevolts 80 units apart from the boss x, then round(objcnt * 0.5 + 0.5) coin
	/// items 160 apart; e.g. objcnt 5 gives 3 items and 7 gives 4.
	/// </summary>
	protected virtual void SetLandIcevolt()
	{
		int num;
		int Max;
		num = 0;
		Max = (int)GetAbility(objcnt);
		for(; num < Max; ++num)
		{
			_tmpHurdle				= main.icevoltFieldManager.GetNewObject();
			_tmpHurdle.Init(x + 80 * num, main.distance, "icevolt");
			_tmpHurdle.y			= main.lands [main.bossManager.LANDLENGTH - 1].y - 30f;
		}
		
		num = 0;
		for(; num < Mathf.RoundToInt(Max * 0.5f + 0.5f); ++num)
		{		
			_tempItem						= main.bossManager.GetBossItem();
			_tempItem.SetItemWithCoin(main.distance, x + 160 * num);
			_tempItem.y						= main.lands [main.bossManager.LANDLENGTH - 1].y + 130f;
			main.CreateFieldEffect("jump_start", x + 160 * num, _tempItem.y + 220f);
			_tempItem.RenderPosition();
			_tempItem.gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Drops the last two lanes without checking, then queues objcnt("2") - 1 more drops. Example
	/// at lv 2: objcnt 4 gives 3 coin items at +100, +280 and +460, with 4, 3 and 2 falling rocks
	/// above them, since Max shrinks each round.
	/// </summary>
	protected virtual void SetLandDrop()
	{
		main.curvedMapData [(int)main.mapStartIndex + main.bossManager.LANDLENGTH - 2][1] = -1000000 - Convert.ToInt32 (main.lands [main.bossManager.LANDLENGTH - 2].y);
		main.curvedMapData [(int)main.mapStartIndex + main.bossManager.LANDLENGTH - 1][1] = -11000000 - Convert.ToInt32 (main.lands [main.bossManager.LANDLENGTH - 1].y);
		main.CreateFieldEffect("pop", main.lands [main.bossManager.LANDLENGTH - 2].x + 20f, main.lands [main.bossManager.LANDLENGTH - 2].y + 130f);

		createDropLand				= (int)(GetAbility (objcnt, "2")) - 1;
		
		
		int num;
		int Max = createDropLand + 1;
		for(num = 0; num < createDropLand; ++num)
		{
			_tempItem						= main.bossManager.GetBossItem();
			_tempItem.SetItemWithCoin(main.distance, main.lands [main.bossManager.LANDLENGTH - 2].x + 100 + 180 * num);
			_tempItem.y						= main.lands [main.bossManager.LANDLENGTH - 2].y - 100;

			main.CreateFieldEffect("jump_start", main.lands [main.bossManager.LANDLENGTH - 2].x + 100 + 180 * num, _tempItem.y + 220f);
			_tempItem.RenderPosition();
			_tempItem.gameObject.SetActive (true);
			
			for(int i = 0; i < Max ; ++i)
			{
				_tempItem						= main.bossManager.GetBossItem();
				_tempItem.SetRock(main.distance, main.lands [main.bossManager.LANDLENGTH - 2].x + 100f + 180 * num + UnityEngine.Random.Range (0, 50), -550);
				// Rocks start high and stack by index and column; every rock but the first in a
				// column gets up to ±100 of random height.
				_tempItem.y						= 1600 + 200 * i + num * 250;
			
				if(i != 0)
					_tempItem.y += UnityEngine.Random.Range (-100, 100);
				
				
				_tempItem.RenderPosition();
				_tempItem.gameObject.SetActive (true);
			}
			Max--;
		}
	}

	/// <summary>
	/// On the left side, each tick until step reaches loopCnt spawns a big stone or a shot item at
	/// y 180. After that the phase ends here only if the boss has already settled (degreeY 0);
	/// otherwise DoLandAtk ends it on landing.
	/// </summary>
	protected virtual void NextLand()
	{
		if(c_dir == FieldBossManager.DIR.LEFT)
		{
			if(step >= loopCnt)
			{
				if(degreeY == 0)
					EndPhase(GetAbility (endwait, "3"));
			}
			else
			{
				switch(UnityEngine.Random.Range(0, 2))
				{
				case 0: SetBigStone();
					break;
				case 1: 
					_tempItem						= main.bossManager.GetBossItem();
					// DIR.NONE resolves to c_dir, LEFT here, so the item gets speed 3000 - 500 =
					// 2500.
					ShotItem(0, -300, -500, FieldBossManager.DIR.NONE);
					_tempItem.y						= 180;
					_tempItem.RenderPosition();
					_tempItem.gameObject.SetActive (true);
					break;
				}
				nextTime = Time.time + GetAbility (inter, "3");
			}
		}
		else
			SetLandAtk(stateSub);
	}

	protected virtual void SetBigStone()
	{
		_tmpBigstone = main.bigstoneFieldManager.GetNewObject();
		_tmpBigstone.Init (-450f, main.distance, 2500);
		_tmpBigstone.y = 350;
	}
	#endregion
	
	#region FIRE
	/// <summary>
	/// Virtual hover height for the fire attack: editY 70 and dy 330.
	/// </summary>
	protected virtual void SetFirePosition()
	{
		editY = 70;
		dy = 400 - editY;
	}

	/// <summary>
	/// step holds a pattern code: thousands 1 or 2 pick single shots or paired volleys, hundreds
	/// 100/200 pick items or fireballs, and tens 10/20 pick the height and drop. nextState
	/// increments the units, which count volleys, e.g. 1121 means fireballs, tens 20, first shot.
	/// </summary>
	protected void SetFire()
	{
		stateSub = 0;
		AniPlay(ANI_FIRE_REDAY);
		SetEnergyEff(true);
		
		step = (UnityEngine.Random.Range(0, 2) == 0) ? 1000 : 2000;
		step += (UnityEngine.Random.Range(0, 2) == 0) ? 100 : 200;
		step += (UnityEngine.Random.Range(0, 2) == 0) ? 10 : 20;
		
		SetFirePosition();
		
		if(step >= 2000)
		{
			loopCnt = GetAbilityTime("2");
			nextTime		= Time.time + GetAbility(startani, "2");
		}
		else
		{
			loopCnt = GetAbilityTime(string.Empty);
			nextTime		= Time.time + GetAbility(startani);
			// The master's single-shot mode fires objcnt shots per volley, 7 at lv 4.
			if(isMaster() == true)
				loopCnt		= (int)GetAbility(objcnt);
		}
		
		moveSpeed	= 0.025f;
		// DoFire adds this every frame without time scaling, so the climb takes about 40 frames (1
		// / 0.025).
		degreeY		= (dy - y) * moveSpeed;
	}
	
	protected virtual void NextFire()
	{
		SetEnergyEff(false);

		// Past loopCnt, the volley is over. The master's single-shot mode starts another volley
		// with a new code while stateSub is below a freshly drawn count; otherwise the boss plays
		// the back clip and descends to base, where DoFire ends the phase.
		if((step % 10) > loopCnt)
		{
			stateSub++;
			if(isMaster() == true && step < 2000 && stateSub < GetAbilityTime(string.Empty))
			{
				AniPlay(ANI_FIRE_REDAY);
				nextTime	= Time.time + GetAbility (inter);
				step		= 1000;
				step += (UnityEngine.Random.Range(0, 2) == 0) ? 100 : 200;
				step += (UnityEngine.Random.Range(0, 2) == 0) ? 10 : 20;
				
				return;
			}
			
			
			if(step >= 2000)
				AniPlay(ANI_FIRE_BACK2);
			else
				AniPlay(ANI_FIRE_BACK);
			dy			= basePosY;
			moveSpeed	= 0.03f;
			degreeY		= (dy - y) * moveSpeed;
			
			nextTime 	= -1f;
			return;
		}
		// Paired mode alternates: after a fire_do tick it plays fire_do_back and waits without
		// firing.
		if(step >= 2000 && C_ANI == ANI_FIRE_DO)
		{
			AniPlay(ANI_FIRE_DO_BACK);
			nextTime	= Time.time + GetAbility (inter, "2") - 0.3f;
			return;
		}
		
		if(step >= 2000)
		{
			NextFireTwo(step % 1000);
			nextTime = Time.time + 0.3f;
			// Undoing the tick's increment means step % 10 rises only once per fire and recover
			// pair of ticks.
			step--;
		}
		else
		{
			NextFireOne(step % 1000);
			nextTime = Time.time + GetAbility (inter);
			if(isMaster() == true)
				nextTime = Time.time + 0.1f;
		}
		
		// The last shot waits only 0.3 s, so the next tick finds step % 10 above loopCnt and ends
		// the volley.
		if((step % 10) == loopCnt)
		{
			nextTime = Time.time + 0.3f;
		}
		else if(C_ANI == ANI_FIRE_REDAY || C_ANI == ANI_FIRE_DO_BACK)
		{
			AniPlay(ANI_FIRE_DO);
		}
		else if(step < 2000)
		{
			AniFireOne();
		}
	}
	
	/// <summary>
	/// Climbs or descends by degreeY per frame; arrival at basePosY ends the phase with the fire
	/// endwait.
	/// </summary>
	protected virtual void DoFire()
	{
		if(y != dy)
		{
			y += degreeY;
			
			if(y == dy)
				y += 0.01f;
		}
		
		if((degreeY < 0 && y < dy) || (degreeY > 0 && y > dy))
		{
			y = dy;
			if(dy == basePosY)
				EndPhase(GetAbility (endwait));
		}
	}
	
	/// <summary>
	/// Restarts fire_do one frame back for each single shot, bypassing AniPlay, so C_ANI and the
	/// damage bookkeeping stay unchanged.
	/// </summary>
	protected virtual void AniFireOne()
	{
		SetAniPlayFrameBody(ANI_FIRE_DO, ani.GetCurrentFrame() - 1);
	}
	
	/// <summary>
	/// Fires the _tempItem the caller already fetched. A startX of -0.01 means the boss x, and
	/// DIR.NONE means the current side; leftward shots add 3000 to speedX, so -500 becomes 2500.
	/// </summary>
	protected virtual void ShotItem(int drop, [Optional, DefaultParameterValue(-0.01f)]float startX, [Optional, DefaultParameterValue(-500)]int speedX, [Optional, DefaultParameterValue(FieldBossManager.DIR.NONE)]FieldBossManager.DIR dirValue)
	{
		if(startX == -0.01f)
			startX = x;
		
		if(dirValue == FieldBossManager.DIR.NONE)
			dirValue = c_dir;
		
		if(dirValue == FieldBossManager.DIR.LEFT)
			_tempItem.ShotItem(main.distance, startX, drop, 3000 + speedX);
		else
			_tempItem.ShotItem(main.distance, startX, drop , speedX);
	}

	protected virtual void ShotRock(int drop, [Optional, DefaultParameterValue(-0.01f)]float startX, [Optional, DefaultParameterValue(-500)]int speedX, [Optional, DefaultParameterValue(FieldBossManager.DIR.NONE)]FieldBossManager.DIR dirValue)
	{
		if(startX == -0.01f)
			startX = x;
		
		if(dirValue == FieldBossManager.DIR.NONE)
			dirValue = c_dir;

		if(dirValue == FieldBossManager.DIR.LEFT)
			_tempItem.SetShotRock(main.distance, startX, drop, 3000 + speedX);
		else
			_tempItem.SetShotRock(main.distance, startX, drop, speedX);
	}

	/// <summary>
	/// Fires the fireball CreateFireball just fetched, 50 units to the boss's left with speed 2400
	/// or to its right with -500.
	/// </summary>
	protected virtual void ShotFire(int drop)
	{
		if(c_dir == FieldBossManager.DIR.LEFT)
			_tmpFireball.Init(x - 50, main.distance, true, drop, 0, 2400, true, false);
		else
			_tmpFireball.Init(x + 50, main.distance, true, drop, 0, -500, true, false);
	}
	
	protected virtual void CreateFireball(int valueDrop, float valueY, float valueZ = 410)
	{
		_tmpFireball			= main.fireballFieldManager.GetNewObject();
		ShotFire(valueDrop);
		_tmpFireball.y = valueY;
		_tmpFireball.z = valueZ;
	}

	protected virtual void CreateItem(int valueDrop, float valueY, float valueZ = 410)
	{
		_tempItem													= main.bossManager.GetBossItem();
		ShotItem(valueDrop);
		_tempItem.y													= valueY;
		_tempItem.z = valueZ;
		_tempItem.RenderPosition();
		_tempItem.gameObject.SetActive (true);
	}

	/// <summary>
	/// Two objects per volley: first an item at drop -420 or a fireball at -350, then, only when
	/// the first was an item, a coin flip between a fireball at drop 0 and another item at drop 0;
	/// after a fireball the second is always an item.
	/// </summary>
	protected virtual void NextFireTwo(int checkStep)
	{
		int rand;
		rand = UnityEngine.Random.Range(0, 2);
		if(rand == 0)
			CreateItem (-420, y + editY, 410);
		else
			CreateFireball(-350, y + editY, 410);
		
		if(rand == 0 && UnityEngine.Random.Range(0, 2) == 0)
			CreateFireball(0, c_dir == FieldBossManager.DIR.LEFT ? y + editY - 60 : y + editY, 410);
		else
			CreateItem (0, y + editY - 20, 410);
	}

	/// <summary>
	/// checkStep is step % 1000: 210 to 219 gives an item at drop -420, 220 and up an item 40 lower
	/// at drop 0, and 110 to 119 or 120 and up give fireballs at drop -350 or 0, with heights
	/// shifted on the left side.
	/// </summary>
	protected virtual void NextFireOne(int checkStep)
	{
		if(checkStep > 200)
		{
			if(checkStep >= 220) CreateItem (0, y + editY- 40, 410);
			else if(checkStep >= 210) CreateItem (-420, y + editY, 410);
		}
		else if(checkStep > 100)
		{
			if(checkStep >= 120) CreateFireball(0, c_dir == FieldBossManager.DIR.LEFT ? y + editY - 60 : y + editY - 20, 410);
			else if(checkStep >= 110)CreateFireball(-350, c_dir == FieldBossManager.DIR.LEFT ? y + editY - 20 : y + editY, 410);
		}
	}
	#endregion

	#region WIND
	/// <summary>
	/// The master leaves nextTime unset, recentres, moves to z 700 and descends 3 per frame from
	/// 500 above base if it was off-centre; DoWind starts the wind clip on arrival. Others wind up
	/// at once. Adding 10 or 20 to step picks the low or high lane set, since NextWind tests step
	/// &gt; 20.
	/// </summary>
	protected virtual void SetWind()
	{
		if(isMaster() == true)
		{
			nextTime = -1f;
			AniPlay(ANI_FRONT_IDLE);
			SetDir(FieldBossManager.DIR.CENTER);

			dy = basePosY;
			z = 700f;
			degreeY = -3;
			degreeX = 0;
			
			if(x != basePosX)
			{
				x = basePosX;
				y = basePosY + 500;
				RenderPosition();
			}
		}
		else
		{
			AniPlay(ANI_WIND_READY);
			SetEnergyEff(true);
			nextTime = Time.time + GetAbility(startani);		
		}
		step += (UnityEngine.Random.Range(0, 2) == 0) ? 10 : 20;
		loopCnt = GetAbilityTime();
	}

	protected virtual void NextWind()// 선딜 이상 대기후 공격
	{
		// After loopCnt volleys the wind stops; the master rises 7 per frame to 500 above base,
		// where DoWind finishes the phase.
		if((step % 10) >= (loopCnt + 1))
		{
			AniPlay(ANI_WIND_BACK);
			if(isMaster() == true)
			{
				degreeY = 7;
				dy = basePosY + 500;
			}
			SetEnergyEff(false);
			nextTime = -1f;
			return;
		}
		
		int idx;
		idx = UnityEngine.Random.Range(0, 3);
		
		tmpDir = c_dir;
		int posX, dir;
		// Three lanes, each getting a coin item or a rock. Lane idx always gets an item, and lane
		// 1 also does when idx is 2, so every volley has at least one item; the master picks a
		// side per lane.
		for(int i = 0; i < 3; ++i)
		{
			if(isMaster() == true)
				tmpDir = UnityEngine.Random.Range(0, 2) == 0 ? FieldBossManager.DIR.LEFT : FieldBossManager.DIR.RIGHT;
			
			dir = (tmpDir == FieldBossManager.DIR.LEFT) ? -1 : 1;
			// Spawns 1000 units beyond the chosen side's base, shifted further in the high set;
			// e.g. the low set's lane 2 flies at y 160 + 2 * 210 = 580.
			posX = mgr.GetBasePos(tmpDir) + 1000 * dir;
			
			if(isMaster() == true && step > 20)
				posX += (dir == -1) ? -600 : 350;
			
			if(step > 20 && c_dir == FieldBossManager.DIR.LEFT)
				posX += -250;
			
			if(UnityEngine.Random.Range(0, 2) == 0 || idx == i || (i == 1 && idx == 2))
			{
				_tempItem			= main.bossManager.GetBossItem();
				if(step > 20)
				{
					ShotItem(-430, posX, -300, tmpDir);				
					_tempItem.y			= 730 + i * 250;
				}
				else
				{
					ShotItem(0, posX, -500, tmpDir);				
					_tempItem.y			= 160 + i * 210;
				}
				_tempItem.RenderPosition();
				_tempItem.gameObject.SetActive (true);
			}
			else
			{
				_tempItem			= main.bossManager.GetBossItem();
				if(step > 20)
				{
					ShotRock(-430, posX, -300, tmpDir);				
					_tempItem.y			= 730 + i * 250;
				}
				else
				{
					ShotRock(0, posX, -500, tmpDir);				
					_tempItem.y			= 160 + i * 210;
				}
				_tempItem.RenderPosition();
				_tempItem.gameObject.SetActive (true);
			}

			if(isMaster() == true && step > 20)
			{
				_tempItem.checkUp = true;
			}


		}
		nextTime = Time.time + GetAbility(inter);
		// After the final volley the stop tick comes 1 s later instead of after inter.
		if((step % 10) >= loopCnt)
		{
			nextTime = Time.time + 1f;
		}
	}

	/// <summary>
	/// Only the master moves here; arrival checks wait until MovePlayeRight, pushing by 8 or -8
	/// depending on before_dir, returns true. Reaching base starts the wind clip, and reaching the
	/// raised exit height finishes the phase.
	/// </summary>
	protected virtual void DoWind()
	{
		if(isMaster() == true) 
		{
			if(y != dy)
			{
				y += degreeY;
				
				// Adding degreeY again on an exact hit steps past dy so the strict arrival test
				// succeeds.
				if(y == dy)
					y += degreeY;
			}
			if(mgr.MovePlayeRight(true, false, true, (before_dir == FieldBossManager.DIR.LEFT ? -8 : 8)) == true)
			{
				if((degreeY < 0 && y < dy) || (degreeY > 0 && y > dy))
				{
					AniPlay(ANI_FRONT_IDLE);
					y = dy;
					if(dy == basePosY)
					{
						AniPlay(ANI_WIND_READY);
						nextTime = Time.time + GetAbility(startani);	
						SetEnergyEff(true);
					}
					else
						SetFinishMasterWind();
				}
			}
		}
	}

	/// <summary>
	/// OUT has no Do step, so the boss holds still until nextState calls NextOut after endwait,
	/// which launches a dash.
	/// </summary>
	protected virtual void SetFinishMasterWind()
	{
		nextTime = Time.time + GetAbility(endwait);
		z = 400.0f;
		_state = STATE.OUT;
	}
	#endregion

	#region MINIBOSS
	/// <summary>
	/// Spawning starts after startani, even before the boss reaches its hover height. The left side
	/// uses the "2" keys and hovers at 600; others hover at 270, or 370 for the master.
	/// createDropLand -1 marks no previous lane.
	/// </summary>
	protected virtual void SetMiniboss()
	{
		AniPlay(ANI_IDLE);

		nextTime = Time.time + GetAbility(startani);
		createDropLand = -1;
		if(c_dir == FieldBossManager.DIR.LEFT)
		{
			loopCnt = GetAbilityTime("2");
			dy = 600f;
		}
		else
		{
			loopCnt = GetAbilityTime();
			dy = 270f;
			if(isMaster() == true)
				dy = 370f;
		}

		moveSpeed	= 0.025f;
		degreeY		= (dy - y) * moveSpeed;
	}
	
	protected void DoMiniboss()
	{
		if(y != dy)
		{
			y += degreeY;

			if(y == dy)
				y += 0.01f;
		}

		// Reaching the hover height turns the effect on; reaching base after the last spawn ends
		// the phase.
		if((degreeY < 0 && y < dy) || (degreeY > 0 && y > dy))
		{
			AniPlay(ANI_IDLE);
			y = dy;
			if(dy == basePosY)
				EndPhase(GetAbility (endwait));
			else
				SetEnergyEff(true);
		}
	}
	
	protected void NextMiniboss()
	{
		if(c_dir == FieldBossManager.DIR.LEFT)
			LeftMiniBoss();
		else
			RightMiniBoss();
	}

	/// <summary>
	/// Ticks 1 to loopCnt each spawn a miniboss, the next tick waits 1 s and the one after sends
	/// the boss home. Example: loopCnt 3 spawns on steps 1 to 3, waits on 4 and descends on 5.
	/// </summary>
	protected virtual void RightMiniBoss()
	{
		if(step > (loopCnt + 1))
		{
			AniPlay(ANI_IDLE);
			SetEnergyEff(false);
			nextTime = -1f;

			dy = basePosY;
			
			moveSpeed	= 0.025f;
			degreeY		= (dy - y) * moveSpeed;
			return;
		}
		if(step > loopCnt)
		{
			nextTime = Time.time + 1f;
			return;
		}
		SetRightMiniBoss();

		nextTime = Time.time + GetAbility(inter);
	}

	protected virtual void SetRightMiniBoss()
	{
		_tempMiniboss			= main.bossManager.GetMiniBoss();
		_tempMiniboss.y         = 600f;
		_tempMiniboss.Init(main.distance, basePosX + 500, -300, MiniBoss.TYPE.DEFAULT);
	}

	/// <summary>
	/// Runs twice as many ticks as loopCnt. Each spawn takes a lane 0 to 2 different from the
	/// previous one and launches a miniboss or an item from basePosX - 200 at speed 2300; odd steps
	/// wait inter2, even steps inter.
	/// </summary>
	protected virtual void LeftMiniBoss()
	{
		if(step > (loopCnt * 2) + 1)
		{
			AniPlay(ANI_IDLE);
			SetEnergyEff(false);
			nextTime = -1f;

			dy = basePosY;
			
			moveSpeed	= 0.025f;
			degreeY		= (dy - y) * moveSpeed;
			return;
		}
		if(step > (loopCnt * 2))
		{
			nextTime = Time.time + 1f;
			return;
		}
		
		int num;
		num				= UnityEngine.Random.Range(0, 3);
		
		if(createDropLand != -1)
		{
			while(num == createDropLand)
				num		= UnityEngine.Random.Range(0, 3);
		}
		
		if(UnityEngine.Random.Range(0, 2) == 0)
		{
			_tempMiniboss				= main.bossManager.GetMiniBoss();
			_tempMiniboss.y                   = 160 + num * 210;
			_tempMiniboss.Init(main.distance, basePosX - 200, 2300, MiniBoss.TYPE.DEFAULT);

			// A miniboss in lane 0 has isPressUp turned off.
			if (num == 0)
				_tempMiniboss.isPressUp = false;
		}
		else
		{
			_tempItem					= main.bossManager.GetBossItem();
			_tempItem.ShotItem(main.distance, basePosX - 200, 0, 2300);
			_tempItem.y							= 160 + num * 210;
			_tempItem.RenderPosition();
			_tempItem.gameObject.SetActive (true);
		}
		createDropLand = num;
		
		if(step % 2 == 1)
			nextTime = Time.time + GetAbility(inter2, "2");
		else
			nextTime = Time.time + GetAbility(inter, "2");
	}
	#endregion
	#region OTHER
	protected virtual void SetOut()
	{
	}

	/// <summary>
	/// After recording the history, beforeAtk and atkType are forced to 1 (ATK_DASH), so the next
	/// idle pick rerolls away from dash.
	/// </summary>
	protected virtual void NextOut()
	{
		SetState(STATE.ATK_DASH);
		beforeAtk	= 1;
		atkType		= 1;
		SetStateSet();
	}

	protected virtual void DoOut()
	{
	}
	#endregion

	/// <summary>
	/// Returns to IDLE; nextState then runs NextIdle after restTime to choose the next attack.
	/// </summary>
	protected void EndPhase(float restTime = 1f)
	{
		_state	= STATE.IDLE;
		AniPlay(ANI_IDLE);
		nextTime	= Time.time + restTime;
	}
	#region RETURN
	protected void ResetRotation()
	{
		dr					= 0f;
		RenderResetRotation();
	}
	
	/// <summary>
	/// Brings the boss back from beyond a side: x below 0 selects LEFT, otherwise RIGHT with
	/// negated speed; SetDir moves dx to that base and y snaps to basePosY.
	/// </summary>
	protected virtual void SetReturn()
	{
		_state = STATE.RETURN;
		degreeX = 5.8f;
		AniPlay(ANI_IDLE);
		ResetRotation();
		
		if(x < 0)
		{
			SetDir(FieldBossManager.DIR.LEFT);
		}
		else
		{
			SetDir(FieldBossManager.DIR.RIGHT);
			degreeX = degreeX * -1;
		}
		y = basePosY;
		RenderPosition();
	}

	protected virtual void NextReturn()
	{

	}

	/// <summary>
	/// Moves 5.8 per frame and clamps at dx; the phase ends only when the boss is at dx and
	/// MovePlayeRight reports true in the same frame.
	/// </summary>
	protected virtual void DoReturn()
	{
		x += degreeX;
		
		if((degreeX < 0 && x < dx) || (degreeX > 0 && x > dx))
		{
			x = dx;
		}
		if(mgr.MovePlayeRight((c_dir == FieldBossManager.DIR.LEFT)) == true && x == dx)
		{
			EndPhase(0.1f);
		}
	}
	#endregion
	/// <summary>
	/// Steps rotation toward dr and clamps on overshoot. Example: from 0 toward 20 with degreeR 1,
	/// it reaches 20, is nudged to 20.01 and clamped back to 20.
	/// </summary>
	protected void MoveRotation()
	{
		if(dr != rotation)
		{
			rotation += degreeR;
			if(dr == rotation)
				rotation += 0.01f;
		}
		
		if((degreeR < 0 && rotation < dr) || (degreeR > 0 && rotation > dr))
		{
			rotation = dr;
		}	
	}

	/// <summary>
	/// True when the player is neither last-boosting nor dashing, the only cases in which contact
	/// counts.
	/// </summary>
	public bool IsHitTestBoost()
	{
		if(
			main.player.isLastBoosting == false &&
		   main.player.isDash != true)
			return true;
		return false;
	}
	
	public bool IsHitTest()
	{
		if(main.itemStatusManager.isGhostOn == false && IsHitTestBoost())
			return true;
		return false;
	}

	/// <summary>
	/// Contact is skipped while the master shows its front or wind clips. Testing playerLastY as
	/// well as the current centre catches a player who crossed an edge within one frame. A big
	/// player uses body index 1 for the test, restored to 0 at the end.
	/// </summary>
	protected virtual void CheckHitTest(bool isCheck = false)
	{
		if(isMaster() == true)
		{
			if(C_ANI == ANI_FRONT_IDLE ||
			   C_ANI == ANI_WIND_DO ||
			   C_ANI == ANI_WIND_BACK ||
			   C_ANI == ANI_WIND_READY)
				return;
		}
		
		if(IsHitTestBoost() == true && HitTest(main.player) == true)
		{
			if(main.player.isBig == true)
				main.player.SetBodyIndex(1);

			// From above while falling or still, the player stomps; from below while rising, the
			// player strikes upward. A side hit pushes off a big player, uses up a boss shield or
			// shield, or kills the player.
			if(body_top < main.player.body_center_y || body_top < playerLastY)
			{
				if(main.player.dy <= 0)
					Press();
			}
			else if(body_bottom > main.player.body_center_y || body_bottom > playerLastY)
			{
				if(main.player.dy > 0)
					PressUpper();
			}
			else if(main.player.isBig == true)
			{
				PlayerPress();
				main.itemStatusManager.StartGhostItem();
				mgr.ui.SetFreezeBroken();
			}
			else if(main.itemStatusManager.isGhostOn == false)
			{
				if(main.player.bossshieldCount > 0)
				{
					main.itemStatusManager.StopBossshield();
					PlayerPress();
					mgr.ui.SetFreezeBroken();
				}
				else if(main.itemStatusManager.isShieldOn == true)
				{
					main.itemStatusManager.StopShield();
					PlayerPress();
					mgr.ui.SetFreezeBroken();
				}
				else
				{
					GameData.number_TryPlayerDie++;
					main.player.Die();
					mgr.ui.SetFreezeBroken();
				}
			}

			main.player.SetBodyIndex(0);
		}
	}

	/// <summary>
	/// 150 plus three bless bonuses, each truncated to int; e.g. bonuses 10.7, 5 and 0 give 165.
	/// </summary>
	public float GetPressAtk()
	{
		return 150 + (int)PlayerInfo.GetInstance().GetSettingMagicweaponNowChar().bless_addDownAtk +
			(int)PlayerInfo.GetInstance().GetSettingAncientNowChar().bless_addDownAtk + 
				(int)PlayerInfo.GetInstance().GetSettingAccessoryNowChar().blessData.bless_addDownAtk;
	}

	public float GetPressUpperAtk()
	{
		return 150 + (int)PlayerInfo.GetInstance().GetSettingMagicweaponNowChar().bless_addUpAtk +
			(int)PlayerInfo.GetInstance().GetSettingAncientNowChar().bless_addUpAtk + 
				(int)PlayerInfo.GetInstance().GetSettingAccessoryNowChar().blessData.bless_addUpAtk;
	}
	
	/// <summary>
	/// Lifts the player onto the boss before dealing damage, then shows a pop above the player.
	/// </summary>
	protected void Press()
	{
		GameData.number_bossDownpress++;
		PlayerPress();

		Damage(main.player.x - 50, main.player.y - 100, GetPressAtk());
		
		main.CreateFieldEffect("pop", main.player.x + 100, main.player.y + 150);
	}
	
	protected void PressUpper()
	{
		GameData.number_bossUppress++;
		PlayerPressUpper();

		Damage(main.player.x - 50, main.player.y + 100, GetPressUpperAtk());

		main.CreateFieldEffect("pop", main.player.x + 100, main.player.y + 300);
	}
	
	/// <summary>
	/// Sets the player's y from the boss top plus the player's centre-to-bottom offset, less 1, but
	/// only when the player is not dashing.
	/// </summary>
	public void PlayerPress()
	{
		// 플레이어 대쉬중아님
		if(main.player.isDash == false)
		{
			main.player.y = body_top + (main.player.body_center_y - main.player.body_bottom) - 1;
			main.player.Press();
		}
	}
	
	public void PlayerPressUpper()
	{
		// 플레이어 대쉬중아님
		if(main.player.isDash == false)
		{
			main.player.y = body_bottom + (main.player.body_center_y - main.player.body_top) + 1;
			main.player.PressUpper();
		}
	}

	/// <summary>
	/// HIDE has no Do or Next case, so pattern logic stops; a pending nextTime still fires once but
	/// nextState returns false. The master keeps or plays wind_do when in a front or wind clip,
	/// otherwise idles; others play wind_ready.
	/// </summary>
	public virtual void Hide(ref float bossDirY)
	{
		_state = STATE.HIDE;
		shadow.gameObject.SetActive(false);
		
		if(isMaster() == true)
		{
			if(C_ANI == ANI_FRONT_IDLE ||
			   C_ANI == ANI_WIND_BACK ||
			   C_ANI == ANI_WIND_DO||
			   C_ANI == ANI_WIND_READY)
			{
				AniPlay(ANI_WIND_DO);
				return;
			}
		}
		
		if(isMaster() == true)
		{
			AniPlay(ANI_IDLE);
		}
		else
		{
			AniPlay(ANI_WIND_READY);
		}
		
	}
}
