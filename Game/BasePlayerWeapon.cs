/*
 * Models a pooled field object that either strikes the field boss or collides with the player.
 * SetDir and SetDirAncient call Init to reset the reused instance, then store the target, type,
 * sprite and speed. The sprite name chosen there later decides crits in Bomb and the damage
 * formula in GetPlayerATK. Player contact goes through PlayerHitCheck, and the all-kill sweep
 * through CheckAllKill. Both call Die, which scores once per spawn through the isDied flag, before
 * Hide, which parks and disables the object.
 */
using UnityEngine;

public class BasePlayerWeapon : FieldObject {

    /// <summary>
    /// WEAPON0 is an alias with the same value as WEAPON, so code comparing values cannot tell the
    /// two apart.
    /// </summary>
    public enum TYPE {
		WEAPON,
		WEAPON_BIG,
		ITEM,
		ROCK,
		SHOTITEM,
		SHOTROCK,
		SHOTCOIN,
		COIN,
		SHOTKRAKEN,
		LEGVOLT,
		MACE,
		SPINMACE,
		DROPITEMBIG,
		DROPCOINBIG,
		DROPNORMALITEM,
		DROPNORMALCOIN,
		DROPPOISON,
		POISONPOOL,
        POISONSHOT,
		WEAPON0 = WEAPON,
	}

	/// <summary>
	/// Init shows sp and hides sp1 and sp2, and sp's spriteName feeds both the crit check and the
	/// attack formula.
	/// </summary>
	public UISprite sp;
	public UISprite sp1;
	public UISprite sp2;

	public bool isPlay;

	protected float degreeX;
	protected float degreeY;
	protected float speedX;
	protected TYPE m_type;
	
	protected float _startX;
	protected float _startDistance;
	protected float dropSpeed;
	public float rotationSpeed = 0;

	[HideInInspector]
	public bool checkUp;

	protected float spRotation;
	protected Transform tranSp;
	protected Vector3 vec3;
	
	protected int num;
	/// <summary>
	/// Components (0, 0, 0, 1) are the identity rotation.
	/// </summary>
	protected Quaternion _spRotation = new Quaternion (0, 0, 0, 1);

	[HideInInspector]
	public float gravity;

	public float getStartX() {
        return _startX;
    }

    public ParticleSystem effLegVolt;
    public ParticleSystem effPoisonPool;
    public ParticleSystem effPoisonPool2;
	public ParticleSystem effMace;
    public ParticleSystem effPoisonShot;


	/// <summary>
	/// Resets all pooled state; each Set method calls this first because instances are reused.
	/// </summary>
	protected void Init() {
		sp.gameObject.SetActive(true);
		sp1.gameObject.SetActive(false);
		sp2.gameObject.SetActive(false);

		EffectManager.GetInstance().StopParticle(effLegVolt);
        EffectManager.GetInstance().StopParticle(effMace);
        EffectManager.GetInstance().StopParticle(effPoisonPool);
        EffectManager.GetInstance().StopParticle(effPoisonPool2);
        EffectManager.GetInstance().StopParticle(effPoisonShot);

		particle2.gameObject.SetActive(false);
		effLegVolt.gameObject.SetActive(false);
		effMace.gameObject.SetActive(false);
		effPoisonPool.gameObject.SetActive(false);
        effPoisonPool2.gameObject.SetActive(false);
        effPoisonShot.gameObject.SetActive(false);

		gravity = 0;
		dropSpeed = 0;
		startDrop = 0;
		dropUpSpeed = 0;

		// The sprite transform's position and scale are reset here so offsets from an earlier use
		// do not carry over.
		tranSp = sp.transform;
		tranSp.localPosition = Vector3.zero;
		tranSp.localScale = Vector3.one;

		isDied = false;
		isBrokenLand = false;
		isCheck2 = false;
		isCreateItem = false;
		dropPosEdit = 0;

		SetBodyIndex(0);
	}

	[HideInInspector]
	public bool isBrokenLand;
	protected bool isCheck2;
	protected bool isCreateItem;
	protected int dropPosEdit;

	protected int startDrop;
	protected int dropUpSpeed;

	/// <summary>
	/// Init sets dropUpSpeed back to 0, so this must be called after a Set method, not before.
	/// </summary>
	public void SetDropUpSpeed(int valueDropUpSpeed) {
		dropUpSpeed = valueDropUpSpeed;
	}

	/// <summary>
	/// 모두 잡기
	/// </summary>
	protected bool CheckAllKill() {
		// Die runs before Hide because it places its score label at x and y, which Hide moves to
		// -2000.
		if(main.isAllKilling == true) {
			Die();
			main.CreateFieldEffect("pop", x + 50, y + 200);
			Hide();
			return true;
		}

		return false;
	}

	/// <summary>
	/// type : -1 무료, 0 유령아이템, 1 감옥
	/// </summary>
	protected bool PlayerHitCheck(bool isHide = true, int type = -1) {
		if (main.bossManager.fieldBoss.IsHitTest()) {	// 보스 중에 충돌하지 않음
			if(HitTest(main.player)) {
				if(main.player.isBig == true) {
					main.player.SetBodyIndex(1);
				}

				// Outcomes are checked in order: a big player takes nothing, then the boss shield,
				// then the normal shield with a bounce, and otherwise the player dies.
				if(main.player.isBig == true) {
					
				} else if (main.player.bossshieldCount > 0) {
					main.itemStatusManager.StopBossshield();
				} else if (main.itemStatusManager.isShieldOn == true) {
					main.itemStatusManager.StopShield();
					
					if (main.player.isDash == false) {
						// This traces as body_top 300, player centre 120 and bottom 80, giving
						// player y 300 + 40 - 1 = 339.
						main.player.y = body_top + (main.player.body_center_y - main.player.body_bottom) - 1;
						main.player.Press();
					}
				} else {
					GameData.number_TryPlayerDie++;
					
					main.player.Die();
					
				}
				// Die gives the score before Hide disables the object.
				if(isHide) {
					Die();
				}
				
				// The pop effect is placed at the player, not at this object.
				main.CreateFieldEffect("pop", main.player.x + 100, main.player.y + 150);
				if (isHide) {
					Hide();
				}

				if(type == 0) {
					main.itemStatusManager.StartGhostItem();
				}
				// Type 1 always removes the weapon, even when isHide is false.
				if(type == 1) {
					Die();
					Hide();
				}

				// The body index goes back to 0 after every hit, whether or not the player was
				// big.
				main.player.SetBodyIndex(0);

				return true;
			}
		}

		return false;
	}

	protected bool isDied;
    public void Hide() {
    	// The object is parked off screen before it is disabled, so its old coordinates cannot
    	// match any later hit test.
    	x = -2000;
        y = -2000;
    	RenderPosition();
    	gameObject.SetActive(false);
        isPlay = false;
    }

    protected void Die() {
    	// With type 1 and isHide true, PlayerHitCheck calls Die twice, and this guard lets only
    	// the first call score.
    	if (isDied) {
    		return;
    	}
   		// Clan runs give no score for destroyed weapons.
   		isDied = true;

		if (main.m_runType == Main.RUNTYPE.CLANS) {
			return;
		}

		// The base is a fixed 50 points, and the same amount also goes to the RSTA3 rune stone
		// tally.
		int tmp = 50;
		GameData.AddScore(tmp);
		GameData.AddScoreRuneStoneBonus(tmp, "RSTA3");
		
		float bonus = PlayerInfo.GetInstance().GetBonusMonsterScoreScale();
		if (bonus > 1) {
		    // Uses the bonus scale minus 1, e.g. 2.9 adds 1.9 x 50.
		    GameData.AddBonus((int)((bonus - 1) * tmp));
		    // The label shows only the base 50 plus the multiplier text, while the extra bonus is
		    // added separately.
		    main.CreateFieldLabel("+" + tmp, x - 200, y - 50, "*" + bonus);
			GameData.AddScoreRuneStoneBonus((int)((bonus - 1) * tmp), "RSTA3");
		} else {
		    main.CreateFieldLabel("+" + tmp, x - 200, y - 50);
		}
    }

    /// <summary>
    /// Damage lands on the centre of targetObject, so a Set method must have assigned it first, and
    /// the object hides itself afterwards.
    /// </summary>
    protected void Bomb(bool isAni = true) {
		// Big weapons always crit; bomb or snow shots crit when a roll of 1 to 100 falls below the
		// summed crit blessing, for double damage.
		if(m_type == TYPE.WEAPON_BIG || ((sp.spriteName == "icon_bomb" ||
				sp.spriteName == "snow")  &&
					Random.Range(1, 101) < PlayerInfo.GetInstance().GetSettingMagicweaponNowChar().bless_doubleAtkScoreMulti + 
					PlayerInfo.GetInstance().GetSettingAncientNowChar().bless_doubleAtkScoreMulti+ 
					PlayerInfo.GetInstance().GetSettingAccessoryNowChar().blessData.bless_doubleAtkScoreMulti
			)) {
            // A crit passes double the attack and true as the last argument, and a normal hit
            // passes false.
            main.bossManager.fieldBoss.Damage(targetObject.body_center_x, targetObject.body_center_y, GetPlayerATK() * 2f, isAni, 1, true);
			if(Options.staticPerformanceLevel == 3) {
				// Random.Range(0, 100) returns 0 to 99, so the particle lands from -50 to +49
				// around the centre.
				main.CreateFieldBossParticle(BossParticleEffect.TYPE.BOSS_HIT_CRITICAL, targetObject.body_center_x + Random.Range(0, 100) - 50, targetObject.body_center_y + Random.Range(0, 100) - 50, 50, targetObject);
			}
		} else {
			if(Options.staticPerformanceLevel == 3) {
				main.CreateFieldBossParticle(BossParticleEffect.TYPE.BOSS_HIT, targetObject.body_center_x + Random.Range(0, 100) - 50, targetObject.body_center_y + Random.Range(0, 100) - 50, 50, targetObject);
			}
			main.bossManager.fieldBoss.Damage(targetObject.body_center_x, targetObject.body_center_y, GetPlayerATK(), isAni, 1, false);
		}

		// On low performance settings a plain damage effect replaces the particles.
		if(Options.staticPerformanceLevel != 3) {
			main.CreateFieldEffect("damage", targetObject.body_center_x + Random.Range(0, 100) - 50, targetObject.body_center_y + Random.Range(0, 100) - 50, 50);
		}
		Hide();
    }

    public void SetDir(FieldObject valueTarget, string spName = "icon_bomb", float scale = 1, int valueCol = 0) {
    	Init();
    	targetObject = valueTarget;
    	m_type = TYPE.WEAPON;
    	targetColIdx = valueCol;

    	sp.spriteName = spName;
		if(spName == "icon_bomb") {
			// During the snow event the default bomb is shown as snow but still counts as a bomb
			// for crits.
			if(PlayerInfo.GetInstance().isEventSnow) {
		    	sp.spriteName = "snow";
			}
		}
		// MakePixelPerfect runs after any sprite swap so the size matches the final sprite, snow
		// or bomb.
		sp.MakePixelPerfect();

		// Every call resets the speed to 30, and scale is applied to both axes.
		speedX = 30;
		scaleX = scaleY = scale; 
		RenderScale();
    }

    protected float GetPlayerATK() {
    	// The sprite name decides which attack formula is used, so renaming sprites changes the
    	// damage.
    	if(sp.spriteName == "bullet") {
    		// Bomb calls GetPlayerATK once per hit, so each counter here goes up by one per boss
    		// hit.
    		GameData.number_ancientGearHit++;
    		return PlayerInfo.GetInstance().GetSettingAncientAtk();
    	} else if(sp.spriteName == "icon_starball" || sp.spriteName == "icon_starball2") {
    		// Each blessing is cast to int before the sum, so blessings of 2.7 and 1.5 add 3 for a
    		// total of 53.
    		return 50 + (int)PlayerInfo.GetInstance().GetSettingMagicweaponNowChar().bless_addStarballAtk + (int)PlayerInfo.GetInstance().GetSettingAncientNowChar().bless_addStarballAtk + (int)PlayerInfo.GetInstance().GetSettingAccessoryNowChar().blessData.bless_addStarballAtk;
    	} else {
    		GameData.number_Magicball++;
			// Multiplier starts at 1 and adds blessings, e.g. 0.2 + 0.1 + 0 gives 1.3 times magic
			// attack.
			tmpATK = 1 + (float)PlayerInfo.GetInstance().GetSettingMagicweaponNowChar().bless_addAtkScoreMulti + 
    			(float)PlayerInfo.GetInstance().GetSettingAncientNowChar().bless_addAtkScoreMulti + 
					(float)PlayerInfo.GetInstance().GetSettingAccessoryNowChar().blessData.bless_addAtkScoreMulti;
    		if(main.m_runType == Main.RUNTYPE.CLANS) {
    			// The clan bonus is added only in clan runs, on top of the blessing sum.
    			tmpATK += main.bossManager.GetClansBonusATK();
    		}
            // Fossil bonus is a percentage, so 15 adds 0.15 to the multiplier.
            tmpATK += PlayerInfo.GetInstance().fossilDataDic.GetAddBossATK() * 0.01f;

    		// Magic attack 100 with multiplier 1.45 returns 145.
    		return PlayerInfo.GetInstance().GetSettingMagicAtk() * tmpATK;
    	}
    }

	/// <summary>
	/// The ancient gear shot always uses the bullet sprite, which later selects the ancient attack
	/// in GetPlayerATK.
	/// </summary>
	public void SetDirAncient(FieldObject valueTarget, int valueCol = 0) {
    	Init();
    	targetObject = valueTarget;
    	m_type = TYPE.WEAPON;
    	targetColIdx = valueCol;

    	sp.spriteName = "bullet";
		sp.MakePixelPerfect();

		// This shot is slower than SetDir's 30 and drawn at 0.9 scale.
		speedX = 17;
		scaleX = scaleY = 0.9f;
		// The sprite is mirrored when the target is to the left.
		if(valueTarget.x < x) {
			scaleX *= -1;
		}
		RenderScale();
    }

    protected FieldObject targetObject;
    protected int targetColIdx;
    /// <summary>
    /// This is a scratch field that GetPlayerATK overwrites on each call.
    /// </summary>
    protected float tmpATK;
}
